using System;
using System.Globalization;

namespace MibeVio.Database
{
	/// <summary>	The texts of the plug-in (embedded Resources.resx), in the console's language. </summary>
	public static class ResourceManager
	{
		private static readonly System.Resources.ResourceManager resources = new System.Resources.ResourceManager("MibeVio.Database.Resources", typeof(ResourceManager).Assembly);

		/// <summary>	The text of the id; when there is none, the id itself if idWhenMissing, else null. </summary>
		public static string GetString(string id, bool idWhenMissing)
		{
			string text = resources.GetString(id, CultureInfo.CurrentUICulture);
			return text != null || !idWhenMissing ? text : id;
		}
	}

	/// <summary>	Message ids of BLEDatabaseException raised by the items. </summary>
	public static class BLEDatabaseExceptions
	{
		public const string DataLinksGroupAlreadyExists	= "DataLinksGroupAlreadyExists";
		public const string DataLinkAlreadyExists		= "DataLinkAlreadyExists";
		public const string DatabaseNotValid			= "DatabaseNotValid";
		public const string DatabaseNotUpToDate			= "DatabaseNotUpToDate";
	}

	/// <summary>	Message ids of BLEDatabaseException raised by the factories, and the texts of all ids. </summary>
	public class __BLEDatabaseExceptions
	{
		public const string _SQLSMO					= "SQLSMO";
		public const string _LoginFailed			= "LoginFailed";
		public const string _DatabaseAlreadyExists	= "DatabaseAlreadyExists";
		public const string _DBAccountAlreadyExists	= "DBAccountAlreadyExists";
		public const string _ScriptFailed			= "ScriptFailed";

		/// <summary>	The text of the exception id, null when there is none. </summary>
		public string GetString(string id)
		{
			return id == null ? null : ResourceManager.GetString("exception." + id, false);
		}
	}
}
