/*
 * Exposes EBICS signature-certificate operations (list, pre-init, H3K send, revoke, pre-update,
 * update, ticket create and ticket get) as service methods that share one path. Each builds its
 * reply with a fresh Erreur, checks one right of m_oLoggedUser, and, when the SIGNCERT widget of
 * the current web workgroup has profile "FRPCOM", serializes the request with m_oJsonSerializer,
 * passes it to SendSignRequest with an action name and "/PDSPROD/", and deserializes the JSON
 * answer as the reply. Init, revoke, update and ticket create then write a localized audit line
 * naming the request's cn. Exceptions never leave a method: they become error.number and
 * error.description. A private ADODB helper reads the banks visible to a user.
 */
using System;
using System.Collections.Generic;
using UMAPILib;
using static UMAPILib.UmapiEnums;

namespace TorsaTo

{
    //----------------------------------------------------------------------------
    // WORK : SIGNATURE
    //----------------------------------------------------------------------------
    public partial class SIGN : ISIGN
    {
        #region SignCertificateEbicsList

        /// <summary>
        /// Lists EBICS signature certificates. It needs the certificate-access right and sends no
        /// request body. With any profile other than "FRPCOM", the new reply is returned as built,
        /// with its empty Erreur and no list.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public SignCertificateEbicsListRep SignCertificateEbicsList()
        {
            if (Debug) Console.WriteLine("SignCertificateEbicsList method has been called");

            // The reply and its Erreur are created before the try block, so the permission branch
            // and the catch block always have an object to fill.
            SignCertificateEbicsListRep SignCertInfoRep = new SignCertificateEbicsListRep();
            SignCertInfoRep.error = new Erreur();

            try
            {
                // The integer right constant is cast to UmapiFunctionsEnum for the check. The same
                // constant is returned as error.number, so a caller can tell which right was
                // missing.
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_CERT_EBICS_ACCESS_))
                {
                    SignCertInfoRep.error.number = _RIGHT_SIGNATURE_CERT_EBICS_ACCESS_;
                    SignCertInfoRep.error.description = _PERMISSION_ERROR_MSG_;
                    return SignCertInfoRep;
                }

                // The two dictionary lookups throw KeyNotFoundException when the workgroup or the
                // "SIGNCERT" entry is absent. The catch block below turns that into an error
                // reply.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNCERT"].Profile == "FRPCOM")
                {
                    // The empty second argument means the remote call carries no JSON body for
                    // this action.
                    String SignCertInfoRepJson = this.SendSignRequest("certificateebicslist", "", "/PDSPROD/");
                    // The deserialized object replaces the reply built above, so its error field
                    // now comes from the remote JSON and not from the Erreur created earlier.
                    SignCertInfoRep = m_oJsonSerializer.Deserialize<SignCertificateEbicsListRep>(SignCertInfoRepJson);
                }
            }
            catch (Exception ex)
            {
                // HResult and Message are copied as they are, so a caller sees the exception's own
                // code, not a right constant.
                SignCertInfoRep.error.number = ex.HResult;
                SignCertInfoRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignCertificateEbicsList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return SignCertInfoRep;
        }

        #endregion SignCertificateEbicsList

        #region SignCertificateEbicsPreInit

        /// <summary>
        /// Starts EBICS certificate initialization for the certificate named by p_oReq.cn, under
        /// the init right. After a successful remote call and deserialization it writes an audit
        /// entry.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public SignCertificateEbicsPreInitRep SignCertificateEbicsPreInit(SignCertificateEbicsPreInitReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignCertificateEbicsPreInit method has been called");

