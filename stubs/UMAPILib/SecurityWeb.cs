// Stand-in for SageIDSecurityWeb, SageIDV2SecurityWeb and SAMLSecurityWeb of the UMAPILib COM
// library: the settings of the external identity providers of a workgroup, kept in UM_PARAMS.
// No identity provider is reached.
namespace UMAPILib
{
    public class SageIDSecurityWeb : BaseObject
    {
        public SageIDSecurityWeb(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
        }
    }

    public class SageIDV2SecurityWeb : BaseObject
    {
        public SageIDV2SecurityWeb(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
        }
    }

    public class SAMLSecurityWeb : BaseObject
    {
        public SAMLSecurityWeb(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
        }
    }
}
