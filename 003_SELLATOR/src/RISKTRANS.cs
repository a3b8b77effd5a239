/*
 * Loads data for a risk-transfer widget from the logged user's database through ADODB, using a
 * widget model in an XML configuration and the user's origin rights. The constructor captures the
 * navigator, profile, catalog and user, and computes the rights string once. GetFilterList fills
 * filter lists: products, companies, banks and accounts. It reads the SQL for each list from
 * base64 text in the model and runs the query for the current database kind. GetList appends one
 * Risktrans per risk row, with element data unpacked from a concatenated column. Each method opens
 * its own connection and closes it on success, or on failure before rethrowing.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.IO.Compression;
using System.Collections.Generic;
using System.Text;
using ADODB;
using SevenZip;

namespace SELLATOR
{
    // Widget class.
    public class RISKTRANS
    {

        #region VARS

        // Debug mode.
        public bool Debug = false;
        // Nav to Xml data.
        private XPathNavigator m_objNavXmlWidget = null;
        // USER TASK Widget profile.
        private string m_strWidgetProfile = "";
        public string DsnFi;
        // Database from USER TASK WIDGET database connection string.
        private string m_strWidgetInitCatalog = "";
        // Current logged user object.
        private UMAPILib.UMAPIUser m_oLoggedUser = null;
        // Running process rights Origin management;
        private string m_strOriginRights = "";

        /// <summary>
        /// Company entry for the filter, with code from the KEY column and name from NAME, both
        /// trimmed and never null.
        /// </summary>
        public class RisktransCompany
        {
            public string code;
            public string name;
        }

        /// <summary>
        /// Bank entry for the filter, filled from the CODE, NAME and BIC columns, with NULL names
        /// or BICs turned into empty strings.
        /// </summary>
        public class RisktransBank
        {
            public string code;
            public string name;
            public string bic;
        }

        /// <summary>
        /// Account entry whose rib comes from the KEY column; company and bank hold the trimmed
        /// column text, not references to the other lists.
        /// </summary>
        public class RisktransAccount
        {
            public string rib;
            public string company;
            public string bank;
        }

        /// <summary>
        /// One element data triple, cut from a "id~name~value" segment of the ELTDATALIST column.
        /// </summary>
        public class RisktransEltData
        {
            public string id;
            public string name;
            public string value;
        }

        /// <summary>
        /// Risk row with every column kept as text; nbprocs and nbprocsrun are the counts computed
        /// by subqueries in GetList.
        /// </summary>
        public class Risktrans
        {
            public string elmntid;
            public string description;
            public string type;
            public string nbprocs;
            public string nbprocsrun;
            public string product;
            public List<RisktransEltData> eltdatalist;
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// The origin rights are computed once here, so later queries use the rights as they were
        /// at construction.
        /// </summary>
        public RISKTRANS(XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, UMAPILib.UMAPIUser p_oLoggedUser)
        {
            if (Debug) Console.WriteLine("Widgets RISKTRANS is working with " + p_strWidgetProfile + " profile.");
            m_objNavXmlWidget = p_objNavXmlWidget;
            m_strWidgetProfile = p_strWidgetProfile;
            m_strWidgetInitCatalog = p_strWidgetInitCatalog;
            m_oLoggedUser = p_oLoggedUser;
            m_strOriginRights = Common.m_OriginRights(m_oLoggedUser, m_strWidgetProfile);
        }

        #endregion

        /// <summary>
        /// In SELFWORKING mode only products is filled and no connection is opened, so the other
        /// three ref lists keep whatever the caller passed. In any other mode all four are
        /// replaced.
        /// </summary>
        public void GetFilterList(ref List<string> products, ref List<RisktransCompany> debtorlist, ref List<RisktransBank> debtorbanklist, ref List<RisktransAccount> debtoraccountlist)
        {

            ADODB.Connection cnn = new Connection();
            ADODB.Command cmd = new Command();
            ADODB.Recordset rst = new Recordset();
            object oFieldValue = Type.Missing;

            try
            {

                // Process selector management.
                if (m_strWidgetProfile == "SELFWORKING")
                    Common.m_OriginList(m_oLoggedUser, m_strWidgetProfile, ref products);
                else
                {
                    // The profile is placed inside the XPath predicate, so the model element must
                    // carry an m attribute equal to the profile. If no model matches, the method
                    // throws before any database work.
                    XPathNavigator navXmlModel = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'AFRISKTRANS']/model[@m = '" + m_strWidgetProfile + "']");
                    if (navXmlModel == null) throw new Exception("Unknown widget model.");
                    // A "false" display/origin value sets products to null, which tells the caller
                    // there is no origin selector. Any other value gives a one-item list holding
                    // the profile. If the node is missing, this throws and the exception goes to
                    // the catch block.
                    if (navXmlModel.SelectSingleNode("display/origin").ToString() == "false") products = null;
                    else
                    {
                        products = new List<string>();
                        products.Add(m_strWidgetProfile);
                    }

                    // Active Connection.
                    cnn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                    // One command object is reused for the three queries below, with only
                    // CommandText changed between them.
                    cmd.ActiveConnection = cnn;

                    // Database network linkage.
                    string dbms = m_oLoggedUser.IsOracleConnection() ? "ora" : "sql";

                    // Company list.
                    string dblinkcomp = Encoding.UTF8.GetString(Convert.FromBase64String(navXmlModel.SelectSingleNode("data/company/" + dbms).Value.ToString()));
                    // The decoded query text is a template. Every $INITCATALOG$ becomes the widget
                    // catalog and every $UMUSER$ becomes the user code, so "$INITCATALOG$.dbo.T"
                    // with catalog "FIN" becomes "FIN.dbo.T".
                    dblinkcomp = dblinkcomp.Replace("$INITCATALOG$", m_strWidgetInitCatalog);
                    dblinkcomp = dblinkcomp.Replace("$UMUSER$", m_oLoggedUser.Code);
                    debtorlist = new List<RisktransCompany>();
                    cmd.CommandText = dblinkcomp;
                    rst = cmd.Execute(out oFieldValue);
                    while (!rst.EOF)
                    {
                        RisktransCompany company = new RisktransCompany();
                        // KEY goes through ToString, so any column type works. NAME is cast to
                        // string after the DBNull check, so a non-NULL value must be text.
                        company.code = rst.Fields["KEY"].Value.ToString().Trim();
                        company.name = (rst.Fields["NAME"].Value.Equals(DBNull.Value) ? "" : ((string)rst.Fields["NAME"].Value).Trim());
                        debtorlist.Add(company);
                        rst.MoveNext();
                    }

                    // Banking list.
                    debtorbanklist = new List<RisktransBank>();

                    // Same template handling as the company query, read from the data/bank node
                    // for the same database kind.
                    string dblinkbank = Encoding.UTF8.GetString(Convert.FromBase64String(navXmlModel.SelectSingleNode("data/bank/" + dbms).Value.ToString()));
                    dblinkbank = dblinkbank.Replace("$INITCATALOG$", m_strWidgetInitCatalog);
                    dblinkbank = dblinkbank.Replace("$UMUSER$", m_oLoggedUser.Code);
                    cmd.CommandText = dblinkbank;
                    rst = cmd.Execute(out oFieldValue);
                    while (!rst.EOF)
                    {
                        RisktransBank bank = new RisktransBank();
                        bank.code = rst.Fields["CODE"].Value.ToString().Trim();
                        bank.name = (rst.Fields["NAME"].Value.Equals(DBNull.Value) ? "" : ((string)rst.Fields["NAME"].Value).Trim());
                        bank.bic = (rst.Fields["BIC"].Value.Equals(DBNull.Value) ? "" : ((string)rst.Fields["BIC"].Value).Trim());
                        debtorbanklist.Add(bank);
                        rst.MoveNext();
                    }

                    // Account list.
                    debtoraccountlist = new List<RisktransAccount>();

                    // The account query must return KEY, COMPANY and BANK columns, with COMPANY
                    // and BANK as text or NULL.
                    string dblink = Encoding.UTF8.GetString(Convert.FromBase64String(navXmlModel.SelectSingleNode("data/account/" + dbms).Value.ToString()));
                    dblink = dblink.Replace("$INITCATALOG$", m_strWidgetInitCatalog);
                    dblink = dblink.Replace("$UMUSER$", m_oLoggedUser.Code);
                    cmd.CommandText = dblink;
                    rst = cmd.Execute(out oFieldValue);
                    while (!rst.EOF)
                    {
                        RisktransAccount account = new RisktransAccount();
                        account.rib = rst.Fields["KEY"].Value.ToString().Trim();
                        account.company = (rst.Fields["COMPANY"].Value.Equals(DBNull.Value) ? "" : ((string)rst.Fields["COMPANY"].Value).Trim());
                        account.bank = (rst.Fields["BANK"].Value.Equals(DBNull.Value) ? "" : ((string)rst.Fields["BANK"].Value).Trim());
                        debtoraccountlist.Add(account);
                        rst.MoveNext();
                    }

                    // ADODB Releasing resources.
                    cmd = null;

                    // Closing connection.
                    cnn.Close();
                    // Setting cnn to null after closing means the catch block skips the close if a
                    // later exception reaches it.
                    cnn = null;
                }
            }
            catch (Exception ex)
            {
                // The connection may never have opened, for example in SELFWORKING mode or when
                // Open fails, so it is closed only when its state is open. The exception is then
                // rethrown to the caller.
                if (cnn != null) if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen) cnn.Close();
                throw ex;
            }
        }

        /// <summary>
        /// Rows are appended to the caller's list, which must already exist; entries already in it
        /// are kept.
        /// </summary>
        public void GetList(ref List<Risktrans> risktranslist)
        {

            ADODB.Connection cnn = new Connection();
            ADODB.Command cmd = new Command();
            ADODB.Recordset rst = new Recordset();
            object oFieldValue = Type.Missing;

            try
            {

                // Active Connection.
                cnn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                cmd.ActiveConnection = cnn;

                // Database network linkage.
                bool oracle = m_oLoggedUser.IsOracleConnection();

                // Database list.
                string select_eltdatalist = (oracle ? "(SELECT LISTAGG(TO_NCHAR(RISKELMNTID) || N'~' || RISKDATANAME || N'~' || TVARCHAR, N'µ') FROM DTSAFTRNRISKDATA D WHERE D.RISKELMNTID IN (SELECT RISKELMNTID FROM DTSAFTRNRISKELMNT E WHERE E.RISKID = DTSAFTRNRISK.RISKID))" : "(SELECT STUFF((SELECT N'µ' + CAST(RISKELMNTID AS NVARCHAR(16)) + N'~' + RISKDATANAME + N'~' + TVARCHAR FROM DTSAFTRNRISKDATA D WHERE D.RISKELMNTID IN (SELECT RISKELMNTID FROM DTSAFTRNRISKELMNT E WHERE E.RISKID = DTSAFTRNRISK.RISKID) FOR XML PATH(''), TYPE).value('.', 'varchar(max)'), 1, 1, ''))");
                
                // {0} turns RISKID into text so it can match TVARCHAR in task data of type 6 whose
                // DATANAME starts with RISKTRANSID. NBPROCS counts those task data rows.
                // NBPROCSRUN counts bank files linked through the execution history to those
                // tasks' procedures, leaving out the listed statuses. {1} is inserted right after
                // "WHERE VPNAME", so the rights string must complete that condition. {2} joins
                // each element's data as "id~name~value" pieces separated by 'µ'. It uses LISTAGG
                // on Oracle and FOR XML PATH with STUFF on SQL Server, where STUFF drops the
                // leading separator.
                cmd.CommandText = string.Format("SELECT RISKID, LABEL, RISKTYPE, " +
                    "(SELECT COUNT(*) FROM DTSPAYPROC_TASK_DATA D, DTSPAYPROC_TASK T WHERE D.IDTASK = T.IDTASK AND T.TASKTYPE = 6 AND DATANAME LIKE 'RISKTRANSID%' AND TVARCHAR = {0}) AS NBPROCS, " +
                    "(SELECT COUNT(*) FROM DTSAFBANKFILE B, DTSAFPROC_EXEC_HST H WHERE H.IDPROC IN (SELECT T.IDPROC FROM DTSPAYPROC_TASK_DATA D, DTSPAYPROC_TASK T WHERE D.IDTASK = T.IDTASK AND T.TASKTYPE = 6 AND DATANAME LIKE 'RISKTRANSID%' AND TVARCHAR = {0}) AND B.FILE_ID = H.FILE_ID AND B.STATUS NOT IN (13,14,15,16,17,24,21,104,105,106,107)) AS NBPROCSRUN, " +
                    "VPNAME, " +
                    "{2} AS ELTDATALIST FROM DTSAFTRNRISK WHERE VPNAME {1}",
                    (oracle ? "TO_NCHAR(RISKID)" : "CAST(RISKID AS NVARCHAR(16))"), m_strOriginRights, select_eltdatalist);
                rst = cmd.Execute(out oFieldValue);
                while (!rst.EOF)
                {
                    Risktrans risktransList = new Risktrans();
                    risktransList.elmntid = rst.Fields["RISKID"].Value.ToString();
                    // LABEL and VPNAME are cast straight to string, so these columns are expected
                    // to be non-NULL text.
                    risktransList.description = ((string)rst.Fields["LABEL"].Value).Trim();
                    risktransList.type = rst.Fields["RISKTYPE"].Value.ToString();
                    risktransList.nbprocs = rst.Fields["NBPROCS"].Value.ToString();
                    risktransList.nbprocsrun = rst.Fields["NBPROCSRUN"].Value.ToString();
                    risktransList.product = ((string)rst.Fields["VPNAME"].Value).Trim();
                    risktransList.eltdatalist = new List<RisktransEltData>();
                    // A risk with no element data gives NULL here and keeps an empty, non-null
                    // eltdatalist.
                    if (!rst.Fields["ELTDATALIST"].Value.Equals(DBNull.Value))
                    {
                        // For example, "12~LIMIT~500µ13~CCY~EUR" splits into two segments, giving
                        // entries (12, LIMIT, 500) and (13, CCY, EUR).
                        string[] eltdatalist = ((string)rst.Fields["ELTDATALIST"].Value).Split('µ');
                        for (int i = 0; i < eltdatalist.Length; i++)
                        {
                            // Each segment is expected to have at least three '~' parts; only the
                            // first three are read.
                            string[] eltdata = eltdatalist[i].Split('~');
                            RisktransEltData eltdataList = new RisktransEltData();
                            eltdataList.id = eltdata[0].Trim();
                            eltdataList.name = eltdata[1].Trim();
                            eltdataList.value = eltdata[2].Trim();
                            risktransList.eltdatalist.Add(eltdataList);
                        }
                    }
                    risktranslist.Add(risktransList);
                    rst.MoveNext();
                }

                // ADODB Releasing resources.
                cmd = null;

                // Closing connection.
                cnn.Close();
                cnn = null;
            }
            catch (Exception ex)
            {
                if (cnn != null) if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen) cnn.Close();
                throw ex;
            }
        }

    }
}
