using System;
using System.Data.Common;
using UMAPILib;

namespace MibeVio.Database
{
	/// <summary>
	/// Factory for SQL Server 2000, through the generic provider and plain connections; the later
	/// SQL Server factories derive from it.
	/// </summary>
	public class DatabaseFactoryMSSQL2000 : DatabaseFactory
	{
		public DatabaseFactoryMSSQL2000(Product product, Provider provider) : base(product, provider != null ? provider : new ProviderMSSQLServer())
		{
		}

		public override string FriendlyName
		{
			get { return "Microsoft SQL Server 2000"; }
		}

		public override string MajorVersion
		{
			get { return "08"; }
		}

		protected override string RegistryPathDBMSVersion
		{
			get { return "80"; }
		}

		/// <summary>	Creates the database with its DATA unit, then the dbo and users accounts, as dba. </summary>
		public override void CreateDatabase(BLEItemDataLink dataLink, DatabaseProperties databaseProperties)
		{
			Connect(databaseProperties, databaseProperties.DBA);
			try
			{
				string catalog = "[" + databaseProperties.InitialCatalog.Replace("]", "]]") + "]";
				DatabaseProperties.LogicalUnit data = databaseProperties.GetLogicalUnitByType("DATA", null);
				string command = "CREATE DATABASE " + catalog;
				if (data != null && data.Location.Trim().Length > 0 && data.Physical_Name.Length > 0)
				{
					string location = data.Location.Trim().EndsWith("\\") ? data.Location.Trim() : data.Location.Trim() + "\\";
					command += string.Format(" ON PRIMARY (NAME = N'{0}', FILENAME = N'{1}', SIZE = {2}MB, FILEGROWTH = {3}MB)",
						System.IO.Path.GetFileNameWithoutExtension(data.Physical_Name).Replace("'", "''"),
						(location + data.Physical_Name).Replace("'", "''"),
						ConvertSizeToInt32(data.Initial_Size), ConvertSizeToInt32(data.File_Growth));
				}
				BLEDatabase.history.DebugFormat("Add database:{0}", command);
				DbCommand create = connection.CreateCommand(command);
				create.ExecuteNonQuery();
			}
			finally
			{
				Close();
			}
			CreateDBO(databaseProperties);
			CreateUser(databaseProperties);
		}

		public override string UpdateDBOScriptName	{ get { return "UpdateDBO.sql"; } }
		public override string UpdateUserScriptName	{ get { return "UpdateUser.sql"; } }
		public override string CreateDBOScriptName	{ get { return "CreateDBO.sql"; } }
		public override string CreateUserScriptName	{ get { return "CreateUser.sql"; } }
	}
}
