using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using UMAPILib;

namespace MibeVio.Database
{
	/// <summary>
	/// A product that keeps a database behind a data link of its name: its ODBC data source name,
	/// the prefix of its model (the APPLICATION rows of XL_CONFIGURATION and its model scripts) and
	/// the database servers it runs on.
	/// </summary>
	public class Product
	{
		private DatabaseFactory[] databaseFactories;

		public Product(string name, string dsnName, string modelPrefix)
		{
			Name		= name;
			DsnName		= dsnName;
			ModelPrefix	= modelPrefix;
		}

		public string Name { get; private set; }

		public string DsnName { get; private set; }

		public string ModelPrefix { get; private set; }

		public virtual string FriendlyName
		{
			get { return Name; }
		}

		/// <summary>	One factory per database server version the product runs on. </summary>
		public DatabaseFactory[] AvailableDatabaseFactories
		{
			get
			{
				if (databaseFactories == null)
				{
					databaseFactories = new DatabaseFactory[] {
						new DatabaseFactoryMSSQL2000(this, null),
						new DatabaseFactoryMSSQL2005(this, null),
						new DatabaseFactoryMSSQL2008(this, null),
						new DatabaseFactoryMSSQL2012(this, null),
						new DatabaseFactoryMSSQL2014(this, null),
						new DatabaseFactoryMSSQL2016(this, null),
						new DatabaseFactoryMSSQL2017(this, null),
						new DatabaseFactoryMSSQL2019(this, null),
						new DatabaseFactoryMSSQL2022(this, null),
						new DatabaseFactoryOracle9(this, 9),
						new DatabaseFactoryOracle10(this),
						new DatabaseFactoryOracle11(this),
						new DatabaseFactoryOracle12(this),
						new DatabaseFactoryOracle18(this),
						new DatabaseFactoryOracle19(this)
					};
				}
				return databaseFactories;
			}
		}

		/// <summary>	Folder of the model scripts: &lt;DBMS path&gt;model\&lt;model prefix&gt;. </summary>
		public string ModelDirectory
		{
			get { return BLEDatabase.DBMSPath + @"model\" + ModelPrefix; }
		}

		/// <summary>
		/// The model scripts PREFIX_&lt;version&gt;.sql, in version order; none when the product has
		/// no model or the folder is missing.
		/// </summary>
		public Script[] ModelScripts
		{
			get
			{
				List<Script> scripts = new List<Script>();
				if (ModelPrefix.Length > 0 && Directory.Exists(ModelDirectory))
				{
					foreach (string file in Directory.GetFiles(ModelDirectory, ModelPrefix + "_*.sql"))
						scripts.Add(new Script(file));
					scripts.Sort((a, b) => CompareVersions(a.Version, b.Version));
				}
				return scripts.ToArray();
			}
		}

		/// <summary>	The version of the last model script; empty when there is none. </summary>
		public string ExpectedModelVersion
		{
			get
			{
				Script[] scripts = ModelScripts;
				return scripts.Length > 0 ? scripts[scripts.Length - 1].Version : "";
			}
		}

		/// <summary>
		/// The model version installed in the database (PROPERTIES of its XL_CONFIGURATION row), or
		/// null when the model is not installed.
		/// </summary>
		public string GetModelVersion(string connectionString, string initialCatalog)
		{
			DbConnection conn = UMAPIConnection.CreateAndOpenDbConnection(connectionString, initialCatalog, !string.IsNullOrEmpty(initialCatalog));
			try
			{
				DbCommand command = conn.CreateCommand("SELECT PROPERTIES FROM " + UMAPILib.Schema.TBL_XL_CONFIGURATION.Name + " WHERE APPLICATION LIKE @prefix");
				DbParameter prefix = command.CreateParameter();
				prefix.ParameterName = "@prefix";
				prefix.Value = ModelPrefix.ToUpper() + "\\_%";
				command.Parameters.Add(prefix);
				object version = command.ExecuteScalar();
				return version == null || version is DBNull ? null : version.ToString();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>	Compares dotted versions number by number ("1.10" is after "1.9"). </summary>
		public static int CompareVersions(string a, string b)
		{
			string[] pa = (a ?? "").Split('.');
			string[] pb = (b ?? "").Split('.');
			for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
			{
				int na, nb;
				int.TryParse(i < pa.Length ? pa[i] : "0", out na);
				int.TryParse(i < pb.Length ? pb[i] : "0", out nb);
				if (na != nb)
					return na.CompareTo(nb);
			}
			return 0;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>	The CS database: user management, data links and configuration. </summary>
	public class ProductCS : Product
	{
		public ProductCS() : base("CS", "cs", "XCS") { }

		public override string FriendlyName
		{
			get { return "XCS"; }
		}
	}

	/// <summary>	The U2 database, whose data is imported after its model (ProductDataU2). </summary>
	public class ProductU2 : Product
	{
		public ProductU2() : base("U2", "u2", "UN2") { }
	}

	/// <summary>	Data a product needs in its database once the model is installed. </summary>
	public abstract class ProductData
	{
		protected Product product;
		protected string language;

		public event MessageHandler Message;

		protected ProductData(Product product, string language)
		{
			this.product	= product;
			this.language	= language;
		}

		/// <summary>	Sends the text of the resource id to the listeners. </summary>
		protected void SendMessage(string messageId)
		{
			if (Message != null)
				Message(ResourceManager.GetString(messageId, true));
		}

		public abstract void Import(DatabaseFactory databaseFactory, DatabaseProperties databaseProperties, bool transaction);
	}
}
