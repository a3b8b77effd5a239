/*
 * Provides the SQL Server 2022 form of the 2008-based factory, with the same contained-database
 * handling as the other recent factories. Availability is read from the MSODBCSQL17 registry key
 * and is cached once it is true. Connect stores a containment flag on the DatabasePropertiesMSSQL
 * object for non-DBA accounts and uses it to pick a database-level or server-level connection.
 * UserExists and SetFactorySpecificDatabaseProperties read that stored flag, so they depend on
 * Connect or the caller having set it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MibeVio.Database
{
    ///	<summary>	Database factory for MSSQL 2022 products. </summary>
    public class DatabaseFactoryMSSQL2022 : DatabaseFactoryMSSQL2008
    {
        /// <summary>
        /// A null provider is replaced by a 2022 native provider before the base constructor runs.
        /// </summary>
        public DatabaseFactoryMSSQL2022(Product product, Provider provider) : base(product, (null != provider) ? provider : new ProviderSQLServer2022Native())
        {
        }

        public override string FriendlyName { get { return "Microsoft SQL Server 2022"; } }

        #region private methods
        /// <summary>	Queries if a given check is native client available. </summary>
        protected bool CheckIsNativeClientAvailable()
        {
            // A missing driver key leaves this false.
            bool result = false;
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MSODBCSQL17");
            if (null != key)
            {
                string currentVersion = (string)key.GetValue("installedVersion");
                // Available only when installedVersion is a non-empty string.
                result = (currentVersion.Length > 0);
                key.Close();
                BLEDatabase.history.DebugFormat("{0} version:{1}", this.ToString(), currentVersion);
            }
            return result;
        }
        #endregion			

        /// <summary>
        /// Only true is cached; while unavailable, every read repeats the registry lookup.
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
        protected override string RegistryPathDBMSVersion { get { return "160"; } }

        public override string MajorVersion { get { return "16"; } }

        ///	<summary>	Connects. </summary>
        public override void Connect(DatabaseProperties databaseProperties,
                                     DBAccount dbAccount,
                                     bool toDatabase = false)
        {
            // Requests that already target the database bypass the containment logic.
            if (toDatabase)
            {
                base.Connect(databaseProperties, dbAccount, toDatabase);
            }
            else
            {
                //10/09/2019 - New methods to connect to a specific contained DB mode
                DatabasePropertiesMSSQL databasePropertiesMSSQL = databaseProperties as DatabasePropertiesMSSQL;
                // The flag is computed only for non-DBA accounts whose stored flag has no value
                // yet, and this branch requires DatabasePropertiesMSSQL. The final call targets
                // the database only when the account is not a DBA and the flag is true; a null or
                // false flag gives a server connection.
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
            // Stays false when connecting or reading the setting fails.
            bool containmentEnabled = false;
            try
            {
                // A server connection as DBA suffices, since the database itself may not exist
                // yet.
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
                // Closed on every path, so any prior open connection is dropped too.
                Close();
            }
            return containmentEnabled;
        }

        /// <summary>	Checks if the Database is a contained database. </summary>
        public bool? IsDatabaseContained(DatabaseProperties databaseProperties)
        {
            // With no catalog name the answer is null, meaning unknown, not false.
            if (string.IsNullOrEmpty(databaseProperties.InitialCatalog))
            {
                return null;
            }

            bool? isDatabaseContained = null;
            // An existing open connection is reused and kept open; otherwise a temporary DBA
            // connection is opened here and closed in finally.
            var reuseConnection = (null != sqlServer2005 && sqlServer2005.ConnectionContext.IsOpen);
            try
            {
                if (!reuseConnection)
                {
                    base.Connect(databaseProperties, databaseProperties.DBA, toDatabase: false);
                }
                // True only when the database exists and its containment type is not None.
                isDatabaseContained = sqlServer2005.Databases.Contains(databaseProperties.InitialCatalog)
                                    && (Microsoft.SqlServer.Management.Smo.ContainmentType.None != sqlServer2005.Databases[databaseProperties.InitialCatalog].ContainmentType);
            }
            catch (System.Exception e)
            {
                // An exception leaves the result null, which later reads treat as not contained.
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
            // Without a server object the user is reported absent.
            if (null == sqlServer2005)
            {
                return false;
            }
            DatabasePropertiesMSSQL databasePropertiesMSSQL = dbProperties as DatabasePropertiesMSSQL;
            //  Avoid any existence checking where the target is a partial database user
            if (dbOperation is DatabaseOperationCreation)
            {
                // On a contained database, creation never finds an existing user, so the create
                // always proceeds.
                if (databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault())
                {
                    return false;
                }
            }
            // Contained databases hold users in the database; otherwise the server logins are
            // searched.
            if (databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault())
            {
                return sqlServer2005.Databases.Contains(dbProperties.InitialCatalog)
                       && sqlServer2005.Databases[dbProperties.InitialCatalog].Users.Contains(user);
            }
            return sqlServer2005.Logins.Contains(user);
        }

        /// <summary>
        /// Applies partial containment to a new database only when the stored flag is true.
        /// </summary>
        protected override void SetFactorySpecificDatabaseProperties(Microsoft.SqlServer.Management.Smo.Database database, DatabaseProperties databaseProperties)
        {
            var databasePropertiesMSSQL = databaseProperties as DatabasePropertiesMSSQL;
            if (null != databasePropertiesMSSQL)
            {
                if (databasePropertiesMSSQL.IsDatabaseContained.GetValueOrDefault())
                {
                    database.ContainmentType = Microsoft.SqlServer.Management.Smo.ContainmentType.Partial;
                    BLEDatabase.history.Info("DatabaseFactoryMSSQL2022: database ContainmentType set to Partial");
                }
            }
        }

        /// <summary>
        /// Script names for this version; each of the four ends in 2022.
        /// </summary>
        public override string UpdateDBOScriptName
        {
            get
            {
                return "UpdateDBO2022.sql";
            }
        }

        public override string UpdateUserScriptName
        {
            get
            {
                return "UpdateUser2022.sql";
            }
        }

        public override string CreateDBOScriptName
        {
            get
            {
                return "CreateDBO2022.sql";
            }
        }

        public override string CreateUserScriptName
        {
            get
            {
                return "CreateUser2022.sql";
            }
        }
    }
}
