#region Imports

// ----------------------------------------------------------------------------
//  Access to .Net features
// ----------------------------------------------------------------------------
using System;
using System.Reflection;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.IO;

// ----------------------------------------------------------------------------
//  Access to additional features
// ----------------------------------------------------------------------------
using MibeVio.Types;
using Microsoft.Win32;
using remoteclient;
using log4net;

#endregion

namespace MibeVio.Database
{
    public class BLEDatabase : BLE, IBLE
    {
        #region Private fields
        /// <summary>
        /// Per-class log4net logger used by the data-links-group lookups below; it is separate from
        /// the shared history logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// View keys for the BLEView attributes on the three task properties below; each property
        /// carries exactly one of these keys.
        /// </summary>
        public const string cszBLEViewDatabaseDataLinksGroups = "MibeVio.Database.BLEViewDatabaseDataLinksGroups";
        public const string cszBLEViewDatabaseNTAccounts      = "MibeVio.Database.BLEViewDatabaseNTAccounts";
        public const string cszBLEViewDatabaseLog             = "MibeVio.Database.BLEViewDatabaseLog";

        /// <summary>
        /// Shared static logger; the SQL Server factories and ProductDataU2 write their diagnostics
        /// through BLEDatabase.history, and the Log property reads entries back by History's type
        /// name.
        /// </summary>
        public static History  history = new History();
        #endregion	

        #region	Construction and initalization
        /// <summary>	The BLEDatabase instance. </summary>
        private static BLEDatabase ble = null;

        /// <summary> Constructor. </summary>
        private BLEDatabase()
            : base()
        {
        }

        /// <summary> Returns the ble singleton instance. </summary>
        public static BLEDatabase GetInstance()
        {
            // Instance the ble only if it is not set
            if (null == ble)
                ble = new BLEDatabase();

            // Because the constructor is private, this lazily created instance is the only one,
            // and every later call returns it.
            return ble;
        }
        #endregion

        #region	Taks definition
        /// <summary>
        /// Each task property returns the item type's own GetInstance result instead of a field, so
        /// BLEDatabase keeps no reference to these items.
        /// </summary>
        [BLEView(cszBLEViewDatabaseDataLinksGroups), XDLOPermission()]
        public BLEItemDataLinksGroups DataLinksGroups
        {
            get { return BLEItemDataLinksGroups.GetInstance(); }
        }

        [BLEView(cszBLEViewDatabaseNTAccounts), XDLOPermission()]
        public BLEItemNTAccounts NTAccounts
        {
            get { return BLEItemNTAccounts.GetInstance(); }
        }

        [BLEView(cszBLEViewDatabaseLog), XDLOPermission()]
        public BLEItemLog Log
        {
            // The log item is looked up by History's full type name plus the appender name
            // "DatabaseAppender", which ties it to the same logger as the static history field.
            get { return BLEItemLog.GetInstance(typeof(History).FullName, "DatabaseAppender"); }
        }
        #endregion

        #region Task operation events
        public void Refresh()
        {
        }
        #endregion

        /// <summary>
        /// Cache for DBMSPath; it stays null until a registry read returns a value.
        /// </summary>
        private static string dbmsPath = null;

        /// <summary> Gets the dbms path. </summary>
        public static string DBMSPath
        {
            get 
            {
                // If the key or the value is missing, the field stays null, so the registry is
                // queried again on each later access until a value is found.
                if (null == dbmsPath)
                {
                    RegistryKey localKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                    if (null != localKey)
                    {
                        // The value is cast straight to string; ProductDataU2.ImportDirectory
                        // appends to it directly, so its trailing characters shape the derived
                        // paths.
                        dbmsPath = (string)localKey.GetValue("DBMS");
                        localKey.Close();
                    }
                    history.DebugFormat("DBMS Path:{0}", dbmsPath);
                }
                // Returns null when the key or the value is absent.
                return dbmsPath;
            }
        }

		/// <summary>	Gets the logged user n t account. </summary>
		public static string LoggedUserNTAccount
		{
			get 
            {
                if (0 == CaseInsensitiveComparer.Default.Compare(Environment.MachineName, Environment.UserDomainName))
                {
                    // Local Machine user, only return machine username
                    return Environment.UserName;
                }
                else
                {
                    // Domain user, return full NT Account Name
                    return string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName);
                }
            }
		}

		/// <summary>	Gets the logged user original workgroup name. </summary>
		public static string LoggedUserWorkgroupName
		{
            // Get initial workgroup
            get { return ((ICSCache)new CCSCacheClass()).GetEx(BLEDatabase.LoggedUserNTAccount, "CS", enRetValueType.enRVTWorkgroup); }
		}

