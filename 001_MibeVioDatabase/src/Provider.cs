using System;
using System.Text;

namespace MibeVio.Database
{
	/// <summary>	An OLE DB provider a data link connects through, with its ODBC driver. </summary>
	public class Provider
	{
		public Provider(string name, string friendlyName, string odbcDriver)
		{
			Name			= name;
			FriendlyName	= friendlyName;
			ODBCDriver		= odbcDriver;
		}

		public string Name { get; private set; }

		public string FriendlyName { get; private set; }

		public string ODBCDriver { get; private set; }

		/// <summary>	New, empty properties of the kind this provider's databases have. </summary>
		public virtual DatabaseProperties NewDatabaseProperties
		{
			get { return new DatabaseProperties(); }
		}

		/// <summary>	Whether both providers reach the same kind of server. </summary>
		public virtual bool IsSameDBMS(Provider other)
		{
			return other != null && GetType() == other.GetType();
		}

		/// <summary>	OLE DB connection string to the database with the account. </summary>
		public virtual string BuildConnectionString(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			StringBuilder connectionString = new StringBuilder();
			connectionString.AppendFormat("Provider={0};Data Source={1};", Name, databaseProperties.Datasource);
			if (!string.IsNullOrEmpty(databaseProperties.InitialCatalog))
				connectionString.AppendFormat("Initial Catalog={0};", databaseProperties.InitialCatalog);
			if (dbAccount.LoginSecure)
				connectionString.Append("Integrated Security=SSPI;");
			else
				connectionString.AppendFormat("User ID={0};Password={1};", dbAccount.Name, dbAccount.Password);
			if (!string.IsNullOrEmpty(databaseProperties.ExtraParameters))
				connectionString.Append(databaseProperties.ExtraParameters);
			return connectionString.ToString();
		}

		public override string ToString()
		{
			return FriendlyName;
		}
	}

	/// <summary>	SQL Server through the generic OLE DB provider. </summary>
	public class ProviderMSSQLServer : Provider
	{
		public ProviderMSSQLServer() : this("SQLOLEDB", "Microsoft OLE DB Provider for SQL Server", "SQL Server")
		{
		}

		protected ProviderMSSQLServer(string name, string friendlyName, string odbcDriver) : base(name, friendlyName, odbcDriver)
		{
		}

		public override DatabaseProperties NewDatabaseProperties
		{
			get { return new DatabasePropertiesMSSQL(); }
		}

		/// <summary>	Every SQL Server provider reaches SQL Server. </summary>
		public override bool IsSameDBMS(Provider other)
		{
			return other is ProviderMSSQLServer;
		}
	}

	public class ProviderSQLServer2005Native : ProviderMSSQLServer
	{
		public ProviderSQLServer2005Native() : base("SQLNCLI", "SQL Native Client", "SQL Native Client") { }
	}

	public class ProviderSQLServer2008Native : ProviderMSSQLServer
	{
		public ProviderSQLServer2008Native() : base("SQLNCLI10", "SQL Server Native Client 10.0", "SQL Server Native Client 10.0") { }
	}

	public class ProviderSQLServer2012Native : ProviderMSSQLServer
	{
		public ProviderSQLServer2012Native() : base("SQLNCLI11", "SQL Server Native Client 11.0", "SQL Server Native Client 11.0") { }
	}

	public class ProviderSQLServer2014Native : ProviderMSSQLServer
	{
		public ProviderSQLServer2014Native() : base("SQLNCLI11", "SQL Server Native Client 11.0 (2014)", "SQL Server Native Client 11.0") { }
	}

	public class ProviderSQLServer2016Native : ProviderMSSQLServer
	{
		public ProviderSQLServer2016Native() : base("MSOLEDBSQL", "Microsoft OLE DB Driver for SQL Server (2016)", "ODBC Driver 13 for SQL Server") { }
	}

	public class ProviderSQLServer2017Native : ProviderMSSQLServer
	{
		public ProviderSQLServer2017Native() : base("MSOLEDBSQL", "Microsoft OLE DB Driver for SQL Server (2017)", "ODBC Driver 13 for SQL Server") { }
	}

	public class ProviderSQLServer2019Native : ProviderMSSQLServer
	{
		public ProviderSQLServer2019Native() : base("MSOLEDBSQL", "Microsoft OLE DB Driver for SQL Server (2019)", "ODBC Driver 17 for SQL Server") { }
	}

	public class ProviderSQLServer2022Native : ProviderMSSQLServer
	{
		public ProviderSQLServer2022Native() : base("MSOLEDBSQL", "Microsoft OLE DB Driver for SQL Server (2022)", "ODBC Driver 17 for SQL Server") { }
	}

	/// <summary>	Oracle through the Oracle OLE DB provider. </summary>
	public class ProviderOracle : Provider
	{
		public ProviderOracle() : base("OraOLEDB.Oracle", "Oracle Provider for OLE DB", "Oracle in OraClient") { }

		/// <summary>	Oracle has no catalog: the account's schema is the database. </summary>
		public override string BuildConnectionString(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			string connectionString = string.Format("Provider={0};Data Source={1};", Name, databaseProperties.Datasource);
			if (dbAccount.LoginSecure)
				connectionString += "OSAuthent=1;";
			else
				connectionString += string.Format("User ID={0};Password={1};", dbAccount.Name, dbAccount.Password);
			return connectionString + databaseProperties.ExtraParameters;
		}
	}
}
