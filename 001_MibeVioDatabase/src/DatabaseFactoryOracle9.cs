using System;

namespace MibeVio.Database
{
	/// <summary>
	/// Factory for Oracle 9i, base of the later Oracle factories: the product database is the
	/// schema of the dbo account, created with its tablespace by the account scripts run by sqlplus.
	/// </summary>
	public class DatabaseFactoryOracle9 : DatabaseFactory
	{
		protected int version;

		public DatabaseFactoryOracle9(Product product, int version) : base(product, new ProviderOracle())
		{
			this.version = version;
		}

		public override string FriendlyName
		{
			get { return "Oracle 9i"; }
		}

		public override string MajorVersion
		{
			get { return "9"; }
		}

		/// <summary>	Oracle client of the version (registry key of its home). </summary>
		protected override string RegistryPathDBMSVersion
		{
			get { return version.ToString(); }
		}

		protected override bool CheckIsClientInstalled()
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ORACLE");
			if (key == null)
				return false;
			key.Close();
			return true;
		}

		public override ScriptInterpreter GetScriptInterpreter(DatabaseProperties databaseProperties, DBAccount dbAccount, Type scriptType)
		{
			if (typeof(ScriptModelCustomTool).Name == scriptType.Name)
				return new ScriptInterpreterCustomTool();
			return new ScriptInterpreterSqlPlus();
		}

		/// <summary>	Creates the dbo schema (with its tablespace) and the users account, as dba. </summary>
		public override void CreateDatabase(BLEItemDataLink dataLink, DatabaseProperties databaseProperties)
		{
			CreateDBO(databaseProperties);
			CreateUser(databaseProperties);
		}

		public override string UpdateDBOScriptName	{ get { return "UpdateDBOOracle.sql"; } }
		public override string UpdateUserScriptName	{ get { return "UpdateUserOracle.sql"; } }
		public override string CreateDBOScriptName	{ get { return "CreateDBOOracle.sql"; } }
		public override string CreateUserScriptName	{ get { return "CreateUserOracle.sql"; } }
	}
}
