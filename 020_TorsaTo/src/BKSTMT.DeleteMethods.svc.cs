/*
 * Services the create, update, read, delete and activate operations for scheduled bank-statement
 * deletion setups. Each operation looks up the "BKDELETE" widget profile and catalog for the
 * current web workgroup, builds a DELETESTMT helper from them, and runs its own mix of rights
 * checks, setup type checks and password-policy rules before calling the matching helper method.
 * Exceptions raised inside each try block are caught and returned in the reply's error object as
 * HResult and message, not rethrown. Create, update, delete and activate write audit lines through
 * StmtDelAudit, while the two read operations write none. After a successful create or activation,
 * a per-workgroup event in ShutdownStmtEventTask3 is set when one is registered.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Xml.XPath;
using System.Xml.Xsl;
using DevTrends.WCFDataAnnotations;

using UMAPILib;

using DTSBANKSTATEMENT;


namespace TorsaTo
{
    using SwaggerWcf.Attributes;

    public partial class BKSTMT : IBKSTMT
    {
        /// <summary>
        /// Creates a new deletion setup from the request and returns its new elmntid. Error numbers
        /// are the create right value when permission is refused, 2 for a bad perimeter period, 3
        /// for a bad generation period, and the exception's HResult for anything thrown. Validation
        /// failures return before DELETESTMT.DeleteCreate is called, so nothing is stored for a
        /// rejected request.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public DeleteCreateRep DeleteCreate(DeleteCreateReq p_oReq)
        {
            if (Debug) System.Console.WriteLine("DeleteCreate method has been called");
            // The audit text is built from the request's name and origin before the try block. A
            // permission refusal or validation failure is then logged with the same prefix as a
            // success.
            string strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Create", m_iAuditLang), p_oReq.name, p_oReq.origin);
            DeleteCreateRep oRep = new DeleteCreateRep();
            // The error object is created before any check, so every return path hands back a
            // non-null error. A reply whose error was never assigned is the success case.
            oRep.error = new Erreur();

            try
            {
                // The rights check runs before the widget dictionaries are read or DELETESTMT is
                // built. A refused caller gets an error reply and an audit line, and no other work
                // is done.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DELETE_SETUP_CREATE_))
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = _RIGHT_DELETE_SETUP_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Both dictionary lookups throw KeyNotFoundException when the workgroup or
                // "BKDELETE" entry is absent. The catch block below reports that exception.
                string strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].Profile;
                // Unlike the delete and activate paths, the request's foruser is passed to the
                // helper here, so the setup is built for that user.
                DELETESTMT oDeleteStmt = new DELETESTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].InitCatalog, m_oLoggedUser, p_oReq.foruser);
                oDeleteStmt.Debug = Debug;

                #region Set struct
                DELETESTMT.Delete oDelete = new DELETESTMT.Delete();
                oDelete.origin = p_oReq.origin;
                oDelete.foruser = p_oReq.foruser;
                oDelete.type = p_oReq.type;
                oDelete.name = p_oReq.name;
                oDelete.title = p_oReq.title;
                // Flag shared by both validation phases. Setting it true means a required field is
                // missing. It is still false when the generation phase starts, because the
                // perimeter phase returns as soon as it is set.
                bool boolRes = false;

                DELETESTMT.DeleteData oData = new DELETESTMT.DeleteData();
                // imppertyp picks which perimeter fields are required: "0" needs curimpperval, "1"
                // needs both fixed dates, "2" needs curimppervalope, and "3" needs both operation
                // dates. A null imppertyp is rejected. Any other value matches no case and passes
                // with no period field copied. Example: imppertyp "1" with fiximpdateto null sets
                // the flag, and the reply carries error 2.
                if (p_oReq.imppertyp != null)
                {
                    oData.imppertyp = p_oReq.imppertyp;
                    switch (oData.imppertyp)
                    {
                        case "0":   // last
                            if (p_oReq.curimpperval == null)
                                boolRes = true;
                            else
                                oData.curimpperval = p_oReq.curimpperval;
                            break;
                        case "1":   // between
                            if (p_oReq.fiximpdatefrom == null || p_oReq.fiximpdateto == null)
                                boolRes = true;
                            else
                            { 
                                oData.fiximpdatefrom = p_oReq.fiximpdatefrom;
                                oData.fiximpdateto = p_oReq.fiximpdateto;
                            }
                            break;
                        case "2":   // operation
                            if (p_oReq.curimppervalope == null)
                                boolRes = true;
                            else
                                oData.curimppervalope = p_oReq.curimppervalope;
                            break;
                        case "3":   // operation -F
                            if (p_oReq.fiximpdatefromope == null || p_oReq.fiximpdatetoope == null)
                                boolRes = true;
                            else
                            {
                                oData.fiximpdatefromope = p_oReq.fiximpdatefromope;
                                oData.fiximpdatetoope = p_oReq.fiximpdatetoope;
                            }
                            break;
                    }
                }
                else
                    boolRes = true;

                // A perimeter failure returns error 2 before any account or generation field is
                // read.
                if (boolRes)
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, "Bad perimeter period value"));
                    oRep.error.number = 2;
                    oRep.error.description = "Bad perimeter period value";
                    return oRep;
                }

                // Accounts are copied only when allaccounts is "0". For any other value,
                // oData.accounts is left as DeleteData initialises it. A null accounts array with
                // "0" makes the List constructor throw ArgumentNullException, which the catch
                // block reports.
                oData.allaccounts = p_oReq.allaccounts;
                if (oData.allaccounts == "0")
                {
                    // The request array is copied into a new list, so later changes to the request
                    // do not affect oData.
                    oData.accounts = new List<string>(p_oReq.accounts);
                }

                // execdatefrom is taken as given. execdateto decides the extra field needed: "1"
                // requires execdatetodate and "2" requires execdatetonb. Any other value needs
                // neither.
                oData.execdatefrom = p_oReq.execdatefrom;
                oData.execdateto = p_oReq.execdateto;

                if (oData.execdateto == "1")
                {
                    if (p_oReq.execdatetodate == null)
                        boolRes = true;
                    else
                        oData.execdatetodate = p_oReq.execdatetodate;
                }
                else if (oData.execdateto == "2")
                {
                    if (p_oReq.execdatetonb == null)
                        boolRes = true;
                    else
                        oData.execdatetonb = p_oReq.execdatetonb;
                }

                // periodtype "1" copies periodday and, when that is "0", requires perioddaynb. "2"
                // requires periodweeknb and copies the seven weekday flags unchecked. Every other
                // value, null included, goes to the branch that requires periodmonth.
                oData.exectime = p_oReq.exectime;
                oData.periodtype = p_oReq.periodtype;

                if (oData.periodtype == "1")
                {
                    oData.periodday = p_oReq.periodday;
                    if (oData.periodday == "0")
                    {
                        if (p_oReq.perioddaynb == null)
                            boolRes = true;
                        else
                            oData.perioddaynb = p_oReq.perioddaynb;
                    }
                }
                else if (oData.periodtype == "2")
                {
                    if (p_oReq.periodweeknb == null)
                        boolRes = true;
                    else
                    {
                        oData.periodweeknb = p_oReq.periodweeknb;
                        oData.periodweekmonday = p_oReq.periodweekmonday;
                        oData.periodweektuesday = p_oReq.periodweektuesday;
                        oData.periodweekwednesday = p_oReq.periodweekwednesday;
                        oData.periodweekthursday = p_oReq.periodweekthursday;
                        oData.periodweekfriday = p_oReq.periodweekfriday;
                        oData.periodweeksaturday = p_oReq.periodweeksaturday;
                        oData.periodweeksunday = p_oReq.periodweeksunday;
                    }
                }
                else
                {
                    // Inside the periodmonth branch, periodmonth "0" requires the day and count
                    // pair (numday, numnb). Any other periodmonth value requires the three rank
                    // fields instead.
                    if (p_oReq.periodmonth == null)
                        boolRes = true;
                    else
                    {
                        oData.periodmonth = p_oReq.periodmonth;
                        if (oData.periodmonth == "0")
                        {
                            if (p_oReq.periodmonthnumday == null || p_oReq.periodmonthnumnb == null)
                                boolRes = true;
                            else
                            {
                                oData.periodmonthnumday = p_oReq.periodmonthnumday;
                                oData.periodmonthnumnb = p_oReq.periodmonthnumnb;
                            }
                        }
                        else
                        {
                            if (p_oReq.periodmonthrankpos == null || p_oReq.periodmonthrankday == null || p_oReq.periodmonthranknb == null)
                                boolRes = true;
                            else
                            {
                                oData.periodmonthrankpos = p_oReq.periodmonthrankpos;
                                oData.periodmonthrankday = p_oReq.periodmonthrankday;
                                oData.periodmonthranknb = p_oReq.periodmonthranknb;
                            }
                        }
                    }
                }

                // Error 3 covers both a missing execution end field and a missing period field,
                // since the two checks share the flag.
                if (boolRes)
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, "Bad generation period value"));
                    oRep.error.number = 3;
                    oRep.error.description = "Bad generation period value";
                    return oRep;
                }
                #endregion

                // oDelete is passed by ref so the helper can write the new elmntid into it. That
                // value is read back into the reply afterwards.
                oDeleteStmt.DeleteCreate(m_oLoggedUser, ref oDelete, oData);
                // Sets the wait event registered for the logged user's workgroup, if any. Both the
                // null test and the ContainsKey test are needed because neither the dictionary nor
                // the entry has to exist.
                if (ShutdownStmtEventTask3 != null && ShutdownStmtEventTask3.ContainsKey(m_oLoggedUser.Workgroup)) ShutdownStmtEventTask3[m_oLoggedUser.Workgroup].Set();

                oRep.elmntid = oDelete.elmntid;
                // The success audit line is written only after the helper call returns without
                // throwing.
                m_oLoggedUser.StmtDelAudit.AddStmtdelInfoLog(strAudit);
            }
            catch (Exception ex)
            {
                // The audit line reuses the prefix built from the request's name and origin, then
                // adds the exception message.
                m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, ex.Message));
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    System.Console.WriteLine("DeleteCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Updates an existing setup identified by p_oReq.elmntid. The stored record is loaded
        /// first so that audit lines and policy checks use its real name, origin, type, last acting
        /// user and active state. Error numbers are the update right value, 2, 3, 4 for a type
        /// outside 201 to 204, the four-eyes and activated codes, or the exception HResult.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public DeleteUpdateRep DeleteUpdate(DeleteUpdateReq p_oReq)
        {
            if (Debug) System.Console.WriteLine("DeleteUpdate method has been called");

            DeleteUpdateRep oRep = new DeleteUpdateRep();
            oRep.error = new Erreur();
            // This first audit text holds only the request id. A failure while loading the record,
            // such as a non-numeric id, is still logged with something meaningful.
            string strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Update.Id", m_iAuditLang), p_oReq.elmntid);

            try
            {
                string strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].Profile;
                DELETESTMT oDeleteStmt = new DELETESTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].InitCatalog, m_oLoggedUser, p_oReq.foruser);
                oDeleteStmt.Debug = Debug;

                DELETESTMT.Delete oOldDelete = new DELETESTMT.Delete();
                // long.Parse throws FormatException for text like "12a" and ArgumentNullException
                // for null. Both land in the catch block with the id-only audit text.
                oDeleteStmt.GetDeleteFromElmntid(m_oLoggedUser, long.Parse(p_oReq.elmntid), ref oOldDelete);
                // Once the record is loaded, the audit text is rebuilt from the stored name and
                // origin. Every later log line uses this text.
                strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Update", m_iAuditLang), oOldDelete.name, oOldDelete.origin);

                // Here the rights check comes after loading the record. A bad or unknown id
                // therefore fails before the permission refusal can be reported.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DELETE_SETUP_UPDATE_))
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = _RIGHT_DELETE_SETUP_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }
                // Only stored types "201" to "204" may be updated. Any other type returns error 4
                // with the type in the message.
                if (oOldDelete.type != "201" && oOldDelete.type != "202" && oOldDelete.type != "203" && oOldDelete.type != "204")
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, "Bad type [" + oOldDelete.type + "]"));
                    oRep.error.number = 4;
                    oRep.error.description = "Bad type [" + oOldDelete.type + "]";
                    return oRep;
                }

                // The four-eyes rule, when enabled, stops the user named as the record's
                // lastactionuser from acting on it again. The activation rule, when enabled,
                // blocks changes to a setup that is currently active. Both compare against state
                // loaded from the stored record, not the request.
                PasswordPolicyWeb PwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);
                if (PwdPolicy.FourEyesBankdelete && oOldDelete.lastactionuser == m_strWebUser)
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, _4EYES_ERROR_MSG_));
                    oRep.error.number = _4EYES_ERROR_;
                    oRep.error.description = _4EYES_ERROR_MSG_;
                    return oRep;
                }
                if (PwdPolicy.ActivateBankdelete && oOldDelete.active)
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, _ACTIVATED_ERROR_MSG_));
                    oRep.error.number = _ACTIVATED_ERROR_; 
                    oRep.error.description = _ACTIVATED_ERROR_MSG_;
                    return oRep;
                }

                #region Set struct
                // Only foruser and title go into the new header. Name, origin and type stay with
                // oOldDelete, which the helper receives alongside it.
                DELETESTMT.Delete oNewDelete = new DELETESTMT.Delete();
                oNewDelete.foruser = p_oReq.foruser;
                oNewDelete.title = p_oReq.title;

                DELETESTMT.DeleteData oNewData = new DELETESTMT.DeleteData();
                bool boolRes = false;

                // Unlike create, a null imppertyp is not rejected here. It matches no case, leaves
                // the flag false and passes with no perimeter fields set.
                oNewData.imppertyp = p_oReq.imppertyp;
                switch (oNewData.imppertyp)
                {
                    case "0":   // last
                        if (p_oReq.curimpperval == null)
                            boolRes = true;
                        else
                            oNewData.curimpperval = p_oReq.curimpperval;
                        break;
                    case "1":   // between
                        if (p_oReq.fiximpdatefrom == null || p_oReq.fiximpdateto == null)
                            boolRes = true;
                        else
                        {
                            oNewData.fiximpdatefrom = p_oReq.fiximpdatefrom;
                            oNewData.fiximpdateto = p_oReq.fiximpdateto;
                        }
                        break;
                    case "2":   // operation
                        if (p_oReq.curimppervalope == null)
                            boolRes = true;
                        else
                            oNewData.curimppervalope = p_oReq.curimppervalope;
                        break;
                    case "3":   // operation -F
                        if (p_oReq.fiximpdatefromope == null || p_oReq.fiximpdatetoope == null)
                            boolRes = true;
                        else
                        {
                            oNewData.fiximpdatefromope = p_oReq.fiximpdatefromope;
                            oNewData.fiximpdatetoope = p_oReq.fiximpdatetoope;
                        }
                        break;
                }

                if (boolRes)
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, "Bad perimeter period value"));
                    oRep.error.number = 2;
                    oRep.error.description = "Bad perimeter period value";
                    return oRep;
                }

                // Same accounts rule as create: copied only when allaccounts is "0", and a null
                // array throws inside the try.
                oNewData.allaccounts = p_oReq.allaccounts;
                if (oNewData.allaccounts == "0")
                {
                    oNewData.accounts = new List<string>(p_oReq.accounts);
                }

                // In an update, the execution dates, time and period fields are copied only when
                // present. An absent field stays unset on oNewData, and its end-field and period
                // rules are not checked.
                if (p_oReq.execdatefrom != null)
                {
                    oNewData.execdatefrom = p_oReq.execdatefrom;
                }

                if (p_oReq.execdateto != null)
                {
                    oNewData.execdateto = p_oReq.execdateto;
                    if (oNewData.execdateto == "1")
                    {
                        if (p_oReq.execdatetodate == null)
                            boolRes = true;
                        else
                            oNewData.execdatetodate = p_oReq.execdatetodate;
                    }
                    else if (oNewData.execdateto == "2")
                    {
                        if (p_oReq.execdatetonb == null)
                            boolRes = true;
                        else
                            oNewData.execdatetonb = p_oReq.execdatetonb;
                    }
                }

                if (p_oReq.exectime != null)
                {
                    oNewData.exectime = p_oReq.exectime;
                }

                // When periodtype is null, the whole generation period block is skipped. Only a
                // missing execution end field can then raise error 3.
                if (p_oReq.periodtype != null)
                {
                    oNewData.periodtype = p_oReq.periodtype;

                    if (oNewData.periodtype == "1")
                    {
                        oNewData.periodday = p_oReq.periodday;
                        if (oNewData.periodday == "0")
                        {
                            if (p_oReq.perioddaynb == null)
                                boolRes = true;
                            else
                                oNewData.perioddaynb = p_oReq.perioddaynb;
                        }
                    }
                    else if (oNewData.periodtype == "2")
                    {
                        if (p_oReq.periodweeknb == null)
                            boolRes = true;
                        else
                        {
                            oNewData.periodweeknb = p_oReq.periodweeknb;
                            oNewData.periodweekmonday = p_oReq.periodweekmonday;
                            oNewData.periodweektuesday = p_oReq.periodweektuesday;
                            oNewData.periodweekwednesday = p_oReq.periodweekwednesday;
                            oNewData.periodweekthursday = p_oReq.periodweekthursday;
                            oNewData.periodweekfriday = p_oReq.periodweekfriday;
                            oNewData.periodweeksaturday = p_oReq.periodweeksaturday;
                            oNewData.periodweeksunday = p_oReq.periodweeksunday;
                        }
                    }
                    else
                    {
                        if (p_oReq.periodmonth == null)
                            boolRes = true;
                        else
                        {
                            oNewData.periodmonth = p_oReq.periodmonth;
                            if (oNewData.periodmonth == "0")
                            {
                                if (p_oReq.periodmonthnumday == null || p_oReq.periodmonthnumnb == null)
                                    boolRes = true;
                                else
                                {
                                    oNewData.periodmonthnumday = p_oReq.periodmonthnumday;
                                    oNewData.periodmonthnumnb = p_oReq.periodmonthnumnb;
                                }
                            }
                            else
                            {
                                if (p_oReq.periodmonthrankpos == null || p_oReq.periodmonthrankday == null || p_oReq.periodmonthranknb == null)
                                    boolRes = true;
                                else
                                {
                                    oNewData.periodmonthrankpos = p_oReq.periodmonthrankpos;
                                    oNewData.periodmonthrankday = p_oReq.periodmonthrankday;
                                    oNewData.periodmonthranknb = p_oReq.periodmonthranknb;
                                }
                            }
                        }
                    }
                }
                // Any missing field found by the execution end or period rules lands here as error
                // 3, before the helper is called.
                if (boolRes)
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, "Bad generation period value"));
                    oRep.error.number = 3;
                    oRep.error.description = "Bad generation period value";
                    return oRep;
                }
                #endregion

                // The helper receives the stored record, the new header and the new data together.
                // The stored record is what identifies which setup is changed.
                oDeleteStmt.DeleteUpdate(m_oLoggedUser, oOldDelete, oNewDelete, oNewData);

                m_oLoggedUser.StmtDelAudit.AddStmtdelInfoLog(strAudit);
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, ex.Message));
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    System.Console.WriteLine("DeleteUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Returns the origins and accounts a user may choose from when building a setup. The call
        /// is allowed when the caller holds either the delete-setup create right or the
        /// report-setup update right. A refusal reports the create right's number, and nothing is
        /// audited.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public DeleteForUserListRep DeleteForUserList(DeleteForUserListReq p_oReq)
        {
            if (Debug) System.Console.WriteLine("DeleteForUserList method has been called");
            DeleteForUserListRep oRep = new DeleteForUserListRep();

            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DELETE_SETUP_CREATE_)
                    && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_UPDATE_))
                {
                    oRep.error.number = _RIGHT_DELETE_SETUP_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                string strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].Profile;
                // foruser is passed through, so the lists come from the helper built for that
                // user.
                DELETESTMT oDeleteStmt = new DELETESTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].InitCatalog, m_oLoggedUser, p_oReq.foruser);
                oDeleteStmt.Debug = Debug;

                // With the "SELFWORKING" profile, the helper supplies the origin list. For any
                // other profile, the widget XML model decides. A display/origin value of "false"
                // yields a null list. A missing model, or any other value, yields a one-item list
                // holding the profile name.
                if (strProfile == "SELFWORKING")
                {
                    oRep.originlist = oDeleteStmt.OriginList(m_oLoggedUser);
                }
                else 
                {
                    XPathNavigator oModelNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKDELETE']/model[@m = '" + strProfile + "']");
                    // XPathNavigator.ToString returns the node's string value. When the model
                    // exists but has no display/origin node, the inner SelectSingleNode returns
                    // null, the call throws, and the catch block reports it.
                    if(oModelNav != null && oModelNav.SelectSingleNode("display/origin").ToString() == "false")
                        oRep.originlist = null;
                    else
                    {
                        oRep.originlist = new List<string>();
                        oRep.originlist.Add(strProfile);
                    }
                }
                // The account list is filled whichever origin branch ran.
                oRep.accountlist = oDeleteStmt.AccountList(m_oLoggedUser);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    System.Console.WriteLine("DeleteForUserList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Returns one stored setup's DeleteData for editing, together with the same origin and
        /// account lists as DeleteForUserList. Error number 1 means a type outside 201 to 204, the
        /// edit right value means permission was refused, and any other number is an exception's
        /// HResult.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public DeleteDataRep DeleteData(DeleteDataReq p_oReq)
        {
            if (Debug) System.Console.WriteLine("DeleteData method has been called");
            DeleteDataRep oRep = new DeleteDataRep();

            oRep.error = new Erreur();
            // data and its accounts list are created before the try. A caller gets a non-null data
            // object with an empty account list even when an error is returned.
            oRep.data = new DELETESTMT.DeleteData();
            oRep.data.accounts = new List<string>();

            try
            {
                string strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].Profile;
                // No foruser is given here, so the helper is built with null for that argument.
                DELETESTMT oDeleteStmt = new DELETESTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].InitCatalog, m_oLoggedUser, null);
                oDeleteStmt.Debug = Debug;

                if (strProfile == "SELFWORKING")
                {
                    oRep.originlist = oDeleteStmt.OriginList(m_oLoggedUser);
                }
                else
                {
                    XPathNavigator oModelNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKDELETE']/model[@m = '" + strProfile + "']");
                    if (oModelNav != null && oModelNav.SelectSingleNode("display/origin").ToString() == "false")
                        oRep.originlist = null;
                    else
                    {
                        oRep.originlist = new List<string>();
                        oRep.originlist.Add(strProfile);
                    }
                }
                // The lists are filled before the type and rights checks. A type or permission
                // error reply can therefore still carry them.
                oRep.accountlist = oDeleteStmt.AccountList(m_oLoggedUser);

                DELETESTMT.Delete stDelete = new DELETESTMT.Delete();
                oDeleteStmt.GetDeleteFromElmntid(m_oLoggedUser, long.Parse(p_oReq.elmntid), ref stDelete);

                // Only types "201" to "204" are served. Note that this path reports a bad type as
                // 1, where DeleteUpdate uses 4.
                if (stDelete.type != "201" && stDelete.type != "202" && stDelete.type != "203" && stDelete.type != "204")
                {
                    oRep.error.number = 1;
                    oRep.error.description = "Bad type [" + stDelete.type + "]";
                    return oRep;
                }

                // Here the rights check follows the type check and the record load, so a bad id or
                // type is reported ahead of a permission refusal.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DELETE_SETUP_EDIT_))
                {
                    oRep.error.number = _RIGHT_DELETE_SETUP_EDIT_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The reply's data field is passed by ref so the helper can fill it in, or replace
                // it, for the loaded record.
                oDeleteStmt.DeleteGetData(m_oLoggedUser, stDelete, ref oRep.data);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    System.Console.WriteLine("DeleteData error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Deletes a batch of setups listed by elmntid. Items that break the four-eyes or
        /// activation rule are skipped while the rest are deleted. successlist holds the ids
        /// actually deleted, and itemerror names an id when an exception stops the batch.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public DeleteDelRep DeleteDel(DeleteDelReq p_oReq)
        {
            if (Debug) System.Console.WriteLine("DeleteDel method has been called");

            DeleteDelRep oRep = new DeleteDelRep();
            oRep.error = new Erreur();

            // A null or empty list returns at once. The error is left as constructed and
            // successlist stays null.
            if (p_oReq.deleteslist == null || p_oReq.deleteslist.Length == 0) return oRep;

            // This audit text uses only the first id. It matters only if loading that first record
            // throws.
            string strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Delete.Id", m_iAuditLang), p_oReq.deleteslist[0]);
            oRep.successlist = new List<string>();
            string strElmntId = null;

            try
            {
                string strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].Profile;
                DELETESTMT oDeleteStmt = new DELETESTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].InitCatalog, m_oLoggedUser, null);
                oDeleteStmt.Debug = Debug;

                DELETESTMT.Delete oDelete = new DELETESTMT.Delete();
                // The first record is loaded only to name the audit line for the rights check
                // below. The loop loads it again as its first item.
                oDeleteStmt.GetDeleteFromElmntid(m_oLoggedUser, long.Parse(p_oReq.deleteslist[0]), ref oDelete);
                strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Delete", m_iAuditLang), oDelete.name, oDelete.origin);

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DELETE_SETUP_DELETE_))
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = _RIGHT_DELETE_SETUP_DELETE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                PasswordPolicyWeb PwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);
                bool is4Eyes = PwdPolicy.FourEyesBankdelete;
                bool is4EyesErr = false;
                bool isActivate = PwdPolicy.ActivateBankdelete;
                bool isActivateErr = false;
                // Each id is loaded in turn. A type outside 201 to 204 stops the whole batch with
                // error 1 and no audit line, while items already deleted stay deleted and listed.
                // Example: ids [10, 11, 12] with four-eyes on, where 11 was last changed by the
                // current user: 10 and 12 are deleted, successlist is [10, 12], and the four-eyes
                // error is returned.
                for (int i = 0; (i < p_oReq.deleteslist.Length); i++)
                {
                    oDeleteStmt.GetDeleteFromElmntid(m_oLoggedUser, long.Parse(p_oReq.deleteslist[i]), ref oDelete);

                    if (oDelete.type != "201" && oDelete.type != "202" && oDelete.type != "203" && oDelete.type != "204")
                    {
                        oRep.error.number = 1;
                        oRep.error.description = "Bad type [" + oDelete.type + "]";
                        return oRep;
                    }

                    strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Delete", m_iAuditLang), oDelete.name, oDelete.origin);
                    // Set only after the load succeeds. An exception in the helper's DeleteDel
                    // reports this id as itemerror, while a failure loading item i leaves item
                    // i-1's id there, or none for the first item.
                    strElmntId = p_oReq.deleteslist[i];
                    // The four-eyes rule is tested before the activation rule. An item breaking
                    // both is logged only as a four-eyes refusal.
                    if (is4Eyes && oDelete.lastactionuser == m_strWebUser)
                    {
                        m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, _4EYES_ERROR_MSG_));
                        is4EyesErr = true;
                    }
                    else if (isActivate && oDelete.active)
                    {
                        m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, _ACTIVATED_ERROR_MSG_));
                        isActivateErr = true;
                    }
                    else
                    {
                        oDeleteStmt.DeleteDel(m_oLoggedUser, oDelete);
                        oRep.successlist.Add(strElmntId);

                        m_oLoggedUser.StmtDelAudit.AddStmtdelInfoLog(strAudit);
                    }
                }

                // The summary error comes from the flags set across the whole loop. When both
                // kinds of refusal occurred, the four-eyes error is reported.
                if (is4EyesErr)
                {
                    oRep.error.number = _4EYES_ERROR_;
                    oRep.error.description = _4EYES_ERROR_MSG_;
                    return oRep;
                }
                else if (isActivateErr)
                {
                    oRep.error.number = _ACTIVATED_ERROR_;
                    oRep.error.description = _ACTIVATED_ERROR_MSG_;
                    return oRep;
                }
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, ex.Message));
                if(strElmntId != null) oRep.itemerror = strElmntId;
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    System.Console.WriteLine("DeleteDel error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Activates a batch of setups. It follows the same pattern as DeleteDel but has no type
        /// check and no activation rule, so only the four-eyes rule can skip an item. successlist
        /// holds the ids activated, and itemerror names an id when an exception stops the batch.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public DeleteActivateRep DeleteActivate(DeleteActivateReq p_oReq)
        {
            if (Debug) System.Console.WriteLine("DeleteActivate method has been called");

            DeleteActivateRep oRep = new DeleteActivateRep();
            oRep.error = new Erreur();

            // A null or empty list returns at once with successlist left null.
            if (p_oReq.deleteslist == null || p_oReq.deleteslist.Length == 0) return oRep;

            string strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Activate.Id", m_iAuditLang), p_oReq.deleteslist[0]);
            oRep.successlist = new List<string>();
            string strElmntId = null;

            try
            {
                string strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].Profile;
                DELETESTMT oDeleteStmt = new DELETESTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].InitCatalog, m_oLoggedUser, null);
                oDeleteStmt.Debug = Debug;

                DELETESTMT.Delete oDelete = new DELETESTMT.Delete();
                // As in DeleteDel, the first record is loaded only to name the audit line for the
                // rights check. The loop loads it again.
                oDeleteStmt.GetDeleteFromElmntid(m_oLoggedUser, long.Parse(p_oReq.deleteslist[0]), ref oDelete);
                strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Activate", m_iAuditLang), oDelete.name, oDelete.origin);

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DELETE_SETUP_ACTIVATE_))
                {
                    m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = _RIGHT_DELETE_SETUP_ACTIVATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                PasswordPolicyWeb PwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);
                bool is4Eyes = PwdPolicy.FourEyesBankdelete;
                bool is4EyesErr = false;
                for (int i = 0; (i < p_oReq.deleteslist.Length); i++)
                {
                    oDeleteStmt.GetDeleteFromElmntid(m_oLoggedUser, long.Parse(p_oReq.deleteslist[i]), ref oDelete);

                    strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtdel.Activate", m_iAuditLang), oDelete.name, oDelete.origin);
                    // Set after the load succeeds, so itemerror reports this id if activating it
                    // throws. A load failure leaves the previous id there, or none for the first
                    // item.
                    strElmntId = p_oReq.deleteslist[i];
                    if (is4Eyes && oDelete.lastactionuser == m_strWebUser)
                    {
                        m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, _4EYES_ERROR_MSG_));
                        is4EyesErr = true;
                    }
                    else
                    {
                        oDeleteStmt.DeleteActivate(m_oLoggedUser, oDelete);

                        // The workgroup event is set after each activated item, not once per
                        // batch. Three activations set it up to three times.
                        if (ShutdownStmtEventTask3 != null && ShutdownStmtEventTask3.ContainsKey(m_oLoggedUser.Workgroup)) ShutdownStmtEventTask3[m_oLoggedUser.Workgroup].Set();

                        oRep.successlist.Add(strElmntId);

                        m_oLoggedUser.StmtDelAudit.AddStmtdelInfoLog(strAudit);
                    }
                }

                // The four-eyes error is returned only after every item has been tried. Items that
                // passed are already activated and listed in successlist.
                if (is4EyesErr)
                {
                    oRep.error.number = _4EYES_ERROR_;
                    oRep.error.description = _4EYES_ERROR_MSG_;
                    return oRep;
                }
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtDelAudit.AddStmtdelErrorLog(string.Format("{0} : {1}", strAudit, ex.Message));
                if (strElmntId != null) oRep.itemerror = strElmntId;
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    System.Console.WriteLine("DeleteActivate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }
    }
}
