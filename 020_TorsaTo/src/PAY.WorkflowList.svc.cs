/*
 * Returns the payment workflows visible to the logged-in user, and optionally the lookup lists a
 * client needs to filter them. It checks the workflow-access right, reads the widget profile for
 * the current web workgroup, and queries DTSPAYWORKFLOW through one ADODB connection opened on the
 * user's active connection string. When the request asks for filters, the same command object runs
 * queries for flow and budget forecasts and adds the session/connection list. Errors go back
 * inside the reply rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using SwaggerWcf.Attributes;
using UMAPILib;


namespace TorsaTo
{

    public partial class PAY : IPAY
    {

        #region WORKFLOW
        /// <summary>
        /// Builds a WorkflowListRep whose error object is always present; callers should check
        /// error.number, because failures are returned here instead of raised.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT")]
        public WorkflowListRep WorkflowList(WorkflowListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("WorkflowList method has been called");
            }

            // The error object and the workflows list are created before any check, so even a
            // refused or failed call returns non-null members.
            WorkflowListRep l_oRep = new WorkflowListRep();
            l_oRep.error = new Erreur();
            l_oRep.workflows = new List<Workflow>();

            ADODB.Connection l_oConngnx = new ADODB.Connection();
            ADODB.Command l_oCmdCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();

            // Receives the affected-row count from each Execute call; the value is never read
            // afterwards.
            object l_oRowNb = System.Type.Missing;
            string l_strIN;

            try
            {

                // Without the workflow-access right, the reply carries that right's code as the
                // error number and no connection is opened.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_WORKFLOW_ACCESS_))
                {
                    l_oRep.error.number = _RIGHT_WORKFLOW_ACCESS_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }

                // The profile read here is also returned to the client and later decides whether
                // forecast filters are loaded; a missing workgroup or PAYWORKFLOW key throws and
                // ends in the catch block.
                l_oRep.widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].Profile;
                // The string returned here is placed verbatim after "VPNAME" in the WHERE clause,
                // so it must be a complete condition on the product name.
                l_strIN = m_OriginRights(l_oRep.widgetprofile);

                l_oConngnx.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                l_oCmdCmd.ActiveConnection = l_oConngnx;

                // NBPROCS is a correlated count of DTSPAYWORKFLOWPROC rows per workflow, so a
                // workflow with no procedures reports 0.
                l_oCmdCmd.CommandText = string.Format("SELECT IDWF, LABEL, FMTFAMTYPE, FMTFORMAT, CTRLAF, MODDATAFILE, CODEFLOW, CODEBUDGET, POSTCTRL, CODSESSION, CODCONNEXION, DISPOFOLDER, STATUS, BASEFOLDER, CANCELFILEAFTERAF, CLEANFILEAFTERAF, SENDFILEAFTERAF, VPNAME, (SELECT COUNT(*) FROM DTSPAYWORKFLOWPROC P WHERE P.IDWF = DTSPAYWORKFLOW.IDWF) AS NBPROCS FROM DTSPAYWORKFLOW WHERE VPNAME {0}", l_strIN);

                l_oRs = (ADODB.Recordset)l_oCmdCmd.Execute(out l_oRowNb);

                while (l_oRs.EOF != true)
                {
                    Workflow l_oWorkflow = new Workflow();
                    l_oWorkflow.elmntid = l_oRs["IDWF"].ToString();
                    l_oWorkflow.description = l_oRs["LABEL"].ToString().Trim();
                    l_oWorkflow.sens = l_oRs["FMTFAMTYPE"].ToString();
                    l_oWorkflow.format = l_oRs["FMTFORMAT"].ToString().Trim();
                    l_oWorkflow.ctrlaf = l_oRs["CTRLAF"].ToString();
                    l_oWorkflow.donmod = l_oRs["MODDATAFILE"].ToString();
                    // Nullable code and folder columns become empty strings; the other columns are
                    // converted with ToString directly.
                    l_oWorkflow.prevflow = (object)l_oRs["CODEFLOW"] != DBNull.Value ? l_oRs["CODEFLOW"].ToString().Trim() : "";
                    l_oWorkflow.prevbudget = (object)l_oRs["CODEBUDGET"] != DBNull.Value ? l_oRs["CODEBUDGET"].ToString().Trim() : "";
                    l_oWorkflow.suite = l_oRs["POSTCTRL"].ToString();
                    l_oWorkflow.suitesession = (object)l_oRs["CODSESSION"] != DBNull.Value ? l_oRs["CODSESSION"].ToString().Trim() : "";
                    l_oWorkflow.suiteconnexion = (object)l_oRs["CODCONNEXION"] != DBNull.Value ? l_oRs["CODCONNEXION"].ToString().Trim() : "";
                    l_oWorkflow.suitefolder = (object)l_oRs["DISPOFOLDER"] != DBNull.Value ? l_oRs["DISPOFOLDER"].ToString().Trim() : "";
                    // active is true for any nonzero STATUS, for example 1 gives true and 0 gives
                    // false.
                    l_oWorkflow.active = (l_oRs["STATUS"] != 0);
                    l_oWorkflow.folder = (object)l_oRs["BASEFOLDER"] != DBNull.Value ? l_oRs["BASEFOLDER"].ToString().Trim() : "";
                    l_oWorkflow.cancelfileafteraf = l_oRs["CANCELFILEAFTERAF"].ToString();
                    l_oWorkflow.cleanfileafteraf = l_oRs["CLEANFILEAFTERAF"].ToString();
                    l_oWorkflow.sendfileafteraf = l_oRs["SENDFILEAFTERAF"].ToString();
                    l_oWorkflow.product = l_oRs["VPNAME"].ToString().Trim();
                    l_oWorkflow.nbprocs = l_oRs["NBPROCS"].ToString();

                    l_oRep.workflows.Add(l_oWorkflow);
                    l_oRs.MoveNext();
                }

                if (p_oReq.bGetFiltersList)
                {
                    l_oRep.prevflows = new List<Prevision>();
                    l_oRep.prevbudgets = new List<Prevision>();
                    
                    // With the SELFWORKING profile, no forecast queries run and prevflows and
                    // prevbudgets stay empty lists.
                    if (l_oRep.widgetprofile != "SELFWORKING")
                    {
                        XPathNavigator l_oXPNData;
                        // Looks up the PAYWORKFLOW model node whose m attribute equals the
                        // profile; if there is none, both forecast lists stay empty.
                        XPathNavigator l_oXPNNode = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'PAYWORKFLOW']/model[@m = '" + l_oRep.widgetprofile + "']");

                        if (l_oXPNNode != null)
                        {
                            l_oXPNData = l_oXPNNode.SelectSingleNode("data/flow");
                            if (l_oXPNData != null)
                            {
                                // The node text is Base64-encoded UTF-8 SQL, and $INITCATALOG$ is
                                // replaced with the workgroup's catalog. Column 0 of each row
                                // becomes the code and column 1 the description.
                                l_oCmdCmd.CommandText = Encoding.UTF8.GetString(Convert.FromBase64String(l_oXPNData.Value.ToString())).Replace("$INITCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].InitCatalog);
                                l_oRs = (ADODB.Recordset)l_oCmdCmd.Execute(out l_oRowNb);
                                while (l_oRs.EOF != true)
                                {
                                    Prevision l_oPrevision = new Prevision();
                                    l_oPrevision.code = l_oRs[0].ToString().Trim();
                                    l_oPrevision.description = l_oRs[1].ToString().Trim();
                                    l_oRep.prevflows.Add(l_oPrevision);
                                    l_oRs.MoveNext();
                                }
                            }

                            // Budget forecasts are loaded the same way as flows, and either node
                            // may be absent on its own.
                            l_oXPNData = l_oXPNNode.SelectSingleNode("data/budget");
                            if (l_oXPNData != null)
                            {
                                l_oCmdCmd.CommandText = Encoding.UTF8.GetString(Convert.FromBase64String(l_oXPNData.Value.ToString())).Replace("$INITCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].InitCatalog);
                                l_oRs = (ADODB.Recordset)l_oCmdCmd.Execute(out l_oRowNb);
                                while (l_oRs.EOF != true)
                                {
                                    Prevision l_oPrevision = new Prevision();
                                    l_oPrevision.code = l_oRs[0].ToString().Trim();
                                    l_oPrevision.description = l_oRs[1].ToString().Trim();
                                    l_oRep.prevbudgets.Add(l_oPrevision);
                                    l_oRs.MoveNext();
                                }
                            }
                        }
                    }

                    // Session/connection pairs are listed only for a federated user; otherwise an
                    // empty list is returned.
                    if (m_oFederatedUser != null)
                    {
                        l_oRep.sescnx = m_SessionConnexionList();
                    }
                    else
                    {
                        l_oRep.sescnx = new List<SessionConnexion>();
                    }

                }

                l_oCmdCmd = null;
                // After this Close the variable is set to null, so the finally block does nothing
                // on the success path.
                l_oConngnx.Close();
                l_oConngnx = null;
                return l_oRep;
            }
            catch (Exception ex)
            {
                // Any exception becomes error 32 with its message. Workflows read before the
                // failure stay in the reply.
                l_oRep.error.number = 32;
                l_oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("WorkflowList error : HResult = [" + ex.HResult + "] ," + "Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                return l_oRep;
            }
            finally
            {
                // Closes the connection only if it is still open, as after an exception thrown
                // mid-query.
                if (l_oConngnx != null)
                {
                    if (l_oConngnx.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                        l_oConngnx.Close();
                }
            }
        }
        #endregion
    }
}
