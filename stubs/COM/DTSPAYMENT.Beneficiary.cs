// Stand-in for the BENEFICIARY object of DTSPAYMENT, the outside payment engine (COM library):
// the third parties (beneficiaries) kept by the engine, which the third-party service (THDPART)
// and the anti-fraud black and white lists (AF) drive. Third parties are rows of DTSPAYBENEF (one
// per store VPNAME and code BENEF_NAME), their other accounts rows of DTSPAYBENEFCPTE
// (db/parts/020_THDPART.sql). List codes (BENEF_TYPELIST): 0 normal (exploitation), 1 white
// (authorised), 2 black (revoked). Source: 0 manual entry, 1 import. With the four-eyes flag, a
// change leaves the third party to be validated (VALIDTIERS 0) and the user who made the last
// change cannot make the next one; another user's change validates it (VALIDTIERS 1).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml;

namespace DTSPAYMENT
{
    public class BENEFICIARY : EngineObject
    {
        private const string _4EYES_ERROR_MSG_ = "4 eyes error";
        private const string _DATE_FORMAT_ = "MM/dd/yyyy HH:mm:ss";

        // Column of DTSPAYBENEF for each element of <identification>, <beneficiary_bank> and <beneficiary_account>.
        private static readonly string[,] s_arrColumns = new string[,]
        {
            { "identification/beneficiary_name", "BENEF_LABEL" },
            { "identification/benef_bodytype", "BENEF_BODYTYPE" },
            { "identification/placeofbirth", "BENEF_PLACEOFBIRTH" },
            { "identification/countryofbirth", "BENEF_COUNTRYOFBIRTH" },
            { "identification/dateofbirth", "BENEF_DATEOFBIRTH" },
            { "identification/local_identifier", "BENEF_LOCAL_ID" },
            { "identification/other_identifier_type", "BENEF_OTHER_ID_TYPE" },
            { "identification/other_identifier", "BENEF_OTHER_ID" },
            { "identification/address/line", "BENEF_ADDRESS" },
            { "identification/postal_code", "BENEF_POSTAL_CODE" },
            { "identification/town", "BENEF_TOWN" },
            { "identification/country_code", "BENEF_COUNTRY" },
            { "beneficiary_bank/bank_name", "BENEF_BANK_NAME" },
            { "beneficiary_bank/country_code", "BENEF_BANK_COUNTRY" },
            { "beneficiary_bank/BIC_code", "BENEF_BIC_CODE" },
            { "beneficiary_account/identifier_type", "BENEF_RIB_TYPE" },
            { "beneficiary_account/IBAN_key", "BENEF_IBAN_KEY" },
            { "beneficiary_account/local_account_identifier", "BENEF_RIB" }
        };

        // Column of DTSPAYBENEFCPTE for each element of <otheraccount>.
        private static readonly string[,] s_arrAccountColumns = new string[,]
        {
            { "name", "BANK_NAME" }, { "country", "BANK_COUNTRY" }, { "BIC", "BIC_CODE" }, { "type", "RIB_TYPE" },
            { "IBAN_key", "IBAN_KEY" }, { "IBAN_country", "IBAN_COUNTRY" }, { "account", "BENEF_RIB" }
        };

