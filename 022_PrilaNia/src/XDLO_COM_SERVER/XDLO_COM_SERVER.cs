    using System.Runtime.InteropServices;

    namespace XDLO_COM_SERVER
    {
        /// <summary>
        /// TypeIdentifier ties this local enum to the server's type library by GUID and name, so
        /// both must stay exactly as the server declares them.
        /// </summary>
        [TypeIdentifier("ac594e7e-c85f-4a74-99a0-d164b8e31846", "XDLO_COM_SERVER.enAuthorizationType")]
        public enum enAuthorizationType
        {
            atSystem,
            atServer,
            atDefault
        };   
      
        [TypeIdentifier("ac594e7e-c85f-4a74-99a0-d164b8e31846", "XDLO_COM_SERVER.enNTAccountStatus")]
        public enum enNTAccountStatus
        {
            /// <summary>
            /// Values cross the COM boundary as integers, so members must keep this order and start
            /// at zero.
            /// </summary>
            NotGranted = 0,
            Administrator,
            User
        };

        [TypeIdentifier("ac594e7e-c85f-4a74-99a0-d164b8e31846", "XDLO_COM_SERVER.enRetValueType")]
        public enum enRetValueType
        {
            /// <summary>
            /// Each member's position is the integer the server expects; append new kinds at the
            /// end rather than inserting.
            /// </summary>
            rvtCS_Default=0,
            rvtCS_DBA,
            rvtCS_DBO,
            rvtODBC_DSN,
            rvtODBC_CS_Default,
            rvtODBC_CS_DBA,
            rvtODBC_CS_DBO,
            rvtDBOUserName,

            rvtUserWorkgroupName,
            rvtInitialCatalog,

            rvtServerVersion,

            rvtCSOracleOptimized
        };
    }
