/*
 * Gives SQL Server 2008 its own default provider, display name, registry version "100" and major
 * version "10", and reuses all other 2005 SMO behaviour unchanged.
 */
using Microsoft.Win32;

namespace MibeVio.Database
{
	public class DatabaseFactoryMSSQL2008 : DatabaseFactoryMSSQL2005
	{
		public DatabaseFactoryMSSQL2008(Product product, Provider provider) : base (product, provider != null? provider : new ProviderSQLServer2008Native())
		{
		}

		public override string FriendlyName
		{
			get 
			{
				return "Microsoft SQL Server 2008";
			}
		}

		public override bool IsFactoryAvailable
		{
			get
			{
				return isFactoryAvailable;
			}
		}

		protected override string RegistryPathDBMSVersion
		{
			get { return "100"; }
		}

		public override string MajorVersion
		{
			get { return "10";}
		}
	}
}
