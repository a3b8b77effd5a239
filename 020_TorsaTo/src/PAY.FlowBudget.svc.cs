/*
 * Reads lookup lists for the payment service from databases through ADODB, walking each recordset
 * row by row into plain result objects. Origin party names come from the logged user's connection,
 * filtered by a condition fragment the caller supplies. Previsional flows and budgets come from
 * SQL stored base64-encoded in the widget XML model that matches the user's PAYWORKFLOW profile.
 * Session connections come from the BCP data link of the federated user's workgroup, filtered by
 * that user's login and profiles. The private helpers close the connection and rethrow on failure,
 * while the public method reports errors inside its response instead.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;
using System.Data;
using System.Xml.XPath;
using System.Reflection;

using SwaggerWcf.Attributes;

using System.Web.Script.Serialization;
using DevTrends.WCFDataAnnotations;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        /// <summary>
        /// Returns trimmed VPNAME values in ascending order, or an empty list when no row matches.
        /// l_strOriginRights is placed right after "VPNAME", so it must be a complete condition
        /// such as "IN ('A','B')".
        /// </summary>
        private List<string> m_OriginList(string l_strOriginRights)
        {
            List<string> origin = new List<string>();

            ADODB.Connection l_objConnection = new ADODB.Connection();
            ADODB.Command l_objCommand = new ADODB.Command();
            ADODB.Recordset l_objRs = new ADODB.Recordset();

            try
            {
                // Uses the logged user's connection string; -1 is ADODB's unspecified-options
                // value.
                l_objConnection.Open(m_oLoggedUser.ActiveConnection, "", "", -1);

                l_objCommand.ActiveConnection = l_objConnection;
                l_objCommand.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME {0} ORDER BY VPNAME ASC", l_strOriginRights);
                object l_oRecords;
                // adCmdUnspecified lets the provider decide how to interpret the command text.
                l_objRs = l_objCommand.Execute(out l_oRecords, System.Type.Missing, (int)(ADODB.CommandTypeEnum.adCmdUnspecified));
                while (!l_objRs.EOF)
                {
                    origin.Add(l_objRs["VPNAME"].Trim());
                    l_objRs.MoveNext();
                }

                l_objCommand = null;

                // The connection is closed here on success, since there is no finally block.
                l_objConnection.Close();
                l_objConnection = null;
            }
            catch (Exception e)
            {
                // State 1 is adStateOpen. The connection is closed before rethrowing, so the
                // caller sees the failure and no partial list.
                if (l_objConnection != null && l_objConnection.State == 1) // ConnectionState=Open
                {
                    l_objConnection.Close();
                }
                throw e;
            }

            return origin;
        }

        /// <summary>Previsionnal flows and budgets.</summary>
        /// <returns>The previsionnal flows and budgets or an exception.</returns>
        [SwaggerWcfTag("DTS - PAYMENT")]
        public PrevisionFlowBudgetRep PrevisionFlowBudget()
        {
            if (Debug)
            {
                Console.WriteLine(MethodInfo.GetCurrentMethod().Name + " method has been called");
            }

            // Both lists start empty and non-null, so a SELFWORKING profile or a missing model
            // node returns empty lists with an empty error.
            PrevisionFlowBudgetRep l_oRes = new PrevisionFlowBudgetRep();
            l_oRes.error = new Erreur();
            l_oRes.flows = new List<Prevision>();
            l_oRes.budgets = new List<Prevision>();

            ADODB.Connection l_objConnection = new ADODB.Connection();
            ADODB.Command l_objCommand = new ADODB.Command();
            ADODB.Recordset l_objRs = new ADODB.Recordset();

            try
            {
                // Looking up the workgroup or the PAYWORKFLOW key throws if either is absent, and
                // the catch below turns that into the response error.
                string l_strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].Profile;
                if (l_strProfile != "SELFWORKING")
                {
                    // Selects the model whose m attribute equals the profile name.
                    XPathNavigator model = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'PAYWORKFLOW']/model[@m = '" + l_strProfile + "']");
                    if (model != null)
                    {
                        XPathNavigator flowNode = model.SelectSingleNode("data/flow");
                        if (flowNode != null)
                        {
                            // The connection is opened only when a flow node exists, so budgets
                            // are never read without flows.
                            l_objConnection.Open(m_oLoggedUser.ActiveConnection, "", "", -1);

                            l_objCommand.ActiveConnection = l_objConnection;
                            // The node text is base64 UTF-8 SQL. Its $INITCATALOG$ placeholder is
                            // replaced by the widget's InitCatalog before execution.
                            l_objCommand.CommandText = Encoding.UTF8.GetString(Convert.FromBase64String(flowNode.Value.ToString())).Replace("$INITCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].InitCatalog);
                            object l_oRecords;
                            l_objRs = l_objCommand.Execute(out l_oRecords, System.Type.Missing, (int)(ADODB.CommandTypeEnum.adCmdUnspecified));
                            while (!l_objRs.EOF)
                            {
                                Prevision prevision = new Prevision();
                                // Columns 0 and 1 become code and description. A null or
                                // non-string value makes the cast throw, leaving only the rows
                                // added so far in the result.
                                prevision.code = ((string)l_objRs[0]).Trim();
                                prevision.description = ((string)l_objRs[1]).Trim();
                                l_oRes.flows.Add(prevision);
                                l_objRs.MoveNext();
                            }
                            // The budget query reuses the already open connection and command.
                            XPathNavigator budgetNode = model.SelectSingleNode("data/budget");
                            if (budgetNode != null)
                            {
                                l_objCommand.CommandText = Encoding.UTF8.GetString(Convert.FromBase64String(budgetNode.Value.ToString())).Replace("$INITCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].InitCatalog);
                                l_objRs = l_objCommand.Execute(out l_oRecords, System.Type.Missing, (int)(ADODB.CommandTypeEnum.adCmdUnspecified));
                                while (!l_objRs.EOF)
                                {
                                    Prevision prevision = new Prevision();
                                    prevision.code = ((string)l_objRs[0]).Trim();
                                    prevision.description = ((string)l_objRs[1]).Trim();
                                    l_oRes.budgets.Add(prevision);
                                    l_objRs.MoveNext();
                                }
                            }


                            l_objCommand = null;

                            l_objConnection.Close();
                            l_objConnection = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are returned as HResult and Message in the response rather than thrown,
                // alongside any rows already gathered.
                l_oRes.error.number = e.HResult;
                l_oRes.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine(MethodInfo.GetCurrentMethod().Name + " error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            finally
            {
                // Closes a connection left open when an exception occurred after Open. On success
                // the reference is already null, so this is skipped.
                if (l_objConnection != null && l_objConnection.State == 1) // ConnectionState=Open
                {
                    l_objConnection.Close();
                }
            }

            return l_oRes;
        }

        /// <summary>
        /// Lists sessions and connections visible to the federated user, with signature flag and
        /// service project.
        /// </summary>
        private List<SessionConnexion> m_SessionConnexionList()
        {
            List<SessionConnexion> list = new List<SessionConnexion>();

            ADODB.Connection l_objConnection = new ADODB.Connection();
            ADODB.Command l_objCommand = new ADODB.Command();
            ADODB.Recordset l_objRs = new ADODB.Recordset();

            try
            {
                // Resolves the DBO connection string of the BCP data link for the user's
                // workgroup, then closes the remote session before querying.
                remoteclient.IXDLOCOM l_objRemote = new remoteclient.CDComXDLO().GetRemoteXDLO();
                    string l_strISCBCPConnectionString = l_objRemote.GetDLGroups().Find(m_oFederatedUser.Workgroup).GetDataLinks().Find("BCP").GetConnStrDBO();
                    l_objRemote.CloseSession();

                // Quotes are doubled so the login can sit inside a SQL string literal, and a null
                // code becomes empty.
                string l_strLogin = (m_oFederatedUser.Code ?? "").Replace("'", "''");
                // Starting with '' keeps the IN list valid with no profiles. For example, profiles
                // A and B give "'','A','B'".
                string l_strProfiles = "''";
                UMAPILib.UMAPIProfiles profiles = m_oFederatedUser.Profiles;
                for (int i = 0, count = profiles.Count; i < count; i++)
                {
                    l_strProfiles += ",'" + (((UMAPILib.UMAPIProfile)profiles[i]).Code ?? "").Replace("'", "''") + "'";
                }

                l_objConnection.Open(l_strISCBCPConnectionString, "", "", -1);

                l_objCommand.ActiveConnection = l_objConnection;
                // A row is kept when its client has no VPS_CLIENTUSER entry, or has one granting
                // the user login (TYPE 0) or one of the user's profiles (TYPE 1). The outer join
                // keeps sessions without a VFS row, leaving CLINT_PROJET null.
                l_objCommand.CommandText = string.Format("SELECT CODSESSION, CODCONNEXION, SIGNATURE, CLINT_PROJET FROM SES_CONNEXION C LEFT OUTER JOIN VFS_VFS V ON C.CODSERVICE = V.VFILE_NAME " +
                    "WHERE CODCLIENT NOT IN (SELECT CLIENT FROM VPS_CLIENTUSER) OR CODCLIENT IN (SELECT CLIENT FROM VPS_CLIENTUSER WHERE (TYPE = 0 AND USER_OR_PROFILE = '{0}') OR (TYPE = 1 AND USER_OR_PROFILE IN ({1})))",
                    l_strLogin, l_strProfiles);

                // Chooses how SIGNATURE is read: on Oracle as an integer where 1 means true,
                // otherwise as a boolean.
                bool bIsOracle = m_oLoggedUser.IsOracleConnection();
                object l_oRecords;
                l_objRs = l_objCommand.Execute(out l_oRecords, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                while (!l_objRs.EOF)
                {
                    SessionConnexion sessionConnexion = new SessionConnexion();
                    sessionConnexion.session = ((string)l_objRs[0]).Trim();
                    sessionConnexion.connexion = ((string)l_objRs[1]).Trim();
                    // A null signature becomes false, and a null service below becomes an empty
                    // string.
                    sessionConnexion.signature = !DBNull.Value.Equals(l_objRs[2]) ? (bIsOracle ? ((int)l_objRs[2] == 1) : (bool)l_objRs[2]) : false;
                    sessionConnexion.service = !DBNull.Value.Equals(l_objRs[3]) ? ((string)l_objRs[3]).Trim() : "";
                    list.Add(sessionConnexion);
                    l_objRs.MoveNext();
                }
                // Unlike the other readers, this one closes the recordset explicitly before the
                // connection.
                l_objRs.Close();
                l_objRs = null;

                l_objCommand = null;

                l_objConnection.Close();
                l_objConnection = null;
            }
            catch (Exception e)
            {
                // Closes an open connection, then rethrows so the caller receives no partial list.
                if (l_objConnection != null && l_objConnection.State == 1) // ConnectionState=Open
                {
                    l_objConnection.Close();
                }
                throw e;
            }

            return list;
        }
    }
}
