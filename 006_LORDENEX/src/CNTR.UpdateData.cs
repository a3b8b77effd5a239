/*
 * Loads one bank contract, chosen by client, partner and protocol, from the database through ADODB
 * and fills the caller's contract object with it. A common query supplies the label, reference,
 * contacts and sign date. Each query comes from a SQL template whose placeholders are replaced
 * with the escaped codes and the protocol's library value. For the "ebics" protocol only, the
 * signing-power rows are first held in an in-memory DataTable. An ebics query then gives the
 * connection ids and one service per row, and the held rows are joined back to build each signing
 * user's banking powers per service. One connection and one command serve every query in that
 * order, and any failure closes the connection and rethrows.
 */
using System;
using System.Data;
using ADODB;
using System.Collections.Generic;

namespace LORDENEX
{
    
    public partial class CNTR
    {
        /// <summary>
        /// Replaces the common section of p_oCntrObj, and for "ebics" also its ebics section, with
        /// fresh objects, so values from an earlier call are not kept. If the common query returns
        /// no row, only the codes and protocol are set and the other common fields keep their
        /// defaults.
        /// </summary>
        public void BankCntrUpdateGetData(ref CNTR.BNKCNTR.CntrObj p_oCntrObj, string p_strClient, string p_strPartner, string p_strProtocol)
        {
			Connection l_oCnn = new Connection();
			Command l_oCmd = new Command();
			Recordset l_oRsc = new Recordset();
            try
            {
                // The connection opened here is shared by the command for all later queries and is
                // closed at the end of the try block or in the catch block.
                l_oCnn.Open(DsnFi, "", "", -1);
                // Single quotes are doubled so that a code containing an apostrophe stays inside
                // the SQL string literal in the template; a null code becomes an empty string.
                string l_strClientSql = (p_strClient ?? "").Replace("'", "''");
                string l_strPartnerSql = (p_strPartner ?? "").Replace("'", "''");
                // The nested objects are created before any query runs, so the caller gets
                // non-null client, partner and contact objects even when no row is found.
                p_oCntrObj.common = new BNKCNTR.common();
                p_oCntrObj.common.partner = new BNKCNTR.partner();
                p_oCntrObj.common.partner.contact = new BNKCNTR.contact();
                p_oCntrObj.common.client = new BNKCNTR.client();
                p_oCntrObj.common.client.contact = new BNKCNTR.contact();
                p_oCntrObj.common.partner.code = p_strPartner;
                p_oCntrObj.common.client.code = p_strClient;
                p_oCntrObj.common.protocol = p_strProtocol;
                // The same three placeholders are replaced in every template below, so all queries
                // are filtered on the same partner, protocol and client.
                string l_strSqlCommon = m_strBnkCntrUpdateGetdataCommon.Replace("$partnercode$", l_strPartnerSql);
                l_strSqlCommon = l_strSqlCommon.Replace("$protocol$", TRSPRTCOMMON.GetProtocolLib(p_strProtocol).ToString());
                l_strSqlCommon = l_strSqlCommon.Replace("$clientcode$", l_strClientSql);
                l_oCmd.ActiveConnection = l_oCnn;
                l_oCmd.CommandText = l_strSqlCommon;
                object l_oAffected;
                // Type.Missing tells Execute that no parameters are passed; because Execute takes
                // this argument by ref, it is reset before each later call.
                object l_oParams = System.Type.Missing;
                l_oRsc = l_oCmd.Execute(out l_oAffected, ref l_oParams, -1);
                // Only the first row of the common query is read; any further rows are ignored.
                if (!l_oRsc.EOF)
                {
                    p_oCntrObj.common.label = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[0]) ? l_oRsc[0].ToString().Trim() : string.Empty));
                    p_oCntrObj.common.reference = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[1]) ? l_oRsc[1].ToString().Trim() : string.Empty));
                    p_oCntrObj.common.client.contact.name = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[2]) ? l_oRsc[2].ToString().Trim() : string.Empty));
                    p_oCntrObj.common.client.contact.phone = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[3]) ? l_oRsc[3].ToString().Trim() : string.Empty));
                    p_oCntrObj.common.client.contact.mail = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[4]) ? l_oRsc[4].ToString().Trim() : string.Empty));
                    p_oCntrObj.common.partner.contact.name = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[5]) ? l_oRsc[5].ToString().Trim() : string.Empty));
                    p_oCntrObj.common.partner.contact.phone = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[6]) ? l_oRsc[6].ToString().Trim() : string.Empty));
                    p_oCntrObj.common.partner.contact.mail = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[7]) ? l_oRsc[7].ToString().Trim() : string.Empty));
                    // The stored date is read as a compact year-month-day string: characters 0-3,
                    // 4-5 and 6-7 are joined with dashes, so "YYYYMMDD" becomes "YYYY-MM-DD". A
                    // null column gives a null signdate, and a value shorter than eight characters
                    // makes Substring throw.
                    p_oCntrObj.common.signdate = (!System.DBNull.Value.Equals(l_oRsc[8]) ? l_oRsc[8].ToString().Substring(0, 4) + "-" + l_oRsc[8].ToString().Substring(4, 2) + "-" + l_oRsc[8].ToString().Substring(6, 2) : null);
                }
          
                // The recordset is closed before the next Execute so that the reused command and
                // connection can return a new result.
                l_oRsc.Close();
                l_oRsc = null;
             
                // The comparison is exact and case-sensitive, so any other spelling skips the
                // whole ebics section and leaves p_oCntrObj.ebics untouched.
                if (p_strProtocol == "ebics")
                {
                    p_oCntrObj.ebics = new BNKCNTR.ebics();
                    p_oCntrObj.ebics.ids = new BNKCNTR.ids();
                    p_oCntrObj.ebics.services = new List<BNKCNTR.SrvcObj>();
                    p_oCntrObj.ebics.signusers = new List<BNKCNTR.SignUsrObj>();
                    // This table holds one row per sign-user, service and criteria combination
                    // from the sign query. Typed columns let the later casts to string, Int64 and
                    // decimal succeed, and it is read three times: for distinct users, for
                    // distinct user-service pairs and for criteria per pair.
                    DataTable l_oTbl = new DataTable("SIGN");
                    DataColumn l_oCol = null;
                    l_oCol = new DataColumn("SignUsrCode");
                    l_oCol.DataType = System.Type.GetType("System.String");
                    l_oTbl.Columns.Add(l_oCol);
                    l_oCol = null;
                    l_oCol = new DataColumn("SignUsrUserid");
                    l_oCol.DataType = System.Type.GetType("System.String");
                    l_oTbl.Columns.Add(l_oCol);
                    l_oCol = null;
                    l_oCol = new DataColumn("BankPowerSrvccode");
                    l_oCol.DataType = System.Type.GetType("System.String");
                    l_oTbl.Columns.Add(l_oCol);
                    l_oCol = null;
                    l_oCol = new DataColumn("BankPowerRank");
                    l_oCol.DataType = System.Type.GetType("System.Int64");
                    l_oTbl.Columns.Add(l_oCol);
                    l_oCol = null;
                    l_oCol = new DataColumn("BkPwCriteriaDebacct");
                    l_oCol.DataType = System.Type.GetType("System.String");
                    l_oTbl.Columns.Add(l_oCol);
                    l_oCol = null;
                    l_oCol = new DataColumn("BkPwCriteriaCredacct");
                    l_oCol.DataType = System.Type.GetType("System.String");
                    l_oTbl.Columns.Add(l_oCol);
                    l_oCol = null;
                    l_oCol = new DataColumn("BkPwCriteriaCurrency");
                    l_oCol.DataType = System.Type.GetType("System.String");
                    l_oTbl.Columns.Add(l_oCol);
                    l_oCol = null;
                    l_oCol = new DataColumn("BkPwCriteriaAmount");
                    l_oCol.DataType = System.Type.GetType("System.Decimal");
                    l_oTbl.Columns.Add(l_oCol);
                    l_oCol = null;
                    string l_strSqlSignEbics = m_strBnkCntrUpdateGetdataSignEbics.Replace("$partnercode$", l_strPartnerSql);
                    l_strSqlSignEbics = l_strSqlSignEbics.Replace("$protocol$", TRSPRTCOMMON.GetProtocolLib(p_strProtocol).ToString());
                    l_strSqlSignEbics = l_strSqlSignEbics.Replace("$clientcode$", l_strClientSql);
                    l_oCmd.CommandText = l_strSqlSignEbics;
                    l_oParams = System.Type.Missing;
                    l_oRsc = l_oCmd.Execute(out l_oAffected, ref l_oParams, -1);
                    while (!l_oRsc.EOF)
                    {
                        DataRow l_oRow = l_oTbl.NewRow();
                        // The recordset columns are not in table order: column 0 is the user code,
                        // 7 the user id, 2 the service code, 1 the rank, 3 to 5 the criteria
                        // strings and 6 the amount.
                        l_oRow["SignUsrCode"] = (!System.DBNull.Value.Equals(l_oRsc[0]) ? l_oRsc[0].ToString().Trim() : "");
                        l_oRow["SignUsrUserid"] = (!System.DBNull.Value.Equals(l_oRsc[7]) ? l_oRsc[7].ToString().Trim() : "");
                        l_oRow["BankPowerSrvccode"] = (!System.DBNull.Value.Equals(l_oRsc[2]) ? l_oRsc[2].ToString().Trim() : "");
                        // A null rank or amount is stored as 0, and the typed column converts it,
                        // so the later (Int64) and (decimal) casts never meet DBNull.
                        l_oRow["BankPowerRank"] = (System.DBNull.Value.Equals(l_oRsc[1]) ? 0 : l_oRsc[1]);
                        l_oRow["BkPwCriteriaDebacct"] = (!System.DBNull.Value.Equals(l_oRsc[3]) ? l_oRsc[3].ToString().Trim() : "");
                        l_oRow["BkPwCriteriaCredacct"] = (!System.DBNull.Value.Equals(l_oRsc[4]) ? l_oRsc[4].ToString().Trim() : "");
                        l_oRow["BkPwCriteriaCurrency"] = (!System.DBNull.Value.Equals(l_oRsc[5]) ? l_oRsc[5].ToString().Trim() : "");
                        l_oRow["BkPwCriteriaAmount"] = (System.DBNull.Value.Equals(l_oRsc[6]) ? 0 : l_oRsc[6]);
                        l_oTbl.Rows.Add(l_oRow);
                        l_oRsc.MoveNext();
                    }
                    l_oRsc.Close();
                    l_oRsc = null;
                    DataView l_oDtVw = new DataView(l_oTbl);
                    // ToTable with distinct set to true removes duplicate user-id pairs and
                    // duplicate user-service pairs, so each pair appears once however many
                    // criteria rows it had.
                    DataTable l_oTblSignUsr = l_oDtVw.ToTable(true, new string[] { "SignUsrCode", "SignUsrUserid" });
                    DataTable l_oTblSignPower = l_oDtVw.ToTable(true, new string[] { "SignUsrCode", "BankPowerSrvccode" });
                    string l_strSignUsrCodePrev = "";
                    foreach (DataRow l_oRow in l_oTblSignUsr.Rows)
                    {
                        // Users are grouped only across consecutive rows. For example, rows
                        // (A,u1),(A,u2),(B,u3) give user A with userid "u1,u2" and user B with
                        // "u3". If the same code appears again later after another code, a second
                        // entry with that code is added.
                        if (l_strSignUsrCodePrev == "" || l_strSignUsrCodePrev != l_oRow["SignUsrCode"].ToString())
                        {
                            BNKCNTR.SignUsrObj l_oSignUsr = new BNKCNTR.SignUsrObj();
                            l_oSignUsr.bankingpowers = new List<BNKCNTR.BankPowerObj>();
                            l_oSignUsr.code = l_oRow["SignUsrCode"].ToString();
                            l_oSignUsr.userid = l_oRow["SignUsrUserid"].ToString();
                            l_oSignUsr.description = "";
                            p_oCntrObj.ebics.signusers.Add(l_oSignUsr);
                            l_strSignUsrCodePrev = l_oSignUsr.code;
                        }
                        else
                        {
                            // Further user ids of the same user are appended to the entry already
                            // added, separated by commas.
                            p_oCntrObj.ebics.signusers.Find(e => e.code == l_oRow["SignUsrCode"].ToString()).userid += "," + l_oRow["SignUsrUserid"].ToString();
                        }
                    }
                    // Each row of this query describes one service of the contract, and all rows
                    // must share the same connection value in column 0.
                    string l_strSqlEbics = m_strBnkCntrUpdateGetdataEbics.Replace("$partnercode$", l_strPartnerSql);
                    l_strSqlEbics = l_strSqlEbics.Replace("$protocol$", TRSPRTCOMMON.GetProtocolLib(p_strProtocol).ToString());
                    l_strSqlEbics = l_strSqlEbics.Replace("$clientcode$", l_strClientSql);
                    l_oCmd.CommandText = l_strSqlEbics;
                    l_oParams = System.Type.Missing;
                    l_oRsc = l_oCmd.Execute(out l_oAffected, ref l_oParams, -1);
                    string l_strSrvcCodePrev = "";
                    while (!l_oRsc.EOF)
                    {
                        BNKCNTR.SrvcObj l_oSrvc;
                        // The first row sets the contract-wide ids, the URL and the protocol
                        // version. If column 0 of that row is null or empty, the marker stays
                        // empty and the next row is treated as first again, overwriting these
                        // values.
                        if (l_strSrvcCodePrev == "")
                        {
                            p_oCntrObj.ebics.ids.partnerid = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[8]) ? l_oRsc[8].ToString().Trim() : ""));
                            p_oCntrObj.ebics.ids.userid = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[9]) ? l_oRsc[9].ToString().Trim() : ""));
                            p_oCntrObj.ebics.ids.hostid = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[10]) ? l_oRsc[10].ToString().Trim() : ""));
                            // NUL characters are removed from the URL instead of trimming it.
                            p_oCntrObj.ebics.ids.url = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[11]) ? l_oRsc[11].ToString().Replace("\0", System.String.Empty) : ""));
                            p_oCntrObj.common.protversion = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[14]) ? l_oRsc[14].ToString().Trim() : ""));
                            l_strSrvcCodePrev = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[0]) ? l_oRsc[0].ToString().Replace("\0", System.String.Empty) : ""));
                        }
                        else if (l_strSrvcCodePrev != System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[0]) ? l_oRsc[0].Replace("\0", System.String.Empty) : "")))
                        {
                            // Any row whose column 0 differs from the first one stops the load,
                            // and the catch block closes the connection before rethrowing.
                            throw new System.Exception("You have two different connections (" + l_strSrvcCodePrev + " and " + (!System.DBNull.Value.Equals(l_oRsc[8]) ? l_oRsc[8].ToString().Trim() : null) + ") for the same contract [" + p_oCntrObj.common.label + "(" + p_strClient + " - " + p_strPartner + " - " + p_strProtocol + ")]");
                        }
                        // A new service object is added for every row, even if an earlier row had
                        // the same service code.
                        l_oSrvc = new BNKCNTR.SrvcObj();
                        l_oSrvc.lstsigncode = new List<string>();
                        l_oSrvc.code = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[7]) ? l_oRsc[7].ToString().Trim() : ""));
                        // The distinct user-service table gives the codes of all users holding a
                        // power on this service; they are used below to decide which user and
                        // service pairs get banking powers.
                        foreach (DataRow l_oRow in l_oTblSignPower.Rows)
                        {
                            if (l_oSrvc.code == l_oRow["BankPowerSrvccode"].ToString()) l_oSrvc.lstsigncode.Add(l_oRow["SignUsrCode"].ToString());
                        }
                        l_oSrvc.description = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[13]) ? l_oRsc[13].ToString().Trim() : ""));
                        // A null sign mode becomes 0; otherwise the column value must already be a
                        // 64-bit integer for the cast to succeed.
                        l_oSrvc.signmode = (!System.DBNull.Value.Equals(l_oRsc[15]) ? (Int64)l_oRsc[15] : 0);
                        string l_strServiceType = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[12]) ? l_oRsc[12].Trim() : ""));
                        // Type "0" is used only when the service type is found in m_dicServiceType
                        // and maps to "WRITING". An unknown or empty type gives "1".
                        if (m_dicServiceType.ContainsKey(l_strServiceType)) l_oSrvc.type = (m_dicServiceType[l_strServiceType] == "WRITING" ? "0" : "1"); else l_oSrvc.type = "1";
                        // The format column depends on the type: column 5 for type "0", column 2
                        // for type "1", with NUL characters removed in both cases.
                        if (l_oSrvc.type == "0")
                        {
                            l_oSrvc.format = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[5]) ? l_oRsc[5].Replace("\0", System.String.Empty) : ""));
                        }
                        else
                        {
                            l_oSrvc.format = System.Convert.ToString((!System.DBNull.Value.Equals(l_oRsc[2]) ? l_oRsc[2].Replace("\0", System.String.Empty) : ""));
                        }
                        p_oCntrObj.ebics.services.Add(l_oSrvc);
                        l_oRsc.MoveNext();
                    }
                    l_oRsc.Close();
                    l_oRsc = null;
                    // A second view on the same buffered sign table is filtered per user and
                    // service below, leaving the distinct-pair tables as they are.
                    DataView l_oDtVwPower = new DataView(l_oTbl);
                    for (int l_intIdxUsr = 0; l_intIdxUsr < p_oCntrObj.ebics.signusers.Count; l_intIdxUsr++)
                    {
                        for (int l_intIdxSrvc = 0; l_intIdxSrvc < p_oCntrObj.ebics.services.Count; l_intIdxSrvc++)
                        {
                            string l_strSrvcCode = p_oCntrObj.ebics.services[l_intIdxSrvc].code;
                            // Powers are built only where the service lists this user, so a user
                            // with sign rows for a service absent from the ebics query gets no
                            // power for it.
                            if (p_oCntrObj.ebics.services[l_intIdxSrvc].lstsigncode.Contains(p_oCntrObj.ebics.signusers[l_intIdxUsr].code))
                            {
                                // Quotes in the codes are doubled because RowFilter uses
                                // single-quoted string literals.
                                l_oDtVwPower.RowFilter = "SignUsrCode = '" + p_oCntrObj.ebics.signusers[l_intIdxUsr].code.Replace("'", "''") + "' AND BankPowerSrvccode = '" + l_strSrvcCode.Replace("'", "''") + "'";
                                foreach (DataRow l_oRow in l_oDtVwPower.ToTable().Rows)
                                {
                                    // Find returns null when the user has no power for this
                                    // service yet, and IndexOf then gives -1, which leads to the
                                    // else branch. If two services share a code, their criteria
                                    // rows are added again to the same power.
                                    int l_intIdxBkPow = p_oCntrObj.ebics.signusers[l_intIdxUsr].bankingpowers.IndexOf(p_oCntrObj.ebics.signusers[l_intIdxUsr].bankingpowers.Find(bk => bk.srvccode == l_strSrvcCode));
                                    if (l_intIdxBkPow != -1)
                                    {
                                        BNKCNTR.BkPwCriteriaObj l_oCrite = new BNKCNTR.BkPwCriteriaObj();
                                        l_oCrite.debacct = (string)l_oRow["BkPwCriteriaDebacct"];
                                        l_oCrite.credacct = (string)l_oRow["BkPwCriteriaCredacct"];
                                        l_oCrite.currency = (string)l_oRow["BkPwCriteriaCurrency"];
                                        l_oCrite.amount = (decimal)l_oRow["BkPwCriteriaAmount"];
                                        p_oCntrObj.ebics.signusers[l_intIdxUsr].bankingpowers[l_intIdxBkPow].criteria.Add(l_oCrite);
                                    }
                                    else
                                    {
                                        // The first matching row creates the power and supplies
                                        // its rank; later rows for the same user and service only
                                        // add criteria, so their rank is not read.
                                        BNKCNTR.BankPowerObj l_oBankPower = new BNKCNTR.BankPowerObj();
                                        l_oBankPower.srvccode = l_strSrvcCode;
                                        l_oBankPower.rank = (Int64)l_oRow["BankPowerRank"];
                                        BNKCNTR.BkPwCriteriaObj l_oCrite = new BNKCNTR.BkPwCriteriaObj();
                                        l_oBankPower.criteria = new List<BNKCNTR.BkPwCriteriaObj>();
                                        l_oCrite.debacct = (string)l_oRow["BkPwCriteriaDebacct"];
                                        l_oCrite.credacct = (string)l_oRow["BkPwCriteriaCredacct"];
                                        l_oCrite.currency = (string)l_oRow["BkPwCriteriaCurrency"];
                                        l_oCrite.amount = (decimal)l_oRow["BkPwCriteriaAmount"];
                                        l_oBankPower.criteria.Add(l_oCrite);
                                        p_oCntrObj.ebics.signusers[l_intIdxUsr].bankingpowers.Add(l_oBankPower);
                                    }
                                }
                            }
                        }
                    }
                }
                // On success the connection is closed and set to null, so the catch block's state
                // check only applies to failures before this point.
                l_oCmd = null;
                l_oCnn.Close();
                l_oCnn = null;                
            }
            catch (System.Exception l_oErr)
            {
				// The connection is closed only if it is still open, since the failure may have
				// occurred before Open succeeded or after the normal close.
				if (l_oCnn != null && l_oCnn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
				{
					l_oCnn.Close();
				}
				throw l_oErr;
            }
        }
    }
}
