/*
 * Manages named groups of element keys kept in the DTSGROUP and DTSGROUP_ELEMT tables through ADO.
 * It can list groups a page at a time, offer candidate companies, banks and accounts, and create,
 * update, read and delete groups. It can also bulk-import groups from a JSON file and write a JSON
 * report. The constructor loads Base64-encoded query templates for one widget model and fills
 * their catalog and user placeholders; GroupListTypeData and GroupGetData wrap those templates in
 * subqueries, while the other methods use fixed SQL. Every public method opens its own connection
 * from DsnFi, so DsnFi must be set before any call. GroupCreate, GroupUpdate and GroupDelete each
 * run in one transaction, the import uses one transaction per group, and caught errors are
 * rethrown as a plain Exception carrying only the message.
 */
using System;
using System.Xml.XPath;
using UMAPILib;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Globalization;
using System.Reflection;
using System.Web;
using System.Text;


namespace DTSBANKSTATEMENT
{
    /// <summary>
    /// Holds the connection string and the SQL templates built at construction, and offers one
    /// method per group operation. Each call opens and closes its own ADO connection, so the only
    /// state shared between calls is these fields.
    /// </summary>
    public class GRPSTMT
    {
        /// <summary>
        /// One group as read from an import file. JSON property names are mapped onto these
        /// property names by reflection, so they must match the JSON keys exactly, case included.
        /// </summary>
        public class GrpImpBatch
        {
            public string name { get; set; }
            /// <summary>
            /// The initial -1 on type, subtype and public means the file did not give a value;
            /// m_CtrlGroup rejects a group that still holds -1 in any of them.
            /// </summary>
            public int type { get; set; } = -1;
            public int subtype { get; set; } = -1;
            public string description { get; set; }
            public string owner { get; set; }
            /// <summary>
            /// Declared with @ because public is a C# keyword; reflection still sees the name
            /// "public", so a JSON key "public" lands here.
            /// </summary>
            public int @public { get; set; } = -1;
            /// <summary>
            /// Stays null until an element array is read. Only string tokens of that array are
            /// added, and blank entries are skipped at insert time.
            /// </summary>
            public List<string> element { get; set; }
        }
        /// <summary>
        /// One row of the paged group list, with every column already turned into text.
        /// </summary>
        public class GrpList
        {
            public string grpname;
            /// <summary>
            /// Filled from GRPSUBTYPE, not GRPTYPE, because GroupList only returns groups whose
            /// GRPTYPE is 0.
            /// </summary>
            public string grptype;
            public string grpdesc;
            public string grppub;
            public string grpowner;
            /// <summary>
            /// Element count as text; it is "0" for a group with no DTSGROUP_ELEMT row.
            /// </summary>
            public string grpnbrelmnt;
        }

        /// <summary>
        /// Paging, sorting and visibility request for GroupList.
        /// </summary>
        public class GrpListParams
        {
            /// <summary>
            /// Upper-cased, and used as the ORDER BY column only if it consists of A-Z, 0-9 and
            /// underscore; otherwise GRPNAME is used. It must not be null.
            /// </summary>
            public string sortedcolumn;
            public string sortorder;
            public int pagesize;
            /// <summary>
            /// Pages start at 1: rows (currentpage-1)*pagesize+1 through currentpage*pagesize are
            /// returned.
            /// </summary>
            public int currentpage;
            /// <summary>
            /// The user's own groups and every public group are visible to this user code.
            /// </summary>
            public string usercode;
            /// <summary>
            /// May be null, in which case only the owner-or-public rule and GRPTYPE = 0 restrict
            /// the rows.
            /// </summary>
            public GrpListFilter filter;
        }

        public class GrpListFilter
        {
            /// <summary>
            /// Compared with GRPSUBTYPE whenever it is not null; an empty string still adds the
            /// condition.
            /// </summary>
            public string grptype;
            public string grpname;
            /// <summary>
            /// grppublic and grpprivate act only when equal to "1". Setting both adds GRPPUBLIC = 1
            /// and GRPPUBLIC = 0 together, which no row satisfies.
            /// </summary>
            public string grppublic;
            public string grpprivate;
        }

        /// <summary>
        /// A key/value pair for a filter list; GroupListTypeData puts a "*"/"*" pair at the head of
        /// each list it builds.
        /// </summary>
        public class GrpListTypeDataFilterElmnt
        {
            public string key;
            public string val;
        }
        /// <summary>
        /// Filter lists that come back with account rows; GroupListTypeData fills them only for
        /// data type 2.
        /// </summary>
        public class GrpListTypeDataFilter
        {
            public List<GrpListTypeDataFilterElmnt> filtercompany;
            public List<GrpListTypeDataFilterElmnt> filterbank;
            public List<GrpListTypeDataFilterElmnt> filtercurrency;
        }

        /// <summary>
        /// One candidate row from GroupListTypeData. Only the fields of the requested data type are
        /// set (company_* for 0, bank_key for 1, cpte_* for 2), and the rest stay null.
        /// </summary>
        public class GrpListTypeData
        {
            public string company_key;
            public string company_name;
            public string bank_key;
            public string cpte_key;
            public string cpte_bic;
            public string cpte_company;
            public string cpte_bank;
            public string cpte_currency;
        }

        /// <summary>
        /// A group as passed to GroupCreate, GroupUpdate, GroupGetData and GroupDelete.
        /// </summary>
        public class Group
        {
            public string grpname;
            public int grptype;
            public int grpsubtype;
            public string grpdesc;
            public int grppublic;
            /// <summary>
            /// GroupCreate and GroupUpdate throw when this list is empty; GroupGetData appends to
            /// it rather than replacing it.
            /// </summary>
            public List<GroupData> listgroupdata;
        }

        public class GroupData
        {
            /// <summary>
            /// Must be exactly "VARCHAR" (ordinal, case-sensitive) for GroupCreate and GroupUpdate;
            /// GroupGetData leaves it unset.
            /// </summary>
            public string typedata;
            public string valdata;
            /// <summary>
            /// Set by GroupGetData: the company NAME for subtype 0, the account BIC for subtype 2,
            /// and left null otherwise.
            /// </summary>
            public string descdata;
        }

        /// <summary>
        /// ADO connection string passed to Connection.Open by every method. The constructor does
        /// not set it.
        /// </summary>
        public string DsnFi { get; set; }
        /// <summary>
        /// When true, methods write progress and error details to the console.
        /// </summary>
        public bool Debug = false;
        /// <summary>
        /// Query templates for accounts, banks, bank names and companies after placeholder
        /// substitution; they stay empty for the SELFWORKING profile.
        /// </summary>
        private string m_strCpteData = "";
        private string m_strBankData = "";
        private string m_strBankNameData = "";
        private string m_strCompanyData = "";

        /// <summary>
        /// Delimiters put around the KEY column when a template is wrapped in a subquery: brackets
        /// on the sql branch and nothing on the ora branch, giving T.[KEY] or T.KEY.
        /// </summary>
        private string m_strSqlFieldBegin = "";
        private string m_strSqlFieldEnd = "";

