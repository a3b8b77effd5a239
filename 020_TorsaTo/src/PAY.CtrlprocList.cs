/*
 * Builds the list of payment control procedures visible to the logged-in user, each with its open
 * file count and its ordered control points with their name/value data. After a rights check, it
 * derives a VPNAME condition from the widget profile and builds a database-specific subquery
 * (Oracle LISTAGG or SQL Server STUFF with FOR XML PATH) that packs each procedure's tasks into
 * one delimited string. A single ADODB query is then run and that string is unpacked row by row.
 * On request, workflow and risk-transaction filter lists are added, and failures are reported in
 * the reply's error object instead of being thrown.
 */
using DevTrends.WCFDataAnnotations;
using SELLATOR;
using DORTAREN;
using DTSPAYMENT;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.XPath;
using UMAPILib;
using UmapiEnums = UMAPILib.UmapiEnums;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        #region CtrlprocList
        /// <summary>
        /// return the CtrlprocList
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", IsCollapsed = false)]
        public CtrlprocListRep CtrlprocList(CtrlprocListReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("CtrlprocList method has been called");

            // The reply and its error and list are created first, so every return path, including
            // the permission refusal and the catch, hands back non-null members.
            CtrlprocListRep ret = new CtrlprocListRep();
            ret.error = new Erreur();
            ret.ctrlprocs = new List<Ctrlproc>();

            var conn = new ADODB.Connection();
            var pCommand = new ADODB.Command();
            var objRec = new ADODB.Recordset();
            object RecordsAffected = System.Type.Missing;
            try
            {
                // Without the right, the reply carries the right's code as error number and the
                // permission message, with an empty ctrlprocs list, and no connection is opened.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_CTRLPROC_ACCESS_))
                {
                    ret.error.number = _RIGHT_CTRLPROC_ACCESS_;
                    ret.error.description = _PERMISSION_ERROR_MSG_;
                    return ret;
                }
                // A missing workgroup or PAYCTRLPROC key throws here and ends in the catch block.
                ret.widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYCTRLPROC"].Profile;
                String strCondProf = "";
                // SELFWORKING keeps procedures whose VPNAME is not linked to any of the user's
                // profiles in UM_PROFILES_ORIGIN.
                if (ret.widgetprofile == "SELFWORKING")
                {
                    String strCtrlProfilesList = "";
                    int iNbCtrProfiles = m_oLoggedUser.Profiles.Count;
                    for (int i = 0; i < iNbCtrProfiles; i++)
                    {
                        if (i != 0)
                            strCtrlProfilesList += ",";
                        // Each code becomes an N-prefixed literal with embedded quotes doubled,
                        // e.g. codes A and B'C give N'A',N'B''C'.
                        strCtrlProfilesList += "N'" + (m_oLoggedUser.Profiles[i].Code ?? "").Replace("'", "''") + "'";
                    }

                    // With no profiles the list is N'' so the IN clause stays valid SQL.
                    strCondProf = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", (iNbCtrProfiles == 0 ? "N''" : strCtrlProfilesList));
                }
                else
                {
                    // Any other profile is used directly as the single allowed VPNAME.
                    strCondProf = " IN ('" + (ret.widgetprofile ?? "").Replace("'", "''") + "') ";
                }

                //get ctrlprocs and ctrlpoints
                string sSubquery;
                if (m_oLoggedUser.IsOracleConnection())
                {
                    // Per procedure, tasks ordered by TASKPOS are joined with µ, each as
                    // TASKTYPE~IDTASK~data, where data is name¤value pairs joined by # or the
                    // _NULL_ marker when the task has no data rows.
                    sSubquery = "(SELECT LISTAGG(TO_NCHAR(TASKTYPE) || N'~' || TO_NCHAR(IDTASK) || N'~' || CASE WHEN NOT EXISTS (SELECT 1 FROM DTSPAYPROC_TASK_DATA D WHERE D.IDTASK = T.IDTASK) THEN '"
                        + _NULL_
                        + "' ELSE (SELECT LISTAGG(DATANAME || N'¤' || TVARCHAR, N'#') FROM DTSPAYPROC_TASK_DATA D WHERE D.IDTASK = T.IDTASK ) END, N'µ') WITHIN GROUP (ORDER BY TASKPOS ASC) FROM DTSPAYPROC_TASK T WHERE T.IDPROC = PP.IDPROC)";
                }
                else
                {
                    // FOR XML PATH('') concatenates the rows, each prefixed by its separator, and
                    // STUFF(...,1,1,'') removes the leading one.
                    sSubquery = "(SELECT STUFF((SELECT N'µ' + CAST(TASKTYPE AS NVARCHAR(5)) + N'~' + CAST(IDTASK AS NVARCHAR(16)) + N'~' + CASE WHEN NOT EXISTS (SELECT 1 FROM DTSPAYPROC_TASK_DATA D WHERE D.IDTASK = T.IDTASK) THEN N'"
                        + _NULL_
                        + "' ELSE (SELECT STUFF((SELECT N'#' + DATANAME + N'¤' + TVARCHAR FROM DTSPAYPROC_TASK_DATA D WHERE D.IDTASK = T.IDTASK FOR XML PATH('')), 1, 1, '')) END FROM DTSPAYPROC_TASK T WHERE T.IDPROC = PP.IDPROC ORDER BY TASKPOS ASC FOR XML PATH('')), 1, 1, ''))";
                }
                conn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                //query to get every proc with NBFILES and POINTS
                pCommand.ActiveConnection = conn;
                // NBFILES counts the procedure's execution-history files whose bank-file status is
                // outside the listed set; the join with DTSPAYWORKFLOWPROC drops procedures with
                // no workflow link and yields one row per link.
                pCommand.CommandText = string.Format("SELECT PP.IDPROC, PP.LABEL, PP.STATUS, PP.VPNAME, PP.CONTINUEAFTERTKERR, WP.IDWF, " +
                        "(SELECT COUNT(*) FROM DTSAFBANKFILE B, DTSAFPROC_EXEC_HST H WHERE H.IDPROC = PP.IDPROC AND B.FILE_ID = H.FILE_ID AND B.STATUS NOT IN (13,14,15,16,17,24,21,104,105,106,107)) AS NBFILES, " +
                        "{0} AS POINTS FROM DTSPAYPROC PP, DTSPAYWORKFLOWPROC WP WHERE WP.IDPROC = PP.IDPROC AND PP.VPNAME {1}", sSubquery, strCondProf);
                object oParameters = System.Type.Missing;
                objRec = pCommand.Execute(out RecordsAffected, ref oParameters, -1);
                while (!objRec.EOF)
                {
                    Ctrlproc oCtrlproc = new Ctrlproc();
                    oCtrlproc.elmntid = objRec.Fields["IDPROC"].Value.ToString();
                    oCtrlproc.description = objRec.Fields["LABEL"].Value.Trim();
                    // Any nonzero STATUS counts as active.
                    oCtrlproc.active = objRec.Fields["STATUS"].Value != 0;
                    oCtrlproc.product = objRec.Fields["VPNAME"].Value.Trim();
                    oCtrlproc.continueafter = objRec.Fields["CONTINUEAFTERTKERR"].Value.ToString();
                    oCtrlproc.workflow = objRec.Fields["IDWF"].Value.ToString();
                    oCtrlproc.nbfiles = objRec.Fields["NBFILES"].Value.ToString();
                    oCtrlproc.ctrlpoints = new List<Ctrlpoint>();

                    // POINTS is NULL when the procedure has no tasks, leaving ctrlpoints empty.
                    if ((object)objRec.Fields["POINTS"].Value != DBNull.Value)
                    {
                        string[] sLine = ((string)objRec.Fields["POINTS"].Value).Split(new[] { 'µ' });
                        foreach (var row in sLine)
                        {
                            var dt = row.Split('~');
                            var ctrlpoint = new Ctrlpoint();
                            ctrlpoint.type = dt[0].Trim();
                            ctrlpoint.idtask = dt[1].Trim();
                            ctrlpoint.data = new List<Ctrlpointdata>();
                            // Tasks carrying the _NULL_ marker keep an empty data list.
                            if (dt[2] != _NULL_)
                            {
                                string[] sData = dt[2].Split(new[] { '#' });
                                for (int j = 0; j < sData.Length; j++)
                                {
                                    var pair = sData[j].Split(new[] { '¤' });
                                    var ctrlpointDatas = new Ctrlpointdata();
                                    ctrlpointDatas.name = pair[0].Trim();
                                    // The pair's index is appended, so RISKTRANSID at index 2
                                    // becomes RISKTRANSID2 and several risk transactions on one
                                    // task get distinct names.
                                    if (ctrlpointDatas.name == "RISKTRANSID")
                                    {
                                        ctrlpointDatas.name += j.ToString();
                                    }
                                    ctrlpointDatas.value = pair[1].Trim();
                                    ctrlpoint.data.Add(ctrlpointDatas);
                                }
                            }
                            oCtrlproc.ctrlpoints.Add(ctrlpoint);
                        }
                    }

                    ret.ctrlprocs.Add(oCtrlproc);
                    // Without MoveNext the loop would never reach EOF.
                    objRec.MoveNext();
                }
                // Filter lists are loaded only when asked for; the risk list uses the same widget
                // entry's InitCatalog and is filled through the ref argument.
                if (p_oReq.bGetFiltersList)
                {
                    ret.workflows = m_WorkflowList();
                    RISKTRANS oRisk = new RISKTRANS(m_objNavXmlWidget, ret.widgetprofile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYCTRLPROC"].InitCatalog, m_oLoggedUser);
                    ret.risktranslist = new List<RISKTRANS.Risktrans>();
                    oRisk.GetList(ref ret.risktranslist);
                }
                pCommand = null;
                conn.Close();
                // Nulling conn after closing makes the finally block skip it on the normal path.
                conn = null;
            }
            catch (Exception e)
            {
                // Any failure (query, parsing or dictionary lookup) becomes error 38 with the
                // exception message; procedures already added stay in the reply.
                ret.error.number = 38;
                ret.error.description = e.Message;
                if (Debug)
                    Console.WriteLine("CtrlprocList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // Closes a connection left open when an exception interrupted the try block.
                if (conn != null && conn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    conn.Close();
                }
            }
            return ret;
        }
        #endregion
    }
}
