/*
 * Declares the Oracle factories for versions 10, 11 and 12, each derived from
 * DatabaseFactoryOracle9. Each one passes its version number as the second argument of the base
 * constructor and overrides only the display name and MajorVersion, so all other behaviour comes
 * from DatabaseFactoryOracle9 unchanged.
 */
using log4net;
using Microsoft.Win32;

namespace MibeVio.Database
{
    public class DatabaseFactoryOracle10 : DatabaseFactoryOracle9
    {
        public DatabaseFactoryOracle10(Product product) : base(product, 10) {}

        public override string FriendlyName
        {
            get 
            { 
                return "Oracle 10g";
            }
        }

        public override string MajorVersion
        {
            get { return "10";}
        }
    }

    public class DatabaseFactoryOracle11 : DatabaseFactoryOracle9
    {
        public DatabaseFactoryOracle11(Product product) : base(product, 11) {}

        public override string FriendlyName
        {
            get 
            { 
                return "Oracle 11g";
            }
        }

        public override string MajorVersion
        {
            get { return "11";}
        }
    }

    public class DatabaseFactoryOracle12 : DatabaseFactoryOracle9
    {
        public DatabaseFactoryOracle12(Product product) : base(product, 12) {}

        public override string FriendlyName
        {
            get 
            { 
                return "Oracle 12c";
            }
        }

        public override string MajorVersion
        {
            get { return "12";}
        }
    }
}
