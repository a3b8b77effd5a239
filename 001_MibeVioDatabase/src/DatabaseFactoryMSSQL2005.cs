/*
 * Manages a SQL Server 2005 instance through SMO. It opens and closes one shared Server connection
 * and answers questions about the server: authentication modes, fixed server roles, databases,
 * collations, role members and logins. It also creates new databases with a data file group and a
 * log file. Nearly every query first checks the shared connection and returns a neutral value
 * (true, false, null or an empty string) when it is null, so Connect must run first to get real
 * answers. Helpers that need a connection but find none open one and Close it again afterwards.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using log4net;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Win32;

namespace MibeVio.Database
{
	public class DatabaseFactoryMSSQL2005 : DatabaseFactoryMSSQL2000
	{
		/// <summary>
		/// Receives connect and disconnect messages; role checks and database creation write to
		/// BLEDatabase.history instead.
		/// </summary>
		protected static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The one SMO connection every member uses; null means not connected, and Close sets it
		/// back to null.
		/// </summary>
		protected Microsoft.SqlServer.Management.Smo.Server sqlServer2005;

		/// <summary>
		/// Falls back to the SQL Server 2005 native provider when the caller passes null.
		/// </summary>
		public DatabaseFactoryMSSQL2005(Product product, Provider provider) : base (product, provider != null? provider : new ProviderSQLServer2005Native())
		{			
		}

		protected override string RegistryPathDBMSVersion 
		{
			get { return "90";} 
		}

		/// <summary>
		/// Builds a new Server and picks Windows (LoginSecure) or SQL login from the account, with
		/// Datasource as the instance. When toDatabase is true the login goes straight to
		/// InitialCatalog instead of the server default. Any failure inside the try, whatever its
		/// cause, is rethrown as a login-failed error carrying the account name, and the original
		/// exception is not kept. dbgUser records the name for the role-check log lines.
		/// </summary>
		public override void Connect(DatabaseProperties databaseProperties, DBAccount dbAccount, bool toDatabase = false)
		{
			try
			{
				dbgUser = dbAccount.Name;
				sqlServer2005 = new Server();
                if (sqlServer2005 == null)
                    throw new BLEDatabaseException(__BLEDatabaseExceptions._SQLSMO);
				if (dbAccount.LoginSecure)
				{
					sqlServer2005.ConnectionContext.LoginSecure = true;
				}
				else
				{
					sqlServer2005.ConnectionContext.LoginSecure = false;
					sqlServer2005.ConnectionContext.Login = dbAccount.Name;
					sqlServer2005.ConnectionContext.Password = dbAccount.Password;
				}

				sqlServer2005.ConnectionContext.ServerInstance = databaseProperties.Datasource;
				if (toDatabase)
					sqlServer2005.ConnectionContext.DatabaseName = databaseProperties.InitialCatalog;
				sqlServer2005.ConnectionContext.Connect();
			}
			catch
			{
				throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed, new object[] { dbAccount.Name });
			}

			if (sqlServer2005 != null)
				log.InfoFormat("Connected to {0}", FriendlyName);
		}

		/// <summary>
		/// Disconnects and clears the shared connection; with nothing connected it does nothing, so
		/// repeated calls are harmless.
		/// </summary>
		public override void Close()
		{
			if (sqlServer2005 != null)
			{
				sqlServer2005.ConnectionContext.Disconnect();
				sqlServer2005 = null;
				log.InfoFormat("Disconnected from {0}", FriendlyName);
				GC.Collect();
			}
		}

		public override string FriendlyName
		{
			get 
			{
				return "Microsoft SQL Server 2005";
			}
		}

		public override bool IsFactoryAvailable
		{
			get
			{
				return isFactoryAvailable;
			}
		}

		public override string MajorVersion
		{
			get { return "09";}
        }

	    /// <summary>
	    /// Compares only the simple type name with ScriptModelCustomTool; every other script type
	    /// gets the sqlcmd interpreter.
	    /// </summary>
	    public override ScriptInterpreter GetScriptInterpreter(DatabaseProperties databaseProperties, DBAccount dbAccount, Type scriptType)
	    {
            if (typeof(ScriptModelCustomTool).Name == scriptType.Name)
	            return new ScriptInterpreterCustomTool();

	        return new ScriptInterpreterSqlCmd();
	    }

	    /// <summary>
	    /// Keeps only instances whose Version is empty or starts with '9', e.g. "9.00.1399" is kept
	    /// and "10.0.1600" dropped. If none qualify the single entry "(local)" is returned, so the
	    /// array is never empty.
	    /// </summary>
	    public override string[] ListAvailableServices()
		{
			// EnumAvailableSqlServers is a feature of SQL Server 2005
			System.Collections.ArrayList availableSQLServers = new System.Collections.ArrayList();

			DataTable dtSQLServers = Microsoft.SqlServer.Management.Smo.SmoApplication.EnumAvailableSqlServers();
			if (dtSQLServers.Rows.Count > 0)
			{
				foreach (DataRow dataRow in dtSQLServers.Rows)
				{
					if (dataRow["Version"].ToString().Length ==0 || dataRow["Version"].ToString()[0] == '9')
					{
						availableSQLServers.Add(dataRow["Name"]);
					}
				}
			}

			if (availableSQLServers.Count == 0)
			{
				availableSQLServers.Add ("(local)");
			}

			// convert to an array
			string[] databases = new string[availableSQLServers.Count];
			availableSQLServers.CopyTo(databases);

			return databases;
		}

		/// <summary>
		/// True before any connection exists; once connected, true for Integrated or Mixed login
		/// mode.
		/// </summary>
		public override bool IsNTAuthenticationSupported
		{
			get 
			{
				if (sqlServer2005 == null)
					return true;
				var serverLoginMode = sqlServer2005.Settings.LoginMode;
				if (ServerLoginMode.Integrated == serverLoginMode || ServerLoginMode.Mixed == serverLoginMode)
					return true;

				return false; 
			}
		}

		/// <summary>
		/// Same pattern for SQL logins: true when not connected, otherwise true for Normal or Mixed
		/// login mode.
		/// </summary>
		public override bool IsDBMSAuthenticationSupported
		{
			get 
			{
				if (sqlServer2005 == null)
					return true;
				var serverLoginMode = sqlServer2005.Settings.LoginMode;
				if (serverLoginMode == ServerLoginMode.Normal || ServerLoginMode.Mixed == serverLoginMode)
					return true;

				return false; 
			}
		}

		/// <summary>
		/// Reads the FixedServerRoles bit mask of the current login: true when bit 1 is set, or
		/// when bits 4 and 16 are both set. A mask of 20 (4 + 16) gives true, while 4 or 32 alone
		/// gives false. Without a connection it returns false and logs nothing.
		/// </summary>
		public override bool IsSysadmin
		{
			get
			{
				if (sqlServer2005 == null)
					return false;

				bool isSysadmin = (1 == (1 & (int)sqlServer2005.ConnectionContext.FixedServerRoles)) || 
					(4 == (4 & (int)sqlServer2005.ConnectionContext.FixedServerRoles) && 16 == (16 & (int)sqlServer2005.ConnectionContext.FixedServerRoles));

				BLEDatabase.history.InfoFormat("Is {0} sysadmin:{1}", dbgUser, isSysadmin.ToString());
				return isSysadmin;
			}
		}

		public override bool IsDbcreator
		{
			get
			{
				if (sqlServer2005 == null)
					return false;

				// True when bit 32 of the same mask is set; together with IsSysadmin this decides
				// the owner/user path in CreateDatabase.
				bool isDbcreator = (32 == (32 & (int)sqlServer2005.ConnectionContext.FixedServerRoles));

				BLEDatabase.history.InfoFormat("Is {0} dbcreator:{1}", dbgUser, isDbcreator.ToString());
				return isDbcreator;
			}
		}

		/// <summary>
		/// False when not connected, when the database is missing, or when SMO throws while reading
		/// it; otherwise SMO's IsDbOwner for the connected login.
		/// </summary>
		public override bool IsDbOwner(string initialCatalog, string user)
		{
			if (sqlServer2005 == null)
				return false;

			bool isDbOwner = false;
			try
			{
				if (sqlServer2005.Databases.Contains(initialCatalog))
					isDbOwner = sqlServer2005.Databases[initialCatalog].IsDbOwner;
			}
			catch
			{
			}

			BLEDatabase.history.InfoFormat("Is {0} dbowner of {1}:{2}", dbgUser, initialCatalog, isDbOwner.ToString());
			return isDbOwner;
		}

		/// <summary>
		/// Consults server logins only, never database users.
		/// </summary>
		public override bool UserExists(DatabaseOperation dbOperation, DatabaseProperties dbProperties,  string user)
		{
			if (sqlServer2005 == null)
				return false;

			return sqlServer2005.Logins.Contains(user);
		}

		/// <summary>
		/// Maps role members to login names. Windows users of a non-contained database map to their
		/// login, and instance-authenticated users keep their user name. Any other member keeps an
		/// empty value and is dropped. Returns null when not connected, when the database is
		/// missing or when the role has no members; if members exist but none resolve, the result
		/// is an empty array.
		/// </summary>
		public override string[] GetRoleMembers(string initialCatalog, string role)
		{
			if (sqlServer2005 == null)
				return null;

			string [] members = null;
			if (sqlServer2005.Databases.Contains(initialCatalog))
			{
				//if users are mapped to logins, then members of the role are the logins
				//else members are the users
				StringCollection roleMembers = sqlServer2005.Databases[initialCatalog].Roles[role].EnumMembers();

				//create a dictionary of logins for faster lookup
				System.Collections.Generic.Dictionary<string, string> memberDic = new System.Collections.Generic.Dictionary<string, string>(roleMembers.Count);
				foreach(string member in roleMembers)
				{
					memberDic[member] = "";
				}

				foreach(User user in sqlServer2005.Databases[initialCatalog].Users)
				{
					if (memberDic.ContainsKey(user.Name))
					{
						//Is the user a windows or an SQL user
						if (AuthenticationType.Windows == user.AuthenticationType && ContainmentType.None == user.Parent.ContainmentType)
							memberDic[user.Name] = user.Login; //windows users
						else if (AuthenticationType.Instance == user.AuthenticationType)
							memberDic[user.Name] = user.Name; //database users		
						//else skip
					}
				}
	
				if (memberDic.Count > 0)
				{
					//remove unmapped sql users and convert back to array
					var memberList = new System.Collections.Generic.List<string>(memberDic.Count);
					foreach(System.Collections.Generic.KeyValuePair<string, string> member in memberDic)
					{
						if (!String.IsNullOrWhiteSpace(member.Value))
							memberList.Add(member.Value);
					}

					//convert to an array
					members = memberList.ToArray();
				}
			}

			return members;
		}

		/// <summary>
		/// Hides master, model, msdb and tempdb regardless of case (e.g. "MSDB"). If enumeration
		/// throws partway, the names gathered so far are returned.
		/// </summary>
		override protected string[] Databases
		{
			get 
			{ 
				if (sqlServer2005 == null)
					return null; 

				// Add names of system databases to hide
				ArrayList systemDbs = new ArrayList();
				systemDbs.AddRange (new string[]{"master", "model", "msdb", "tempdb"});

				// Add names of other databases
				ArrayList databases = new ArrayList();
				try
				{
					foreach (Microsoft.SqlServer.Management.Smo.Database database in sqlServer2005.Databases)
					{
						if (! systemDbs.Contains(database.Name.ToLower())) // hide system databases
							databases.Add(database.Name);
					}
				}
				catch
				{
				}

				// convert to an array
				string[] dbNames = new string[databases.Count];
				databases.CopyTo(dbNames);

				return dbNames;
			}
		}

		public override string Collation
		{
			get 
			{
				if (sqlServer2005 == null)
					return "";

				return sqlServer2005.Information.Collation;
			}
		}

		public override string[] ListCollations
		{
			get
			{
				if (sqlServer2005 == null)
					return null;

				// Fetch names of supported collations 
				ArrayList collations = new ArrayList();
				foreach (DataRow collation in sqlServer2005.EnumCollations().Rows)
				{
					collations.Add(collation["Name"].ToString());
				}

				// convert to an array
				string[] availableCollations = new string[collations.Count];
				collations.CopyTo(availableCollations);

				return availableCollations;
			}
		}

		/// <summary>
		/// Falls back to the server collation when the database does not exist.
		/// </summary>
		public override string GetDatabaseCollation(string initialCatalog)
		{
			if (sqlServer2005 == null)
				return "";

			if (sqlServer2005.Databases.Contains(initialCatalog))
				return sqlServer2005.Databases[initialCatalog].Collation;
			else
				return this.Collation;
		}

		/// <summary>
		/// Returns the master database folder with a trailing backslash, e.g. "D:\SQL\Data" becomes
		/// "D:\SQL\Data\". It connects and later closes only when no connection exists; any failure
		/// yields an empty string.
		/// </summary>
		public override string GetLogicalUnitDefaultLocation(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			string defaultLocation = "";
			bool connect = false;
			try
			{
				if (sqlServer2005 == null) 
				{
					Connect(databaseProperties, dbAccount);
					connect = true;
				}

				defaultLocation = sqlServer2005.Information.MasterDBPath + "\\";
			}
			catch
			{
			}

			if (connect) 
			{
				Close();
			}

			return defaultLocation;
		}

		/// <summary>
		/// For an existing database, marks each logical unit matching one of its file groups as not
		/// updatable. Upper-cased group names map as follows: PRIMARY to the DATA unit, INDEX to
		/// INDEX, DATA to DATA2, and any other group to the unit of that name if one exists. A
		/// blank catalog returns the properties untouched, and errors are swallowed.
		/// </summary>
		public override DatabaseProperties CheckDefaultDatabaseProperties(string connectionString, DatabaseProperties databaseProperties)
		{
			if (databaseProperties.InitialCatalog.Trim().Length == 0)
				return databaseProperties;

			bool connect = false;
			try
			{
				if (sqlServer2005 == null)
				{
					Connect(databaseProperties, databaseProperties.DBA);
					connect = true;
				}

				if (sqlServer2005.Databases.Contains(databaseProperties.InitialCatalog))
				{
					foreach (Microsoft.SqlServer.Management.Smo.FileGroup fileGroup in sqlServer2005.Databases[databaseProperties.InitialCatalog].FileGroups)
					{
						if (fileGroup != null)
						{
							string fileName = fileGroup.Name;
							fileName = fileName.ToUpper();

							//Search for logical unit of type LogicalUnitTypePrimary.
							DatabaseProperties.LogicalUnit logicalUnit = null;
							if ("PRIMARY" == fileName)
							{
								logicalUnit = databaseProperties.GetLogicalUnitByType("DATA", fileName);
								logicalUnit.Updatable = false;
							}
							else if ("INDEX" == fileName)
							{
								logicalUnit = databaseProperties.GetLogicalUnitByType("INDEX", fileName);
								logicalUnit.Updatable = false;
							}
							else if ("DATA" == fileName)
							{
								logicalUnit = databaseProperties.GetLogicalUnitByType("DATA2", fileName);
								logicalUnit.Updatable = false;
							}
							else
							{
								logicalUnit = databaseProperties.GetLogicalUnitByName(fileName, null);
								if (logicalUnit != null)
								{
									logicalUnit.Updatable = false;
								}
							}
						}
					}
				}
			}
			catch
			{
			}

			if (connect)
			{
				Close();
			}

			return databaseProperties;
		}

		/// <summary>
		/// Runs in a fixed order: connect if needed, refuse an existing name, then build the
		/// database with the DATA unit's file group and a log file. Next come collation, the
		/// version hook and Create, then closing a self-opened connection, CreateLogicalUnits, and
		/// a reconnect for owner and user setup. The duplicate-name check is outside the try, so
		/// its exception reaches the caller unchanged. Later errors are logged and rethrown as a
		/// plain Exception holding only the message. The final connection stays open.
		/// </summary>
		public override void CreateDatabase(BLEItemDataLink dataLink, DatabaseProperties databaseProperties)
		{
			bool connect = false;
			// if there's no connection already...
			if (sqlServer2005 == null)
			{
				// Connect to database
				Connect(databaseProperties, databaseProperties.DBA);
				connect = true;
			}
            var databasePropertiesMSSQL = (DatabasePropertiesMSSQL)databaseProperties;
			if (sqlServer2005.Databases.Contains(databaseProperties.InitialCatalog))
			{
				throw new BLEDatabaseException(__BLEDatabaseExceptions._DatabaseAlreadyExists);
			}

			try
			{
				Microsoft.SqlServer.Management.Smo.Database database = new Microsoft.SqlServer.Management.Smo.Database();
				database.Parent = sqlServer2005;
				database.Name = databaseProperties.InitialCatalog;

                // With a connection present this only reads the master folder, which becomes the
                // log folder unless the DATA unit has a Location.
                var owner = GetLogicalUnitDefaultLocation(null,null);
				DatabaseProperties.LogicalUnit logicalUnit = databaseProperties.GetLogicalUnitByType("DATA", null);
				if (logicalUnit!=null)
				{
					AddLogicalUnit(database, logicalUnit);
				}

				// Define a Log file.
				LogFile file = new LogFile();

				// create a unique name
				string logicalName = databaseProperties.InitialCatalog + "Log";
				file.Name = logicalName;
				file.Parent = database;

				// create a Unique Path & Physical Filename
				string defaultLocation = owner;

				// Example: DATA Location "E:\db" and catalog "Sales" give E:\db\SalesLog.ldf.
				DatabaseProperties.LogicalUnit oni = databaseProperties.GetLogicalUnitByType("DATA", null);
				if (oni != null && oni.Location.Trim().Length > 0)
				{
					defaultLocation = oni.Location.Trim();
					if (!defaultLocation.EndsWith("\\"))
						defaultLocation += "\\";
				}

				var oriPhysicalName = defaultLocation + logicalName + ".ldf";

				BLEDatabase.history.DebugFormat("LogFile physical name:{0}", oriPhysicalName);

				file.FileName = oriPhysicalName;
				// SMO sizes are in KB: the log starts at 2048 KB and grows 2048 KB at a time.
				file.Size = 2048.0;
				file.GrowthType = Microsoft.SqlServer.Management.Smo.FileGrowthType.KB;
				file.Growth = 2048.0;
				database.LogFiles.Add(file);
 
				if (databasePropertiesMSSQL.Collation != "")
				{
					BLEDatabase.history.DebugFormat("Collation:{0}", databasePropertiesMSSQL.Collation);
					database.Collation = databasePropertiesMSSQL.Collation;
				}

				BLEDatabase.history.DebugFormat("Add database");
				// Runs before Create so that version-specific settings, such as the containment
				// type from DatabaseFactoryMSSQL2012, are part of the creation.
				SetFactorySpecificDatabaseProperties(database, databaseProperties);
				// Create the database.
				database.Create();

				if (connect)
				{
					Close();
				}

				CreateLogicalUnits(databaseProperties);

				Connect(databaseProperties, databaseProperties.DBA);
				// A dbcreator that is not sysadmin gets the scripts prepared for a manual run and
				// must confirm a dialog showing the first script's path; Cancel throws an error
				// naming that path. Other logins get owner and user created directly.
				if (IsDbcreator && !IsSysadmin)
				{
					var scriptsToExecute = GetScriptsToExecuteForManageUsersManually(databaseProperties);
					PrepareManageUsersManually(databaseProperties,scriptsToExecute);

					// In the 300 x 200 form both buttons sit 30 pixels above the bottom edge; OK
					// ends 20 pixels left of centre and Cancel starts at x = 150. With integer
					// division the path box is 245 x 66 and the label 245 x 50.
					int width = 300;
					int height = 200;

					Form window = new Form();
					Button btn1 = new Button();
					Button btn2 = new Button();
					TextBox tb = new TextBox();
					Label lb = new Label();

					btn1.Text = ResourceManager.GetString("ManageUsersManually.Ok", true);
					btn1.AutoSize = true;
					btn1.Location = new System.Drawing.Point(width/2 - btn1.Width - 20, height - 30);
					btn1.DialogResult = DialogResult.OK;

					btn2.Text = ResourceManager.GetString("ManageUsersManually.Cancel", true);
					btn2.AutoSize = true;
					btn2.Location = new System.Drawing.Point(width/2, height - 30);
					btn2.DialogResult = DialogResult.Cancel;

					tb.Text = scriptsToExecute[0].Path;
					tb.AutoSize = true;
					tb.Multiline = true;
					tb.ReadOnly = true;
					tb.Size = new System.Drawing.Size(width - 55, height / 3);
					tb.Location = new System.Drawing.Point(20, 80);

					lb.Size = new System.Drawing.Size(width - 55, height/4);
					lb.Text = string.Format(ResourceManager.GetString("ManageUsersManually.Text", true), databaseProperties.InitialCatalog);
					lb.Location = new System.Drawing.Point(20, 25);

					window.Text = ResourceManager.GetString("ManageUsersManually.Title", true);
					window.Size = new System.Drawing.Size(width, height);
					window.AutoSize = true;
					window.AutoSizeMode = AutoSizeMode.GrowOnly;
					window.HelpButton = false;
					window.FormBorderStyle = FormBorderStyle.FixedDialog;
					window.MaximizeBox = false;
					window.MinimizeBox = false;
					window.AcceptButton = btn1;
					window.CancelButton = btn2;
					window.StartPosition = FormStartPosition.CenterScreen;
					window.Controls.Add(lb);
					window.Controls.Add(tb);
					window.Controls.Add(btn1);
					window.Controls.Add(btn2);
					if (window.ShowDialog() != DialogResult.OK)
					{
						throw new Exception(string.Format(ResourceManager.GetString("ManageUsersManually.Error", true), scriptsToExecute[0].Path));
					}
				}
				else
				{
					CreateDBO(databaseProperties);
					CreateUser(databaseProperties);
				}
			}
			catch (COMException ce)
			{
				BLEDatabase.history.ErrorFormat(ce, "Exception in CreateDatabase:{0}", ce.Message);
				throw new Exception(ce.Message);
			}
			catch (Exception ex)
			{
				BLEDatabase.history.ErrorFormat(ex, "Exception in CreateDatabase:{0}, InnerException in CreateDatabase:{1}", ex.Message, ex.InnerException?.Message ?? "");
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Empty hook called by CreateDatabase just before Create.
		/// </summary>
		virtual protected void SetFactorySpecificDatabaseProperties(Microsoft.SqlServer.Management.Smo.Database database, DatabaseProperties databaseProperties)
		{
		}

		/// <summary>
		/// Reuses the file group named after the unit, or adds a new rows file group. The data
		/// file's logical name is Physical_Name without its extension. Location gains a trailing
		/// backslash on the logical unit itself. Sizes are multiplied by 1024 for SMO's KB, so an
		/// Initial_Size converting to 50 becomes 51200 KB.
		/// </summary>
		private void AddLogicalUnit(Microsoft.SqlServer.Management.Smo.Database database, DatabaseProperties.LogicalUnit logicalUnit)
		{
			Microsoft.SqlServer.Management.Smo.FileGroup fileGroup = database.FileGroups[logicalUnit.Name];
			if (null == fileGroup)
			{
				fileGroup = new Microsoft.SqlServer.Management.Smo.FileGroup();
				fileGroup.Name = logicalUnit.Name;
				fileGroup.Parent = database;
				fileGroup.FileGroupType = FileGroupType.RowsFileGroup;
				fileGroup.IsFileStream = false;
                // AutogrowAllFiles is set only when MajorVersion is exactly "13", "14", "15" or
                // "16".
                if (string.Compare(MajorVersion, "16") == 0 || string.Compare(MajorVersion, "15") == 0 || string.Compare(MajorVersion, "14") == 0 || string.Compare(MajorVersion, "13") == 0)
                    fileGroup.AutogrowAllFiles = true;
				database.FileGroups.Add(fileGroup);
			}

			Microsoft.SqlServer.Management.Smo.DataFile dataFile = new Microsoft.SqlServer.Management.Smo.DataFile();

			// create a unique name
			string logicalName = System.IO.Path.GetFileNameWithoutExtension(logicalUnit.Physical_Name);
			dataFile.Name = logicalName;
			dataFile.Parent = fileGroup;
			if (!logicalUnit.Location.EndsWith("\\"))
				logicalUnit.Location += "\\";
			var oriPhysicalName = logicalUnit.Location + logicalUnit.Physical_Name;
			
			BLEDatabase.history.DebugFormat("DBFile physical name:{0}", oriPhysicalName);

			dataFile.FileName = oriPhysicalName;
			dataFile.IsPrimaryFile = true;

			int initialSize = ConvertSizeToInt32(logicalUnit.Initial_Size);
			dataFile.Size = initialSize * 1024;
			dataFile.GrowthType = Microsoft.SqlServer.Management.Smo.FileGrowthType.KB;
			int fileGrowth = ConvertSizeToInt32(logicalUnit.File_Growth);
			dataFile.Growth = fileGrowth*1024;

			if (fileGroup != null)
			{
				fileGroup.Files.Add(dataFile);
			}
		}

		/// <summary>
		/// Script file names for owner and user creation and update; the 2012 factory returns its
		/// own.
		/// </summary>
		public override string UpdateDBOScriptName 
		{
			get { return "UpdateDBO2005.sql"; }
		}
		public override string UpdateUserScriptName 
		{
			get { return "UpdateUser2005.sql"; }
		}
		public override string CreateDBOScriptName 
		{
			get { return "CreateDBO2005.sql"; }
		}
		public override string CreateUserScriptName 
		{
			get { return "CreateUser2005.sql"; }
		}
	}
}
