    /*
     * Declares the data-link server's three enums: authorization kinds, NT account statuses, and
     * the kinds of value a lookup returns, each numbered from 0 in declaration order.
     */
    using System.Runtime.InteropServices;

    namespace XDLO_COM_SERVER
    {
        /// <summary>
        /// The names and values must stay exactly as the data-link server declares them.
        /// </summary>
        public enum enAuthorizationType
        {
            atSystem,
            atServer,
            atDefault
        };   
      
        public enum enNTAccountStatus
        {
            NotGranted = 0,
            Administrator,
            User
        };

        public enum enRetValueType
        {
            rvtCS_Default=0,
            rvtCS_DBA,
            rvtCS_DBO,
            rvtODBC_DSN,
            rvtODBC_CS_Default,
            rvtODBC_CS_DBA,
            rvtODBC_CS_DBO,
            rvtDBOUserName,

            /// <summary>
            /// Counting on from rvtCS_Default = 0, rvtUserWorkgroupName is 8 and rvtInitialCatalog
            /// 9.
            /// </summary>
            rvtUserWorkgroupName,
            rvtInitialCatalog,

            rvtServerVersion,

            rvtCSOracleOptimized
        };
    }
