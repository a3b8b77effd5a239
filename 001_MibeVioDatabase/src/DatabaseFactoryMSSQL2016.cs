/*
 * Registers SQL Server 2016 as a variant of the 2012 factory: the constructor substitutes a 2016
 * native provider when the caller passes none, and three overrides supply the display name and
 * version strings.
 */
using Microsoft.Win32;

namespace MibeVio.Database
{
    ///	<summary>	Database factory for MSSQL 2016 products. </summary>
    public class DatabaseFactoryMSSQL2016 : DatabaseFactoryMSSQL2012
    {
        ///	<summary>	Constructor. </summary>
        public DatabaseFactoryMSSQL2016(Product product, Provider provider) : base(product, (null != provider) ? provider : new ProviderSQLServer2016Native())
        {
        }

        public override string FriendlyName { get { return "Microsoft SQL Server 2016"; } }

        protected override string RegistryPathDBMSVersion { get { return "130"; } }

        public override string MajorVersion { get { return "13"; } }
    }
}
