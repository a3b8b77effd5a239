/*
 * Converts product and database code strings into enum values using exact, case-sensitive switch
 * matches, and defines the message-box kinds. Each converter falls back to its NULL member for any
 * string it does not list, so an unknown code never throws. A lowercase or padded variant of a
 * listed code counts as unknown.
 */
#nullable enable

using System.Windows.Forms;

namespace Belmemex.client {
    public partial class Tools {
        /// <summary>
        /// Explicit values 0 to 2. The request builder passes INFO for access refusals and success
        /// notices, and ERROR for every other failure.
        /// </summary>
        internal enum MsgBoxType {
            ERROR = 0,
            WARNING = 1,
            INFO = 2
        }
        /// <summary>
        /// Maps each listed login product code to its LoginProductID. For example, the value of
        /// strcGTM yields enumIdProdGTM.
        /// </summary>
        public LoginProductID getLoginProductID(string p) {
            switch (p) {
                case strcALG:
                    return LoginProductID.enumIdProdALG;
                case strcPRM:
                    return LoginProductID.enumIdProdPRM;
                case strcPYX:
                    return LoginProductID.enumIdProdPYX;
                case strcPYU:
                    return LoginProductID.enumIdProdPYU;
                case strcXRB:
                    return LoginProductID.enumIdProdXRB;
                case strcXSP:
                    return LoginProductID.enumIdProdXSP;
                case strcTRN:
                    return LoginProductID.enumIdProdTRN;
                case strcBLK:
                    return LoginProductID.enumIdProdBLK;
                case strcIOK:
                    return LoginProductID.enumIdProdIOK;
                case strcGBB:
                    return LoginProductID.enumIdProdGBB;
                case strcIUP:
                    return LoginProductID.enumIdProdIUP;
                case strcFGP:
                    return LoginProductID.enumIdProdFGP;
                case strcODX:
                    return LoginProductID.enumIdProdODX;
                case strcSIC2:
                    return LoginProductID.enumIdProdSIC2;
                case strcSXA:
                    return LoginProductID.enumIdProdSXA;
                case strcSLZ:
                    return LoginProductID.enumIdProdSLZ;
                case strcGTM:
                    return LoginProductID.enumIdProdGTM;
                case strcBF:
                    return LoginProductID.enumIdProdBF;
                case strcMOA:
                    return LoginProductID.enumIdProdMOA;
                case strcACC:
                    return LoginProductID.enumIdProdACC;
                case strcBLKN:
                    return LoginProductID.enumIdProdBLKN;
                case strcCSP:
                    return LoginProductID.enumIdProdCSP;
                case strcFIP:
                    return LoginProductID.enumIdProdFIP;
                case strcSIP:
                    return LoginProductID.enumIdProdSIP;
                // Also reached for null, since a switch on a null string matches no constant case.
                default:
                    return LoginProductID.enumIdProdNULL;
            }
        }
        /// <summary>
        /// Same mapping as getLoginProductID but into LicenseProductID, except that strcALG has no
        /// case here. That code returns enumIdProdNULL from this method even though it has a login
        /// ID.
        /// </summary>
        public LicenseProductID getLicenseProductID(string p) {
            switch (p) {
                case strcPRM:
                    return LicenseProductID.enumIdProdPRM;
                case strcPYX:
                    return LicenseProductID.enumIdProdPYX;
                case strcPYU:
                    return LicenseProductID.enumIdProdPYU;
                case strcXRB:
                    return LicenseProductID.enumIdProdXRB;
                case strcXSP:
                    return LicenseProductID.enumIdProdXSP;
                case strcTRN:
                    return LicenseProductID.enumIdProdTRN;
                case strcBLK:
                    return LicenseProductID.enumIdProdBLK;
                case strcIOK:
                    return LicenseProductID.enumIdProdIOK;
                case strcGBB:
                    return LicenseProductID.enumIdProdGBB;
                case strcIUP:
                    return LicenseProductID.enumIdProdIUP;
                case strcFGP:
                    return LicenseProductID.enumIdProdFGP;
                case strcODX:
                    return LicenseProductID.enumIdProdODX;
                case strcSIC2:
                    return LicenseProductID.enumIdProdSIC2;
                case strcSXA:
                    return LicenseProductID.enumIdProdSXA;
                case strcSLZ:
                    return LicenseProductID.enumIdProdSLZ;
                case strcGTM:
                    return LicenseProductID.enumIdProdGTM;
                case strcBF:
                    return LicenseProductID.enumIdProdBF;
                case strcMOA:
                    return LicenseProductID.enumIdProdMOA;
                case strcACC:
                    return LicenseProductID.enumIdProdACC;
                case strcBLKN:
                    return LicenseProductID.enumIdProdBLKN;
                case strcCSP:
                    return LicenseProductID.enumIdProdCSP;
                case strcFIP:
                    return LicenseProductID.enumIdProdFIP;
                case strcSIP:
                    return LicenseProductID.enumIdProdSIP;
                // Reached for strcALG as well as for unknown or null codes.
                default:
                    return LicenseProductID.enumIdProdNULL;
            }
        }
        /// <summary>
        /// Maps the four listed database codes to their DatabaseProductID.
        /// </summary>
        public DatabaseProductID getDbProductID(string p) {
            switch (p) {
                case strcSQL:
                    return DatabaseProductID.enumIdDBSQLServer;
                case strcMY:
                    return DatabaseProductID.enumIdDBMySql;
                case strcMADB:
                    return DatabaseProductID.enumIdDBMaDB;
                case strcMADB3:
                    return DatabaseProductID.enumIdDBMaDB3;
                default:
                    // Any other string, null included, gives enumIdDBNULL.
                    return DatabaseProductID.enumIdDBNULL;
            }
        }
    }
}
