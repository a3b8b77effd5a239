/*
 * Reports transport-board statistics and forwards client-reference administration requests. The
 * two statistics methods open an ADODB connection from the logged user's connection string and
 * query HST_HST. Rows are kept if their client is absent from VPS_CLIENTUSER or is assigned there
 * to the user's code or one of its profiles. Each query covers a window from m_FromPeriod up to
 * midnight tomorrow and returns counts. The four administration methods send the request as JSON
 * through SendComRequest and return the deserialized reply. Every method checks a right first and
 * acts only when the widget's Profile is "FRPCOM"; exceptions become error number and description
 * instead of propagating.
 */
namespace TorsaTo
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Security;
    using System.ServiceModel.Activation;
    using System.ServiceModel;
    using System.Web;
    using System.Xml.XPath;
    using System.Diagnostics;
    using System.Web.Script.Serialization;
    using ADODB;
    using DevTrends.WCFDataAnnotations;
    using SwaggerWcf.Attributes;
    using DORTAREN;
    using SELLATOR;
    using CYVOVO;
    using DTSPAYMENT;
    using DTSGED;
    using DTSBANKSTATEMENT;
    using LORDENEX;
    using UMAPILib;
    using XRTLogin;

    public partial class TRANSPORT : ITRANSPORT
    {
        #region Méthodes de traitement

        /// <summary>
        /// Counts HST_HST entries for one direction and outcome, both taken from p_oReq.type, and
        /// returns the count as a string in data.nbfiles; a non-"FRPCOM" profile returns an empty
        /// error and empty data.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtBoardStatVolumeRep TrsprtBoardStatVolume(TrsprtBoardStatVolumeReq p_oReq)
        {
            if (Debug)
                Console.Out.WriteLine("TrsprtBoardStatVolume method has been called");
            // The result, its error and its data are created up front so every return path,
            // including the permission refusal and the catch block, hands back a non-null error
            // and data.
            TrsprtBoardStatVolumeRep oResult = new TrsprtBoardStatVolumeRep();
            oResult.error = new Erreur();
            oResult.data = new TrsprtBoardStatVolumeData();
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRecordset = new ADODB.Recordset();
            // Type.Missing stands in for the optional records-affected argument of
            // Command.Execute.
            System.Object oRecAffected = System.Type.Missing;

            try
            {
                // The right is checked before the connection is opened, so a refused caller never
                // touches the database; the finally block still runs but finds the connection
                // closed.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_BOARD_DISPLAY_))
                {
                    oResult.error.number = _RIGHT_TRANSPORT_BOARD_DISPLAY_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }
                //la seule méthode pour l'instant
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTBOARD"].Profile == "FRPCOM")
                {
                    // The profile list is inserted as-is inside IN(...) in the query, so it must
                    // already be a SQL-ready, comma-separated list.
                    string strProfileList = TRSPRTCOMMON.GetProfilesList(m_oLoggedUser);
                    oConnection.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                    oCommand.ActiveConnection = oConnection;
                    // Placeholders: {0} user code with quotes doubled, {1} catalog, {2} profile
                    // list, {3} SENS 0 when type starts with "PAY" else 1, {4} TYPEH "0,2" when
                    // type contains "SUCCESS" else "1". Example: type "PAYSUCCESS" gives SENS = 0
                    // AND TYPEH IN (0,2). A type shorter than three characters makes Substring
                    // throw, which ends in the catch block.
                    oCommand.CommandText = string.Format("SELECT COUNT(*) FROM {1}.HST_HST H WHERE (H.CNAME NOT IN (SELECT CLIENT FROM {1}.VPS_CLIENTUSER) OR H.CNAME IN (SELECT CLIENT FROM {1}.VPS_CLIENTUSER WHERE (TYPE = 0 AND USER_OR_PROFILE = '{0}') OR (TYPE = 1 AND USER_OR_PROFILE IN({2})))) AND DATEH >= ? AND DATEH < ? AND SENS = {3} AND TYPEH IN ({4})", (m_oLoggedUser.Code ?? "").Replace("'", "''"), m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTBOARD"].InitCatalog, strProfileList, p_oReq.type.Substring(0, 3) == "PAY" ? "0" : "1", p_oReq.type.IndexOf("SUCCESS") != -1 ? "0,2" : "1");
                    // ADODB binds parameters by position, so this first parameter fills the first
                    // ? (DATEH >= ?) and the names are not used for matching.
                    oCommand.Parameters.Append(oCommand.CreateParameter("@DT1", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, m_FromPeriod(p_oReq.period)));
                    // The exclusive upper bound is midnight after today, so every entry dated
                    // today is included whatever its time.
                    oCommand.Parameters.Append(oCommand.CreateParameter("@DT2", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, DateTime.Today.AddDays(1)));
                    // Preset to "0" so nbfiles holds a number even if the recordset comes back
                    // without a row.
                    oResult.data.nbfiles = "0";
                    oRecordset = oCommand.Execute(out oRecAffected);
                    if (!oRecordset.EOF)
                    {
                        oResult.data.nbfiles = oRecordset[0].ToString();
                    }
                    // The recordset is closed before the connection, which is closed later in
                    // finally.
                    oRecordset.Close();
                    oRecordset = null;
                }
            }
            catch (System.Exception exc)
            {
                // Errors are reported through the result with the exception's HResult as number;
                // the caller sees no exception.
                oResult.error.number = exc.HResult;
                oResult.error.description = exc.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtBoardStatVolume error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }
            finally
            {
                // Closing only when the state is open avoids an error in finally when Open failed
                // or was never reached.
                if (oConnection != null && (oConnection.State == ((int)ADODB.ObjectStateEnum.adStateOpen)))
                {
                    oConnection.Close();
                }
            }
            return oResult;
        }

        /// <summary>
        /// Wraps a timestamp column so the database drops its time part, letting rows be grouped by
        /// day: "DATEH" becomes "TRUNC(DATEH)" for Oracle and "CAST(DATEH AS DATE)" otherwise.
        /// </summary>
        private string m_CastTimeStampFieldToSQLDate(string p_field, bool p_bOracle)
        {
            return string.Format(p_bOracle ? "TRUNC({0})" : "CAST({0} AS DATE)", p_field);
        }

        /// <summary>
        /// Returns grouped counts of successful entries (TYPEH 0 or 2), one item per group, either
        /// per PNAME and day or, for "REPFILESSERVBANK", per PNAME, SENS and FNAME.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtBoardStatGraphRep TrsprtBoardStatGraph(TrsprtBoardStatGraphReq p_oReq)
        {
            if (Debug)
                Console.Out.WriteLine("TrsprtBoardStatGraph method has been called");
            TrsprtBoardStatGraphRep oResult = new TrsprtBoardStatGraphRep();
            oResult.error = new Erreur();
            oResult.data = new List<TrsprtBoardStatGraphData>();
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRecordset = new ADODB.Recordset();
            System.Object oRecAffected = System.Type.Missing;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_BOARD_DISPLAY_))
                {
                    oResult.error.number = _RIGHT_TRANSPORT_BOARD_DISPLAY_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }
                //la seule méthode pour l'instant
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTBOARD"].Profile == "FRPCOM")
                {
                    string strProfileList = TRSPRTCOMMON.GetProfilesList(m_oLoggedUser);
                    oConnection.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                    oCommand.ActiveConnection = oConnection;
                    // Chooses which date-truncation syntax m_CastTimeStampFieldToSQLDate produces
                    // for the grouping column.
                    bool bIsOracle = m_oLoggedUser.IsOracleConnection();
                    // The server/bank report changes the grouping columns, drops the direction
                    // filter and alters how each row is read.
                    bool bIsServerBankReport = p_oReq.type == "REPFILESSERVBANK";
                    // {3} is empty for the server/bank report; otherwise SENS is 0 when type
                    // contains "PAY" anywhere, not only at its start as in TrsprtBoardStatVolume.
                    // {4} is used both in SELECT and GROUP BY, so the third column is always the
                    // grouping key; {5} orders only the server/bank report.
                    oCommand.CommandText = string.Format("SELECT COUNT(*), PNAME, {4} FROM {2}.HST_HST H WHERE (H.CNAME NOT IN (SELECT CLIENT FROM {2}.VPS_CLIENTUSER) OR H.CNAME IN (SELECT CLIENT FROM {2}.VPS_CLIENTUSER WHERE (TYPE = 0 AND USER_OR_PROFILE = '{0}') OR (TYPE = 1 AND USER_OR_PROFILE IN({1})))) AND DATEH >= ? AND DATEH < ? {3}AND TYPEH IN (0,2) GROUP BY PNAME, {4}{5}",
                                                            (m_oLoggedUser.Code ?? "").Replace("'", "''"),
                                                            strProfileList,
                                                            m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTBOARD"].InitCatalog,
                                                            p_oReq.type == "REPFILESSERVBANK" ? "" : "AND SENS = " + (p_oReq.type.IndexOf("PAY") != -1 ? "0" : "1") + " ",
                                                            bIsServerBankReport ? "SENS, FNAME" : m_CastTimeStampFieldToSQLDate("DATEH", bIsOracle), 
                                                            bIsServerBankReport ? " ORDER BY SENS, FNAME" : ""
                                                        );
                    // As in TrsprtBoardStatVolume, these bind positionally to the two ? markers:
                    // period start, then midnight tomorrow.
                    oCommand.Parameters.Append(oCommand.CreateParameter("@DT1", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, m_FromPeriod(p_oReq.period)));
                    oCommand.Parameters.Append(oCommand.CreateParameter("@DT2", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, DateTime.Today.AddDays(1)));
                    oRecordset = oCommand.Execute(out oRecAffected);
                    // One TrsprtBoardStatGraphData per grouped row; an empty result leaves data as
                    // an empty list, not null.
                    while (!oRecordset.EOF)
                    {
                        TrsprtBoardStatGraphData oPart = new TrsprtBoardStatGraphData();
                        oPart.nb = oRecordset[0].ToString();
                        // Column 1 is PNAME, trimmed of surrounding blanks.
                        oPart.group = oRecordset[1].Trim();
                        // For the server/bank report, columns 2 and 3 (SENS and trimmed FNAME) are
                        // joined with no separator, e.g. 1 and "ABC" give "1ABC". Otherwise column
                        // 2 must be a date value and is formatted with the invariant short
                        // pattern, e.g. "03/15/2024".
                        oPart.dateorservice = bIsServerBankReport ? oRecordset[2].ToString() + oRecordset[3].Trim() : ((DateTime)oRecordset[2]).ToString("d", CultureInfo.InvariantCulture);
                        oResult.data.Add(oPart);
                        // Without MoveNext the loop would never reach EOF.
                        oRecordset.MoveNext();
                    }
                    oRecordset.Close();
                    oRecordset = null;

                }
            }
            catch (System.Exception exc)
            {
                oResult.error.number = exc.HResult;
                oResult.error.description = exc.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtBoardStatGraph error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }
            finally
            {
                // Same guarded close as in TrsprtBoardStatVolume.
                if (oConnection != null && (oConnection.State == ((int)ADODB.ObjectStateEnum.adStateOpen)))
                {
                    oConnection.Close();
                }
            }
            return oResult;
        }

        /// <summary>
        /// Returns the client list by forwarding the request as JSON under the "clientlist" action;
        /// nothing is read from the database here.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefClientListRep TrsprtAdmRefClientList(TrsprtAdmRefClientListReq p_oReq)
        {
            if (Debug)
                Console.Out.WriteLine("TrsprtAdmRefClientList method has been called");
            TrsprtAdmRefClientListRep oResult = new TrsprtAdmRefClientListRep();
            oResult.error = new Erreur();

            try
            {
                // Called before the specific right check; any exception it throws ends in the
                // catch block and is reported as an error.
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CLIENT_ACCESS_))
                {
                    oResult.error.number = _RIGHT_TRANSPORT_ADMREF_CLIENT_ACCESS_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult; //on renvoie le message d'erreur
                }
                //la seule méthode pour l'instant
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCLI"].Profile == "FRPCOM")
                {
                    // The whole request object is serialized, so every field of p_oReq reaches
                    // SendComRequest.
                    string strJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strJsonresult = SendComRequest("clientlist", true, strJson);
                    // The deserialized reply replaces oResult, error included, so the returned
                    // error is whatever the reply holds; if sending or deserializing throws, the
                    // assignment never happens and the catch block fills in the original result.
                    oResult = m_oJsonSerializer.Deserialize<TrsprtAdmRefClientListRep>(strJsonresult);
                }
            }
            catch (System.Exception exc)
            {
                // Also catches a missing workgroup or "TRSPRTADMCLI" key in m_dicWidgetInfo.
                oResult.error.number = exc.HResult;
                oResult.error.description = exc.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmRefClientList error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }
            return oResult;
        }

        /// <summary>
        /// Creates a client through the "clientcreate" action; unlike the other admin methods it
        /// checks the user inline rather than calling m_CheckUserRightForAdmRef.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefClientCreateRep TrsprtAdmRefClientCreate(TrsprtAdmRefClientCreateReq p_oReq)
        {
            if (Debug)
                Console.Out.WriteLine("TrsprtAdmRefClientCreate method has been called");
            TrsprtAdmRefClientCreateRep oResult = new TrsprtAdmRefClientCreateRep();
            oResult.error = new Erreur();

            try
            {
                // A user whose code differs from m_strWebUser is refused by throwing; the catch
                // block reports it with the exception's HResult, not a right number.
                if (m_oLoggedUser.Code != m_strWebUser)
                    throw new Exception("Federated users are not allowed for Administration");
                // Reached only by the matching user, who then needs the client-create right.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CLIENT_CREATE_))
                {
                    oResult.error.number = _RIGHT_TRANSPORT_ADMREF_CLIENT_CREATE_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult; //on renvoie le message d'erreur
                }
                //la seule méthode pour l'instant
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCLI"].Profile == "FRPCOM")
                {
                    // Same JSON round trip as TrsprtAdmRefClientList, under the "clientcreate"
                    // action.
                    string strJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strJsonresult = SendComRequest("clientcreate", true, strJson);
                    oResult = m_oJsonSerializer.Deserialize<TrsprtAdmRefClientCreateRep>(strJsonresult);
                }
            }
            catch (System.Exception exc)
            {
                oResult.error.number = exc.HResult;
                oResult.error.description = exc.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmRefClientCreate error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }
            return oResult;
        }

        /// <summary>
        /// Updates a client through the "clientupdate" action, after the same two checks as the
        /// list method.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefClientUpdateRep TrsprtAdmRefClientUpdate(TrsprtAdmRefClientUpdateReq p_oReq)
        {
            if (Debug)
                Console.Out.WriteLine("TrsprtAdmRefClientUpdate method has been called");
            TrsprtAdmRefClientUpdateRep oResult = new TrsprtAdmRefClientUpdateRep();
            oResult.error = new Erreur();
       
            try
            {
                // Runs before the update right is tested, so its failure wins over a missing
                // right.
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CLIENT_UPDATE_))
                {
                    oResult.error.number = _RIGHT_TRANSPORT_ADMREF_CLIENT_UPDATE_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult; //on renvoie le message d'erreur
                }
                //la seule méthode pour l'instant
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCLI"].Profile == "FRPCOM")
                {
                    // Same JSON round trip, under the "clientupdate" action; the reply replaces
                    // oResult.
                    string strJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strJsonresult = SendComRequest("clientupdate", true, strJson);
                    oResult = m_oJsonSerializer.Deserialize<TrsprtAdmRefClientUpdateRep>(strJsonresult);
                }
            }
            catch (System.Exception exc)
            {
                oResult.error.number = exc.HResult;
                oResult.error.description = exc.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmRefClientUpdate error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }
            return oResult;
        }

        /// <summary>
        /// Deletes a client through the "clientdelete" action, guarded like update and list.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefClientDeleteRep TrsprtAdmRefClientDelete(TrsprtAdmRefClientDeleteReq p_oReq)
        {
            if (Debug)
                Console.Out.WriteLine("TrsprtAdmRefClientDelete method has been called");
            TrsprtAdmRefClientDeleteRep oResult = new TrsprtAdmRefClientDeleteRep();
            oResult.error = new Erreur();


            try
            {
                // As in update, this check precedes the delete right check.
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CLIENT_DELETE_))
                {
                    oResult.error.number = _RIGHT_TRANSPORT_ADMREF_CLIENT_DELETE_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult; //on renvoie le message d'erreur
                }
                //la seule méthode pour l'instant
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCLI"].Profile == "FRPCOM")
                {
                    // Same JSON round trip under "clientdelete"; with a profile other than
                    // "FRPCOM" nothing is sent and an empty error is returned.
                    string strJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strJsonresult = SendComRequest("clientdelete", true, strJson);
                    oResult = m_oJsonSerializer.Deserialize<TrsprtAdmRefClientDeleteRep>(strJsonresult);
                }
            }
            catch (System.Exception exc)
            {
                oResult.error.number = exc.HResult;
                oResult.error.description = exc.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmRefClientDelete error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }
            return oResult;
        }
#endregion
    }
}