            SignCertificateEbicsPreInitRep SignCertEbicsPreInitRep = new SignCertificateEbicsPreInitRep();
            SignCertEbicsPreInitRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_CERT_EBICS_INIT_))
                {
                    SignCertEbicsPreInitRep.error.number = _RIGHT_SIGNATURE_CERT_EBICS_INIT_;
                    SignCertEbicsPreInitRep.error.description = _PERMISSION_ERROR_MSG_;
                    return SignCertEbicsPreInitRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNCERT"].Profile == "FRPCOM")
                {
                    // The whole request object is serialized, so every field of
                    // SignCertificateEbicsPreInitReq goes to the remote service.
                    string JsonStr = m_oJsonSerializer.Serialize(p_oReq);

                    string SigneCertInfoRepJson = this.SendSignRequest("certificateebicspreinit", JsonStr, "/PDSPROD/");
                    SignCertEbicsPreInitRep = m_oJsonSerializer.Deserialize<SignCertificateEbicsPreInitRep>(SigneCertInfoRepJson);

                    // The resource string is fetched in the language m_iAuditLang and formatted
                    // with cn as {0}. The audit runs whatever error the remote reply carries, but
                    // it is skipped if SendSignRequest or Deserialize throws.
                    string CommentaireAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Certificats.EBICS.Init", m_iAuditLang), p_oReq.cn);
                    // The "0" first argument goes with the audit text to m_WriteLogInfo, as in
                    // every audited method here.
                    m_WriteLogInfo("0", CommentaireAudit);
                }
            }
            catch (Exception ex)
            {
                SignCertEbicsPreInitRep.error.number = ex.HResult;
                SignCertEbicsPreInitRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignCertificateEbicsPreInit error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return SignCertEbicsPreInitRep;
        }

        #endregion SignCertificateEbicsPreInit

        #region SignCertificateEbicsSendH3K

        /// <summary>
        /// Forwards the H3K step of EBICS certificate setup. It checks the same init right as
        /// SignCertificateEbicsPreInit, so any user allowed to pre-initialize can also send H3K. No
        /// audit entry is written.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public SignCertificateEbicsSendH3KRep SignCertificateEbicsSendH3K(SignCertificateEbicsSendH3KReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignCertificateEbicsSendH3K method has been called");

            SignCertificateEbicsSendH3KRep SignCertEbicsSendH3KRep = new SignCertificateEbicsSendH3KRep();
            SignCertEbicsSendH3KRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_CERT_EBICS_INIT_))
                {
                    SignCertEbicsSendH3KRep.error.number = _RIGHT_SIGNATURE_CERT_EBICS_INIT_;
                    SignCertEbicsSendH3KRep.error.description = _PERMISSION_ERROR_MSG_;
                    return SignCertEbicsSendH3KRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNCERT"].Profile == "FRPCOM")
                {
                    string JsonStr = m_oJsonSerializer.Serialize(p_oReq);

                    string SigneCertInfoRepJson = this.SendSignRequest("certificateebicssendh3k", JsonStr, "/PDSPROD/");
                    SignCertEbicsSendH3KRep = m_oJsonSerializer.Deserialize<SignCertificateEbicsSendH3KRep>(SigneCertInfoRepJson);
                }
            }
            catch (Exception ex)
            {
                SignCertEbicsSendH3KRep.error.number = ex.HResult;
                SignCertEbicsSendH3KRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignCertificateEbicsSendH3K error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return SignCertEbicsSendH3KRep;
        }

        #endregion SignCertificateEbicsSendH3K

        #region SignCertificateEbicsRevoke

        /// <summary>
        /// Revokes an EBICS certificate under the revoke right. After the remote answer is
        /// deserialized, it audits the revocation with the certificate's cn.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public SignCertificateEbicsRevokeRep SignCertificateEbicsRevoke(SignCertificateEbicsRevokeReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignCertificateEbicsRevoke method has been called");

            SignCertificateEbicsRevokeRep SignCertifEbicsRevokeRep = new SignCertificateEbicsRevokeRep();
            SignCertifEbicsRevokeRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_CERT_EBICS_REVOKE_))
                {
                    SignCertifEbicsRevokeRep.error.number = _RIGHT_SIGNATURE_CERT_EBICS_REVOKE_;
                    SignCertifEbicsRevokeRep.error.description = _PERMISSION_ERROR_MSG_;
                    return SignCertifEbicsRevokeRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNCERT"].Profile == "FRPCOM")
                {
                    string JsonStr = m_oJsonSerializer.Serialize(p_oReq);

                    string SigneCertInfoRepJson = this.SendSignRequest("certificateebicsrevoke", JsonStr, "/PDSPROD/");
                    SignCertifEbicsRevokeRep = m_oJsonSerializer.Deserialize<SignCertificateEbicsRevokeRep>(SigneCertInfoRepJson);

                    // The "Audit.Sign.Certificats.EBICS.Revoke" key picks the revocation text,
                    // formatted with p_oReq.cn.
                    string CommentaireAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Certificats.EBICS.Revoke", m_iAuditLang), p_oReq.cn);
                    m_WriteLogInfo("0", CommentaireAudit);
                }
            }
            catch (Exception ex)
            {
                SignCertifEbicsRevokeRep.error.number = ex.HResult;
                SignCertifEbicsRevokeRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignCertificateEbicsRevoke error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return SignCertifEbicsRevokeRep;
        }

        #endregion SignCertificateEbicsRevoke

        #region SignCertificateEbicsPreUpdate

        /// <summary>
        /// Prepares an EBICS certificate update under the update right and returns the remote
        /// answer. No audit is written; only the later SignCertificateEbicsUpdate call audits.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public SignCertificateEbicsPreUpdateRep SignCertificateEbicsPreUpdate(SignCertificateEbicsPreUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignCertificateEbicsPreUpdate method has been called");

            SignCertificateEbicsPreUpdateRep SigneCertEbicsPreUpdateRep = new SignCertificateEbicsPreUpdateRep();
            SigneCertEbicsPreUpdateRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_CERT_EBICS_UPDATE_))
                {
                    SigneCertEbicsPreUpdateRep.error.number = _RIGHT_SIGNATURE_CERT_EBICS_UPDATE_;
                    SigneCertEbicsPreUpdateRep.error.description = _PERMISSION_ERROR_MSG_;
                    return SigneCertEbicsPreUpdateRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNCERT"].Profile == "FRPCOM")
                {
                    string JsonStr = m_oJsonSerializer.Serialize(p_oReq);

                    string SigneCertInfoRepJson = this.SendSignRequest("certificateebicspreupdate", JsonStr, "/PDSPROD/");
                    SigneCertEbicsPreUpdateRep = m_oJsonSerializer.Deserialize<SignCertificateEbicsPreUpdateRep>(SigneCertInfoRepJson);
                }
            }
            catch (Exception ex)
            {
                SigneCertEbicsPreUpdateRep.error.number = ex.HResult;
                SigneCertEbicsPreUpdateRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignCertificateEbicsPreUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return SigneCertEbicsPreUpdateRep;
        }

        #endregion SignCertificateEbicsPreUpdate

        #region SignCertificateEbicsUpdate

        /// <summary>
        /// Applies an EBICS certificate update. It checks the same update right as
        /// SignCertificateEbicsPreUpdate and audits with cn once the reply is deserialized.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public SignCertificateEbicsUpdateRep SignCertificateEbicsUpdate(SignCertificateEbicsUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignCertificateEbicsUpdate method has been called");

            SignCertificateEbicsUpdateRep SigneCertEbicsUpdateRep = new SignCertificateEbicsUpdateRep();
            SigneCertEbicsUpdateRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_CERT_EBICS_UPDATE_))
                {
                    SigneCertEbicsUpdateRep.error.number = _RIGHT_SIGNATURE_CERT_EBICS_UPDATE_;
                    SigneCertEbicsUpdateRep.error.description = _PERMISSION_ERROR_MSG_;
                    return SigneCertEbicsUpdateRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNCERT"].Profile == "FRPCOM")
                {
                    string JsonStr = m_oJsonSerializer.Serialize(p_oReq);

                    string SigneCertInfoRepJson = this.SendSignRequest("certificateebicsupdate", JsonStr, "/PDSPROD/");
                    SigneCertEbicsUpdateRep = m_oJsonSerializer.Deserialize<SignCertificateEbicsUpdateRep>(SigneCertInfoRepJson);

                    string CommentaireAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Certificats.EBICS.Update", m_iAuditLang), p_oReq.cn);
                    m_WriteLogInfo("0", CommentaireAudit);
                }
            }
            catch (Exception ex)
            {
                SigneCertEbicsUpdateRep.error.number = ex.HResult;
                SigneCertEbicsUpdateRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignCertificateEbicsUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return SigneCertEbicsUpdateRep;
        }

        #endregion SignCertificateEbicsUpdate

        #region SignCertificateEbicsTicketCreate

        /// <summary>
        /// Creates an EBICS ticket for a certificate under the ticket right. It then audits using
        /// the "Audit.Signe.Certificats.EBICS.Edition" resource key with p_oReq.cn.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public SignCertificateEbicsTicketCreateRep SignCertificateEbicsTicketCreate(SignCertificateEbicsTicketCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignCertificateEbicsTicketCreate method has been called");

            SignCertificateEbicsTicketCreateRep SigneCertEbicsTicketCreateRep = new SignCertificateEbicsTicketCreateRep();
            SigneCertEbicsTicketCreateRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_CERT_EBICS_TICKET_))
                {
                    SigneCertEbicsTicketCreateRep.error.number = _RIGHT_SIGNATURE_CERT_EBICS_TICKET_;
                    SigneCertEbicsTicketCreateRep.error.description = _PERMISSION_ERROR_MSG_;
                    return SigneCertEbicsTicketCreateRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNCERT"].Profile == "FRPCOM")
                {
                    string JsonStr = m_oJsonSerializer.Serialize(p_oReq);

                    string SigneCertInfoRepJson = this.SendSignRequest("certificateebicsticketcreate", JsonStr, "/PDSPROD/");
                    SigneCertEbicsTicketCreateRep = m_oJsonSerializer.Deserialize<SignCertificateEbicsTicketCreateRep>(SigneCertInfoRepJson);

                    // This key differs from the "Audit.Sign..." keys used by the other audited
                    // methods. GetString looks it up exactly as written.
                    string CommentaireAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Signe.Certificats.EBICS.Edition", m_iAuditLang), p_oReq.cn);
                    m_WriteLogInfo("0", CommentaireAudit);
                }
            }
            catch (Exception ex)
            {
                SigneCertEbicsTicketCreateRep.error.number = ex.HResult;
                SigneCertEbicsTicketCreateRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignCertificateEbicsTicketCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return SigneCertEbicsTicketCreateRep;
        }

        #endregion SignCertificateEbicsTicketCreate

        #region SignCertificateEbicsTicketGet

        /// <summary>
        /// Reads back an EBICS ticket under the same ticket right as creation. Nothing is audited,
        /// because this call only reads.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public SignCertificateEbicsTicketGetRep SignCertificateEbicsTicketGet(SignCertificateEbicsTicketGetReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignCertificateEbicsTicketGet method has been called");

            SignCertificateEbicsTicketGetRep SigneCertEbicsTicketGetRep = new SignCertificateEbicsTicketGetRep();
            SigneCertEbicsTicketGetRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_SIGNATURE_CERT_EBICS_TICKET_))
                {
                    SigneCertEbicsTicketGetRep.error.number = _RIGHT_SIGNATURE_CERT_EBICS_TICKET_;
                    SigneCertEbicsTicketGetRep.error.description = _PERMISSION_ERROR_MSG_;
                    return SigneCertEbicsTicketGetRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNCERT"].Profile == "FRPCOM")
                {
                    string JsonStr = m_oJsonSerializer.Serialize(p_oReq);

                    string SigneCertInfoRepJson = this.SendSignRequest("certificateebicsticketget", JsonStr, "/PDSPROD/");
                    SigneCertEbicsTicketGetRep = m_oJsonSerializer.Deserialize<SignCertificateEbicsTicketGetRep>(SigneCertInfoRepJson);
                }
            }
            catch (Exception ex)
            {
                SigneCertEbicsTicketGetRep.error.number = ex.HResult;
                SigneCertEbicsTicketGetRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignCertificateEbicsTicketGet error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return SigneCertEbicsTicketGetRep;
        }

        #endregion SignCertificateEbicsTicketGet

        #region Private functions

        /// <summary>
        /// Returns the partners (banks) the user may see, each as a Bank with name = CODPARTNER and
        /// description = RAISON. p_strInitcatalogBCP is placed as the schema prefix of every table.
        /// p_sProfileList is inserted as raw text inside IN (...), so it must be a non-empty,
        /// comma-separated list of SQL literals. An empty string would give IN (), which the
        /// database rejects as invalid syntax. Errors are rethrown to the caller after the
        /// connection is closed.
        /// </summary>
        private List<Bank> m_BankList(UMAPIUser p_oLoggedUser, String p_sProfileList, string p_strInitcatalogBCP)
        {
            //------------------------------------------------------------------------------
            // Créé la liste des banques de la société pour l'utilisateur connecté
            //------------------------------------------------------------------------------
            List<Bank> LiBank = new List<Bank>();
            // Connection, command and recordset are created outside the try block, so the catch
            // block can test and close the connection.
            ADODB.Connection dbWrkg_Cnx = new ADODB.Connection();
            ADODB.Command dbCmd = new ADODB.Command();
            ADODB.Recordset dbRs = new ADODB.Recordset();

            try
            {
                // A client-side cursor loads the whole result set, so the loop below can walk it
                // with EOF and MoveNext.
                dbWrkg_Cnx.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                if (!p_oLoggedUser.IsOracleConnection())
                {
                    // Dirty reads are allowed here so the query does not wait on rows locked by
                    // writers. The level is not set on Oracle connections.
                    dbWrkg_Cnx.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;
                }

                dbWrkg_Cnx.Open(p_oLoggedUser.ActiveConnection);
                dbCmd.ActiveConnection = dbWrkg_Cnx;
                // A partner is kept when it has a parameter row with SEC_PROT not zero. Its client
                // must also have no VPS_CLIENTUSER entry at all, or be linked to this user code
                // (TYPE 0) or to one of the listed profiles (TYPE 1). GROUP BY collapses
                // duplicates, since one partner can match through several parameter rows.
                dbCmd.CommandText = string.Format("SELECT PART.CODPARTNER, PART.RAISON FROM {0}.VPS_PARAMPROTO PARAM, {0}.VPS_PARTENAIRE PART WHERE PART.CODPARTNER = PARAM.CODPARTNER AND SEC_PROT <> 0 AND (CODCLIENT NOT IN (SELECT CLIENT FROM {0}.VPS_CLIENTUSER) OR CODCLIENT IN (SELECT CLIENT FROM {0}.VPS_CLIENTUSER WHERE (TYPE = 0 AND USER_OR_PROFILE = ?) OR (TYPE = 1 AND USER_OR_PROFILE IN ({1})))) GROUP BY PART.CODPARTNER, PART.RAISON", p_strInitcatalogBCP, p_sProfileList);
                // A null user code becomes "", so the ? placeholder still gets a value.
                string userCode = p_oLoggedUser.Code ?? "";
                // ADO needs a positive size for a variable-length parameter, so the length is at
                // least 1. For example, code "JDOE" gives size 4, and "" gives size 1. This is the
                // only parameter, bound to the single ? in the query.
                dbCmd.Parameters.Append(dbCmd.CreateParameter("USER_OR_PROFILE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, Math.Max(1, userCode.Length), userCode));

                object recordsAffected;
                // Type.Missing tells Execute to use the Parameters collection appended above, not
                // an inline array.
                object parameters = Type.Missing;
                // -1 passes no extra execution options, and recordsAffected is not used
                // afterwards.
                dbRs = dbCmd.Execute(out recordsAffected, ref parameters, -1);
                while (!dbRs.EOF)
                {
                    Bank BanqueElement = new Bank();
                    BanqueElement.name = Convert.ToString(dbRs.Fields[0].Value).Trim();
                    // RAISON can be NULL; it becomes an empty description and is trimmed
                    // otherwise.
                    BanqueElement.description = (object)dbRs.Fields[1].Value != System.DBNull.Value ? Convert.ToString(dbRs.Fields[1].Value).Trim() : "";
                    LiBank.Add(BanqueElement);
                    dbRs.MoveNext();
                }

                dbCmd = null;
                // The connection is closed only on the success path. The catch block handles the
                // failure path.
                dbWrkg_Cnx.Close();
                dbWrkg_Cnx = null;
            }
            catch (Exception e)
            {
                // The connection is closed only if it actually reached the open state, since Close
                // on a connection that never opened would throw again and hide the original error.
                if (dbWrkg_Cnx != null)
                    if (dbWrkg_Cnx.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                        dbWrkg_Cnx.Close();

                // The exception is rethrown, so no partial list is ever returned; the caller gets
                // the error instead.
                throw e;
            }

            // An empty list means the query matched no partner; a failure never reaches this line.
            return LiBank;
        }

        #endregion Private functions
    }
}
