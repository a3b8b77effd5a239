/*
 * Provides the SQL Server 2019 form of the 2008-based factory, with support for contained
 * databases. Availability depends on an ODBC driver registry key and is cached once it is true.
 * For non-DBA accounts, Connect works out whether the target database is contained, stores the
 * answer on the DatabasePropertiesMSSQL object, and connects to that database when it is.
 * UserExists and SetFactorySpecificDatabaseProperties later read the same stored flag.
 * IsContainedDatabasesEnabled always opens and closes its own DBA server connection, while
 * IsDatabaseContained does so only when no connection is already open.
 */
using Microsoft.SqlServer.Management.Smo;

namespace MibeVio.Database
{
    /// <summary>	Database factory for MSSQL 2019 products. </summary>
    public class DatabaseFactoryMSSQL2019 : DatabaseFactoryMSSQL2008
    {
        /// <summary>	Constructor. </summary>
        public DatabaseFactoryMSSQL2019(Product product, Provider provider) : base(product, (null != provider) ? provider : new ProviderSQLServer2019Native())
        {
        }

        /// <summary>
        /// Display name only; behaviour differences come from the overrides below.
        /// </summary>
        public override string FriendlyName { get { return "Microsoft SQL Server 2019"; } }

        #region private methods
        /// <summary>	Queries if a given check is native client available. </summary>
        protected bool CheckIsNativeClientAvailable()
        {
            // Starts false, so a missing driver key means the factory is unavailable.
            bool result = false;
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MSODBCSQL17");
            if (null != key)
            {
                string currentVersion = (string)key.GetValue("installedVersion");
                // The key counts only when its installedVersion string is non-empty.
                result = (currentVersion.Length > 0);
                key.Close();
                BLEDatabase.history.DebugFormat("{0} version:{1}", this.ToString(), currentVersion);
            }
            return result;
        }
        #endregion			

        /// <summary>
        /// A false result is not cached, so each read repeats the registry check until the driver
        /// key appears.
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
        /// Version strings used by the base factory.
        /// </summary>
        protected override string RegistryPathDBMSVersion { get { return "150"; } }

        public override string MajorVersion { get { return "15"; } }

        ///	<summary>	Connects. </summary>
        public override void Connect(DatabaseProperties databaseProperties,
                                     DBAccount dbAccount,
                                     bool toDatabase = false)
        {
            // A direct database connection passes through unchanged; only server-level requests
            // get the containment logic.
            if (toDatabase)
            {
                base.Connect(databaseProperties, dbAccount, toDatabase);
            }
            else
            {
               //10/09/2019 - New methods to connect to a specific contained DB mode
               DatabasePropertiesMSSQL databasePropertiesMSSQL = databaseProperties as DatabasePropertiesMSSQL;
               // Non-DBA accounts get the containment flag computed once and saved on the
               // DatabasePropertiesMSSQL object, which this branch requires. The closing call then
               // connects to the database only for a non-DBA account on a contained database; e.g.
               // IsDBA false and contained true gives toDatabase true, while a DBA always connects
               // at server level.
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
            // Any failure below leaves this false, so errors read as containment disabled.
            bool containmentEnabled = false;
            try
            {
                // A server-level DBA connection is enough because the database may not exist yet.
                base.Connect(databaseProperties, databaseProperties.DBA, toDatabase: false);
                // Enabled only when the configured value equals 1.
                containmentEnabled = (1 == sqlServer2005.Configuration.ContainmentEnabled.ConfigValue);
            }
            catch (System.Exception e)
            {
                BLEDatabase.history.ErrorFormat(e, "Exception in IsContainedDatabasesEnabled:{0}", e.Message);
            }
            finally
            {
                // Always closes, even on success.
                Close();
            }
            return containmentEnabled;
        }

        /// <summary>	Checks if the Database is a contained database. </summary>
        public bool? IsDatabaseContained(DatabaseProperties databaseProperties)
        {
            // An empty catalog name returns null, meaning unknown, so Connect will try again on
            // its next call.
            if (string.IsNullOrEmpty(databaseProperties.InitialCatalog))
            {
                return null;
            }

            bool? isDatabaseContained = null;
            // An open connection is used and left open; otherwise a temporary DBA server
            // connection is opened and then closed in finally.
            var reuseConnection = (null != sqlServer2005 && sqlServer2005.ConnectionContext.IsOpen);
            try
            {
                if (!reuseConnection)
                {
                    base.Connect(databaseProperties, databaseProperties.DBA, toDatabase: false);
                }              
                // False when the database is missing or its containment type is None; true for any
                // other containment type.
                isDatabaseContained = sqlServer2005.Databases.Contains(databaseProperties.InitialCatalog)
                                    && (ContainmentType.None != sqlServer2005.Databases[databaseProperties.InitialCatalog].ContainmentType);
            }
            catch (System.Exception e)
            {
                // A failure leaves the result null, which GetValueOrDefault later treats as not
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
            // No server object means nothing to query, so the user counts as absent.
            if (null == sqlServer2005)
            {
                return false;
            }
            DatabasePropertiesMSSQL databasePropertiesMSSQL = dbProperties as DatabasePropertiesMSSQL;
            //  Avoid any existence checking where the target is a partial database user
            if (dbOperation is DatabaseOperationCreation)
            {
                // Creating on a contained database always reports the user as absent, so creation
                // proceeds.
                if (databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault())
                {
                    return false;
                }
            }
            // Contained databases are searched for a database user; otherwise the server logins
            // are searched.
            if (databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault())
            {
                return sqlServer2005.Databases.Contains(dbProperties.InitialCatalog)
                       && sqlServer2005.Databases[dbProperties.InitialCatalog].Users.Contains(user);
            }
            return sqlServer2005.Logins.Contains(user);
        }

        /// <summary>
        /// Sets partial containment on a new database only when the stored flag is true and the
        /// properties are MSSQL ones.
        /// </summary>
        protected override void SetFactorySpecificDatabaseProperties(Microsoft.SqlServer.Management.Smo.Database database, DatabaseProperties databaseProperties)
        {
            var databasePropertiesMSSQL = databaseProperties as DatabasePropertiesMSSQL;
            if (null != databasePropertiesMSSQL)
            {
                if (databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault())
                {
                    database.ContainmentType = ContainmentType.Partial;
                    BLEDatabase.history.Info("DatabaseFactoryMSSQL2019: database ContainmentType set to Partial");
                }
            }
        }

        /// <summary>
        /// Script names for this version; all four end in 2019.
        /// </summary>
        public override string UpdateDBOScriptName
        {
            get
            {
                return "UpdateDBO2019.sql";
            }
        }

        public override string UpdateUserScriptName
        {
            get
            {
                return "UpdateUser2019.sql";
            }
        }
        
        public override string CreateDBOScriptName
        {
            get
            {
                return "CreateDBO2019.sql";
            }
        }

        public override string CreateUserScriptName
        {
            get
            {
                return "CreateUser2019.sql";
            }
        }
    }
}
