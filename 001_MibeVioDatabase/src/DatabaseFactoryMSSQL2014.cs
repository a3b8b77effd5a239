/*
 * Gives SQL Server 2014 its own default provider, display name, registry version "120" and major
 * version "12", and inherits everything else, including contained-database support.
 */
using Microsoft.Win32;

namespace MibeVio.Database
{
	public class DatabaseFactoryMSSQL2014 : DatabaseFactoryMSSQL2012
	{
		public DatabaseFactoryMSSQL2014(Product product, Provider provider) : base (product, provider != null ? provider : new ProviderSQLServer2014Native())
		{
		}

		public override string FriendlyName
		{
			get
			{
				return "Microsoft SQL Server 2014";
			}
		}

		protected override string RegistryPathDBMSVersion
		{
			get { return "120"; }
		}

		public override string MajorVersion
		{
			get { return "12"; }
		}
	}
}