        /// <summary>
        /// Reads the four templates of the model named by p_strWidgetProfile under the BKGROUP
        /// widget. Whether p_strWidgetInitCatalog starts with a double quote decides between the
        /// ora and the sql template nodes.
        /// </summary>
        public GRPSTMT(XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, UMAPIUser p_oLoggedUser)
        {
            if (Debug) Console.WriteLine("Widgets BKGROUP is working with " + p_strWidgetProfile + " profile.");

            // SELFWORKING skips all template loading and leaves every template empty, so
            // GroupGetData then reads raw TVARCHAR values whatever the subtype.
            if (p_strWidgetProfile == "SELFWORKING") { }
            else
            {
                // The profile is placed inside the XPath string literal, selecting the model
                // element whose m attribute equals it.
                XPathNavigator l_ContextNode = p_objNavXmlWidget
                .SelectSingleNode("/widgets/widget[@n = 'BKGROUP']/model[@m = '" + p_strWidgetProfile + "']");

                if (l_ContextNode != null)
                {
                    // A catalog starting with a double quote selects the ora nodes and keeps the
                    // field delimiters empty; any other catalog selects the sql nodes and bracket
                    // delimiters.
                    if (p_strWidgetInitCatalog.StartsWith("\""))
                    {
                        // Each template is stored as Base64 text in the XML and decoded as UTF-8.
                        // If a node is missing, SelectSingleNode returns null and the .Value
                        // access throws out of the constructor.
                        m_strCpteData = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(l_ContextNode.SelectSingleNode("data/account/ora").Value.ToString()));
                        m_strCpteData = m_strCpteData.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        // Single quotes in the user code are doubled so the value stays inside an
                        // SQL string literal; for example a'b becomes a''b, and a null code
                        // becomes an empty string.
                        m_strCpteData = m_strCpteData.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                        m_strBankData = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(l_ContextNode.SelectSingleNode("data/bank/ora").Value.ToString()));
                        m_strBankData = m_strBankData.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strBankData = m_strBankData.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                        m_strCompanyData = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(l_ContextNode.SelectSingleNode("data/company/ora").Value.ToString()));
                        m_strCompanyData = m_strCompanyData.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strCompanyData = m_strCompanyData.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                        m_strBankNameData = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(l_ContextNode.SelectSingleNode("data/bankname/ora").Value.ToString()));
                        m_strBankNameData = m_strBankNameData.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strBankNameData = m_strBankNameData.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));
                    }
                    else
                    {
                        // Same decoding and placeholder substitution as the ora branch, but read
                        // from the sql nodes.
                        m_strCpteData = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(l_ContextNode.SelectSingleNode("data/account/sql").Value.ToString()));
                        m_strCpteData = m_strCpteData.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strCpteData = m_strCpteData.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                        m_strBankData = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(l_ContextNode.SelectSingleNode("data/bank/sql").Value.ToString()));
                        m_strBankData = m_strBankData.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strBankData = m_strBankData.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                        m_strCompanyData = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(l_ContextNode.SelectSingleNode("data/company/sql").Value.ToString()));
                        m_strCompanyData = m_strCompanyData.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strCompanyData = m_strCompanyData.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                        m_strBankNameData = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(l_ContextNode.SelectSingleNode("data/bankname/sql").Value.ToString()));
                        m_strBankNameData = m_strBankNameData.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strBankNameData = m_strBankNameData.Replace("$UMUSER$", (p_oLoggedUser.Code ?? "").Replace("'", "''"));

                        // Only this branch quotes KEY with brackets; the ora branch refers to the
                        // column unquoted.
                        m_strSqlFieldBegin = "[";
                        m_strSqlFieldEnd = "]";
                    }
                }
                else
                {
                    // Raised when no model with this profile exists under the BKGROUP widget.
                    throw new Exception("unknown widget model.");
                }
            }
        }

        /// <summary>
        /// Returns one page of groups visible to usercode and sets p_itotalRecords to the full
        /// matching count. One command first runs a COUNT query and then a ROW_NUMBER page query,
        /// and both share the same WHERE text and parameter list.
        /// </summary>
        public List<GrpList> GroupList(GrpListParams p_oGrpListParams, ref int p_itotalRecords)
        {
            List<GrpList> listGrpList = new List<GrpList>();
            ADODB.Connection DBCon = new ADODB.Connection();
            ADODB.Command DBCmd = new ADODB.Command();
            ADODB.Recordset DBRes = null;

            Object l_objTmpRecAff = System.Type.Missing;
            string sqlWhere = "";
            try
            {
                DBCon.Open(DsnFi);
                DBCmd.ActiveConnection = DBCon;

                // Base condition: the user's own groups or any public group, limited to GRPTYPE 0.
                // Filter conditions are appended after it in the same order as their parameters
                // below.
                sqlWhere = " WHERE (DTSGROUP.GRPOWNER = ? OR DTSGROUP.GRPPUBLIC = 1) AND DTSGROUP.GRPTYPE = 0 ";

                if (p_oGrpListParams.filter != null)
                {
                    if (p_oGrpListParams.filter.grppublic != null && p_oGrpListParams.filter.grppublic == "1") sqlWhere += " AND DTSGROUP.GRPPUBLIC = 1 ";
                    if (p_oGrpListParams.filter.grpprivate != null && p_oGrpListParams.filter.grpprivate == "1") sqlWhere += " AND DTSGROUP.GRPPUBLIC = 0 ";
                    // Placeholders are bound by position, so each ? added here needs a parameter
                    // appended in the same order: owner first, then subtype, then name.
                    if (p_oGrpListParams.filter.grptype != null) sqlWhere += " AND DTSGROUP.GRPSUBTYPE = ? ";
                    // A whitespace-only name adds no condition and no parameter.
                    if (!String.IsNullOrWhiteSpace(p_oGrpListParams.filter.grpname)) sqlWhere += " AND DTSGROUP.GRPNAME like ? ";
                }

                DBCmd.CommandText = "SELECT COUNT(*) AS GRPCOUNT FROM DTSGROUP " + sqlWhere;

                // Parameters are appended once and kept. The page query below reuses sqlWhere, so
                // this same list must still match its placeholders when it runs.
                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPOWNER", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oGrpListParams.usercode));

                if (p_oGrpListParams.filter != null)
                {
                    if (p_oGrpListParams.filter.grptype != null) DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPSUBTYPE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oGrpListParams.filter.grptype));
                    // The name is wrapped in % for a contains match, and the size counts the two
                    // extra characters; for example abc becomes %abc% with length 5.
                    if (!String.IsNullOrWhiteSpace(p_oGrpListParams.filter.grpname)) DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, p_oGrpListParams.filter.grpname.Length + 2, "%" + p_oGrpListParams.filter.grpname + "%"));
                }

                DBRes = DBCmd.Execute(out l_objTmpRecAff);
                // COUNT(*) returns a single row, so p_itotalRecords keeps the caller's value only
                // if no row comes back.
                if (!DBRes.EOF) p_itotalRecords = (int)DBRes["GRPCOUNT"];
                DBRes.Close();
                DBRes = null;

                // A null sortedcolumn or sortorder throws here and surfaces as the method's
                // exception.
                string l_strSortColumn = p_oGrpListParams.sortedcolumn.ToUpper();
                // Only identifier-like names reach the ORDER BY text. For example, grpdesc becomes
                // GRPDESC and is kept, while "GRPNAME;X" falls back to GRPNAME. A passing name
                // must still be a column of the inner query T, or the database rejects the
                // statement.
                if (!Regex.IsMatch(l_strSortColumn, "^[A-Z0-9_]+$")) l_strSortColumn = "GRPNAME";
                // Anything other than DESC, in any letter case, becomes ASC.
                string l_strSortOrder = p_oGrpListParams.sortorder.ToUpper() == "DESC" ? "DESC" : "ASC";

                // The inner query T also groups the left join by the element table's GRPNAME. A
                // group with no elements therefore yields one row with a null GRPELMNTNAME and
                // COUNT(*) of 1, which the CASE turns into 0. Rows are numbered in sort order and
                // cut to the page; for example currentpage 3 and pagesize 20 keep SQLROWNUM 41 to
                // 60.
                DBCmd.CommandText = "SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY T." + l_strSortColumn + " " + l_strSortOrder +
                                    ") SQLROWNUM, T.GRPNAME, T.GRPSUBTYPE, T.GRPDESC, T.GRPPUBLIC, T.GRPOWNER, " +
                                    "CASE WHEN T.GRPELMNTNAME IS NULL THEN 0 ELSE T.GRPELMNTCOUNT END AS GRPELMNTCOUNT from(" +
                                    "SELECT DTSGROUP_ELEMT.GRPNAME AS GRPELMNTNAME, DTSGROUP.GRPNAME, DTSGROUP.GRPSUBTYPE, " +
                                    "DTSGROUP.GRPDESC, DTSGROUP.GRPPUBLIC, DTSGROUP.GRPOWNER, COUNT(*) AS GRPELMNTCOUNT FROM DTSGROUP LEFT OUTER JOIN " +
                                    "DTSGROUP_ELEMT ON DTSGROUP.GRPNAME = DTSGROUP_ELEMT.GRPNAME " + sqlWhere +
                                    " GROUP BY DTSGROUP_ELEMT.GRPNAME, DTSGROUP.GRPNAME, DTSGROUP.GRPSUBTYPE, " +
                                    "DTSGROUP.GRPDESC, DTSGROUP.GRPPUBLIC, DTSGROUP.GRPOWNER) T " +
                                    ") TAB " +
                                    " WHERE TAB.SQLROWNUM BETWEEN " + ((p_oGrpListParams.currentpage - 1) * p_oGrpListParams.pagesize + 1).ToString() + " AND " +
                                    ((p_oGrpListParams.currentpage) * p_oGrpListParams.pagesize).ToString();

                DBRes = DBCmd.Execute(out l_objTmpRecAff);

                while (!DBRes.EOF)
                {
                    // GRPDESC is trimmed, and a null description becomes an empty string; the
                    // other columns go through ToString.
                    GrpList l_GrpList = new GrpList
                    {
                        grpname = DBRes["GRPNAME"].ToString(),

                        grptype = DBRes["GRPSUBTYPE"].ToString(),

                        grpdesc = (object)DBRes["GRPDESC"] == System.DBNull.Value ? "" : ((string)DBRes["GRPDESC"]).Trim(),

                        grppub = DBRes["GRPPUBLIC"].ToString(),

                        grpowner = DBRes["GRPOWNER"].ToString(),

                        grpnbrelmnt = DBRes["GRPELMNTCOUNT"].ToString()
                    };

                    listGrpList.Add(l_GrpList);

                    DBRes.MoveNext();
                }
                DBRes.Close();
                DBRes = null;

                DBCmd = null;

                DBCon.Close();
                DBCon = null;

            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("GroupList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                // Whatever is still open is closed before rethrowing. Only the message passes into
                // the new exception, not its type or stack trace.
                if ((DBRes != null) && (DBRes.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                {
                    DBRes.Close();
                    DBRes = null;
                }

                if ((DBCon != null) && (DBCon.State == (int)ADODB.ObjectStateEnum.adStateOpen)) DBCon.Close();

                throw new Exception(e.Message);
            }
            return listGrpList;
        }

        /// <summary>
        /// Lists candidate companies (0), banks (1) or accounts (2) from the constructor's
        /// templates; when p_strGrpName is given, keys already stored as elements of that group are
        /// left out. For type 2 it also builds company, currency and bank filter lists in
        /// p_oDataFilter, which must then be non-null.
        /// </summary>
        public List<GrpListTypeData> GroupListTypeData(int p_iTypeData, string p_strGrpName, ref GrpListTypeDataFilter p_oDataFilter, string p_strLang)
        {
            ADODB.Connection DBCon = new ADODB.Connection();
            ADODB.Command DBCmd = new ADODB.Command();
            ADODB.Recordset DBRes = null;

            Object l_objTmpRecAff = System.Type.Missing;

            List <GrpListTypeData> l_list = new List<GrpListTypeData>();
            try
            {
                DBCon.Open(DsnFi);
                DBCmd.ActiveConnection = DBCon;
                // Any type other than 0, 1 or 2 throws before a query runs.
                if (p_iTypeData == 0)//COMPANY
                {
                    if (String.IsNullOrEmpty(p_strGrpName)) DBCmd.CommandText = m_strCompanyData;
                    else
                    {
                        // The template becomes subquery T. Its KEY column is right-trimmed so
                        // padded values compare equal to the TVARCHAR strings stored for the
                        // group.
                        DBCmd.CommandText = "SELECT * FROM (" + m_strCompanyData + ") T WHERE RTRIM(T." + m_strSqlFieldBegin + "KEY" +
                            m_strSqlFieldEnd + ") NOT IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE GRPNAME = ?)";
                        DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strGrpName));
                    }
                        
                }
                else if (p_iTypeData == 1)//BANK DETAIL
                {
                    if (String.IsNullOrEmpty(p_strGrpName)) DBCmd.CommandText = m_strBankData;
                    else
                    {
                        // Banks are matched on BIC without trimming, unlike the KEY comparison
                        // used for companies and accounts.
                        DBCmd.CommandText = "SELECT * FROM (" + m_strBankData + ") T WHERE T.BIC NOT IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE GRPNAME = ?)";
                        DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strGrpName));
                    }
                       
                }
                else if (p_iTypeData == 2) //COMPTE detail
                {
                    if (String.IsNullOrEmpty(p_strGrpName)) DBCmd.CommandText =  m_strCpteData;
                    else
                    {
                        DBCmd.CommandText = "SELECT * FROM (" + m_strCpteData + ") T WHERE RTRIM(T." + m_strSqlFieldBegin + "KEY" +
                    m_strSqlFieldEnd + ") NOT IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE GRPNAME = ?)";
                        DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strGrpName));
                    }
                        
                }
                else throw new Exception("DATA TYPE UNKNOWN.");

                DBRes = DBCmd.Execute(out l_objTmpRecAff);
                while (!DBRes.EOF)
                {

                    GrpListTypeData l_GrpList = new GrpListTypeData();
                    if (p_iTypeData == 0)//COMPANY
                    {
                        // KEY is read with ToString, so a null KEY gives an empty string and the
                        // row is dropped below.
                        l_GrpList.company_key = DBRes["KEY"].ToString().Trim();

                        l_GrpList.company_name = (object)DBRes["NAME"] == System.DBNull.Value ? "" : ((string)DBRes["NAME"]).Trim();

                        // Rows with an empty trimmed KEY are dropped; the same rule applies to
                        // banks on BIC and to accounts on KEY.
                        if (!String.IsNullOrEmpty(l_GrpList.company_key)) l_list.Add(l_GrpList);
                    }
                    else if (p_iTypeData == 1)//BANK DETAIL
                    {
                        l_GrpList.bank_key = (object)DBRes["BIC"] == System.DBNull.Value ? "" : ((string)DBRes["BIC"]).Trim();

                        if (!String.IsNullOrEmpty(l_GrpList.bank_key)) l_list.Add(l_GrpList);
                    }
                    else if (p_iTypeData == 2) //COMPTE detail
                    {
                        l_GrpList.cpte_key = DBRes["KEY"].ToString().Trim();

                        l_GrpList.cpte_bic = (object)DBRes["BIC"] == System.DBNull.Value ? "" : ((string)DBRes["BIC"]).Trim();

                        l_GrpList.cpte_company = (object)DBRes["COMPANY"] == System.DBNull.Value ? "" : ((string)DBRes["COMPANY"]).Trim();

                        l_GrpList.cpte_bank = (object)DBRes["BANK"] == System.DBNull.Value ? "" : ((string)DBRes["BANK"]).Trim();

                        l_GrpList.cpte_currency = (object)DBRes["DEVISE"] == System.DBNull.Value ? "" : ((string)DBRes["DEVISE"]).Trim();

                        if (!String.IsNullOrEmpty(l_GrpList.cpte_key)) l_list.Add(l_GrpList);
                    }
                    DBRes.MoveNext();
                }
                DBRes.Close();
                DBRes = null;

                // Only account listings carry filters. Company names, currencies and bank names
                // are loaded on the same command after the main recordset is closed.
                if (p_iTypeData == 2) //COMPTE detail
                {
                    DBCmd.CommandText = m_strCompanyData;
                    DBRes = DBCmd.Execute(out l_objTmpRecAff);
                    while (!DBRes.EOF)
                    {
                        // The company list and its leading "*" entry are created on the first row
                        // only when the caller passed a null list. An existing list is appended to
                        // without a new "*", and an empty result leaves a null list null.
                        if (p_oDataFilter.filtercompany == null)
                        {
                            p_oDataFilter.filtercompany = new List<GrpListTypeDataFilterElmnt>();
                            GrpListTypeDataFilterElmnt l_filtercompany_all = new GrpListTypeDataFilterElmnt();
                            l_filtercompany_all.key = "*";
                            l_filtercompany_all.val = "*";
                            p_oDataFilter.filtercompany.Add(l_filtercompany_all);
                        }

                        GrpListTypeDataFilterElmnt l_filterData = new GrpListTypeDataFilterElmnt();
                        l_filterData.key = DBRes["KEY"].ToString().Trim();

                        l_filterData.val = (object)DBRes["NAME"] == System.DBNull.Value ? "" : ((string)DBRes["NAME"]).Trim();

                        p_oDataFilter.filtercompany.Add(l_filterData);

                        DBRes.MoveNext();
                    }
                    DBRes.Close();
                    DBRes = null;

                    // Unlike the company and bank lists, the currency list is always replaced with
                    // a fresh list that starts with "*".
                    p_oDataFilter.filtercurrency = new List<GrpListTypeDataFilterElmnt>();
                    GrpListTypeDataFilterElmnt l_filtercurrency_all = new GrpListTypeDataFilterElmnt();
                    l_filtercurrency_all.key = "*";
                    l_filtercurrency_all.val = "*";
                    p_oDataFilter.filtercurrency.Add(l_filtercurrency_all);

                    DORTAREN.SERVEROBRLib.Currency l_Currency = new DORTAREN.SERVEROBRLib.Currency();
                    List<DORTAREN.SERVEROBRLib.Ccy> l_currlist = new List<DORTAREN.SERVEROBRLib.Ccy>();
                    // The language argument follows p_strLang: "0C" passes 1036, "0A" passes 1034,
                    // and any other value passes 1033.
                    l_currlist = l_Currency.GetCcyList(p_strLang == "0C" ? 1036 : (p_strLang == "0A" ? 1034 : 1033));
                    for (int i = 0; i < l_currlist.Count; i++)
                    {
                        GrpListTypeDataFilterElmnt l_filterData = new GrpListTypeDataFilterElmnt();
                        l_filterData.key = l_currlist[i].Code;
                        l_filterData.val = l_currlist[i].Desc;
                        p_oDataFilter.filtercurrency.Add(l_filterData);
                    }

                    // Bank names come from the bankname template and fill filterbank with the same
                    // lazy "*" rule as the companies.
                    DBCmd.CommandText = m_strBankNameData;
                    DBRes = DBCmd.Execute(out l_objTmpRecAff);
                    while (!DBRes.EOF)
                    {
                        if (p_oDataFilter.filterbank == null)
                        {
                            p_oDataFilter.filterbank = new List<GrpListTypeDataFilterElmnt>();
                            GrpListTypeDataFilterElmnt l_filterbank_all = new GrpListTypeDataFilterElmnt();
                            l_filterbank_all.key = "*";
                            l_filterbank_all.val = "*";
                            p_oDataFilter.filterbank.Add(l_filterbank_all);
                        }

                        GrpListTypeDataFilterElmnt l_filterData = new GrpListTypeDataFilterElmnt();
                        l_filterData.key = DBRes["KEY"].ToString().Trim();

                        l_filterData.val = (object)DBRes["NAME"] == System.DBNull.Value ? "" : ((string)DBRes["NAME"]).Trim();

                        p_oDataFilter.filterbank.Add(l_filterData);

                        DBRes.MoveNext();
                    }
                    DBRes.Close();
                    DBRes = null;
                }

                DBCmd = null;

                DBCon.Close();
                DBCon = null;

            }
            catch (Exception e)
            {
                // Same cleanup as GroupList; filter entries already added before the failure stay
                // in p_oDataFilter.
                if (Debug) Console.WriteLine("GroupList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if ((DBRes != null) && (DBRes.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                {
                    DBRes.Close();
                    DBRes = null;
                }

                if ((DBCon != null) && (DBCon.State == (int)ADODB.ObjectStateEnum.adStateOpen)) DBCon.Close();

                throw new Exception(e.Message);
            }
            return l_list;
        }

        /// <summary>
        /// Inserts one DTSGROUP row owned by p_strUserCode and one DTSGROUP_ELEMT row per list
        /// entry. Everything runs in one transaction, so a failing element leaves no group behind.
        /// </summary>
        public void GroupCreate(Group p_oGroup, string p_strUserCode)
        {
            ADODB.Connection DBCon = new ADODB.Connection();
            ADODB.Command DBCmd = new ADODB.Command();

            Object l_objTmpRecAff = System.Type.Missing;

            int tConn = 0;
            try
            {
                // Checked before connecting; a null listgroupdata also throws here.
                if ((p_oGroup.listgroupdata.Count == 0)) throw new Exception("NO DATA FOUND.");

                DBCon.Open(DsnFi);
                DBCmd.ActiveConnection = DBCon;

                // BeginTrans returns the transaction nesting level. A nonzero tConn tells the
                // catch block that a transaction is open and must be rolled back.
                tConn = DBCon.BeginTrans();

                DBCmd.CommandText = "INSERT INTO DTSGROUP(GRPNAME, GRPTYPE, GRPSUBTYPE, GRPDESC, GRPPUBLIC, GRPOWNER) VALUES(?,?,?,?,?,?)";

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.grpname));

                // Numeric parameters get scale 0 and an explicit precision by index: 1 is GRPTYPE,
                // 2 is GRPSUBTYPE and 4 is GRPPUBLIC. Reordering the appends would change which
                // parameter these settings reach.
                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPTYPE", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oGroup.grptype));
                DBCmd.Parameters[1].NumericScale = 0;
                DBCmd.Parameters[1].Precision = 5;

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPSUBTYPE", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oGroup.grpsubtype));
                DBCmd.Parameters[2].NumericScale = 0;
                DBCmd.Parameters[2].Precision = 5;

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPDESC", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.grpdesc));

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPPUBLIC", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oGroup.grppublic));
                DBCmd.Parameters[4].NumericScale = 0;
                DBCmd.Parameters[4].Precision = 1;

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPOWNER", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strUserCode));

                DBCmd.Execute(out l_objTmpRecAff, Type.Missing, Convert.ToInt32(ADODB.ExecuteOptionEnum.adExecuteNoRecords));

                // Parameters are deleted from the last index down so each Delete(i) still finds a
                // valid index, and the command is reused with an empty list.
                for (int i = DBCmd.Parameters.Count - 1; i >= 0; i--) { DBCmd.Parameters.Delete(i); }

                for (int i = 0; i < p_oGroup.listgroupdata.Count; i++)
                {
                    // Any entry whose typedata is not exactly VARCHAR aborts the whole creation.
                    // Entries are inserted as given, blank values included.
                    if (String.Compare(p_oGroup.listgroupdata[i].typedata, "VARCHAR") == 0)
                    {
                        DBCmd.CommandText = "INSERT INTO DTSGROUP_ELEMT(GRPNAME, TVARCHAR) VALUES(?,?)";

                        DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.grpname));

                        DBCmd.Parameters.Append(DBCmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.listgroupdata[i].valdata));

                        DBCmd.Execute(out l_objTmpRecAff, Type.Missing, Convert.ToInt32(ADODB.ExecuteOptionEnum.adExecuteNoRecords));

                        for (int j = DBCmd.Parameters.Count - 1; j >= 0; j--) { DBCmd.Parameters.Delete(j); }
                    }
                    else
                    { 
                        throw new Exception("ONLY DATA TYPE VARCHAR WAS IMPLEMENTED.");
                    }
                }

                // Clearing tConn after the commit keeps a later failure in Close from attempting a
                // rollback.
                DBCon.CommitTrans();
                tConn = 0;

                DBCmd = null;

                DBCon.Close();
                DBCon = null;

            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("GroupCreate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                // The rollback runs only while the connection is still open and a transaction was
                // begun.
                if ((DBCon != null) && (DBCon.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                {
                    if (tConn != 0) DBCon.RollbackTrans();
                    DBCon.Close();
                }
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Replaces the description, the public flag and the whole element list of a group owned by
        /// p_strUserCode; name, type and subtype are left unchanged. The update, the delete and the
        /// inserts share one transaction.
        /// </summary>
        public void GroupUpdate(Group p_oGroup, string p_strUserCode)
        {
            ADODB.Connection DBCon = new ADODB.Connection();
            ADODB.Command DBCmd = new ADODB.Command();

            Object l_objTmpRecAff = System.Type.Missing;
            Object l_objTmpRowAff = System.Type.Missing;

            int tConn = 0;
            try
            {
                if ((p_oGroup.listgroupdata.Count == 0)) throw new Exception("NO DATA FOUND.");

                DBCon.Open(DsnFi);
                DBCmd.ActiveConnection = DBCon;

                tConn = DBCon.BeginTrans();

                DBCmd.CommandText = "UPDATE DTSGROUP SET GRPDESC = ? ,GRPPUBLIC = ? WHERE GRPNAME = ? AND GRPOWNER = ?";

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPDESC", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.grpdesc));

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPPUBLIC", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oGroup.grppublic));
                DBCmd.Parameters[1].NumericScale = 0;
                DBCmd.Parameters[1].Precision = 1;

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.grpname));

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPOWNER", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strUserCode));

                // The number of affected rows comes back in l_objTmpRowAff.
                DBCmd.Execute(out l_objTmpRowAff, Type.Missing, Convert.ToInt32(ADODB.ExecuteOptionEnum.adExecuteNoRecords));

                for (int i = DBCmd.Parameters.Count - 1; i >= 0; i--) { DBCmd.Parameters.Delete(i); }

                // Exactly one row must change. Zero means the name is unknown or belongs to
                // another owner, and the catch block then rolls back.
                if (((int)l_objTmpRowAff != 1)) throw new Exception("YOU DO NOT HAVE PERMISSION TO UPDATE THIS GROUP [" + p_oGroup.grpname + "].");

                // The subquery also ties the delete to the owner. All old elements are removed
                // before the new list is inserted.
                DBCmd.CommandText = "DELETE FROM DTSGROUP_ELEMT WHERE GRPNAME = (SELECT GRPNAME FROM DTSGROUP WHERE GRPNAME = ? AND GRPOWNER = ?)";

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.grpname));

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPOWNER", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strUserCode));
 
                DBCmd.Execute(out l_objTmpRecAff, Type.Missing, Convert.ToInt32(ADODB.ExecuteOptionEnum.adExecuteNoRecords));

                for (int i = DBCmd.Parameters.Count - 1; i >= 0; i--) { DBCmd.Parameters.Delete(i); }

                // Same VARCHAR-only insert loop as GroupCreate.
                for (int i = 0; i < p_oGroup.listgroupdata.Count; i++)
                {
                    if (String.Compare(p_oGroup.listgroupdata[i].typedata, "VARCHAR") == 0)
                    {
                        DBCmd.CommandText = "INSERT INTO DTSGROUP_ELEMT(GRPNAME, TVARCHAR) VALUES(?,?)";

                        DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.grpname));

                        DBCmd.Parameters.Append(DBCmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.listgroupdata[i].valdata));

                        DBCmd.Execute(out l_objTmpRecAff, Type.Missing, Convert.ToInt32(ADODB.ExecuteOptionEnum.adExecuteNoRecords));

                        for (int j = DBCmd.Parameters.Count - 1; j >= 0; j--) { DBCmd.Parameters.Delete(j); }
                    }
                    else
                    {
                        throw new Exception("ONLY DATA TYPE VARCHAR WAS IMPLEMENTED.");
                    }
                }

                DBCon.CommitTrans();
                tConn = 0;

                DBCmd = null;

                DBCon.Close();
                DBCon = null;

            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("GroupUpdate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if ((DBCon != null) && (DBCon.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                {
                    if (tConn != 0) DBCon.RollbackTrans();
                    DBCon.Close();
                }
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Fills the subtype, description, public flag and elements of p_oGroup, looked up by
        /// grpname among groups the user owns or that are public.
        /// </summary>
        public void GroupGetData(ref Group p_oGroup, string p_strUserCode)
        {
            ADODB.Connection DBCon = new ADODB.Connection();
            ADODB.Command DBCmd = new ADODB.Command();
            ADODB.Recordset DBRes = new ADODB.Recordset();

            Object l_objTmpRecAff = System.Type.Missing;

            try
            {
                DBCon.Open(DsnFi);
                DBCmd.ActiveConnection = DBCon;

                // GRPTYPE is not part of the filter, so a visible group of any type is found by
                // name.
                DBCmd.CommandText = "SELECT GRPDESC,GRPSUBTYPE,GRPPUBLIC FROM DTSGROUP WHERE GRPNAME = ? AND (GRPOWNER = ? OR GRPPUBLIC = 1)";

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.grpname));

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPOWNER", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strUserCode));
 
                DBRes = DBCmd.Execute(out l_objTmpRecAff);

                // The parameters can be removed right after Execute because the recordset has
                // already been returned.
                for (int i = DBCmd.Parameters.Count - 1; i >= 0; i--) { DBCmd.Parameters.Delete(i); }

                if (!DBRes.EOF)
                {
                    // An unboxing (int) cast succeeds only if the provider returns GRPSUBTYPE and
                    // GRPPUBLIC as Int32 values.
                    p_oGroup.grpsubtype = (int)DBRes["GRPSUBTYPE"];

                    p_oGroup.grpdesc = (object)DBRes["GRPDESC"] == System.DBNull.Value ? "" : ((string)DBRes["GRPDESC"]).Trim();
                    p_oGroup.grppublic = (int)DBRes["GRPPUBLIC"];
                }
                else
                {
                    // A name that matches no visible group ends the call with this exception.
                    throw new Exception("UNKKNOW GROUP [" + p_oGroup.grpname + "].");
                }
                DBRes.Close();
                DBRes = null;

                // Subtype 0 joins the elements to the company template and subtype 2 to the
                // account template to obtain descriptions. Subtype 1, or an empty template, reads
                // the raw TVARCHAR values.
                if ((p_oGroup.grpsubtype == 0) && (!String.IsNullOrWhiteSpace(m_strCompanyData)))
                    DBCmd.CommandText = "SELECT * FROM (" + m_strCompanyData + ") T WHERE RTRIM(T." + m_strSqlFieldBegin + "KEY" + m_strSqlFieldEnd + ") IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE GRPNAME = ?)";
                else if ((p_oGroup.grpsubtype == 2) && (!String.IsNullOrWhiteSpace(m_strCpteData)))
                    DBCmd.CommandText = "SELECT * FROM (" + m_strCpteData + ") T WHERE RTRIM(T." + m_strSqlFieldBegin + "KEY" + m_strSqlFieldEnd + ") IN (SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE GRPNAME = ?)";
                else DBCmd.CommandText = "SELECT TVARCHAR FROM DTSGROUP_ELEMT WHERE GRPNAME = ?";

                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oGroup.grpname));
                DBRes = DBCmd.Execute(out l_objTmpRecAff);

                while (!DBRes.EOF)
                {
                    // The list is created only when a row exists and the list is null; an existing
                    // list keeps its earlier entries, and these rows are appended.
                    if (p_oGroup.listgroupdata == null) p_oGroup.listgroupdata = new List<GroupData>();

                    GroupData l_GroupData = new GroupData();
                    
                    if ((p_oGroup.grpsubtype == 0) && (!String.IsNullOrWhiteSpace(m_strCompanyData)))
                    {
                        l_GroupData.valdata = (object)DBRes["KEY"] == System.DBNull.Value ? "" : ((string)DBRes["KEY"]).Trim();

                        l_GroupData.descdata = (object)DBRes["NAME"] == System.DBNull.Value ? "" : ((string)DBRes["NAME"]).Trim();
                    }
                    else if ((p_oGroup.grpsubtype == 2) && (!String.IsNullOrWhiteSpace(m_strCpteData)))
                    {
                        l_GroupData.valdata = (object)DBRes["KEY"] == System.DBNull.Value ? "" : ((string)DBRes["KEY"]).Trim();
 
                        // For accounts, the BIC is used as the description.
                        l_GroupData.descdata = (object)DBRes["BIC"] == System.DBNull.Value ? "" : ((string)DBRes["BIC"]).Trim();
                    }
                    else
                    {
                        l_GroupData.valdata = (object)DBRes["TVARCHAR"] == System.DBNull.Value ? "" : ((string)DBRes["TVARCHAR"]).Trim();
                    }

                    p_oGroup.listgroupdata.Add(l_GroupData);

                    DBRes.MoveNext();
                }
                DBRes.Close();
                DBRes = null;

                DBCmd = null;

                DBCon.Close();
                DBCon = null;

            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("GroupGetData error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if ((DBCon != null) && (DBCon.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                {
                    DBCon.Close();
                }
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Deletes the DTSGROUP rows named in the list that belong to p_strUserCode, all in one
        /// transaction. Names owned by others, or unknown names, match no row and raise no error.
        /// </summary>
        public void GroupDelete(List<Group> p_listGroup, string p_strUserCode)
        {
            ADODB.Connection DBCon = new ADODB.Connection();
            ADODB.Command DBCmd = new ADODB.Command();

            Object l_objTmpRecAff = System.Type.Missing;
            int tConn = 0;
            try
            { 
                DBCon.Open(DsnFi);
                DBCmd.ActiveConnection = DBCon;

                tConn = DBCon.BeginTrans();

                // Only grpname of each Group is used. An empty list begins and commits an empty
                // transaction.
                for (int i = 0; i < p_listGroup.Count; i++)
                {
                    DBCmd.CommandText = "DELETE FROM DTSGROUP WHERE GRPNAME = ? AND  GRPOWNER = ? ";

                    DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_listGroup[i].grpname));

                    DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPOWNER", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strUserCode));

                    DBCmd.Execute(out l_objTmpRecAff, Type.Missing, Convert.ToInt32(ADODB.ExecuteOptionEnum.adExecuteNoRecords));

                    for (int j = DBCmd.Parameters.Count - 1; j >= 0; j--) { DBCmd.Parameters.Delete(j); }
                    
                }

                DBCon.CommitTrans();
                tConn = 0;

                DBCmd = null;

                DBCon.Close();
                DBCon = null;

            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("GroupList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                if ((DBCon != null) && (DBCon.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                {
                    if (tConn != 0) DBCon.RollbackTrans();
                    DBCon.Close();
                }
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Streams a JSON file whose group array holds group objects, creating each valid group in
        /// its own transaction. It writes a JSON report to p_strReportFile with one entry per group
        /// and the counts of created and rejected groups. A bad group is reported and skipped; only
        /// failures outside a group, such as opening the files or the connection, end the import
        /// with an exception.
        /// </summary>
        public void GroupImportBatch(string p_strImpFile, string p_strReportFile)
        {
            ADODB.Connection DBCon = new ADODB.Connection();
            ADODB.Command DBCmd = new ADODB.Command();
            StreamWriter reportStream = null;

            GrpImpBatch curGroup = new GrpImpBatch();
            Root l_oRoot = new Root();

            Object l_objTmpRecAff = System.Type.Missing;
            int intConnState = 0;
            int nbGrpCreated = 0;
            int nbGrpRejected = 0;
            int i = 0;
            bool DoMove = false;         

            try
            {
                // The report file is created or overwritten before any database work. A later
                // failure leaves it partly written, and the finally block closes it.
                reportStream = new StreamWriter(p_strReportFile);

                // Set before Open so client-side cursors apply to the recordsets of this
                // connection.
                DBCon.CursorLocation = ADODB.CursorLocationEnum.adUseClient;

                DBCon.Open(DsnFi);
                DBCmd.ActiveConnection = DBCon;

                // Report layout: {"grp_list": [entry,entry,...],"nbrstmtcreated": "n",
                // "nbrstmtrejected": "m"}, with the counts written as strings.
                reportStream.Write("{\"grp_list\": [");

                i = 0;
                using (FileStream inStream = System.IO.File.Open(@p_strImpFile, FileMode.Open))
                {
                    using (var streamReader = new StreamReader(inStream))
                    {
                        using (JsonTextReader reader = new JsonTextReader(streamReader))
                        {
                            // The outer loop only looks for the start of group[i]. Once it is
                            // found, the inner loop takes over and handles every following group
                            // until the array ends or a group fails.
                            while (reader.Read())
                            {
                                if (string.Compare(reader.Path, "group[" + i.ToString() + "]") == 0 &&
                                    reader.TokenType.ToString() == "StartObject") 
                                {
                                    //Item Group level
                                    try
                                    {
                                        // i now names the next group to expect; for example, once
                                        // group[0] starts, i is 1, so group[1]'s StartObject is
                                        // the next match.
                                        i++;
                                        DoMove = false;
                                        string PropertyName = "";

                                        while (reader.Read()) 
                                        {
                                            // The inner loop keeps reading past each group's end,
                                            // so it advances i itself when the next group starts.
                                            if (string.Compare(reader.Path, "group[" + i.ToString() + "]") == 0 &&
                                                reader.TokenType.ToString() == "StartObject") i++;

                                            // The end of the group array leaves the inner loop.
                                            // The outer loop then reads to the end of the file
                                            // without further matches.
                                            if (string.Compare(reader.Path, "group") == 0 &&
                                                reader.TokenType.ToString() == "EndArray") 
                                            {
                                                break; //end of the group array
                                            }
                                          
                                            // A value is applied on the token after its
                                            // PropertyName token, through reflection and
                                            // Convert.ChangeType with the invariant culture. For
                                            // example, "subtype": 2 arrives as a long and becomes
                                            // int 2, while "subtype": "x" throws and the group is
                                            // rejected. "element" is excluded here because its
                                            // array is read by its own loop.
                                            if (!string.IsNullOrEmpty(PropertyName) && PropertyName != "element")
                                            {
                                                PropertyInfo prop = curGroup.GetType().GetProperty(PropertyName);
                                                if (prop != null)
                                                {
                                                    if (Debug) Console.WriteLine("\t\tgroup -> PropertyName :[" + PropertyName + "] Value :[" + reader.Value?.ToString() + "]");
                                                    prop.SetValue(curGroup, Convert.ChangeType(reader.Value, prop.PropertyType, CultureInfo.InvariantCulture));
                                                    PropertyName = "";
                                                }
                                                else
                                                {
                                                    // An unknown name keeps PropertyName set until the
                                                    // next property name replaces it.
                                                    if (Debug) Console.WriteLine("\t\t" + PropertyName + " does not exist for group level.");
                                                }
                                                
                                            }

                                            if (reader.TokenType.ToString() == "PropertyName") PropertyName = reader.Value.ToString();
                                            // The element array is read here in its own loop up to
                                            // its EndArray, so its strings never reach the
                                            // reflection step. Other token kinds inside the array
                                            // are ignored.
                                            if (reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "element")
                                            {
                                                while (reader.Read())
                                                {
                                                    if (reader.TokenType.ToString() == "StartArray")
                                                    {
                                                        if (curGroup.element == null) curGroup.element = new List<string>();
                                                    }
                                                    if (reader.TokenType.ToString() == "String")
                                                    { 
                                                        curGroup.element.Add(reader.Value.ToString());
                                                    } 
                                                    if (reader.TokenType.ToString() == "EndArray")
                                                    {
                                                        break; //end of element
                                                    }
                                                }
                                            }

                                            // A group's EndObject triggers validation and
                                            // insertion. DoMove records that the reader already
                                            // sits on the group's end, which the catch block
                                            // relies on.
                                            if (reader.TokenType.ToString() == "EndObject")
                                            {
                                                DoMove = true;
                                                if (Debug) Console.WriteLine("EndObject group");

                                                // Each group gets its own transaction, so groups
                                                // committed earlier stay when a later one fails.
                                                intConnState = DBCon.BeginTrans();

                                                // Validation runs on the same command inside the
                                                // transaction and throws with the rejection reason.
                                                m_CtrlGroup(ref DBCmd, curGroup);

                                                DBCmd.CommandText = "INSERT INTO DTSGROUP(GRPNAME, GRPTYPE, GRPSUBTYPE, GRPDESC, GRPPUBLIC, GRPOWNER) VALUES(?,?,?,?,?,?)";

                                                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, curGroup.name));

                                                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPTYPE", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, curGroup.type));
                                                DBCmd.Parameters[1].NumericScale = 0;
                                                DBCmd.Parameters[1].Precision = 5;

                                                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPSUBTYPE", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, curGroup.subtype));
                                                DBCmd.Parameters[2].NumericScale = 0;
                                                DBCmd.Parameters[2].Precision = 5;

                                                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPDESC", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, curGroup.description));

                                                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPPUBLIC", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, curGroup.@public));
                                                DBCmd.Parameters[4].NumericScale = 0;
                                                DBCmd.Parameters[4].Precision = 1;

                                                DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPOWNER", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, curGroup.owner));

                                                DBCmd.Execute(out l_objTmpRecAff, Type.Missing, Convert.ToInt32(ADODB.ExecuteOptionEnum.adExecuteNoRecords));

                                                for (int k = DBCmd.Parameters.Count - 1; k >= 0; k--) { DBCmd.Parameters.Delete(k); }

                                                for (int j = 0; j < curGroup.element.Count; j++)
                                                {
                                                    // Blank elements are skipped; m_CtrlGroup has
                                                    // already required at least one non-blank element.
                                                    if (!String.IsNullOrWhiteSpace(curGroup.element[j]))
                                                    {
                                                        DBCmd.CommandText = "INSERT INTO DTSGROUP_ELEMT(GRPNAME, TVARCHAR) VALUES(?,?)";

                                                        DBCmd.Parameters.Append(DBCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, curGroup.name));

                                                        DBCmd.Parameters.Append(DBCmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, curGroup.element[j]));

                                                        DBCmd.Execute(out l_objTmpRecAff, Type.Missing, Convert.ToInt32(ADODB.ExecuteOptionEnum.adExecuteNoRecords));

                                                        for (int k = DBCmd.Parameters.Count - 1; k >= 0; k--) { DBCmd.Parameters.Delete(k); }
                                                    }
                                                }

                                                DBCon.CommitTrans();
                                                intConnState = 0;

                                                // A comma goes before every report entry except the
                                                // first, whether the earlier entries were created or
                                                // rejected.
                                                if (nbGrpCreated > 0 || nbGrpRejected > 0) reportStream.Write(",");
                                                nbGrpCreated++;

                                                m_GenRpt(reportStream, curGroup);

                                                // A fresh object starts the next group, so no values
                                                // carry over from this one.
                                                curGroup = null;
                                                curGroup = new GrpImpBatch();
                                            }
                                        }
                                    }
                                    catch (Exception insideExp)
                                    {
                                        // The path is captured before skipping, so the report
                                        // points at the failing token; for example group[0].type
                                        // for a bad value, or group[0] when the failure came at
                                        // the group's end.
                                        string curPath = reader.Path != null ? reader.Path : "";
                                        //To the next same level
                                        while (reader.Depth > 3)
                                        {
                                            // Skip and Read move on until the reader is no deeper
                                            // than a group's own properties (depth 3), leaving any
                                            // nested array such as element.
                                            reader.Skip();
                                            reader.Read();
                                        }
                                        // When the failure came before the group's EndObject, the
                                        // rest of its properties are still read into curGroup. The
                                        // report then names the group and owner, and the reader is
                                        // left on the group's end.
                                        if (!DoMove)
                                        {
                                            string PropertyName = "";

                                            while (reader.Read())
                                            {
                                                if (!string.IsNullOrEmpty(PropertyName))
                                                {
                                                    PropertyInfo prop = curGroup.GetType().GetProperty(PropertyName);
                                                    if (prop != null)
                                                    {
                                                        if (Debug) Console.WriteLine("\t\tgroup -> PropertyName :[" + PropertyName + "] Value :[" + reader.Value?.ToString() + "]");
                                                        prop.SetValue(curGroup, Convert.ChangeType(reader.Value, prop.PropertyType, CultureInfo.InvariantCulture));
                                                        PropertyName = "";
                                                    }
                                                    else
                                                    {
                                                        if (Debug) Console.WriteLine("\t\t" + PropertyName + " does not exist for group level.");
                                                    }

                                                }

                                                if (reader.TokenType.ToString() == "PropertyName") PropertyName = reader.Value.ToString();
                                                
                                                if (reader.TokenType.ToString() == "EndObject")
                                                {
                                                    // The reader stays on the group's EndObject, so the
                                                    // outer loop's next read is the next group's start.
                                                    break;
                                                }
                                            }
                                        }
                                        // Rejected groups take part in the comma rule the same way
                                        // as created ones.
                                        if (nbGrpCreated > 0 || nbGrpRejected > 0) reportStream.Write(",");
                                        nbGrpRejected++;

                                        // The rejection entry carries the path and the exception
                                        // message; m_GenRpt escapes them.
                                        m_GenRpt(reportStream, curGroup, "[" + curPath + "] [" + insideExp.Message + "]");

                                        curGroup = null;
                                        curGroup = new GrpImpBatch();

                                        // Rolls back when the failure came after BeginTrans,
                                        // undoing a partly inserted group. Leftover parameters are
                                        // then cleared so the next group's command starts empty.
                                        if (intConnState != 0) 
                                        { 
                                            DBCon.RollbackTrans();
                                            intConnState = 0;
                                        } 
                                        for (int k = DBCmd.Parameters.Count - 1; k >= 0; k--) { DBCmd.Parameters.Delete(k); }
                                    }
                                }
                            }
                        }
                    }
                }
                
                reportStream.Write("]");

                // When the file yielded no group at all and l_oRoot holds an ErrorCode, an
                // exception is raised with its message and string. Otherwise the counts are
                // written, even when both are zero.
                if (nbGrpCreated == 0 && nbGrpRejected == 0) 
                {
                    if (!String.IsNullOrWhiteSpace(l_oRoot.ErrorCode))
                    {
                        throw new Exception("ErrorMessage [" + 
                            (String.IsNullOrWhiteSpace(l_oRoot.ErrorMessage) ? "" : l_oRoot.ErrorMessage) + 
                            "] ErrorString [" + 
                            (String.IsNullOrWhiteSpace(l_oRoot.ErrorString) ? "" : l_oRoot.ErrorString) + 
                            "]");
                    }
                }
                reportStream.Write(",\"nbrstmtcreated\": \"{0}\", \"nbrstmtrejected\": \"{1}\"", nbGrpCreated, nbGrpRejected);
                // Closes the report object after the counts.
                reportStream.Write("}");
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("RecordJob error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                // Failures outside a group's own try land here: any open transaction is rolled
                // back and the connection is closed.
                if ((DBCon != null) && (DBCon.State == (int)ADODB.ObjectStateEnum.adStateOpen))
                {
                    if (intConnState != 0) DBCon.RollbackTrans();
                    DBCon.Close();
                }

                throw new Exception(e.Message);
            }
            finally
            {
                // Runs on success and failure alike, so the report file is always released.
                if (reportStream != null)
                { 
                    reportStream.Close();
                    reportStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Validates an imported group before insertion and throws on the first broken rule, in
        /// this order: name present, no longer than 128 characters and not already in DTSGROUP;
        /// type exactly 0; subtype 0, 1 or 2; description no longer than 128 characters; owner
        /// present and known in UM_USERS; public 0 or 1; at least one non-blank element. The thrown
        /// message becomes the report's error text.
        /// </summary>
        private void m_CtrlGroup(ref ADODB.Command p_oCmd, GrpImpBatch l_oGrpImpBatch)
        {
            if (String.IsNullOrWhiteSpace(l_oGrpImpBatch.name))
            {
                throw new Exception("group name required");
            }
            if (l_oGrpImpBatch.name.Length > 128)
            {
                throw new Exception("group name too long");
            }
            ADODB.Recordset DBResCount = null;
            object l_obj = System.Type.Missing;
            int i_groupCount = 0;

            // The name is counted across every owner and type, so any existing group with the same
            // name rejects the import.
            p_oCmd.CommandText = "SELECT COUNT(*) AS GRPCOUNT FROM DTSGROUP WHERE GRPNAME = ?";

            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, l_oGrpImpBatch.name));

            DBResCount = p_oCmd.Execute(out l_obj);
            i_groupCount = (int)DBResCount["GRPCOUNT"];
            DBResCount.Close();
            DBResCount = null;

            // Parameters are cleared after each lookup because the command is shared with the
            // caller's inserts.
            for (int i = p_oCmd.Parameters.Count - 1; i >= 0; i--) { p_oCmd.Parameters.Delete(i); }

            if (i_groupCount > 0)
                throw new Exception("group name already exists");

            // -1 means the JSON had no type property.
            if (l_oGrpImpBatch.type == -1)
            {
                throw new Exception("group type required");
            }
            if (l_oGrpImpBatch.type != 0)
            {
                throw new Exception("wrong group type");
            }
            if (l_oGrpImpBatch.subtype == -1)
            {
                throw new Exception("group subtype required");
            }
            // Subtypes 0, 1 and 2 are the only values accepted.
            if ((l_oGrpImpBatch.subtype != 0) && (l_oGrpImpBatch.subtype != 1) && (l_oGrpImpBatch.subtype != 2))
            {
                throw new Exception("wrong group subtype");
            }
            if (l_oGrpImpBatch.description != null && l_oGrpImpBatch.description.Length > 128)
            {
                throw new Exception("group description too long");
            }
            if (String.IsNullOrWhiteSpace(l_oGrpImpBatch.owner))
            {
                throw new Exception("group owner required");
            }
            ADODB.Recordset DBResUsrCount = null;
            object l_objTmpRecAff = System.Type.Missing;
            int i_usrCount = 0;

            p_oCmd.CommandText = "SELECT COUNT(*) AS USRCOUNT FROM UM_USERS WHERE USER_CODE = ?";

            // ADO binds ? placeholders by position, so the name given to this parameter has no
            // effect on the USER_CODE match.
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("GRPNAME", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, l_oGrpImpBatch.owner));

            DBResUsrCount = p_oCmd.Execute(out l_objTmpRecAff);
            i_usrCount = (int)DBResUsrCount["USRCOUNT"];
            DBResUsrCount.Close();
            DBResUsrCount = null;

            for (int i = p_oCmd.Parameters.Count - 1; i >= 0; i--) { p_oCmd.Parameters.Delete(i); }

            if (i_usrCount == 0)
                throw new Exception("Unknown group owner");
            if (l_oGrpImpBatch.@public == -1)
            {
                throw new Exception("public/private group indication required");
            }
            if ((l_oGrpImpBatch.@public != 0) && (l_oGrpImpBatch.@public != 1))
            {
                throw new Exception("incorrect public/private group indication");
            }
            // A missing element array and an array of only blank strings fail with the same
            // message.
            if (l_oGrpImpBatch.element == null) throw new Exception("the group must contain at least one element");

            Boolean cont = false;
            for (int i = 0; i < l_oGrpImpBatch.element.Count; i++)
            {
                if (!String.IsNullOrWhiteSpace(l_oGrpImpBatch.element[i]))
                {
                    cont = true;
                    break;
                }
            }
            if (!cont) throw new Exception("the group must contain at least one element");
        }

        /// <summary>
        /// Writes one report entry as a JSON object with name, type and owner as strings, and a
        /// status of created, or of rejected plus an error text when p_strErrMess is given.
        /// </summary>
        private void m_GenRpt(StreamWriter p_streamReport, GrpImpBatch p_oGrpImpBatch, string p_strErrMess = null)
        {
            StringBuilder reportMsg = new StringBuilder(256);
            reportMsg.Append("{");

            reportMsg.Append("\"name\":\"");
            reportMsg.Append(p_oGrpImpBatch.name);
            reportMsg.Append("\", ");

            reportMsg.Append("\"type\":\"");
            // This is the group type, not the subtype; an unset type is written as "-1".
            reportMsg.Append(p_oGrpImpBatch.type);
            reportMsg.Append("\",");

            reportMsg.Append("\"owner\":\"");
            reportMsg.Append(p_oGrpImpBatch.owner);
            reportMsg.Append("\",");
            if (p_strErrMess == null)
            {
                reportMsg.Append("\"status\":\"created\"");
            }
            else
            {
                // The verbatim string puts a line break and spaces between the status and error
                // members, which JSON allows. The error text is escaped with
                // JavaScriptStringEncode so quotes and backslashes in exception messages stay
                // valid inside the string.
                reportMsg.AppendFormat(@"""status"":""rejected"",
                                      ""error"":""{0}""", HttpUtility.JavaScriptStringEncode(p_strErrMess));
            }
            reportMsg.Append("}");
            p_streamReport.Write(reportMsg.ToString());
        }
    }
}
