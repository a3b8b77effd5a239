using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using log4net;
using Microsoft.Win32;
using UMAPILib;

namespace MibeVio.Database
{
	/// <summary>
	/// Creates and administers a product's database on one database server version, reached with
	/// the factory's provider. This base works through a plain connection (UMAPIConnection) and
	/// runs the account scripts with the version's script interpreter; the SQL Server 2005 and
	/// later factories work through SQL Server Management Objects.
	/// </summary>
	public abstract class DatabaseFactory
	{
		private static readonly ILog factoryLog = LogManager.GetLogger(typeof(DatabaseFactory));

		protected Product				product;
		protected Provider				provider;
		protected DatabaseProperties	databaseProperties;
		protected bool					isFactoryAvailable;
		/// <summary>	The account of the current connection, named in the role check logs. </summary>
		protected string				dbgUser;
		/// <summary>	The open plain connection, null when not connected. </summary>
		protected DbConnection			connection;

		protected DatabaseFactory(Product product, Provider provider)
		{
			this.product			= product;
			this.provider			= provider;
			databaseProperties		= provider.NewDatabaseProperties;
			isFactoryAvailable		= CheckIsClientInstalled();
		}

		public Product Product						{ get { return product; } }
		public Provider Provider					{ get { return provider; } }
		public DatabaseProperties DatabaseProperties { get { return databaseProperties; } }

		/// <summary>	The operation running (UserExists tells creation from update). </summary>
		public DatabaseOperation Operation { get; set; }

		public abstract string FriendlyName { get; }

		/// <summary>	Major version of the server, as the server reports it ("09", "15", "19"). </summary>
		public abstract string MajorVersion { get; }

		/// <summary>	Sub key of the client tools of this version in the registry. </summary>
		protected abstract string RegistryPathDBMSVersion { get; }

		public virtual bool IsFactoryAvailable
		{
			get { return isFactoryAvailable; }
		}

		/// <summary>	Whether the client tools of this server version are installed. </summary>
		protected virtual bool CheckIsClientInstalled()
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\" + RegistryPathDBMSVersion + @"\Tools\ClientSetup");
			if (key == null)
				return false;
			key.Close();
			return true;
		}

		public override string ToString()
		{
			return FriendlyName;
		}

