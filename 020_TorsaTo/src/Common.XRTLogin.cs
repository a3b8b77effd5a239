using remoteclient;

namespace XRTLogin
{
    /// <summary>
    /// Workgroup login helper: hands back the connection string of a workgroup's data links,
    /// read from the XDLO data-link server.
    /// </summary>
    public class Login
    {
        /// <summary>
        /// Connection string of the workgroup's XCS ("CS") data link; throws when the workgroup
        /// is not an XDLO data-link group.
        /// </summary>
        public string getWorkgroupXCSConnString(string p_strWorkgroup)
        {
            IXDLOCOM oRemoteXDLO = new CDComXDLO().GetRemoteXDLO();
            try
            {
                IDataLinksGroup oGroup = oRemoteXDLO.GetDLGroups().Find(p_strWorkgroup);
                if (oGroup == null)
                    throw new System.Exception("Workgroup [" + p_strWorkgroup + "] not found");

                return oGroup.GetConnString("CS");
            }
            finally
            {
                oRemoteXDLO.CloseSession();
            }
        }
    }
}