        /// <summary>A page of third parties: p_strWhere ("WHERE ...") and p_strOrder ("BENEF_LABEL ASC") as THDPART builds them; JSON {pagination, beneflist}.</summary>
        public string LstBenef(string p_strCurrentPage, string p_strPageSize, string p_strWhere, string p_strOrder)
        {
            int l_iPage = Math.Max(1, int.Parse(p_strCurrentPage, CultureInfo.InvariantCulture));
            int l_iSize = Math.Max(1, int.Parse(p_strPageSize, CultureInfo.InvariantCulture));
            long l_lTotal = Num(Query("SELECT COUNT(*) AS NB FROM DTSPAYBENEF " + p_strWhere)[0], "NB");
            List<Dictionary<string, object>> l_lstRows = Query("SELECT * FROM DTSPAYBENEF " + p_strWhere
                + " ORDER BY " + (string.IsNullOrWhiteSpace(p_strOrder) ? "BENEF_LABEL" : p_strOrder) + ", VPNAME, BENEF_NAME LIMIT " + l_iSize + " OFFSET " + ((l_iPage - 1) * l_iSize));

            List<object> l_lstBenef = new List<object>();
            int l_iRowNum = (l_iPage - 1) * l_iSize;
            foreach (Dictionary<string, object> l_dicRow in l_lstRows)
            {
                l_lstBenef.Add(new Dictionary<string, string>
                {
                    { "benef_name", Str(l_dicRow, "BENEF_NAME") }, { "benef_label", Str(l_dicRow, "BENEF_LABEL") },
                    { "benef_bodytype", Str(l_dicRow, "BENEF_BODYTYPE") }, { "benef_country", Str(l_dicRow, "BENEF_COUNTRY") },
                    { "benef_bank_country", Str(l_dicRow, "BENEF_BANK_COUNTRY") }, { "benef_bic_code", Str(l_dicRow, "BENEF_BIC_CODE") },
                    { "benef_rib_type", Str(l_dicRow, "BENEF_RIB_TYPE") }, { "benef_rib", Str(l_dicRow, "BENEF_RIB") },
                    { "vpname", Str(l_dicRow, "VPNAME") }, { "validtiers", Str(l_dicRow, "VALIDTIERS") }, { "source", Str(l_dicRow, "SOURCE") },
                    { "benef_typelist", Str(l_dicRow, "BENEF_TYPELIST") }, { "benef_typelistdate", ListDate(l_dicRow) },
                    { "lastactionuser", Str(l_dicRow, "LASTACTIONUSER") }, { "sqlrownum", (++l_iRowNum).ToString(CultureInfo.InvariantCulture) }
                });
            }
            Dictionary<string, object> l_dicResult = new Dictionary<string, object>
            {
                { "pagination", new Dictionary<string, string> {
                    { "pagesize", l_iSize.ToString(CultureInfo.InvariantCulture) }, { "numelmt", l_lTotal.ToString(CultureInfo.InvariantCulture) },
                    { "maxpages", ((l_lTotal + l_iSize - 1) / l_iSize).ToString(CultureInfo.InvariantCulture) }, { "currentpage", l_iPage.ToString(CultureInfo.InvariantCulture) } } },
                { "beneflist", l_lstBenef }
            };
            return new JavaScriptSerializer().Serialize(l_dicResult);
        }

        /// <summary>The full record of the third party p_strCode of the store EntityName: a &lt;beneficiary&gt; element as create and update send it, with its list, state and source.</summary>
        public string AllInfoBenef(string p_strCode)
        {
            List<Dictionary<string, object>> l_lstRows = Query("SELECT * FROM DTSPAYBENEF WHERE VPNAME = ? AND BENEF_NAME = ?", EntityName ?? "", p_strCode ?? "");
            if (l_lstRows.Count == 0) throw new ArgumentException("Unknown third party [" + p_strCode + "] in [" + EntityName + "]");
            Dictionary<string, object> l_dicRow = l_lstRows[0];

            XmlDocument l_oDoc = new XmlDocument();
            XmlElement l_oBenef = l_oDoc.CreateElement("beneficiary");
            l_oDoc.AppendChild(l_oBenef);
            SetPath(l_oBenef, "identification/identification_code", Str(l_dicRow, "BENEF_NAME"));
            for (int i = 0; i < s_arrColumns.GetLength(0); i++)
                SetPath(l_oBenef, s_arrColumns[i, 0], Str(l_dicRow, s_arrColumns[i, 1]));
            SetPath(l_oBenef, "identification/typelist", Str(l_dicRow, "BENEF_TYPELIST"));
            SetPath(l_oBenef, "identification/typelistdate", ListDate(l_dicRow));
            foreach (Dictionary<string, object> l_dicAccount in Query("SELECT * FROM DTSPAYBENEFCPTE WHERE VPNAME = ? AND BENEF_NAME = ? ORDER BY POSITION", EntityName ?? "", p_strCode ?? ""))
            {
                XmlElement l_oAccount = (XmlElement)Child(l_oBenef, "beneficiary_otheraccount").AppendChild(l_oDoc.CreateElement("otheraccount"));
                for (int i = 0; i < s_arrAccountColumns.GetLength(0); i++)
                    SetPath(l_oAccount, s_arrAccountColumns[i, 0], Str(l_dicAccount, s_arrAccountColumns[i, 1]));
            }
            SetPath(l_oBenef, "validtiers", Str(l_dicRow, "VALIDTIERS"));
            SetPath(l_oBenef, "source", Str(l_dicRow, "SOURCE"));
            SetPath(l_oBenef, "lastactionuser", Str(l_dicRow, "LASTACTIONUSER"));
            return l_oBenef.OuterXml;
        }

        /// <summary>Creates the third parties of a &lt;beneficiary_list&gt; in the store EntityName; one that exists already is refused.</summary>
        public void CreateBenef(string p_strXml, ref int p_iWithoutErr, ref int p_iNbOfCrea, ref int p_iNbOfMod, bool p_bFourEyes)
        {
            SaveList(Load(p_strXml), 0, true, false, ref p_iWithoutErr, ref p_iNbOfCrea, ref p_iNbOfMod, p_bFourEyes);
        }