		#region Connection
		public virtual void Connect(DatabaseProperties databaseProperties, DBAccount dbAccount, bool toDatabase = false)
		{
			try
			{
				dbgUser = dbAccount.Name;
				connection = UMAPIConnection.CreateAndOpenDbConnection(provider.BuildConnectionString(databaseProperties, dbAccount), databaseProperties.InitialCatalog, toDatabase);
			}
			catch (Exception e)
			{
				factoryLog.Error("Connect", e);
				throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed, new object[] { dbAccount.Name });
			}
			factoryLog.InfoFormat("Connected to {0}", FriendlyName);
		}

		public virtual void Close()
		{
			if (connection != null)
			{
				connection.Close();
				connection = null;
			}
		}

		/// <summary>	Fails when the account cannot sign in to the server. </summary>
		public void CheckConnection(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			Connect(databaseProperties, dbAccount);
			Close();
		}
		#endregion

		#region Server information
		public virtual string[] ListAvailableServices()
		{
			return new string[] { "(local)" };
		}

		public virtual bool IsNTAuthenticationSupported		{ get { return true; } }
		public virtual bool IsDBMSAuthenticationSupported	{ get { return true; } }
		public virtual bool IsSysadmin						{ get { return false; } }
		public virtual bool IsDbcreator						{ get { return false; } }

		public virtual bool IsDbOwner(string initialCatalog, string user)
		{
			return false;
		}

		public virtual bool UserExists(DatabaseOperation dbOperation, DatabaseProperties dbProperties, string user)
		{
			return false;
		}

		public virtual string[] GetRoleMembers(string initialCatalog, string role)
		{
			return null;
		}

		protected virtual string[] Databases
		{
			get { return null; }
		}

		public virtual string Collation				{ get { return ""; } }
		public virtual string[] ListCollations		{ get { return null; } }

		public virtual string GetDatabaseCollation(string initialCatalog)
		{
			return Collation;
		}

		public virtual string GetLogicalUnitDefaultLocation(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			return "";
		}
		#endregion

		#region Database properties and model
		public virtual DatabaseProperties CheckDefaultDatabaseProperties(string connectionString, DatabaseProperties databaseProperties)
		{
			return databaseProperties;
		}

		public void CheckDatabaseProperties(string connectionString, DatabaseProperties databaseProperties)
		{
			CheckDefaultDatabaseProperties(connectionString, databaseProperties);
		}

		/// <summary>
		/// The model operation the database needs: all model scripts when the model is not
		/// installed, those of later versions when it is older, null when it is up to date.
		/// </summary>
		public ModelOperation CheckModel(string connectionString, string modelPrefix, string initialCatalog)
		{
			if (string.IsNullOrEmpty(modelPrefix))
				return null;
			string installed = product.GetModelVersion(connectionString, initialCatalog);
			List<Script> scripts = new List<Script>();
			foreach (Script script in product.ModelScripts)
			{
				if (installed == null || Product.CompareVersions(script.Version, installed) > 0)
					scripts.Add(script);
			}
			BLEDatabase.history.InfoFormat("Model {0}: installed {1}, {2} script(s) to run", modelPrefix, installed, scripts.Count);
			return scripts.Count > 0 ? new ModelOperation(this, scripts.ToArray()) : null;
		}

		public virtual ScriptInterpreter GetScriptInterpreter(DatabaseProperties databaseProperties, DBAccount dbAccount, Type scriptType)
		{
			if (typeof(ScriptModelCustomTool).Name == scriptType.Name)
				return new ScriptInterpreterCustomTool();
			return new ScriptInterpreterSqlCmd();
		}
		#endregion

		#region Database creation and accounts
		public abstract void CreateDatabase(BLEItemDataLink dataLink, DatabaseProperties databaseProperties);

		/// <summary>	Storage units beyond the DATA unit the database is created with. </summary>
		protected virtual void CreateLogicalUnits(DatabaseProperties databaseProperties)
		{
		}

		public abstract string UpdateDBOScriptName	{ get; }
		public abstract string UpdateUserScriptName	{ get; }
		public abstract string CreateDBOScriptName	{ get; }
		public abstract string CreateUserScriptName	{ get; }

		/// <summary>	Folder of the account scripts: &lt;DBMS path&gt;scripts. </summary>
		protected string ScriptsDirectory
		{
			get { return BLEDatabase.DBMSPath + "scripts"; }
		}

		/// <summary>
		/// The account script with its $(DATABASE), $(LOGIN), $(PASSWORD) and $(NTACCOUNT)
		/// variables set, written to the package folder under the catalog's name.
		/// </summary>
		protected Script PrepareScript(string scriptName, DatabaseProperties databaseProperties, DBAccount account, string ntAccount)
		{
			string text = File.ReadAllText(ScriptsDirectory + @"\" + scriptName);
			text = text.Replace("$(DATABASE)", databaseProperties.InitialCatalog)
					   .Replace("$(LOGIN)", account != null ? account.Name : "")
					   .Replace("$(PASSWORD)", account != null ? account.Password : "")
					   .Replace("$(NTACCOUNT)", ntAccount ?? "");
			string path = BLEDatabase.PackagePath + @"\" + databaseProperties.InitialCatalog + "_" + scriptName;
			File.WriteAllText(path, text);
			return new Script(path);
		}

		/// <summary>	Runs the account script as dba. </summary>
		protected void RunAccountScript(string scriptName, DatabaseProperties databaseProperties, DBAccount account, string ntAccount)
		{
			BLEDatabase.history.InfoFormat("{0} for {1} on {2}", scriptName, account != null ? account.Name : ntAccount, databaseProperties.InitialCatalog);
			Script script = PrepareScript(scriptName, databaseProperties, account, ntAccount);
			GetScriptInterpreter(databaseProperties, databaseProperties.DBA, typeof(Script)).Execute(script, databaseProperties, databaseProperties.DBA);
		}

		/// <summary>	Creates the dbo login and makes it owner of the database (update when it exists). </summary>
		public virtual void CreateDBO(DatabaseProperties databaseProperties)
		{
			bool exists = UserExists(Operation, databaseProperties, databaseProperties.DBO.Name);
			RunAccountScript(exists ? UpdateDBOScriptName : CreateDBOScriptName, databaseProperties, databaseProperties.DBO, null);
		}

		/// <summary>	Creates the functional users login and grants it the database (update when it exists). </summary>
		public virtual void CreateUser(DatabaseProperties databaseProperties)
		{
			CreateUser(databaseProperties, databaseProperties.User, "");
		}

		public virtual void CreateUser(DatabaseProperties databaseProperties, DBAccount dbAccount, string ntAccount)
		{
			bool exists = UserExists(Operation, databaseProperties, dbAccount.Name);
			RunAccountScript(exists ? UpdateUserScriptName : CreateUserScriptName, databaseProperties, dbAccount, ntAccount);
		}

		/// <summary>	The account scripts a dba who may create databases but not logins runs by hand. </summary>
		protected Script[] GetScriptsToExecuteForManageUsersManually(DatabaseProperties databaseProperties)
		{
			string path = BLEDatabase.PackagePath + @"\" + databaseProperties.InitialCatalog + "_ManageUsers.sql";
			return new Script[] { new Script(path) };
		}

		/// <summary>	Writes the dbo and user scripts, with their variables set, into the first script file. </summary>
		protected void PrepareManageUsersManually(DatabaseProperties databaseProperties, Script[] scriptsToExecute)
		{
			Script dbo	= PrepareScript(CreateDBOScriptName, databaseProperties, databaseProperties.DBO, null);
			Script user	= PrepareScript(CreateUserScriptName, databaseProperties, databaseProperties.User, "");
			File.WriteAllText(scriptsToExecute[0].Path, File.ReadAllText(dbo.Path) + Environment.NewLine + "GO" + Environment.NewLine + File.ReadAllText(user.Path));
		}

		/// <summary>	The number of a size such as "50" or "50MB"; 0 when there is none. </summary>
		protected static int ConvertSizeToInt32(string size)
		{
			int number = FindDatabaseFactory.MajorNumber(size);
			return number < 0 ? 0 : number;
		}
		#endregion
	}
}
