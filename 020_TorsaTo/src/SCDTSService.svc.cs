
/*
 * Implements part of the PAY service contract. One method answers whether a bank file went through
 * anti-fraud control and whether anomalies were found: it checks a user right, runs one
 * parameterised ADODB query and maps the first row to a status string. Four list-customisation
 * methods pass their request, a fixed table name and right codes to a new ListCustom helper built
 * around the instance's m_oLoggedUser. The rest is process-wide static configuration and the
 * request and response shapes whose validation attributes bound what callers may send. Every
 * method reports failure through an Erreur object on its response rather than by throwing.
 */
using DevTrends.WCFDataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Threading;
using System.Web;
using System.Xml.XPath;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using Newtonsoft.Json;
using Sage.SCDTSCommonLib;
using static UMAPILib.UmapiEnums;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web.Security.AntiXss;


namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        /// <summary>
        /// Sent back as the error description whenever a right check fails; the error number
        /// carries the refused right code itself.
        /// </summary>
        private static string _PERMISSION_ERROR_MSG_ = "Permission error";
        /// <summary>
        /// Right codes for the bulk, monitoring and file-tracking features. Each is cast to
        /// UmapiFunctionsEnum and passed to IsAllowedTo on the logged user, so a value must match
        /// an entry that enum and the rights check accept.
        /// </summary>
        private static int _RIGHT_INSTANT_REQUEST_ = 6202;
        private static int _RIGHT_MASS_FOLLOWJOB_ = 6205;
        private static int _RIGHT_MASS_CREATEJOB_ = 6206;
        private static int _RIGHT_MON_LISTJOB_ = 6217;
        private static int _RIGHT_MON_RELAUNCH_PAYJOB_ = 6212;
        private static int _RIGHT_MON_DOWNLOADREQ_CHECKJOB_ = 6222;
        private static int _RIGHT_MON_DOWNLOADREP_CHECKJOB_ = 6223;
        private static int _RIGHT_MON_RELAUNCH_CHECKJOB_ = 6224;
        private static int _RIGHT_MON_DELETE_CHECKJOB_ = 6225;
        private static int _RIGHT_MON_LIST_CHECKJOB_ = 6226;
        private static int _RIGHT_MON_FILETRACKING_LIST_ = 6271;
        private static int _RIGHT_MON_FILETRACKING_DOWNLOAD_ = 6272;

        /// <summary>
        /// Right codes for the security validation and follow screens.
        /// </summary>
        private static int _RIGHT_SEC_VALIDJOB_ = 6221;
        private static int _RIGHT_SEC_FOLLOWJOB_ = 6220;

        /// <summary>
        /// Right codes for workflow access and maintenance.
        /// </summary>
        private static int _RIGHT_WORKFLOW_ACCESS_ = 6231;
        private static int _RIGHT_WORKFLOW_CREATE_ = 6232;
        private static int _RIGHT_WORKFLOW_UPDATE_ = 6234;
        private static int _RIGHT_WORKFLOW_DELETE_ = 6235;
        private static int _RIGHT_WORKFLOW_ACTIVATE_ = 6236;
        private static int _RIGHT_WORKFLOW_DEACTIVATE_ = 6237;

        /// <summary>
        /// Right codes for control procedures, including their monitoring.
        /// </summary>
        private static int _RIGHT_CTRLPROC_ACCESS_ = 6241;
        private static int _RIGHT_CTRLPROC_CREATE_ = 6242;
        private static int _RIGHT_CTRLPROC_UPDATE_ = 6244;
        private static int _RIGHT_CTRLPROC_DELETE_ = 6245;
        private static int _RIGHT_CTRLPROC_ACTIVATE_ = 6246;
        private static int _RIGHT_CTRLPROC_DEACTIVATE_ = 6247;
        private static int _RIGHT_CTRLPROC_MONITORING_ = 6248;

        /// <summary>
        /// Right codes for the manage-file screens. PayManageFileCheckAf checks the access-list
        /// right from this group.
        /// </summary>
        private static int _RIGHT_MANAGEFILE_OPTION_ = 6251;
        private static int _RIGHT_MANAGEFILE_ACCESSLIST_ = 6252;
        private static int _RIGHT_MANAGEFILE_ACCESSDET_ = 6253;
        private static int _RIGHT_MANAGEFILE_EDITION_ = 6254;
        private static int _RIGHT_MANAGEFILE_ENDWORKFLOW_ = 6255;
        private static int _RIGHT_MANAGEFILE_DROPOUTFILE_ = 6256;
        private static int _RIGHT_MANAGEFILE_MODDATAFILE_ = 6257;
        private static int _RIGHT_MANAGEFILE_DELLINKFILE_ = 6258;
        private static int _RIGHT_MANAGEFILE_ADDFILE_ = 6259;

        /// <summary>
        /// All eight filter and view rights share the value 6000. The create, update and delete
        /// checks that ListCustom receives therefore all test the same right as plain access, and
        /// giving one operation its own right means changing only its constant here.
        /// </summary>
        private static int _RIGHT_FILTER_ACCESS_ = 6000;
        private static int _RIGHT_FILTER_CREATE_ = 6000;
        private static int _RIGHT_FILTER_UPDATE_ = 6000;
        private static int _RIGHT_FILTER_DELETE_ = 6000;
        private static int _RIGHT_VIEW_ACCESS_ = 6000;
        private static int _RIGHT_VIEW_CREATE_ = 6000;
        private static int _RIGHT_VIEW_UPDATE_ = 6000;
        private static int _RIGHT_VIEW_DELETE_ = 6000;

        #region METHODS FOR MANAGE FILE RIGHT

        /// <summary>
        /// Returns "NO_ANTIFRAUD_CONTROL", "ANTIFRAUD_ANOMALY_DETECTED" or
        /// "NO_ANTIFRAUD_ANOMALY_DETECTED" for the file in p_oReq.fileid. The order of steps is:
        /// right check, opening a connection on the user's ActiveConnection, detecting the DBMS,
        /// executing the query, clearing its parameters, then reading the first row. A refused
        /// right comes back with error.number set to the right code. Any exception comes back with
        /// number 2 and the exception message. If the query returns no row, afresult is left unset
        /// and the error number stays 0. The connection is closed in finally whatever happened.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        //
        public PAY.PayManageFileCheckAfRep PayManageFileCheckAf(PAY.PayManageFileCheckAfReq p_oReq)
        {
            // Trace output goes to the console only while the static Debug flag is true.
            if (PAY.Debug) Console.WriteLine("PayManageFileCheckAf method has been called");

            // The error object is created up front with Erreur's defaults (number 0, empty
            // description), so a caller reads number 0 as success on every path that does not
            // overwrite it.
            PAY.PayManageFileCheckAfRep retourManageFileCheckAf = new PAY.PayManageFileCheckAfRep();
            // On prepare un retour d'erreur
            retourManageFileCheckAf.error = new PAY.Erreur();

            //
            ADODB.Connection oDatabaseConn = new ADODB.Connection();
            // The recordset created here is replaced by the one that Execute returns.
            ADODB.Command oDatabaseCmd = new ADODB.Command();
            ADODB.Recordset oRecordSet = new ADODB.Recordset();
            //
            object strRecordAffected = Type.Missing;
            //
            string strWithNoLock = "";

            // Everything that touches the database sits inside this try, so a connection, SQL or
            // field-cast failure is reported through the response instead of escaping the service
            // call.
            try
            {
                // On controle le droit de l'utilisateur loggé (accès au fichier ?)
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_MANAGEFILE_ACCESSLIST_))
                {
                    // The refusal returns before the connection is opened. The finally block still
                    // runs but finds the connection not open and does nothing.
                    retourManageFileCheckAf.error.number = _RIGHT_MANAGEFILE_ACCESSLIST_;
                    retourManageFileCheckAf.error.description = _PERMISSION_ERROR_MSG_;
                    return retourManageFileCheckAf;
                }

                //
                oDatabaseConn.Open(this.m_oLoggedUser.ActiveConnection, "", "", -1);

                // Contrôle si on est sur Sql Serveur
                if (oDatabaseConn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                {
                    // The NOLOCK table hint is added only when the DBMS name starts with
                    // "Microsoft", compared case-insensitively. For any other DBMS the hint stays
                    // empty, so the same SQL text runs with no table hints. Reads under NOLOCK may
                    // see uncommitted rows.
                    strWithNoLock = "WITH (NOLOCK)";
                }

                // The query first resolves the requested file to its parent: FILE_ID_CHILDOF when
                // it is set, else the file's own FILE_ID. It then joins that bank file to its
                // workflow and to DTSAFPROC_EXEC to read CTRLAF. NBRANO counts the rows of
                // DTSAFBANKFILECP that match DTSAFBANKFILEREJ on file, HPNUM and position, belong
                // to the resolved file, have the requested id as FILE_ID or REJ_FILE_ID, and have
                // a non-zero AFANOID. The three positional ? markers are filled by the three
                // parameters appended next, in that order, all with the same 37-character fileid.
                // The parameters are then deleted from the highest index down, so no index shifts
                // while the loop runs.
                oDatabaseCmd.ActiveConnection = oDatabaseConn;

                // On prépare la requête
                oDatabaseCmd.CommandText = string.Concat("SELECT DTSAFPROC_EXEC.CTRLAF,"
                                            , "(SELECT COUNT(*) FROM ",
                                            @"
                                            (SELECT DTSAFBANKFILECP.FILE_ID, DTSAFBANKFILECP.AFANOID, DTSAFBANKFILEREJ.REJ_FILE_ID
                                            FROM DTSAFBANKFILECP ", strWithNoLock, ", DTSAFBANKFILEREJ ", strWithNoLock,
                                            @" WHERE DTSAFBANKFILECP.FILE_ID = DTSAFBANKFILE.FILE_ID
                                            AND DTSAFBANKFILECP.FILE_ID = DTSAFBANKFILEREJ.FILE_ID AND DTSAFBANKFILECP.HPNUM = DTSAFBANKFILEREJ.HPNUM
                                            AND DTSAFBANKFILECP.POSITION = DTSAFBANKFILEREJ.POSITION) TAB3
                                            WHERE
                                            (TAB3.FILE_ID = ?
                                            OR
                                            TAB3.REJ_FILE_ID = ?)
                                            AND TAB3.AFANOID <> 0) AS NBRANO",
                                            " FROM DTSAFBANKFILE ", strWithNoLock, " , DTSPAYWORKFLOW ", strWithNoLock,
                                            " , DTSAFPROC_EXEC ", strWithNoLock, " ",
                                            " WHERE DTSAFBANKFILE.FILE_ID = DTSAFPROC_EXEC.FILE_ID AND DTSAFBANKFILE.IDWF = DTSPAYWORKFLOW.IDWF",
                                            " AND DTSAFBANKFILE.FILE_ID = ( SELECT CASE WHEN TAB1.FILE_ID_CHILDOF IS NULL THEN TAB1.FILE_ID ELSE TAB1.FILE_ID_CHILDOF END AS FILEID",
                                                                          " FROM (SELECT DTSAFBANKFILE.FILE_ID, DTSAFBANKFILE.FILE_ID_CHILDOF",
                                                                                    " FROM DTSAFBANKFILE ", strWithNoLock,
                                                                                    @" WHERE FILE_ID = ?) TAB1)"
                                            );

                // paramètre FILE_ID
                oDatabaseCmd.Parameters.Append(oDatabaseCmd.CreateParameter("FILE_ID", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 37, p_oReq.fileid));
                // paramètre REJ_FILE_ID
                oDatabaseCmd.Parameters.Append(oDatabaseCmd.CreateParameter("REJ_FILE_ID", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 37, p_oReq.fileid));
                // paramètre FILE_ID
                oDatabaseCmd.Parameters.Append(oDatabaseCmd.CreateParameter("FILE_ID", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 37, p_oReq.fileid));

                // On execute le SQL
                oRecordSet = (ADODB.Recordset)oDatabaseCmd.Execute(out strRecordAffected, Type.Missing, -1);

                // On prepare les paramms
                for (int i = oDatabaseCmd.Parameters.Count - 1; i >= 0; i--)
                    oDatabaseCmd.Parameters.Delete(i);

                // On verifie au moins un record
                if (!oRecordSet.EOF)
                {
                    // Only the first row is read. For example, CTRLAF 0 gives
                    // "NO_ANTIFRAUD_CONTROL" whatever NBRANO is. CTRLAF 1 with NBRANO 3 gives
                    // "ANTIFRAUD_ANOMALY_DETECTED", and CTRLAF 1 with NBRANO 0 gives
                    // "NO_ANTIFRAUD_ANOMALY_DETECTED".
                    if ((int)oRecordSet["CTRLAF"] == 0)
                    {
                        retourManageFileCheckAf.afresult = "NO_ANTIFRAUD_CONTROL";
                    }
                    else
                    {
                        if ((int)oRecordSet["NBRANO"] > 0)
                        {
                            retourManageFileCheckAf.afresult = "ANTIFRAUD_ANOMALY_DETECTED";
                        }
                        else
                        {
                            retourManageFileCheckAf.afresult = "NO_ANTIFRAUD_ANOMALY_DETECTED";
                        }
                    }
                }

                // On ferme le recordset
                oRecordSet.Close();
                //
                oRecordSet = null;
            }
            catch (Exception e)
            {
                // Number 2 covers every failure raised inside the try, whether from the
                // connection, the SQL or a field cast, so callers tell causes apart only by the
                // description.
                retourManageFileCheckAf.error.number = 2;
                retourManageFileCheckAf.error.description = e.Message;

                // Console
                if (PAY.Debug) System.Console.WriteLine("PayManageFileCheckAf error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // The recordset is closed only on the success path inside try. Here only the
                // connection is closed, and only while it is still open.
                if (oDatabaseConn != null && oDatabaseConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    oDatabaseConn.Close();
                }
            }

            // A response always comes back from this method.
            return retourManageFileCheckAf;
        }

        #endregion

        #region METHODS FOR LIST CUSTOM
        //
        public ListCustomListRep ListCustomList(ListCustomListReq p_oReq)
        {
            // A new ListCustom is built for each call from the logged user, the static Debug flag
            // and the DTS_LISTCUSTOM table. The view-access and filter-access rights are passed in
            // for ListCustom to check; both are 6000.
            return new ListCustom(this.m_oLoggedUser)
            {

                Debug = Debug,
                TableName = "DTS_LISTCUSTOM"
            }.ListCustomList(p_oReq, _RIGHT_VIEW_ACCESS_, _RIGHT_FILTER_ACCESS_);
        }
        //
        public ListCustomSaveRep ListCustomSave(ListCustomSaveReq p_oReq)
        {
            // Saving passes both the create and the update rights for views and then for filters.
            // The helper receives all four, so it has what it needs whether the request creates or
            // updates.
            return new ListCustom(this.m_oLoggedUser)
            {

                Debug = Debug,
                TableName = "DTS_LISTCUSTOM"
            }.ListCustomSave(p_oReq, _RIGHT_VIEW_CREATE_, _RIGHT_VIEW_UPDATE_, _RIGHT_FILTER_CREATE_, _RIGHT_FILTER_UPDATE_);
        }
        //
        public ListCustomDeleteRep ListCustomDelete(ListCustomDeleteReq p_oReq)
        {
            // Deletion passes only the view and filter delete rights, both 6000 like the rest of
            // this group.
            return new ListCustom(this.m_oLoggedUser)
            {

                Debug = Debug,
                TableName = "DTS_LISTCUSTOM"
            }.ListCustomDelete(p_oReq, _RIGHT_VIEW_DELETE_, _RIGHT_FILTER_DELETE_);

        }
        //
        public ListCustomSelSaveRep ListCustomSelSave(ListCustomSelSaveReq p_oReq)
        {
            // Saving a selection passes the same four rights, in the same order, as
            // ListCustomSave.
            return new ListCustom(this.m_oLoggedUser)
            {

                Debug = Debug,
                TableName = "DTS_LISTCUSTOM"
            }.ListCustomSelSave(p_oReq, _RIGHT_VIEW_CREATE_, _RIGHT_VIEW_UPDATE_, _RIGHT_FILTER_CREATE_, _RIGHT_FILTER_UPDATE_);
        }

        #endregion

        #region PAYMENT SERVICES

        //
        public static string PayAsyncUser = "";

        //
        public static bool Debug = false;

        //
        public static string DefaultWidgetModel = "";

        /// <summary>
        /// A static flag shared by every service instance in the process; it starts false.
        /// </summary>
        public static bool KeepTmpFile = false;

        /// <summary>
        /// Used to manage when ren file command is executed in CheckDistribIntFileJob or in InterCFTFileTransfer method
        /// </summary>
        public static System.Collections.Hashtable HashFollowFileCmd = new System.Collections.Hashtable(2);

        /// <summary>
        /// Used to manage when bank transport command is executed in InterCFTFileTransfer
        /// </summary>
        public static System.Collections.Hashtable HashSendFileCmd = new System.Collections.Hashtable(2);

        /// <summary>
        /// Like the two hashtables above, these are static and shared across all service instances
        /// in the process. The capacity of 2 is only an initial size; the table grows as keys are
        /// added.
        /// </summary>
        public static System.Collections.Hashtable HashTrustpairMode = new System.Collections.Hashtable(2);

        public static System.Collections.Hashtable HashTrustpairBearerToken = new System.Collections.Hashtable(2);

        public static System.Collections.Hashtable HashSisIdMode = new System.Collections.Hashtable(2);

        public static System.Collections.Hashtable HashSisIdBearerToken = new System.Collections.Hashtable(2);

        // CASE 144991 : CONCURRENT BUG BETWEEN DIFFERENT PAYMENT SERVER
        // AsyncFlowManager
        public static Dictionary<string, AutoResetEvent> ShutdownPayEventTask1 = null;
        // FollowFileTransferManager
        public static Dictionary<string, AutoResetEvent> ShutdownPayEventTask3 = null;
        // CheckDistribFileManager
        public static Dictionary<string, AutoResetEvent> ShutdownPayEventTask7 = null;

        // AFANO-34 - SAGE CASH MODULE SERVICES

        public static Dictionary<string, AutoResetEvent> ShutdownAfEventTask1 = null;

        // END AFANO-34

        public static string PayFlowMode = "NONE";

        // CASE 133989 : RECHERCHER LES FICHIERS ENTRAN/SORTANT A TRAITER AUTOMATIQUEMENT OU MANUELLEMENT
        //
        public static string PayFindingMode = "AUTOMATIC"; // "MANUAL" , "MIX"

        /// <summary>
        /// Five neutral cultures keyed by two-letter language code, built once when the type is
        /// initialised. Reading an absent key through the indexer, such as "de", throws
        /// KeyNotFoundException, so callers need TryGetValue or ContainsKey for other languages.
        /// </summary>
        public static Dictionary<string, CultureInfo> m_dicCultureInfo = new Dictionary<string, CultureInfo>{
                                                        {"fr", new CultureInfo("fr")},
                                                        {"es", new CultureInfo("es")},
                                                        {"en", new CultureInfo("en")},
                                                        {"pt", new CultureInfo("pt")},
                                                        {"it", new CultureInfo("it")}};

        // AFNO-1283
        public static string AfBkfileRoot = "";

        //
        #region PRIVATESVARS
        //
        private static string _NULL_ = "_NULL_";
        //
        private static string m_strInstallPath = null;
        // AFANO-3630
        private static string m_strWebsitehost = null;

        /// <summary>
        /// One entry with tenant, model and initcatalog. The lower-case property names are kept as
        /// they stand, since they are the member names any serializer of this shape would use.
        /// </summary>
        class defaultwidgetmodel
        {
            public string tenant { get; set; }
            public string model { get; set; }
            public string initcatalog { get; set; }
        }
        /// <summary>
        /// Wraps a list of defaultwidgetmodel entries under a property of the same name.
        /// </summary>
        class WidgetDefaultModelList
        {
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }
        //
        // GEPPAYMENT.XML
        private static XPathNavigator m_objNavXmlWidget = null;
        // Possible widget
        // Only six widget
        class WidgetInfos
        {
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
        }
        /// <summary>
        /// Groups WidgetInfos entries by string key and holds one TransportWorkgroup, which starts
        /// empty rather than null.
        /// </summary>
        class WidgetInfo
        {
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
            public string TransportWorkgroup { get; set; } = "";
        }
        /// <summary>
        /// Static, so filled entries are shared by every request in the process.
        /// </summary>
        private static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();
        /// <summary>
        /// The fixed list of six widget codes that the comment above calls the only possible
        /// widgets.
        /// </summary>
        private static string[] m_arrListWidget = new string[6] { "PAYBULK", "PAYMON", "PAYSEC", "PAYWORKFLOW", "PAYCTRLPROC", "PAYMANAGEFILE" };
        //
        #endregion

        #region ENUM

        //
        public class Erreur
        {
            /// <summary>
            /// A value of 0 means no error. PayManageFileCheckAf writes a non-zero number only when
            /// it fails.
            /// </summary>
            public int number = 0;
            public string description = "";
        }

        #endregion

        /// <summary>
        /// Validation rules are attached per property. RegularExpressionAttribute must match the
        /// whole value and lets null or empty values through, so only Required rejects a missing
        /// value.
        /// </summary>
        public class DataPayIntFile
        {
            /// <summary>
            /// Required, at most 128 characters.
            /// </summary>
            [DataMember, Required, StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sageid { get; set; }

            /// <summary>
            /// Required and limited to the base64 alphabet. Whitespace or line breaks inside the
            /// value make it fail the match.
            /// </summary>
            [DataMember, Required, RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string file { get; set; }

            /// <summary>
            /// Optional, at most 25 characters.
            /// </summary>
            [DataMember, StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string cset { get; set; }

            [DataMember, StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string encodage { get; set; }

            /// <summary>
            /// Optional, at most 2048 characters.
            /// </summary>
            [DataMember, StringLength(2048, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string linkfile { get; set; }
        }

        /// <summary>
        /// Unlike the manage-file response, error starts as null here, so a reader must check it
        /// for null before reading number.
        /// </summary>
        public class RetourPayFile
        {

            public PAY.Erreur error = null;
            public string file;
            public string linkfile;

            public RetourPayFile() { }
        }

        // 08/08/2014 : add for new bulk manager facade

        #region CLASS FOR BULK

        //
        public class PayPostTrnCentralRep
        {
            public string idjob;
            public PAY.Erreur error;
        }

        /// <summary>
        /// Has the same members as PayPostTrnReq and pairs with PayPostTrnCentralRep, which returns
        /// the job id or an Erreur.
        /// </summary>
        public class PayPostTrnCentralReq
        {

            /// <summary>
            /// The Swagger example and description only document the field. Validation comes from
            /// the DataMember, Required and RegularExpression attributes on the next line.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "JSON flow zipped with gzip and base64 encoded")]
            [DataMember, Required, RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string file { get; set; }
            /// <summary>
            /// Because the match must cover the whole value, origin is 1 to 128 letters, digits or
            /// underscores. For example, "SXA" passes and "S-XA" fails.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Client identifier initied in payment module")]
            [DataMember, Required, RegularExpression(@"\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string origin { get; set; }
            /// <summary>
            /// A count sent as text: 1 to 16 digits with no sign or separator. For example, "1"
            /// passes, while "-1" and "1.0" fail.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = true, Description = "Number of transactions present in the file.")]
            [DataMember, Required, RegularExpression(@"\d{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string nbroftrn { get; set; }
            /// <summary>
            /// EnsureElementInList is given the allowed values "0" and "1"; the property starts at
            /// "0".
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Active enrichment task : 0:NO,1:YES. The default mode is 0")]
            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string enrichment { get; set; } = "0";

            // *_* AFANO-344 FORMAT XML * Begin
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "JSON", Required = false, Description = "File format : JSON,XML")]
            [DataMember, EnsureElementInList(new string[] { "JSON", "XML" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string fileformat { get; set; } = "JSON";
            // *_* AFANO-344 FORMAT XML * End
        }

        /// <summary>
        /// Same shape as PayPostTrnCentralRep: a job id, or an Erreur when the post fails.
        /// </summary>
        public class PayPostTrnRep
        {
            public string idjob;
            public PAY.Erreur error;
        }

        //
        public class PayPostTrnReq
        {
            /// <summary>
            /// Same rules as the central request's file field.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "H4sICCcIEVsAC3Z0c19vay5qc29uAI2UX2vCMBTF3wW/Q+nz2PrP1u0t1lYCW3WpgjD2EGuUgE0ljTCRffcl7XRWltrz0kv5nZubkzYno98zDMOcc8xKnAlaMPPF+KjfSp0u1Q01P+6JJM05ioD5cA3BsjxQtgVbwsQIhgoCEwRjNJu5rttkx2QlCt4JhYwKioXsPMNcHBOcV+unYBIZMQJJGN3h1dR4B9fKZTuuN/CD4XOrJywOTHD5WFdLxei/4dUgduskNdepGcgy0RmstxKjwLeVHCX3T56nM57Pzm4CI8LIhmYU82a66QzARIvejBulTTLkZE1/Y2rreOY6tgPb8weTTidRlL6B5XKpRbs2vYQapUNvIKUiDQL/Ir1Pk+nVHwNyNYViBpbUo2XdQcckozneJSvlcbRwVW4IF+GBc8KyY7WBBdIaEJG0BOss3hfwFY6QOhbLfrL8J3uodUZfJDuoYoxF5bZsy3esFgciuKyuFFPeE+k00YJQHhAOi3yP2RGyNc2wDLZaQmtZcHVv3MBn9rsqPvs9WfwAoFfQLuUEAAA=", Required = true, Description = "JSON flow zipped with gzip and base64 encoded")]
            [DataMember, Required, RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string file { get; set; }

            /// <summary>
            /// Same 1 to 128 word-character rule as the central request's origin.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Client identifier initied in payment module")]
            [DataMember, Required, RegularExpression(@"\w{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string origin { get; set; }
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = true, Description = "Number of transactions present in the file.")]
            [DataMember, Required, RegularExpression(@"\d{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string nbroftrn { get; set; }
            /// <summary>
            /// Allowed values and default are the same as in the central request.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "1", Required = false, Description = "Active enrichment task : 0:NO,1:YES. The default mode is 0")]
            [DataMember, EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string enrichment { get; set; } = "0";

            // *_* AFANO-344 FORMAT XML * Begin
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "JSON", Required = false, Description = "File format : JSON,XML")]
            [DataMember, EnsureElementInList(new string[] { "JSON", "XML" }, ErrorMessage = "Value for {0} is incorrect.")]
            public string fileformat { get; set; } = "JSON";
            // *_* AFANO-344 FORMAT XML * End

        }

        //
        public class FollowBatchRep
        {

            /// <summary>
            /// Identifies the followed job and echoes the id sent in FollowBatchReq.
            /// </summary>
            public string idjob;

            public PAY.Erreur error;

            // message = algorithm_M:status_M:currentStep_I:totalStep_T:nbTrns_N:extmessage
            public string message;

            public string tkmessage;

            public string file;
        }

        public class FollowBatchReq
        {
            /// <summary>
            /// Letters, digits and hyphens, 1 to 50 characters. A 36-character GUID such as the
            /// example fits.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "37166A42-B400-4672-9F4B-54065E3825DC", Required = true, Description = "It is an guid")]
            [DataMember, Required, RegularExpression(@"[A-Za-z0-9\-]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string idjob { get; set; }

            /// <summary>
            /// Here origin is only limited to 128 characters, not to word characters as in the
            /// posting requests, so a value accepted here may be refused there.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "SXA", Required = true, Description = "Client identifier initied in payment module")]
            [DataMember, Required, StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string origin { get; set; }
        }

        #endregion

        // 08/08/2014 : add for new instant unit request facade

        #region CLASS FOR INSTANT REQUEST

        //
        public class PayPostUnitInstReq
        {
            /// <summary>
            /// Letters, digits and spaces, 1 to 50 characters over the whole value.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BBVAES", Required = true, Description = "Code of bank api")]
            [DataMember, Required, RegularExpression(@"[A-Za-z0-9 ]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string bank { get; set; }

            /// <summary>
            /// Required and limited to the base64 alphabet, the same rule used for file payloads.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "ixgwdx", Required = true, Description = "Code of authentication")]
            [DataMember, Required, RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string code { get; set; }

            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = true, Description = "JSON flow base64 encoded")]
            [DataMember, Required, RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string trn { get; set; }

            // FCS 15-8-2019 AFANO-34

            [SwaggerWcf.Attributes.SwaggerWcfProperty(Pattern = "YES|NO", Example = "YES", Required = true, Description = "base64 encoded data")]
            [DataMember, Required, RegularExpression("YES|NO", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string redirecturladdon { get; set; }

            // FCS 15-8-2019 End
        }

        /// <summary>
        /// Carries either an Erreur or the data string.
        /// </summary>
        public class PayPostUnitInstRep
        {
            // 21012014 : changement de la declaration de la variable data. On passe d'un stream a un buffer
            // Afin de pouvoir passer le tout en JSON.
            public Erreur error;

            // AFANO-34 - FCS 18/07/2019
            public string data;
        }

        // AFANO-34 - FCS BEGIN
        public class PayValidUnitInstReq
        {
            /// <summary>
            /// Same bank-code rule as PayPostUnitInstReq.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "BBVAES", Required = true, Description = "Code of bank api")]
            [DataMember, Required, RegularExpression(@"[A-Za-z0-9 ]{1,50}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string bank { get; set; }

            /// <summary>
            /// Required base64-alphabet value.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = true, Description = "Authorization base64 encoded")]
            [DataMember, Required, RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string auth { get; set; }

            /// <summary>
            /// Required base64-alphabet value for the transaction.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "", Required = true, Description = "Transaction JSON flow base64 encoded")]
            [DataMember, Required, RegularExpression("[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string trn { get; set; }
        }

        // The value returned by the rule that check the validity of the op
        public class ValidUnitIns
        {
            /// <summary>
            /// Together with desc and opeid, reports whether the operation was created.
            /// </summary>
            public Boolean created;
            public string desc;
            public string opeid;
        }

        public class PayValidUnitInstRep
        {
            /// <summary>
            /// Set when the service call fails; result carries the outcome otherwise.
            /// </summary>
            public Erreur error;

            // The current result obtained to execute the service an process the transaction
            public ValidUnitIns result;
        }

        /// <summary>
        /// One bank API entry: code, desc and secu, all strings.
        /// </summary>
        public class BankApi
        {
            public string code;
            public string desc;
            public string secu;
        }

        /// <summary>
        /// Holds the list of bank APIs, or an Erreur.
        /// </summary>
        public class BankApiRep
        {

            public Erreur error;
            public List<BankApi> bankapilist;
        }

        public partial class TransactionReq
        {
            /// <summary>
            /// Required, at most 128 characters, declared in this part of the partial class
            /// TransactionReq.
            /// </summary>
            [SwaggerWcf.Attributes.SwaggerWcfProperty(Example = "REF00123", Required = true, Description = "Transaction reference.")]
            [DataMember, Required, StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string reftrn { get; set; }
        }
        #endregion
    }

    #endregion
}
