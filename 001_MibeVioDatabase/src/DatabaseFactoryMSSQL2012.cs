/*
 * Adds contained-database handling to the inherited SMO factory. Availability depends on the SQL
 * Server Native Client 11 registry key. Connect, UserExists and the creation hook all branch on
 * DatabasePropertiesMSSQL.IsDatabaseContained. Non-DBA accounts of a contained database log in to
 * that database and are looked up among its users, and new databases get partial containment.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Win32;
using MibeVio.Database;

namespace MibeVio.Database
{
	public class DatabaseFactoryMSSQL2012 : DatabaseFactoryMSSQL2008
	{
		public DatabaseFactoryMSSQL2012(Product product, Provider provider) : base (product, provider != null? provider : new ProviderSQLServer2012Native())
		{
		}

		public override string FriendlyName
		{
			get 
			{
				return "Microsoft SQL Server 2012";
			}
		}

		/// <summary>
		/// Caches only a positive result: while false, the registry is checked again on every read.
		/// </summary>
		public override bool IsFactoryAvailable
		{
			get
			{
				if (false == isFactoryAvailable)
					isFactoryAvailable = CheckIsNativeClientAvailable();

				return isFactoryAvailable;
			}
		}

		/// <summary>
		/// True when HKLM\SOFTWARE\Microsoft\SQLNCLI11 exists with a non-empty installedVersion; a
		/// missing key gives false.
		/// </summary>
		protected bool CheckIsNativeClientAvailable()
		{
			bool isAvailable = false;

			RegistryKey sqlNativeClient11 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\SQLNCLI11");
			if (sqlNativeClient11 != null)
			{
				string version = (string) sqlNativeClient11.GetValue(@"installedVersion");
				isAvailable = version.Length > 0;
				sqlNativeClient11.Close();
				BLEDatabase.history.DebugFormat("{0} version:{1}", ToString(), version);
			}

			return isAvailable;
		}

		protected override string RegistryPathDBMSVersion
		{
			get { return "110"; }
		}

		public override string MajorVersion
		{
			get { return "11"; }
		}

		/// <summary>
		/// For a non-DBA account, works out containment once and stores it in the properties. A
		/// contained database then gets a database-level login, as contained users require. DBA
		/// accounts and null containment connect at server level.
		/// </summary>
		public override void Connect(DatabaseProperties databaseProperties, DBAccount dbAccount, bool toDatabase = false)
		{
			if(toDatabase)
				base.Connect(databaseProperties, dbAccount, toDatabase);
			else
			{
				var databasePropertiesMsSql = databaseProperties as DatabasePropertiesMSSQL;
			    if (!dbAccount.IsDBA)
			    {
			        if (!databasePropertiesMsSql.IsDatabaseContained.HasValue)
			        {
			            databasePropertiesMsSql.IsDatabaseContained = IsDatabaseContained(databaseProperties);
			        }
			    }
                base.Connect(databaseProperties, dbAccount, !dbAccount.IsDBA && databasePropertiesMsSql.IsDatabaseContained == true);
			}
		}

		/// <summary>
		/// Opens a new DBA connection and is true only when the containment config value is 1. It
		/// always Closes in finally, leaving the factory disconnected; errors are logged and give
		/// false.
		/// </summary>
		public bool IsContainedDatabasesEnabled(DatabaseProperties databaseProperties)
		{
			bool enabled = false;
			try
			{
				base.Connect(databaseProperties, databaseProperties.DBA, false);
				enabled = (1 == sqlServer2005.Configuration.ContainmentEnabled.ConfigValue);

			}
			catch (Exception ex)
			{
				BLEDatabase.history.ErrorFormat(ex, "Exception in IsContainedDatabasesEnabled:{0}", ex.Message);
			}
			finally
			{
				Close();
			}

			return enabled;
		}

		/// <summary>
		/// Null for a blank catalog or on error; otherwise true only when the database exists with
		/// containment other than None. Reuses an open connection and closes only one it opened.
		/// </summary>
		public bool? IsDatabaseContained(DatabaseProperties databaseProperties)
		{
		   
		    if (string.IsNullOrEmpty(databaseProperties.InitialCatalog))
                return null;

		    bool? isDatabaseContained = null;
		    var wasConnected = sqlServer2005 != null && sqlServer2005.ConnectionContext.IsOpen;
		    try
		    {
		        if (!wasConnected)

		            base.Connect(databaseProperties, databaseProperties.DBA, false);
		        isDatabaseContained = sqlServer2005.Databases.Contains(databaseProperties.InitialCatalog) &&
		                              sqlServer2005.Databases[databaseProperties.InitialCatalog].ContainmentType != ContainmentType.None;
		    }
		    catch (Exception ex)
		    {
		        BLEDatabase.history.ErrorFormat(ex, "Exception in IsContainedDatabasesEnabled:{0}", ex.Message);
		    }
		    finally
		    {
		        if(!wasConnected)
		            Close();
		    }

			return isDatabaseContained;
		}
		/// <summary>
		/// When a contained database is being created, no user counts as existing. Otherwise a
		/// contained database is searched for database users, and other databases for server
		/// logins.
		/// </summary>
		public override bool UserExists(DatabaseOperation dbOperation, DatabaseProperties dbProperties, string user)
		{
			if (sqlServer2005 == null)
				return false;

			var databasePropertiesMsSql = dbProperties as DatabasePropertiesMSSQL;
			if (dbOperation is DatabaseOperationCreation)
			{
				if (databasePropertiesMsSql.IsDatabaseContained == true)
					return false;
			}

			if (databasePropertiesMsSql.IsDatabaseContained == true)
				return sqlServer2005.Databases.Contains(dbProperties.InitialCatalog) &&
					   sqlServer2005.Databases[dbProperties.InitialCatalog].Users.Contains(user);
	
			return sqlServer2005.Logins.Contains(user);
		}

		/// <summary>
		/// Sets partial containment before CreateDatabase calls Create.
		/// </summary>
		protected override void SetFactorySpecificDatabaseProperties(Microsoft.SqlServer.Management.Smo.Database database, DatabaseProperties databaseProperties)
		{
			DatabasePropertiesMSSQL databasePropertiesMsSql = databaseProperties as DatabasePropertiesMSSQL;
			if (databasePropertiesMsSql != null)
			{
				if (databasePropertiesMsSql.IsDatabaseContained == true)
				{
					database.ContainmentType = Microsoft.SqlServer.Management.Smo.ContainmentType.Partial;
					BLEDatabase.history.Info("DatabaseFactoryMSSQL2012: database ContainmentType set to Partial");
				}
			}
		}

		public override string UpdateDBOScriptName 
		{
			get { return "UpdateDBO2012.sql";} 
		}

		public override string UpdateUserScriptName 
		{
			get { return "UpdateUser2012.sql";} 
		}

		public override string CreateDBOScriptName 
		{
			get { return "CreateDBO2012.sql";} 
		}

		public override string CreateUserScriptName 
		{
			get { return "CreateUser2012.sql";} 
		}
	}
}
