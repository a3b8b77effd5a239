#region Imports

// ----------------------------------------------------------------------------
//  Access to .Net features
// ----------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Xsl;

// ----------------------------------------------------------------------------
//  Access to additional features
// ----------------------------------------------------------------------------
using log4net;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

#endregion

namespace MibeVio.Database
{
    /// <summary>	Database factory for MSSQL 2017 products. </summary>
    public class DatabaseFactoryMSSQL2017 : DatabaseFactoryMSSQL2008
    {
        /// <summary>	Constructor. </summary>
        public DatabaseFactoryMSSQL2017(Product product, Provider provider) : base(product, (null != provider) ? provider : new ProviderSQLServer2017Native()) 
        {
        }

        /// <summary>
        /// Display name only; connection behaviour comes from the overrides below.
        /// </summary>
        public override string FriendlyName { get { return "Microsoft SQL Server 2017"; } }

        #region private methods
        /// <summary>	Queries if a given check is native client available. </summary>
        protected bool CheckIsNativeClientAvailable()
        {
            // Availability depends only on an ODBC driver registry key; when the key is missing,
            // the result stays false.
            bool result = false;
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MSODBCSQL13");
            if (null != key)
            {
                string currentVersion = (string) key.GetValue("installedVersion");
                // A present key counts as available only when its installedVersion string is
                // non-empty.
                result = (currentVersion.Length > 0);
                key.Close();
                BLEDatabase.history.DebugFormat("{0} version:{1}", this.ToString(), currentVersion);
            }
            return result;
        }
        #endregion			

        /// <summary>
        /// Only a true result is cached; while the check returns false, each read repeats the
        /// registry lookup, so a driver installed later is picked up.
        /// </summary>
        public override bool IsFactoryAvailable
        {
            get
            {
                if (!isFactoryAvailable)
                {
                    isFactoryAvailable = CheckIsNativeClientAvailable();
                }
                return isFactoryAvailable;
            }
        }

        /// <summary>
        /// Version strings consumed by the base factory.
        /// </summary>
        protected override string RegistryPathDBMSVersion { get { return "140"; } }

        public override string MajorVersion { get { return "14"; } }

        ///	<summary>	Connects. </summary>
        public override void Connect(DatabaseProperties databaseProperties,
                                     DBAccount dbAccount,
                                     bool toDatabase = false)
        {
            // A connection made straight to the database passes through unchanged; only
            // server-level requests get the containment handling below.
            if (toDatabase)
            {
                base.Connect(databaseProperties, dbAccount, toDatabase);
            }
            else
            {
                //10/09/2019 - New methods to connect to a specific contained DB mode
                DatabasePropertiesMSSQL databasePropertiesMSSQL = databaseProperties as DatabasePropertiesMSSQL;
                // For non-DBA accounts the containment flag is computed once and stored on the
                // DatabasePropertiesMSSQL object, which this branch requires. The final call
                // connects to the database itself only when the account is not a DBA and the flag
                // is true: e.g. IsDBA false with contained true gives toDatabase true, while a DBA
                // always gets a server connection.
                if (!dbAccount.IsDBA)
                {
                    if (!databasePropertiesMSSQL.IsDatabaseContained.HasValue)
                    {
                        databasePropertiesMSSQL.IsDatabaseContained = this.IsDatabaseContained(databaseProperties);
                    }
                }
                /// make a partial database connection when the database is not the target
                /// when the user is a partial database user
                base.Connect(databaseProperties, dbAccount, (!dbAccount.IsDBA && databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault()));
            }            
        }

        /// <summary>	Check if contained DB are enabled. The database is not taken into account
        /// 			here because it is not already created. Server connection is enough
        /// 			information. </summary>
        public bool IsContainedDatabasesEnabled(DatabaseProperties databaseProperties)
        {
            // Defaults to false, so any failure to connect or to read the setting reports
            // containment as disabled.
            bool containmentEnabled = false;
            try
            {
                // Connects at server level with the DBA account; the base Connect populates the
                // shared sqlServer2005 object read next.
                base.Connect(databaseProperties, databaseProperties.DBA, toDatabase: false);
                // The server setting counts as enabled only when its configured value is exactly
                // 1.
                containmentEnabled = (1 == sqlServer2005.Configuration.ContainmentEnabled.ConfigValue);
            }
            catch (Exception e)
            {
                BLEDatabase.history.ErrorFormat(e, "Exception in IsContainedDatabasesEnabled:{0}", e.Message);
            }
            finally
            {
                // The connection is closed on every path, including success, so callers must
                // reconnect before further server work.
                Close();
            }
            return containmentEnabled;
        }

