/*
 * Permission checks and record mapping for statement exports. m_CheckOrigin and m_CheckAccounts
 * throw "Data permission error" when a requested origin or set of account ribs falls outside what
 * the connection's rights or the user's account list allow. m_FillExport and m_FillExportDuplicate
 * copy the current row of an ADODB recordset into an export object.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using ADODB;
using System.Xml.XPath;
using System.Web;
using Newtonsoft.Json;
using System.Reflection;


namespace DTSBANKSTATEMENT
{
    public partial class EXPORTSTMT
    {
        /// <summary>
        /// Checks the origin by querying for a matching VPNAME among parties of TYPE_PARTENAIRE
        /// 1000, narrowed further by the SQL fragment in m_strOriginRights, which is pasted into
        /// the query text after VPNAME.
        /// </summary>
        private void m_CheckOrigin(ADODB.Connection p_oConn, string p_origin)
        {
            ADODB.Command l_oCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();

            l_oCmd.ActiveConnection = p_oConn;

            l_oCmd.CommandText = string.Format(@"SELECT VPNAME FROM DTSPAYPARTIES 
                                                  WHERE TYPE_PARTENAIRE = 1000 
                                                  AND VPNAME = ? AND VPNAME {0} ", this.m_strOriginRights);
            // The declared size is kept at least 1, so an empty origin still gets a valid
            // parameter length.
            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("origin", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, Math.Max(1, p_origin.Length), p_origin));

            object l_oRecordsAffected;
            object l_oParams = Type.Missing;
            l_oRs = l_oCmd.Execute(out l_oRecordsAffected, ref l_oParams, -1);

            // No matching row means the origin is not permitted.
            if (l_oRs.EOF)
                throw new Exception("Data permission error");
        }


        private void m_CheckAccounts(UMAPILib.UMAPIUser p_oLoggedUser, List<string> p_accounts)
        {
            List<EXPORTSTMT.Account> l_oUserAccounts = this.AccountList(p_oLoggedUser);

            bool l_bReturn = false;

            if (m_strAccountList.Contains("UM_PROFILES_ACCOUNT"))
            {
                if (p_accounts.FindIndex(acc => l_oUserAccounts.FindIndex(elt => elt.rib == acc) != -1) == -1)
                    l_bReturn = true;
            }
            else
            {
                // In this mode the check passes only when every requested rib is in the user's
                // list. For example, requesting A and B when the user holds A, B and C passes,
                // while requesting A and D throws. An empty request list passes.
                if (p_accounts.FindIndex(acc => l_oUserAccounts.FindIndex(elt => elt.rib == acc) == -1) == -1)
                    l_bReturn = true;
            }

            if (!l_bReturn)
                throw new Exception("Data permission error");
        }


        private static void m_FillExport(Export p_oExport, ADODB.Recordset p_oRs, bool bGetLastGenDate = false)
        {
            p_oExport.elmntid = (long)p_oRs["RPTID"];
            p_oExport.lastactionuser = p_oRs["RPTUSERCODE"];
            p_oExport.origin = p_oRs["RPTVPNAME"].Trim();
            p_oExport.foruser = p_oRs["RPTRUNUSERCODE"];
            // A NULL RPTLCID falls back to "1033".
            p_oExport.language = (!p_oRs["RPTLCID"].Equals(DBNull.Value)) ? ((int)p_oRs["RPTLCID"]).ToString() : "1033";
            p_oExport.type = ((int)p_oRs["RPTTYPE"]).ToString();
            p_oExport.subtype = ((int)p_oRs["RPTSUBTYPE"]).ToString();
            p_oExport.name = p_oRs["RPTNAME"];
            p_oExport.title = p_oRs["RPTTITLE"];
            p_oExport.format = ((int)p_oRs["RPTFORMAT"]).ToString();
            p_oExport.active = ((int)p_oRs["RPTSTATUS"]) == 1;

            // The date is re-emitted as yyyy-MM-dd using the invariant culture, and NULL becomes
            // null.
            if (bGetLastGenDate)
                p_oExport.lastgendate = (!p_oRs["RPTLASTGENDATE"].Equals(DBNull.Value)) ? DateTime.Parse(p_oRs["RPTLASTGENDATE"].ToString()).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// Fills only origin, which is trimmed like in m_FillExport, and name.
        /// </summary>
        private static void m_FillExportDuplicate(ExportDuplicate p_oExport, ADODB.Recordset p_oRs, bool bGetLastGenDate = false)
        {

            p_oExport.origin = p_oRs["RPTVPNAME"].Trim();
            p_oExport.name = p_oRs["RPTNAME"];
            
        }

    }
}
