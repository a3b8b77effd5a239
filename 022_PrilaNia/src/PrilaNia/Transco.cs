using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel.Web;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using UMAPILib;

namespace PrilaNia
{
    /// <summary>
    /// Transcoding tables (XC_TABLES) and their correspondences input -> output (XC_TRANSCO), on the
    /// database of the user's workgroup.
    /// </summary>
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcf("/Transco")]
    public class Transco : ITransco
    {
        private static string _PERMISSION_ERROR_MSG_ = "Permission error";
        private static string _4EYES_ERROR_MSG_ = "4 eyes control error";
        private static string _UNKNOWN_TABLE_ERROR_MSG_ = "Unknown table [{0}]";
        private static string _UNKNOWN_VALUE_ERROR_MSG_ = "Unknown value [{0}]";
        private static string _EXISTING_VALUE_ERROR_MSG_ = "Value [{0}] already exists";

        private static int _RIGHT_TABLES_ACCESS_ = 610;
        private static int _RIGHT_TABLES_EDIT_ = 611;
        private static int _RIGHT_CORRESPONDANCES_ACCESS_ = 612;
        private static int _RIGHT_CORRESPONDANCES_EDIT_ = 613;
        private static int _4EYES_ERROR_ = 614;
        private static int _VALUE_ERROR_ = 615;

        public class Erreur
        {
            public int number;
            public string description = "";
        }

        public class Table
        {
            public int id;
            public string name;
            public string description;
            public int input;
            public int output;
            public string lastactionuser;
        }

        public class Correspondance
        {
            public string input;
            public string output;
            public string lastactionuser;
        }

        public class RetourTableList { public Erreur error; public List<Table> tables; }

        public class DataTableDelete
        {
            [DataMember, Required]
            [SwaggerWcfProperty(Required = true, Description = "Names of the tables to delete, with their correspondences")]
            public List<string> tableslist { get; set; }
        }
        public class RetourTableDelete { public Erreur error; }

        public class DataTableColumns
        {
            [DataMember, Required, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RIBs", Required = true, Description = "Table name")]
            public string tablename { get; set; }
        }
        public class Column { public string name; public int type; }
        public class RetourTableColumns { public Erreur error; public List<Column> columns; }

        public class DataTableCreate
        {
            [DataMember, Required, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RIBs", Required = true, Description = "Table name")]
            public string name { get; set; }
            [DataMember, StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Account descriptions", Required = false, Description = "Table description")]
            public string description { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Input type")]
            public int input { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Output type")]
            public int output { get; set; }
        }
        public class DataTableUpdate : DataTableCreate
        {
            [DataMember, Required]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Table id")]
            public int id { get; set; }
        }
        public class RetourTableUpdate { public Erreur error; public int id; }

        public class DataCorrespondanceList
        {
            [DataMember, Required, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RIBs", Required = true, Description = "Table name")]
            public string tablename { get; set; }
        }
        public class RetourCorrespondanceList { public Erreur error; public List<Correspondance> correspondances; }

        public class CorrespondanceTranslateReq
        {
            [DataMember, Required, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RIBs", Required = true, Description = "Table name")]
            public string tablename { get; set; }
            [DataMember, Required]
            [SwaggerWcfProperty(Example = "FR76", Required = true, Description = "Value to translate")]
            public string invalue { get; set; }
        }
        public class CorrespondanceTranslateRep { public Erreur error; public string outvalue; }

        public class DataCorrespondanceDelete
        {
            [DataMember, Required, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RIBs", Required = true, Description = "Table name")]
            public string tablename { get; set; }
            [DataMember, Required]
            [SwaggerWcfProperty(Required = true, Description = "Input values to delete")]
            public List<string> correspondanceslist { get; set; }
        }
        public class RetourCorrespondanceDelete { public Erreur error; }

        public class DataCorrespondanceCreate
        {
            [DataMember, Required, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RIBs", Required = true, Description = "Table name")]
            public string tablename { get; set; }
            [DataMember, Required]
            [SwaggerWcfProperty(Example = "FR76", Required = true, Description = "Input value")]
            public string input { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "France", Required = false, Description = "Output value")]
            public string output { get; set; }
        }
        public class DataCorrespondanceUpdate : DataCorrespondanceCreate { }
        public class RetourCorrespondanceUpdate { public Erreur error; }

        public class DataCorrespondanceDuplicate
        {
            [DataMember, Required, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RIBs", Required = true, Description = "Table name")]
            public string tablename { get; set; }
            [DataMember, Required]
            [SwaggerWcfProperty(Example = "FR76", Required = true, Description = "Input value whose output is copied")]
            public string input { get; set; }
            [DataMember, Required]
            [SwaggerWcfProperty(Example = "FR77", Required = true, Description = "New input value")]
            public string newinput { get; set; }
        }
        public class RetourCorrespondanceDuplicate { public Erreur error; }

        public class DataFileImport
        {
            [DataMember, Required, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RIBs", Required = true, Description = "Table name")]
            public string tablename { get; set; }
            [DataMember, Required]
            [SwaggerWcfProperty(Required = true, Description = "File content, base64 : one 'input;output' line per correspondence")]
            public string content { get; set; }
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Delete the correspondences of the table first")]
            public bool replace { get; set; }
        }
        public class RetourFileImport { public Erreur error; public int count; }

        public class DataFileExport
        {
            [DataMember, Required, StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "RIBs", Required = true, Description = "Table name")]
            public string tablename { get; set; }
        }

        public static bool Debug = false;
        string m_strWebUser = "";
        string m_strWebWorkgroup = "";
        string m_strWebsession = "";
        UMAPIUser m_oLoggedUser;

        public Transco()
        {
            if (string.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0)
            {
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Http header is wrong.");
                    }
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }

                try
                {
                    m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                    m_oLoggedUser = new UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                    UMAPIUsers users = new UMAPIUsers();

                    users.CopyWorkgroupInfos(m_oLoggedUser);
                    users.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                    m_oLoggedUser = users[0];

                    m_oLoggedUser.CopyWorkgroupInfos(users);
                    // Verify identity
                    m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
                }
                catch (Exception ex)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Session Error");
                        Console.WriteLine("HResult : " + ex.HResult.ToString());
                        Console.WriteLine("Message :" + ex.Message);
                        Console.WriteLine("Stack Trace :" + ex.StackTrace);
                    }
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                    throw new ApplicationException("Forbidden access is denied");
                }
            }
        }

        #region Internal Methods
        private bool m_IsDenied(int p_iRight, Erreur p_oError)
        {
            if (m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)p_iRight))
                return false;
            p_oError.number = p_iRight;
            p_oError.description = _PERMISSION_ERROR_MSG_;
            return true;
        }

        private ADODB.Connection m_OpenConnection()
        {
            ADODB.Connection oConnection = new ADODB.Connection();
            oConnection.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
            return oConnection;
        }

        private static ADODB.Recordset m_Execute(ADODB.Connection p_oConnection, string p_strSql, params object[] p_arrValues)
        {
            ADODB.Command oCommand = new ADODB.Command();
            object RecordsAffected = Type.Missing;
            oCommand.ActiveConnection = p_oConnection;
            oCommand.CommandText = p_strSql;
            for (int i = 0; i < p_arrValues.Length; i++)
            {
                ADODB.DataTypeEnum eType = p_arrValues[i] is int ? ADODB.DataTypeEnum.adInteger : ADODB.DataTypeEnum.adVarWChar;
                oCommand.Parameters.Append(oCommand.CreateParameter("P" + i, eType, ADODB.ParameterDirectionEnum.adParamInput, 255, p_arrValues[i] ?? DBNull.Value));
            }
            return oCommand.Execute(out RecordsAffected, Type.Missing, -1);
        }

        /// <summary>
        /// Id of the named table, or -1 with the error set when there is none.
        /// </summary>
        private static int m_GetTableId(ADODB.Connection p_oConnection, string p_strTableName, Erreur p_oError)
        {
            ADODB.Recordset oRs = m_Execute(p_oConnection, "SELECT ID_TABLE FROM XC_TABLES WHERE NOM = ?", p_strTableName);
            if (oRs.EOF)
            {
                p_oError.number = _VALUE_ERROR_;
                p_oError.description = String.Format(_UNKNOWN_TABLE_ERROR_MSG_, p_strTableName);
                return -1;
            }
            return Convert.ToInt32(oRs.Fields["ID_TABLE"].Value);
        }

        /// <summary>
        /// Four-eyes rule: with it enabled, the user who made the last change may not make the next one.
        /// </summary>
        private bool m_Is4EyesDenied(bool p_bFourEyes, object p_oLastActionUser, Erreur p_oError)
        {
            if (!p_bFourEyes || !(p_oLastActionUser is string) || (string)p_oLastActionUser != m_strWebUser)
                return false;
            p_oError.number = _4EYES_ERROR_;
            p_oError.description = _4EYES_ERROR_MSG_;
            return true;
        }

        private void m_Error(Exception ex, Erreur p_oError, string p_strMethod)
        {
            p_oError.number = ex.HResult;
            p_oError.description = ex.Message;
            if (Debug)
            {
                Console.WriteLine(p_strMethod + " error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
        }
        #endregion

        #region TABLES
        [SwaggerWcfTag("Transco - Tables")]
        public RetourTableList TableList()
        {
            if (Debug) Console.WriteLine("TableList method has been called");
            RetourTableList oRep = new RetourTableList();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_TABLES_ACCESS_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                ADODB.Recordset oRs = m_Execute(oConnection, "SELECT ID_TABLE, NOM, DESCRIPTION, INPUT, OUTPUT, LASTACTIONUSER FROM XC_TABLES ORDER BY NOM");
                oRep.tables = new List<Table>();
                while (!oRs.EOF)
                {
                    oRep.tables.Add(new Table()
                    {
                        id = Convert.ToInt32(oRs.Fields["ID_TABLE"].Value),
                        name = oRs.Fields["NOM"].Value as string,
                        description = oRs.Fields["DESCRIPTION"].Value as string,
                        input = Convert.ToInt32(oRs.Fields["INPUT"].Value),
                        output = Convert.ToInt32(oRs.Fields["OUTPUT"].Value),
                        lastactionuser = oRs.Fields["LASTACTIONUSER"].Value as string
                    });
                    oRs.MoveNext();
                }
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "TableList"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Tables")]
        public RetourTableDelete TableDelete(DataTableDelete data_in)
        {
            if (Debug) Console.WriteLine("TableDelete method has been called");
            RetourTableDelete oRep = new RetourTableDelete();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_TABLES_EDIT_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                bool bFourEyes = new PasswordPolicyWeb(m_oLoggedUser).FourEyesConception;
                foreach (string strTableName in data_in.tableslist)
                {
                    ADODB.Recordset oRs = m_Execute(oConnection, "SELECT ID_TABLE, LASTACTIONUSER FROM XC_TABLES WHERE NOM = ?", strTableName);
                    if (oRs.EOF)
                    {
                        oRep.error.number = _VALUE_ERROR_;
                        oRep.error.description = String.Format(_UNKNOWN_TABLE_ERROR_MSG_, strTableName);
                        break;
                    }
                    if (m_Is4EyesDenied(bFourEyes, oRs.Fields["LASTACTIONUSER"].Value, oRep.error)) break;
                    int iIdTable = Convert.ToInt32(oRs.Fields["ID_TABLE"].Value);
                    m_Execute(oConnection, "DELETE FROM XC_TRANSCO WHERE ID_TABLE = ?", iIdTable);
                    m_Execute(oConnection, "DELETE FROM XC_TABLES WHERE ID_TABLE = ?", iIdTable);
                }
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "TableDelete"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Tables")]
        public RetourTableColumns TableColumns(DataTableColumns data_in)
        {
            if (Debug) Console.WriteLine("TableColumns method has been called");
            RetourTableColumns oRep = new RetourTableColumns();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_TABLES_ACCESS_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                ADODB.Recordset oRs = m_Execute(oConnection, "SELECT INPUT, OUTPUT FROM XC_TABLES WHERE NOM = ?", data_in.tablename);
                if (oRs.EOF)
                {
                    oRep.error.number = _VALUE_ERROR_;
                    oRep.error.description = String.Format(_UNKNOWN_TABLE_ERROR_MSG_, data_in.tablename);
                    return oRep;
                }
                oRep.columns = new List<Column>()
                {
                    new Column() { name = "INPUT", type = Convert.ToInt32(oRs.Fields["INPUT"].Value) },
                    new Column() { name = "OUTPUT", type = Convert.ToInt32(oRs.Fields["OUTPUT"].Value) }
                };
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "TableColumns"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Tables")]
        public RetourTableUpdate TableCreate(DataTableCreate data_in)
        {
            if (Debug) Console.WriteLine("TableCreate method has been called");
            RetourTableUpdate oRep = new RetourTableUpdate();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_TABLES_EDIT_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                if (!m_Execute(oConnection, "SELECT ID_TABLE FROM XC_TABLES WHERE NOM = ?", data_in.name).EOF)
                {
                    oRep.error.number = _VALUE_ERROR_;
                    oRep.error.description = String.Format(_EXISTING_VALUE_ERROR_MSG_, data_in.name);
                    return oRep;
                }
                m_Execute(oConnection, "INSERT INTO XC_TABLES (NOM, DESCRIPTION, INPUT, OUTPUT, LASTACTIONUSER) VALUES (?, ?, ?, ?, ?)", data_in.name, data_in.description, data_in.input, data_in.output, m_strWebUser);
                oRep.id = m_GetTableId(oConnection, data_in.name, oRep.error);
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "TableCreate"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Tables")]
        public RetourTableUpdate TableUpdate(DataTableUpdate data_in)
        {
            if (Debug) Console.WriteLine("TableUpdate method has been called");
            RetourTableUpdate oRep = new RetourTableUpdate();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_TABLES_EDIT_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                ADODB.Recordset oRs = m_Execute(oConnection, "SELECT LASTACTIONUSER FROM XC_TABLES WHERE ID_TABLE = ?", data_in.id);
                if (oRs.EOF)
                {
                    oRep.error.number = _VALUE_ERROR_;
                    oRep.error.description = String.Format(_UNKNOWN_TABLE_ERROR_MSG_, data_in.id);
                    return oRep;
                }
                if (m_Is4EyesDenied(new PasswordPolicyWeb(m_oLoggedUser).FourEyesConception, oRs.Fields["LASTACTIONUSER"].Value, oRep.error)) return oRep;
                m_Execute(oConnection, "UPDATE XC_TABLES SET NOM = ?, DESCRIPTION = ?, INPUT = ?, OUTPUT = ?, LASTACTIONUSER = ? WHERE ID_TABLE = ?", data_in.name, data_in.description, data_in.input, data_in.output, m_strWebUser, data_in.id);
                oRep.id = data_in.id;
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "TableUpdate"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }
        #endregion TABLES

        #region CORRESPONDENCES
        [SwaggerWcfTag("Transco - Correspondences")]
        public RetourCorrespondanceList CorrespondanceList(DataCorrespondanceList data_in)
        {
            if (Debug) Console.WriteLine("CorrespondanceList method has been called");
            RetourCorrespondanceList oRep = new RetourCorrespondanceList();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_CORRESPONDANCES_ACCESS_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                int iIdTable = m_GetTableId(oConnection, data_in.tablename, oRep.error);
                if (iIdTable < 0) return oRep;
                ADODB.Recordset oRs = m_Execute(oConnection, "SELECT INPUT, OUTPUT, LASTACTIONUSER FROM XC_TRANSCO WHERE ID_TABLE = ? ORDER BY INPUT", iIdTable);
                oRep.correspondances = new List<Correspondance>();
                while (!oRs.EOF)
                {
                    oRep.correspondances.Add(new Correspondance()
                    {
                        input = oRs.Fields["INPUT"].Value as string,
                        output = oRs.Fields["OUTPUT"].Value as string,
                        lastactionuser = oRs.Fields["LASTACTIONUSER"].Value as string
                    });
                    oRs.MoveNext();
                }
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "CorrespondanceList"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Correspondences")]
        public CorrespondanceTranslateRep CorrespondanceTranslate(CorrespondanceTranslateReq p_oReq)
        {
            if (Debug) Console.WriteLine("CorrespondanceTranslate method has been called");
            CorrespondanceTranslateRep oRep = new CorrespondanceTranslateRep();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_CORRESPONDANCES_ACCESS_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                int iIdTable = m_GetTableId(oConnection, p_oReq.tablename, oRep.error);
                if (iIdTable < 0) return oRep;
                ADODB.Recordset oRs = m_Execute(oConnection, "SELECT OUTPUT FROM XC_TRANSCO WHERE ID_TABLE = ? AND INPUT = ?", iIdTable, p_oReq.invalue);
                if (oRs.EOF)
                {
                    oRep.error.number = _VALUE_ERROR_;
                    oRep.error.description = String.Format(_UNKNOWN_VALUE_ERROR_MSG_, p_oReq.invalue);
                    return oRep;
                }
                oRep.outvalue = oRs.Fields["OUTPUT"].Value as string;
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "CorrespondanceTranslate"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Correspondences")]
        public RetourCorrespondanceDelete CorrespondanceDelete(DataCorrespondanceDelete data_in)
        {
            if (Debug) Console.WriteLine("CorrespondanceDelete method has been called");
            RetourCorrespondanceDelete oRep = new RetourCorrespondanceDelete();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_CORRESPONDANCES_EDIT_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                int iIdTable = m_GetTableId(oConnection, data_in.tablename, oRep.error);
                if (iIdTable < 0) return oRep;
                bool bFourEyes = new PasswordPolicyWeb(m_oLoggedUser).FourEyesCorrespondances;
                foreach (string strInput in data_in.correspondanceslist)
                {
                    ADODB.Recordset oRs = m_Execute(oConnection, "SELECT LASTACTIONUSER FROM XC_TRANSCO WHERE ID_TABLE = ? AND INPUT = ?", iIdTable, strInput);
                    if (oRs.EOF)
                    {
                        oRep.error.number = _VALUE_ERROR_;
                        oRep.error.description = String.Format(_UNKNOWN_VALUE_ERROR_MSG_, strInput);
                        break;
                    }
                    if (m_Is4EyesDenied(bFourEyes, oRs.Fields["LASTACTIONUSER"].Value, oRep.error)) break;
                    m_Execute(oConnection, "DELETE FROM XC_TRANSCO WHERE ID_TABLE = ? AND INPUT = ?", iIdTable, strInput);
                }
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "CorrespondanceDelete"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Correspondences")]
        public RetourCorrespondanceUpdate CorrespondanceCreate(DataCorrespondanceCreate data_in)
        {
            if (Debug) Console.WriteLine("CorrespondanceCreate method has been called");
            RetourCorrespondanceUpdate oRep = new RetourCorrespondanceUpdate();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_CORRESPONDANCES_EDIT_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                int iIdTable = m_GetTableId(oConnection, data_in.tablename, oRep.error);
                if (iIdTable < 0) return oRep;
                if (!m_Execute(oConnection, "SELECT INPUT FROM XC_TRANSCO WHERE ID_TABLE = ? AND INPUT = ?", iIdTable, data_in.input).EOF)
                {
                    oRep.error.number = _VALUE_ERROR_;
                    oRep.error.description = String.Format(_EXISTING_VALUE_ERROR_MSG_, data_in.input);
                    return oRep;
                }
                m_Execute(oConnection, "INSERT INTO XC_TRANSCO (ID_TABLE, INPUT, OUTPUT, LASTACTIONUSER) VALUES (?, ?, ?, ?)", iIdTable, data_in.input, data_in.output, m_strWebUser);
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "CorrespondanceCreate"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Correspondences")]
        public RetourCorrespondanceUpdate CorrespondanceUpdate(DataCorrespondanceUpdate data_in)
        {
            if (Debug) Console.WriteLine("CorrespondanceUpdate method has been called");
            RetourCorrespondanceUpdate oRep = new RetourCorrespondanceUpdate();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_CORRESPONDANCES_EDIT_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                int iIdTable = m_GetTableId(oConnection, data_in.tablename, oRep.error);
                if (iIdTable < 0) return oRep;
                ADODB.Recordset oRs = m_Execute(oConnection, "SELECT LASTACTIONUSER FROM XC_TRANSCO WHERE ID_TABLE = ? AND INPUT = ?", iIdTable, data_in.input);
                if (oRs.EOF)
                {
                    oRep.error.number = _VALUE_ERROR_;
                    oRep.error.description = String.Format(_UNKNOWN_VALUE_ERROR_MSG_, data_in.input);
                    return oRep;
                }
                if (m_Is4EyesDenied(new PasswordPolicyWeb(m_oLoggedUser).FourEyesCorrespondances, oRs.Fields["LASTACTIONUSER"].Value, oRep.error)) return oRep;
                m_Execute(oConnection, "UPDATE XC_TRANSCO SET OUTPUT = ?, LASTACTIONUSER = ? WHERE ID_TABLE = ? AND INPUT = ?", data_in.output, m_strWebUser, iIdTable, data_in.input);
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "CorrespondanceUpdate"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Correspondences")]
        public RetourCorrespondanceDuplicate CorrespondanceDuplicate(DataCorrespondanceDuplicate data_in)
        {
            if (Debug) Console.WriteLine("CorrespondanceDuplicate method has been called");
            RetourCorrespondanceDuplicate oRep = new RetourCorrespondanceDuplicate();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_CORRESPONDANCES_EDIT_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            try
            {
                oConnection = m_OpenConnection();
                int iIdTable = m_GetTableId(oConnection, data_in.tablename, oRep.error);
                if (iIdTable < 0) return oRep;
                ADODB.Recordset oRs = m_Execute(oConnection, "SELECT OUTPUT FROM XC_TRANSCO WHERE ID_TABLE = ? AND INPUT = ?", iIdTable, data_in.input);
                if (oRs.EOF)
                {
                    oRep.error.number = _VALUE_ERROR_;
                    oRep.error.description = String.Format(_UNKNOWN_VALUE_ERROR_MSG_, data_in.input);
                    return oRep;
                }
                string strOutput = oRs.Fields["OUTPUT"].Value as string;
                if (!m_Execute(oConnection, "SELECT INPUT FROM XC_TRANSCO WHERE ID_TABLE = ? AND INPUT = ?", iIdTable, data_in.newinput).EOF)
                {
                    oRep.error.number = _VALUE_ERROR_;
                    oRep.error.description = String.Format(_EXISTING_VALUE_ERROR_MSG_, data_in.newinput);
                    return oRep;
                }
                m_Execute(oConnection, "INSERT INTO XC_TRANSCO (ID_TABLE, INPUT, OUTPUT, LASTACTIONUSER) VALUES (?, ?, ?, ?)", iIdTable, data_in.newinput, strOutput, m_strWebUser);
            }
            catch (Exception ex) { m_Error(ex, oRep.error, "CorrespondanceDuplicate"); }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }
        #endregion CORRESPONDENCES

        #region FILES
        [SwaggerWcfTag("Transco - Files")]
        public RetourFileImport FileImport(DataFileImport data_in)
        {
            if (Debug) Console.WriteLine("FileImport method has been called");
            RetourFileImport oRep = new RetourFileImport();
            oRep.error = new Erreur();
            if (m_IsDenied(_RIGHT_CORRESPONDANCES_EDIT_, oRep.error)) return oRep;
            ADODB.Connection oConnection = null;
            int l_intStatus = 0;
            try
            {
                oConnection = m_OpenConnection();
                int iIdTable = m_GetTableId(oConnection, data_in.tablename, oRep.error);
                if (iIdTable < 0) return oRep;
                string[] arrLines = Encoding.UTF8.GetString(Convert.FromBase64String(data_in.content)).Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                // One transaction: a failing line leaves the table as it was.
                l_intStatus = oConnection.BeginTrans();
                if (data_in.replace)
                    m_Execute(oConnection, "DELETE FROM XC_TRANSCO WHERE ID_TABLE = ?", iIdTable);
                foreach (string strLine in arrLines)
                {
                    string[] arrValues = strLine.Split(new char[] { ';' }, 2);
                    m_Execute(oConnection, "DELETE FROM XC_TRANSCO WHERE ID_TABLE = ? AND INPUT = ?", iIdTable, arrValues[0]);
                    m_Execute(oConnection, "INSERT INTO XC_TRANSCO (ID_TABLE, INPUT, OUTPUT, LASTACTIONUSER) VALUES (?, ?, ?, ?)", iIdTable, arrValues[0], arrValues.Length > 1 ? arrValues[1] : "", m_strWebUser);
                    oRep.count++;
                }
                oConnection.CommitTrans();
                l_intStatus = 0;
            }
            catch (Exception ex)
            {
                if (l_intStatus != 0) oConnection.RollbackTrans();
                oRep.count = 0;
                m_Error(ex, oRep.error, "FileImport");
            }
            finally { if (oConnection != null) oConnection.Close(); }
            return oRep;
        }

        [SwaggerWcfTag("Transco - Files")]
        public Stream FileExport(DataFileExport data_in)
        {
            if (Debug) Console.WriteLine("FileExport method has been called");
            Erreur oError = new Erreur();
            StringBuilder sbFile = new StringBuilder();
            ADODB.Connection oConnection = null;
            try
            {
                if (!m_IsDenied(_RIGHT_CORRESPONDANCES_ACCESS_, oError))
                {
                    oConnection = m_OpenConnection();
                    int iIdTable = m_GetTableId(oConnection, data_in.tablename, oError);
                    if (iIdTable >= 0)
                    {
                        ADODB.Recordset oRs = m_Execute(oConnection, "SELECT INPUT, OUTPUT FROM XC_TRANSCO WHERE ID_TABLE = ? ORDER BY INPUT", iIdTable);
                        while (!oRs.EOF)
                        {
                            sbFile.Append(oRs.Fields["INPUT"].Value as string).Append(';').Append(oRs.Fields["OUTPUT"].Value as string).Append("\r\n");
                            oRs.MoveNext();
                        }
                    }
                }
            }
            catch (Exception ex) { m_Error(ex, oError, "FileExport"); }
            finally { if (oConnection != null) oConnection.Close(); }
            if (oError.number != 0)
            {
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.BadRequest;
                sbFile.Clear().Append(oError.description);
            }
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/plain; charset=utf-8";
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Content-Disposition", "attachment; filename=\"" + data_in.tablename + ".csv\"");
            return new MemoryStream(Encoding.UTF8.GetBytes(sbFile.ToString()));
        }
        #endregion FILES
    }
}