        /// <summary>	Checks if the Database is a contained database. </summary>
        public bool? IsDatabaseContained(DatabaseProperties databaseProperties)
        {
            // Without a catalog name there is nothing to look up, so the result is null, meaning
            // unknown, rather than false.
            if (string.IsNullOrEmpty(databaseProperties.InitialCatalog))
            {
                return null;
            }

            bool? isDatabaseContained = null;
            // An already open connection is used and left open; otherwise a temporary DBA server
            // connection is opened here and closed in finally, so the caller's connection state is
            // unchanged.
            var reuseConnection = (null != sqlServer2005 && sqlServer2005.ConnectionContext.IsOpen);
            try
            {
                if (!reuseConnection)
                {
                    base.Connect(databaseProperties, databaseProperties.DBA, toDatabase: false);
                }
                // True only when the database exists and its containment type is anything other
                // than None; a missing database gives false.
                isDatabaseContained = sqlServer2005.Databases.Contains(databaseProperties.InitialCatalog)
                                    && (ContainmentType.None != sqlServer2005.Databases[databaseProperties.InitialCatalog].ContainmentType);
            }
            catch (Exception e)
            {
                // On an exception the result stays null, and Connect stores that null, so the next
                // Connect runs the check again, while GetValueOrDefault treats it as not
                // contained.
                BLEDatabase.history.ErrorFormat(e, "Exception in IsContainedDatabasesEnabled:{0}", e.Message);
            }
            finally
            {
                if (!reuseConnection)
                {
                    Close();
                }
            }
            return isDatabaseContained;
        }

        /// <summary>	Query if the contained User 'user' exists. </summary>
        public override bool UserExists(DatabaseOperation dbOperation, DatabaseProperties dbProperties, string user)
        {
            // Without an SMO server object there is nothing to query, so the user is reported
            // absent.
            if (null == sqlServer2005)
            {
                return false;
            }
            DatabasePropertiesMSSQL databasePropertiesMSSQL = dbProperties as DatabasePropertiesMSSQL;
            //  Avoid any existence checking where the target is a partial database user
            if (dbOperation is DatabaseOperationCreation)
            {
                // A creation on a contained database skips the lookup and returns false, so the
                // user is always treated as new.
                if (databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault())
                {
                    return false;
                }
            }
            // On a contained database users live in the database, so the database's user list is
            // searched; otherwise the server logins are searched.
            if (databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault())
            {
                return sqlServer2005.Databases.Contains(dbProperties.InitialCatalog)
                       && sqlServer2005.Databases[dbProperties.InitialCatalog].Users.Contains(user);
            }
            return sqlServer2005.Logins.Contains(user);
        }

        /// <summary>
        /// Marks a new database as partially contained when the stored flag is true; other property
        /// types, or a false or null flag, leave the database untouched.
        /// </summary>
        protected override void SetFactorySpecificDatabaseProperties(Microsoft.SqlServer.Management.Smo.Database database, DatabaseProperties databaseProperties)
        {
            var databasePropertiesMSSQL = databaseProperties as DatabasePropertiesMSSQL;
            if (null != databasePropertiesMSSQL)
            {
                if (databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault())
                {
                    database.ContainmentType = ContainmentType.Partial;
                    BLEDatabase.history.Info("DatabaseFactoryMSSQL2017: database ContainmentType set to Partial");
                }
            }
        }

        /// <summary>
        /// The four script names select the 2017-specific SQL scripts for DBO and user creation and
        /// update.
        /// </summary>
        public override string UpdateDBOScriptName
        {
            get
            {
                return "UpdateDBO2017.sql";
            }
        }

        public override string UpdateUserScriptName
        {
            get
            {
                return "UpdateUser2017.sql";
            }
        }

        public override string CreateDBOScriptName
        {
            get
            {
                return "CreateDBO2017.sql";
            }
        }

        public override string CreateUserScriptName
        {
            get
            {
                return "CreateUser2017.sql";
            }
        }
    }
}