        /// <summary>Updates the third parties of a &lt;beneficiary_list&gt; in the store EntityName; an unknown one is refused.</summary>
        public void UpdateBenef(string p_strXml, ref int p_iWithoutErr, ref int p_iNbOfCrea, ref int p_iNbOfMod, bool p_bFourEyes)
        {
            SaveList(Load(p_strXml), 0, false, true, ref p_iWithoutErr, ref p_iNbOfCrea, ref p_iNbOfMod, p_bFourEyes);
        }

        /// <summary>Imports the &lt;beneficiary_list&gt; file p_strFile in the store EntityName: new third parties are created, known ones updated.</summary>
        public void ImportBenef(ref int p_iNbOfCrea, ref int p_iNbOfMod, ref int p_iWithoutErr, string p_strFile, bool p_bFourEyes)
        {
            XmlDocument l_oDoc = new XmlDocument();
            l_oDoc.Load(p_strFile);
            SaveList(l_oDoc, 1, true, true, ref p_iWithoutErr, ref p_iNbOfCrea, ref p_iNbOfMod, p_bFourEyes);
        }

        /// <summary>Moves the third parties of an &lt;identitieslist&gt; (product, code) to the list p_strList (0 normal, 1 white, 2 black).</summary>
        public void MoveListBenef(string p_strXml, string p_strList, bool p_bFourEyes)
        {
            int l_iList = int.Parse(p_strList, CultureInfo.InvariantCulture);
            if (l_iList < 0 || l_iList > 2) throw new ArgumentException("Unknown third-party list [" + p_strList + "]");
            foreach (string[] l_arrKey in Identities(p_strXml, p_bFourEyes))
                Query("UPDATE DTSPAYBENEF SET BENEF_TYPELIST = ?, BENEF_TYPELISTDATE = ?, VALIDTIERS = ?, LASTACTIONUSER = ? WHERE VPNAME = ? AND BENEF_NAME = ?",
                    l_iList, DateTime.Now, Valid(p_bFourEyes, l_arrKey[2]), ActionUser, l_arrKey[0], l_arrKey[1]);
        }

        /// <summary>Deletes the third parties of an &lt;identitieslist&gt; (product, code) with their other accounts.</summary>
        public void DeleteBenef(string p_strXml, bool p_bFourEyes)
        {
            foreach (string[] l_arrKey in Identities(p_strXml, p_bFourEyes))
            {
                Query("DELETE FROM DTSPAYBENEFCPTE WHERE VPNAME = ? AND BENEF_NAME = ?", l_arrKey[0], l_arrKey[1]);
                Query("DELETE FROM DTSPAYBENEF WHERE VPNAME = ? AND BENEF_NAME = ?", l_arrKey[0], l_arrKey[1]);
            }
        }

        /// <summary>
        /// The black-list control of a bank file (control task type 2, local exclusion list): each transaction of
        /// DTSAFBANKFILECP whose creditor (account, or name) is a third party on the black list of the file's
        /// store gets anomaly 200 (AFANOID 1, the code added to AFANODESC). True when one was found.
        /// </summary>
        public bool CtrlBlackList(string p_strFileId)
        {
            List<Dictionary<string, object>> l_lstRows = Query("SELECT C.POSITION, C.HPNUM, C.AFANODESC FROM DTSAFBANKFILECP C, DTSAFBANKFILE F WHERE C.FILE_ID = F.FILE_ID AND C.FILE_ID = ? AND EXISTS ("
                + "SELECT 1 FROM DTSPAYBENEF B WHERE B.VPNAME = F.VPNAME AND B.BENEF_TYPELIST = 2 AND (B.BENEF_RIB IN (C.CREDITOR_ACCOUNT, C.CTL_CPTCREDIT) OR UPPER(B.BENEF_LABEL) = UPPER(C.CREDITOR_NAME)"
                + " OR EXISTS (SELECT 1 FROM DTSPAYBENEFCPTE A WHERE A.VPNAME = B.VPNAME AND A.BENEF_NAME = B.BENEF_NAME AND A.BENEF_RIB IN (C.CREDITOR_ACCOUNT, C.CTL_CPTCREDIT))))", p_strFileId ?? "");
            foreach (Dictionary<string, object> l_dicRow in l_lstRows)
            {
                string l_strDesc = Str(l_dicRow, "AFANODESC");
                if (string.IsNullOrEmpty(l_strDesc)) l_strDesc = "200";
                else if (Array.IndexOf(l_strDesc.Split(';'), "200") < 0) l_strDesc += ";200";
                Query("UPDATE DTSAFBANKFILECP SET AFANOID = 1, AFANODESC = ? WHERE FILE_ID = ? AND POSITION = ? AND HPNUM = ?", l_strDesc, p_strFileId, l_dicRow["POSITION"], l_dicRow["HPNUM"]);
            }
            return l_lstRows.Count > 0;
        }

