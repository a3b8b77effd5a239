/*
 * Builds one shared root object for the FMTAPI business logic, created on the first GetInstance
 * call and dropped by DeleteInstance. It exposes the family, product, format and setting views,
 * each fetched through that view's own GetInstance, and a formats indicator. The first read of
 * Formats subscribes this object to the formats collection's add and remove events, and from then
 * on those events raise IndicatorChanged. DefaultOrigin and the indicator open fresh CFFMTMOD COM
 * objects on every read. CheckAvailability loads the FORMATS license and turns any COM failure
 * into a BLEFMTAPIException with a message id.
 */
#region Using directives.

using MibeVio.Types;
using CFFMTMODLib;
using XRTPROTLib;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		Business logic extensions for MibeVio
	///		Provides:
	///		Views:
	///			MibeVio.FMTAPI.BLEViewFMTAPIProducts
	///			MibeVio.FMTAPI.BLEViewFMTAPIFamilies
	///			MibeVio.FMTAPI.BLEViewFMTAPIFormats
    ///         MibeVio.FMTAPI.BLEViewFMTAPISetting
	/// </summary>
	public class BLEFMTAPI : BLE, IBLE 
    {
        #region Indicators' names:
        /// <summary>
        /// Indicator name used both by the BLEIndicator attribute and by the IndicatorChanged
        /// events raised when formats are added or removed.
        /// </summary>
        public const string cszIndicatorFMTAPIFormats = "IndicatorFMTAPIFormats";
        #endregion
        #region Views' names:
        public const string cszBLEViewFMTAPIProducts = "MibeVio.FMTAPI.BLEViewFMTAPIProducts";
        public const string cszBLEViewFMTAPIFamilies = "MibeVio.FMTAPI.BLEViewFMTAPIFamilies";
        public const string cszBLEViewFMTAPIFormats = "MibeVio.FMTAPI.BLEViewFMTAPIFormats";
        public const string cszBLEItemFMTAPISetting = "MibeVio.FMTAPI.BLEViewFMTAPISetting";
        #endregion

        // Origin name:
        public const string cszADMIN = "ADMIN";

        // Origin of products in FMTAPI
        public const string cszORIGIN = "PRODUCT";

        // Сonstant to represent True value of bool data type in Microsoft Visual Basic .NET
        public const int VARIANT_TRUE = 0x1;

        #region Fields:
        /// <summary>
        /// Cached formats view, kept so that the event handlers are attached only once per root
        /// object.
        /// </summary>
        private BLEItemFMTAPIFormats formats;
        private static BLEFMTAPI instance;
        #endregion

        /// <summary>
        ///		Constructor.
        /// </summary>
		private BLEFMTAPI() : base()
		{
		}

        /// <summary>
        /// Return BLE pointer
        /// </summary>
        /// <returns>Return BLE object pointer</returns>
        public static BLEFMTAPI GetInstance()
        {
            // After DeleteInstance the next call builds a new object, whose formats field is null
            // again, so its Formats view subscribes afresh.
            if (instance == null)
            {
                instance = new BLEFMTAPI();
            }

            return instance;
        }

        /// <summary>
        ///  Delete BLE pointer
        /// </summary>
        public static void DeleteInstance()
        {
            // Callers that still hold the old reference keep using it; only later GetInstance
            // calls see a new object.
            instance = null;
        }

        #region Indicator's events:
        public event IndicatorChangedHandler IndicatorChanged;
        #endregion

        #region Views:
        [BLEView(cszBLEViewFMTAPIFamilies)]
        [UMAPIPermission(611)]
        public BLEItemFMTAPIFamilies Families
        {
            get { return BLEItemFMTAPIFamilies.GetInstance(); }
        }

        [BLEView(cszBLEViewFMTAPIProducts)]
        [UMAPIPermission(611)]
        public BLEItemFMTAPIProducts Products
        {
            get { return BLEItemFMTAPIProducts.GetInstance(); }
        }

        [BLEView(cszBLEViewFMTAPIFormats)]
        [UMAPIPermission(611)]
        public BLEItemFMTAPIFormats Formats
        {
            get
            {
                // Without this cache, every read of Formats would attach another pair of handlers,
                // and each add or remove would raise IndicatorChanged several times.
                if (formats == null)
                {
                    formats = BLEItemFMTAPIFormats.GetInstance();
                    formats.ItemAdded += new ItemAddedHandler(this.FormatAdded);
                    formats.ItemRemoved += new ItemRemovedHandler(this.FormatRemoved);
                }

                return formats;
            }
        }

        [BLEView(cszBLEItemFMTAPISetting)]
        [UMAPIPermission(611)]
        public BLEItemFMTAPISetting Setting
        {
            get
            {
                return BLEItemFMTAPISetting.GetInstance();
            }
        }

        public int DefaultOrigin
        {
            get
            { 
                // Stays 0 when the COM list returns no origin.
                int nId = 0;
                CFFmtRun objFMTMod = new CFFmtRunClass();
                int nFMTObj = objFMTMod.FMTConnect(cszADMIN);

                OriginDescr objOriginDescr = new OriginDescrClass();

                // A positive list handle means the first origin record was written into
                // objOriginDescr; only that first origin's ID is used.
                int nListFilter = objFMTMod.FMTOriginGetFirst(nFMTObj, objOriginDescr);

                if (nListFilter > 0)
                {
                    nId = objOriginDescr.ID;
                    // The list is closed only when a handle was actually returned.
                    objFMTMod.FMTListClose(nListFilter);
                }

                objFMTMod.FMTDisconnect(nFMTObj);

                return nId;
            }
        }
        #endregion

        #region Indicators:
        [BLEIndicator(cszIndicatorFMTAPIFormats)]
        public int IndicatorFMTAPIFormats
        {
            get
            {
                // A new COM object is created on each read, so the count reflects the current COM
                // state and is never cached.
                CFFmtRunClass objFMTMod = new CFFmtRunClass();

                return objFMTMod.FMTFormatsCount;
            }
        }
        #endregion
        
        #region Events:
        private void FormatAdded(IBLEItem owner, IBLEItem item)
        {
            if (IndicatorChanged != null)
            {
                // Both handlers raise the same indicator, so listeners re-read
                // IndicatorFMTAPIFormats whether a format was added or removed.
                IndicatorChanged(new BLEIndicator(cszIndicatorFMTAPIFormats));
            }
        }

        private void FormatRemoved(IBLEItem owner, IBLEItem item)
        {
            if (IndicatorChanged != null)
            {
                IndicatorChanged(new BLEIndicator(cszIndicatorFMTAPIFormats));
            }
        }
        #endregion

        /// <summary>
        ///		Refreshes BLEFMTAPI.
        /// </summary>
		public void Refresh()
		{
		}

        /// <summary>
        /// Checks whether FMTAPI business logic is available.
        /// </summary>
        public void CheckAvailability()
        {
            try
            {
                XrtProtCOM objXRTProt = new XrtProtCOMClass();
                objXRTProt.LoadLicense("FORMATS");
            }
            catch (System.Runtime.InteropServices.COMException comEx)
            {
                // Exactly this one COM error code becomes LicenseExpired; every other COMException
                // becomes LicenseNotRegistered.
                if (unchecked((int)0x80041208) == comEx.ErrorCode)
                {
                    throw new BLEFMTAPIException("LicenseExpired");
                }
                else
                {
                    throw new BLEFMTAPIException("LicenseNotRegistered");
                }
            }
        }

		#region IBLE Members
		/// <summary>
		/// The explicit IBLE members only forward to the base class implementations.
		/// </summary>
		string IBLE.Key
		{
			get { return base.Key; }
		}


		BLEShortcut[] IBLE.LinkedTasks
		{
			get { return base.LinkedTasks; }
		}


		BLEIndicator[] IBLE.Indicators
		{
			get { return base.Indicators; }
		}


		BLEView[] IBLE.Views
		{
			get { return base.Views; }
		}
		#endregion
	}
}
