using System;
using System.Collections.Generic;

namespace MibeVio.Database
{
	/// <summary>
	/// Properties of a product database: server, catalog, accounts (dba administers the server, dbo
	/// owns the database, users is the functional account) and its storage units.
	/// </summary>
	public class DatabaseProperties
	{
		/// <summary>	A storage unit (file group / tablespace) of the database. </summary>
		public class LogicalUnit
		{
			public LogicalUnit(string type, string name)
			{
				Type = type;
				Name = name;
			}

			/// <summary>	DATA, DATA2, INDEX or a product-specific type. </summary>
			public string Type { get; set; }
			public string Name { get; set; }
			public string Location { get; set; } = "";
			public string Physical_Name { get; set; } = "";
			/// <summary>	Sizes in MB. </summary>
			public string Initial_Size { get; set; } = "50";
			public string File_Growth { get; set; } = "10";
			/// <summary>	False once the unit exists in the database. </summary>
			public bool Updatable { get; set; } = true;
		}

		private DBAccount dba;
		private readonly List<LogicalUnit> logicalUnits = new List<LogicalUnit>();

		public string Datasource { get; set; } = "";
		public string InitialCatalog { get; set; } = "";
		public string ExtraParameters { get; set; } = "";
		public string ServerVersion { get; set; } = "";
		public string ConnectionString { get; set; } = "";

		public DBAccount DBA
		{
			get { return dba; }
			set
			{
				dba = value;
				if (dba != null)
					dba.IsDBA = true;
			}
		}

		public DBAccount DBO { get; set; }

		public DBAccount User { get; set; }

		/// <summary>	The account kept under the data link account name dba, dbo or users; null for others. </summary>
		public DBAccount GetUser(string name)
		{
			switch ((name ?? "").ToLowerInvariant())
			{
				case "dba":		return DBA;
				case "dbo":		return DBO;
				case "users":	return User;
			}
			return null;
		}

		public List<LogicalUnit> LogicalUnits
		{
			get { return logicalUnits; }
		}

		/// <summary>
		/// The first unit of the type; when there is none and a name is given, a unit of that type
		/// and name is added.
		/// </summary>
		public LogicalUnit GetLogicalUnitByType(string type, string name)
		{
			LogicalUnit unit = logicalUnits.Find(u => string.Equals(u.Type, type, StringComparison.OrdinalIgnoreCase));
			if (unit == null && name != null)
			{
				unit = new LogicalUnit(type, name);
				logicalUnits.Add(unit);
			}
			return unit;
		}

		/// <summary>
		/// The unit of that name; when there is none and a type is given, a unit of that type and
		/// name is added.
		/// </summary>
		public LogicalUnit GetLogicalUnitByName(string name, string type)
		{
			LogicalUnit unit = logicalUnits.Find(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
			if (unit == null && type != null)
			{
				unit = new LogicalUnit(type, name);
				logicalUnits.Add(unit);
			}
			return unit;
		}
	}

	/// <summary>	SQL Server database properties. </summary>
	public class DatabasePropertiesMSSQL : DatabaseProperties
	{
		public DatabasePropertiesMSSQL()
		{
			GetLogicalUnitByType("DATA", "PRIMARY");
		}

		/// <summary>	Empty: the server collation. </summary>
		public string Collation { get; set; } = "";

		public bool IsODBCConnection { get; set; }

		public bool IsAvailabilityGroup { get; set; }

		/// <summary>	Null while not known. </summary>
		public bool? IsDatabaseContained { get; set; }
	}
}