        // The user a change is made for: THDPART passes "$SYSTEM$" as UserName and the real user as FullUser_Name.
        private string ActionUser { get { return string.IsNullOrEmpty(FullUser_Name) ? UserName : FullUser_Name; } }

        // Four-eyes: the user who made the last change may not make the next one; another user's change validates.
        private void CheckFourEyes(bool p_bFourEyes, string p_strLastActionUser)
        {
            if (p_bFourEyes && string.Equals(p_strLastActionUser, ActionUser, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException(_4EYES_ERROR_MSG_);
        }

        private static int Valid(bool p_bFourEyes, string p_strLastActionUser)
        {
            return !p_bFourEyes || p_strLastActionUser != null ? 1 : 0;
        }

        private static string ListDate(Dictionary<string, object> p_dicRow)
        {
            object l_oDate;
            return p_dicRow.TryGetValue("BENEF_TYPELISTDATE", out l_oDate) && l_oDate is DateTime ? ((DateTime)l_oDate).ToString(_DATE_FORMAT_, CultureInfo.InvariantCulture) : null;
        }

        private static XmlDocument Load(string p_strXml)
        {
            // The callers' XmlTextWriter puts a byte order mark before the declaration.
            XmlDocument l_oDoc = new XmlDocument();
            l_oDoc.LoadXml((p_strXml ?? "").TrimStart('\uFEFF'));
            return l_oDoc;
        }

        // (store, code, last action user) of each <identity> of the list, once each is found and passes the four-eyes rule.
        private List<string[]> Identities(string p_strXml, bool p_bFourEyes)
        {
            List<string[]> l_lstKeys = new List<string[]>();
            foreach (XmlNode l_oIdentity in Load(p_strXml).SelectNodes("/identitieslist/identity"))
            {
                string l_strStore = Text(l_oIdentity, "product"), l_strCode = Text(l_oIdentity, "code");
                List<Dictionary<string, object>> l_lstRows = Query("SELECT LASTACTIONUSER FROM DTSPAYBENEF WHERE VPNAME = ? AND BENEF_NAME = ?", l_strStore ?? "", l_strCode ?? "");
                if (l_lstRows.Count == 0) throw new ArgumentException("Unknown third party [" + l_strCode + "] in [" + l_strStore + "]");
                CheckFourEyes(p_bFourEyes, Str(l_lstRows[0], "LASTACTIONUSER"));
                l_lstKeys.Add(new[] { l_strStore, l_strCode, Str(l_lstRows[0], "LASTACTIONUSER") });
            }
            return l_lstKeys;
        }

        // Writes each <beneficiary> of the list: checked first (all or nothing), then inserted or updated.
        private void SaveList(XmlDocument p_oDoc, int p_iSource, bool p_bCreate, bool p_bUpdate, ref int p_iWithoutErr, ref int p_iNbOfCrea, ref int p_iNbOfMod, bool p_bFourEyes)
        {
            if (string.IsNullOrEmpty(EntityName)) throw new ArgumentException("No store given for the third parties");
            XmlNodeList l_lstBenef = p_oDoc.SelectNodes("/beneficiary_list/beneficiary");
            List<string> l_lstLastUser = new List<string>();
            List<bool> l_lstExists = new List<bool>();
            foreach (XmlNode l_oBenef in l_lstBenef)
            {
                string l_strCode = Text(l_oBenef, "identification/identification_code");
                if (string.IsNullOrWhiteSpace(l_strCode)) throw new ArgumentException("A third party has no identification code");
                if (string.IsNullOrWhiteSpace(Text(l_oBenef, "identification/beneficiary_name"))) throw new ArgumentException("The third party [" + l_strCode + "] has no name");
                List<Dictionary<string, object>> l_lstRows = Query("SELECT LASTACTIONUSER FROM DTSPAYBENEF WHERE VPNAME = ? AND BENEF_NAME = ?", EntityName, l_strCode);
                if (l_lstRows.Count > 0 && !p_bUpdate) throw new ArgumentException("The third party [" + l_strCode + "] already exists in [" + EntityName + "]");
                if (l_lstRows.Count == 0 && !p_bCreate) throw new ArgumentException("Unknown third party [" + l_strCode + "] in [" + EntityName + "]");
                if (l_lstRows.Count > 0) CheckFourEyes(p_bFourEyes, Str(l_lstRows[0], "LASTACTIONUSER"));
                l_lstExists.Add(l_lstRows.Count > 0);
                l_lstLastUser.Add(l_lstRows.Count > 0 ? Str(l_lstRows[0], "LASTACTIONUSER") : null);
            }

            for (int l_iBenef = 0; l_iBenef < l_lstBenef.Count; l_iBenef++)
            {
                XmlNode l_oBenef = l_lstBenef[l_iBenef];
                string l_strCode = Text(l_oBenef, "identification/identification_code");
                string l_strList = Text(l_oBenef, "identification/typelist");
                DateTime l_dtListDate;
                if (!DateTime.TryParseExact(Text(l_oBenef, "identification/typelistdate"), _DATE_FORMAT_, CultureInfo.InvariantCulture, DateTimeStyles.None, out l_dtListDate))
                    l_dtListDate = DateTime.Now;

                List<string> l_lstCols = new List<string> { "BENEF_TYPELIST", "BENEF_TYPELISTDATE", "SOURCE", "VALIDTIERS", "LASTACTIONUSER" };
                List<object> l_lstValues = new List<object> { string.IsNullOrEmpty(l_strList) ? 0 : int.Parse(l_strList, CultureInfo.InvariantCulture), l_dtListDate, p_iSource,
                    l_lstExists[l_iBenef] ? Valid(p_bFourEyes, l_lstLastUser[l_iBenef]) : (p_bFourEyes ? 0 : 1), ActionUser };
                for (int i = 0; i < s_arrColumns.GetLength(0); i++)
                {
                    l_lstCols.Add(s_arrColumns[i, 1]);
                    l_lstValues.Add(Text(l_oBenef, s_arrColumns[i, 0]));
                }
                if (l_lstExists[l_iBenef])
                {
                    l_lstValues.Add(EntityName);
                    l_lstValues.Add(l_strCode);
                    Query("UPDATE DTSPAYBENEF SET " + string.Join(", ", l_lstCols.ConvertAll(c => c + " = ?")) + " WHERE VPNAME = ? AND BENEF_NAME = ?", l_lstValues.ToArray());
                    Query("DELETE FROM DTSPAYBENEFCPTE WHERE VPNAME = ? AND BENEF_NAME = ?", EntityName, l_strCode);
                    p_iNbOfMod++;
                }
                else
                {
                    l_lstCols.Add("VPNAME");
                    l_lstCols.Add("BENEF_NAME");
                    l_lstValues.Add(EntityName);
                    l_lstValues.Add(l_strCode);
                    Query("INSERT INTO DTSPAYBENEF (" + string.Join(", ", l_lstCols) + ") VALUES (" + string.Join(", ", l_lstCols.ConvertAll(c => "?")) + ")", l_lstValues.ToArray());
                    p_iNbOfCrea++;
                }

                int l_iPosition = 0;
                foreach (XmlNode l_oAccount in l_oBenef.SelectNodes("beneficiary_otheraccount/otheraccount"))
                {
                    List<object> l_lstAccount = new List<object> { EntityName, l_strCode, ++l_iPosition };
                    for (int i = 0; i < s_arrAccountColumns.GetLength(0); i++) l_lstAccount.Add(Text(l_oAccount, s_arrAccountColumns[i, 0]));
                    Query("INSERT INTO DTSPAYBENEFCPTE (VPNAME, BENEF_NAME, POSITION, BANK_NAME, BANK_COUNTRY, BIC_CODE, RIB_TYPE, IBAN_KEY, IBAN_COUNTRY, BENEF_RIB) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", l_lstAccount.ToArray());
                }
            }
            p_iWithoutErr = 1;
        }

        private static string Text(XmlNode p_oNode, string p_strPath)
        {
            XmlNode l_oFound = p_oNode.SelectSingleNode(p_strPath);
            return l_oFound == null ? null : l_oFound.InnerText;
        }

        private static XmlElement Child(XmlElement p_oParent, string p_strName)
        {
            XmlElement l_oChild = p_oParent[p_strName];
            if (l_oChild == null) l_oChild = (XmlElement)p_oParent.AppendChild(p_oParent.OwnerDocument.CreateElement(p_strName));
            return l_oChild;
        }

        private static void SetPath(XmlElement p_oParent, string p_strPath, string p_strValue)
        {
            if (p_strValue == null) return;
            XmlElement l_oNode = p_oParent;
            foreach (string l_strName in p_strPath.Split('/')) l_oNode = Child(l_oNode, l_strName);
            l_oNode.InnerText = p_strValue;
        }
    }
}