        /// <summary>
        /// Opens a remote session only to read the caller's account status; the session is closed
        /// before the status is tested, so it is not left open when the exception is thrown.
        /// </summary>
        public void CheckXDLO()
        {
            // Check we can connect to xdlo
            var xdlocom = (new CDComXDLOClass()).GetRemoteXDLO();
            var status = xdlocom.ClientNTAccountStatus;
            xdlocom.CloseSession();
            if (enNTAccountStatus.enNTAccountStatusNoGrantedAccount == status)
                throw new Exception("User account is not granted to XDLO access");
        }

		/// <summary>
		/// Builds one BLEItemDataLinksGroup per remote group granted to the given account, keeping
		/// the remote order.
		/// </summary>
		public BLEItemDataLinksGroup[] GetUserDataLinksGroup(string NTAccountName)
		{
			log.DebugFormat("GetUserDataLinksGroup for {0}", NTAccountName);

			var xdlocom = (new CDComXDLOClass()).GetRemoteXDLO();
			ArrayList datalinksGroups = new ArrayList();
            IDataLinksGroups remoteDataLinksGroups = xdlocom.GetUserDLGroups(NTAccountName);
            // The remote collection is indexed from 1 to Count inclusive; an empty collection
            // yields an empty array.
            for (int i = 1; i <= remoteDataLinksGroups.Count; i++)
            {
                var newGroup = BLEItemDataLinksGroup.GetInstance(remoteDataLinksGroups[i].Name);
				log.DebugFormat("Workgroup:{0}", remoteDataLinksGroups[i].Name);
                datalinksGroups.Add(newGroup);
            }

			// ArrayList.CopyTo fills a typed array sized to the number of collected groups.
			BLEItemDataLinksGroup[] result = new BLEItemDataLinksGroup[datalinksGroups.Count];
			datalinksGroups.CopyTo(result);

			xdlocom.CloseSession();
			return result;
		}

        /// <summary>
        /// Scans every remote group and keeps only those whose data links contain the named
        /// product.
        /// </summary>
        public BLEItemDataLinksGroup[] GetProductDataLinksGroups(string productName)
        {
            log.DebugFormat("GetProductDataLinksGroups for '{0}'", productName);
            var xdlocom = (new CDComXDLOClass()).GetRemoteXDLO();
            ArrayList datalinksGroups = new ArrayList();
            IDataLinksGroups remoteDataLinksGroups = xdlocom.GetDLGroups();
            for (int i = 1; i <= remoteDataLinksGroups.Count; i++)
            {
                var newGroup = BLEItemDataLinksGroup.GetInstance(remoteDataLinksGroups[i].Name);
                log.DebugFormat("Workgroup:{0}", remoteDataLinksGroups[i].Name);
                // A group is kept only when Find returns non-null; e.g. with three groups where
                // only the second holds the product, the result has one element.
                if (null != newGroup.DataLinks.Find(productName))
                {
                    datalinksGroups.Add(newGroup);
                }
            }

            BLEItemDataLinksGroup[] result = new BLEItemDataLinksGroup[datalinksGroups.Count];
            datalinksGroups.CopyTo(result);

            xdlocom.CloseSession();
            return result;
        }

        #region "Task persistence methods"
        public void CheckAvailability()
        {
        }
        #endregion

        /// <summary>
        /// Cache for PackagePath; the setter replaces it directly.
        /// </summary>
        private static string packagePath = null;

        /// <summary> Gets the package path. </summary>
        public static string PackagePath
        {
            get 
            {
                // On the first read the path is built from APPDATA plus a fixed subfolder and the
                // folder is created if absent; later reads return the cached string without
                // checking the folder again.
                if (null == packagePath)
                {
                    packagePath = Environment.GetEnvironmentVariable("APPDATA") + @"\XRT\DBMS";
                    if (!Directory.Exists(packagePath))
                        Directory.CreateDirectory(packagePath);
                }
                return packagePath;
            }
            set
            {
                // A value set here is returned as is, with no folder creation, until it is set
                // back to null.
                packagePath = value;
            }
        }

        /// <summary>	Event queue for all listeners interested in IndicatorChanged events. </summary>
        public event IndicatorChangedHandler IndicatorChanged;

        #region IBLE Interface
        /// <summary>
        /// The explicit IBLE members forward to the BLE base members of the same names.
        /// </summary>
        String IBLE.Key { get { return base.Key; } }

        BLEShortcut[] IBLE.LinkedTasks { get { return base.LinkedTasks; } }

        BLEIndicator[] IBLE.Indicators { get { return base.Indicators; } }

        BLEView[] IBLE.Views { get { return base.Views; } }
        #endregion

        /// <summary> DBA mode to modify dbo users instead of functional users. </summary>
        public bool isDBAdminMode;
    }
}
