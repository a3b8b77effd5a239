#region Using directives.
using System;
using System.Resources;
using System.Reflection;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		FMTAPI exception.
	/// </summary>
	public class BLEFMTAPIException : Exception
	{
        #region Message id's:
        public const string ProductAlreadyExists = "ProductAlreadyExists";
        public const string ProjectAlreadyExists = "ProjectAlreadyExists";
        public const string FamilyAlreadyExists  = "FamilyAlreadyExists";
        public const string WorkAlreadyExists    = "WorkAlreadyExists";
        public const string LicenseExpired       = "LicenseExpired";
        public const string LicenseNotRegistered = "LicenseNotRegistered";
        #endregion

        /// <summary>
		///		Constructor.
		/// </summary>
		public BLEFMTAPIException()
		{
		}


		/// <summary>
		///		Constructor.
		/// </summary>
		/// <param name="messageId">Message id.</param>
		public BLEFMTAPIException(string messageId)
		{
			// Stored unformatted; the text is resolved from resources each time Message is read.
			m_messageId = messageId;
		}


		/// <summary>
		///		Get string from RESX.
		/// </summary>
		/// <param name="id">
		///		RESX string id.
		/// </param>
		/// <returns>
		///		RESX string.
		/// </returns>
		private string GetString(string id)
		{
			// The resource base name must match the embedded resource, otherwise every lookup
			// falls back to the raw id.
			ResourceManager resMgr = new ResourceManager("MibeVio.FMTAPI.Resource", GetType().Assembly);

			if (resMgr != null)
			{
				string res = resMgr.GetString(id);

				if (res != null && res.Length > 0)
				{
					return res;
				}
			}

            // Missing or empty resources return the id, so an untranslated id such as
            // "exception.LicenseExpired" still gives a readable message.
            return id;
        }


		/// <summary>
		///		Localized message. 
		/// </summary>
		public override string Message
		{
			// Resource keys are prefixed, so message id "FamilyAlreadyExists" is looked up as
			// "exception.FamilyAlreadyExists".
			get { return GetString("exception." + m_messageId); }
		}


		/// <summary>
		///		Error source.
		/// </summary>
		public override string Source
		{
			get { return GetString("source"); }
		}


		private string m_messageId;
	}
}
