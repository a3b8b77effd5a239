/*
 * Exposes seven service operations on the partial BKSTMT class that list or page through
 * bank-statement notifications and transactions. Each operation follows the same path. It checks
 * one right of the logged user, then reads the BKOPERATION profile and initial catalog for the
 * current web workgroup and builds an OPESTMT on them. It then copies the request's paging,
 * sorting and filter fields into an OPESTMT parameter object and hands it to the matching OPESTMT
 * query. Nothing is thrown to the caller: a denied right or any exception comes back in the
 * response's error object, next to whatever fields were already filled. The list operations can
 * also return lookup lists when the request's bGetFiltersList flag is set.
 */
using System;
using CYVOVO;
using DORTAREN;
using DevTrends.WCFDataAnnotations;
using Microsoft.Win32;
using UMAPILib;
using DTSBANKSTATEMENT;
using System.Xml.XPath;
using SwaggerWcf.Attributes;
using TorsaTo;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        /// <summary>
        /// Returns one page of consolidated notifications for the logged user, with the total count
        /// written straight into the response. When the request asks for it, the response also
        /// carries the origin, entity, bank and group lists used to build the filter panel.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public OperationConsolidatedNotificationsListRep OperationConsolidatedNotificationsList(OperationConsolidatedNotificationsListReq p_oReq)
        {
            // The Debug flag only controls console tracing here. It is also copied onto each
            // OPESTMT so that the query layer traces in step with this service.
            if (Debug)
            {
                Console.WriteLine("OperationConsolidatedNotificationsList method has been called");
            }

            OperationConsolidatedNotificationsListRep res = new OperationConsolidatedNotificationsListRep();

            // The error object is created before the try block so that the permission branch and
            // the catch block can both write into it without a null check. A response that comes
            // back with a fresh, untouched Erreur marks a call that went through.
            res.error = new Erreur();
            try
            {
                // The permission constant is an integer cast to the UMAPI function enum. On denial
                // the same integer is returned as the error number, so a client can tell which
                // right was missing. The early return happens before any widget lookup or database
                // work.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_CONSOLIDATED_NOTIFICATIONS_))
                {
                    res.error.number = _RIGHT_OPERATION_CONSOLIDATED_NOTIFICATIONS_;
                    res.error.description = _PERMISSION_ERROR_MSG_;
                    return res;
                }

                // The profile name selects the widget model. It is passed to OPESTMT and later
                // used in the XPath model lookup and in the SELFWORKING test. If the workgroup or
                // the BKOPERATION entry cannot be found and the lookup throws, the catch block
                // turns that into an error response.
                string strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile;

                // A new OPESTMT is built on every call from the shared widget XML navigator, the
                // profile, the initial catalog and the logged user. No query object outlives a
                // request.
                OPESTMT stmt1 = new OPESTMT(m_objNavXmlWidget, strModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].InitCatalog, m_oLoggedUser);
                stmt1.Debug = Debug;

                // Sorting and paging values go through unchanged. Any check on pageSize or
                // currentPage, such as zero or negative values, is left to the OPESTMT query.
                OPESTMT.sqlparamsnotif sparam = new OPESTMT.sqlparamsnotif();
                sparam.sortedColumn = p_oReq.sortedColumn;
                sparam.sortOrder = p_oReq.sortOrder;
                sparam.pageSize = p_oReq.pageSize;
                sparam.currentPage = p_oReq.currentPage;
                // The filter object is created even when the request has none. The query therefore
                // always gets a non-null filter, and when the request has no filter all its fields
                // keep their defaults.
                sparam.filter = new OPESTMT.sqlfilternotif();

                // A null request filter is allowed and means the query runs with only paging,
                // sorting and the count flag set.
                if (p_oReq.filter != null)
                {
                    sparam.filter.origin = p_oReq.filter.origin;
                    sparam.filter.banks = p_oReq.filter.banks;
                    sparam.filter.groups = p_oReq.filter.groups;
                    sparam.filter.account = p_oReq.filter.account;
                    sparam.filter.accountcurr = p_oReq.filter.accountcurr;
                    // Account matching is forced to non-exact here whatever the client sends. Only
                    // the transactions operation takes this flag from the request.
                    sparam.filter.bMatchExactAccount = false;
                    // The request field libbank lands in the OPESTMT filter's description field.
                    // The names differ between the two contracts.
                    sparam.filter.description = p_oReq.filter.libbank;
                    sparam.filter.type = p_oReq.filter.type;
                    sparam.filter.withpendingstatus = p_oReq.filter.withpendingstatus;
                    sparam.filter.withinfostatus = p_oReq.filter.withinfostatus;
                }
                // The count flag is set outside the filter block, so it travels to the query even
                // when the request has no filter.
                sparam.bGetCount = p_oReq.bGetCount;

                // totalRecords is passed by ref, so it has to be a field and not a property of the
                // response. The query writes the total straight into the response object that this
                // method returns.
                res.operationnotificationlist = stmt1.OperationConsolidatedNotificationsList(m_oLoggedUser, sparam, ref res.totalRecords);
                // Finds the model node of the BKOPERATION widget for the current profile in the
                // widget XML. The result is null when the XML has no such widget/model pair, and
                // the origin branch below then leaves originlist unset.
                XPathNavigator xPathWidgetNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKOPERATION']/model[@m = '" + strModel + "']");

                // The lookup lists are built only on request. The client can ask once for the
                // filter panel contents and then page without paying for these extra queries.
                if (p_oReq.bGetFiltersList)
                {
                    //si panel pas perso ou perso et org autorisée
                    if (strModel == "SELFWORKING")
                    {
                        // The SELFWORKING profile always gets the origin list and does not consult
                        // the widget XML's display settings.
                        res.originlist = stmt1.AdditionalList(m_oLoggedUser, 1000);
                    }
                    else if (xPathWidgetNav != null)
                    {
                        // For other profiles the display/origin node of the model decides. The
                        // string "false" hides the origin list and any other value shows it. If
                        // the model node exists but has no display/origin child, SelectSingleNode
                        // returns null, ToString throws, and the response carries that error even
                        // though the notification list is already filled.
                        if (xPathWidgetNav.SelectSingleNode("display/origin").ToString() == "false")
                        {
                            res.originlist = null;
                        }
                        else
                        {
                            res.originlist = stmt1.AdditionalList(m_oLoggedUser, 1000);
                        }
                    }

                    //toujours affichée
                    res.entitylist = stmt1.AdditionalList(m_oLoggedUser, 2); //entity
                    // The entity and bank lists are filled for every profile, including when the
                    // origin list was hidden or left unset above.
                    res.banklist = stmt1.AdditionalList(m_oLoggedUser, 1); //bank
                    // The group list comes from its own OPESTMT call instead of AdditionalList. Of
                    // the operations in this class, only the consolidated notifications list
                    // returns it.
                    res.grouplist = stmt1.GroupList(m_oLoggedUser);
                }
            }
            catch (Exception e)
            {
                // The exception's HResult becomes the error number and its message the
                // description. The stack trace only reaches the console, and only when Debug is
                // on. Any response fields set before the failure stay in the response.
                res.error.number = e.HResult;
                res.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationConsolidatedNotificationsList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            return res;
        }


        /// <summary>
        /// Returns one page of consolidated notification history for the logged user, with the
        /// total count, under the consolidated-history right. It uses the same permission, OPESTMT
        /// construction and error handling as the list operations, but takes no sorting input and
        /// returns no lookup lists.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public OperationConsolidatedNotificationsHistoRep OperationConsolidatedNotificationsHisto(OperationConsolidatedNotificationsHistoReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OperationConsolidatedNotificationsHisto method has been called");
            }
            // The response and its error object are built in the same order as in the list
            // operations, so a denied right or an exception is always reported in a non-null
            // error.
            OperationConsolidatedNotificationsHistoRep res = new OperationConsolidatedNotificationsHistoRep();

            res.error = new Erreur();
            try
            {
                // History access is checked against its own right, separate from the notifications
                // right used by the list operations, so a user can have one without the other.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_CONSOLIDATED_HISTO_))
                {
                    res.error.number = _RIGHT_OPERATION_CONSOLIDATED_HISTO_;
                    res.error.description = _PERMISSION_ERROR_MSG_;
                    return res;
                }
                string strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile;

                OPESTMT stmt1 = new OPESTMT(m_objNavXmlWidget, strModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].InitCatalog, m_oLoggedUser);
                stmt1.Debug = Debug;

                OPESTMT.sqlparamsnotif sparam = new OPESTMT.sqlparamsnotif();
                // Only paging is copied here. The sortedColumn and sortOrder of the parameter
                // object keep their defaults, and any order is left to the history query.
                sparam.pageSize = p_oReq.pageSize;
                sparam.currentPage = p_oReq.currentPage;
                sparam.filter = new OPESTMT.sqlfilternotif();

                if (p_oReq.filter != null)
                {
                    sparam.filter.origin = p_oReq.filter.origin;
                    // History filters on a single group field (group), while the consolidated list
                    // uses the plural groups. The filter object exposes both, and each query reads
                    // its own.
                    sparam.filter.group = p_oReq.filter.group;
                    // The date bounds go through unchanged. Checking that from is not after to, or
                    // that either bound is set, is left to the query.
                    sparam.filter.searchdatefrom = p_oReq.filter.searchdatefrom;
                    sparam.filter.searchdateto = p_oReq.filter.searchdateto;
                    sparam.filter.withpendingstatus = p_oReq.filter.withpendingstatus;
                    sparam.filter.withinfostatus = p_oReq.filter.withinfostatus;
                }
                sparam.bGetCount = p_oReq.bGetCount;

                // The count is written into the response by ref, in the same way as in the list
                // operations.
                res.operationnotificationlist = stmt1.OperationConsolidatedNotificationsHisto(m_oLoggedUser, sparam, ref res.totalRecords);
                XPathNavigator xPathWidgetNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKOPERATION']/model[@m = '" + strModel + "']");
            }
            catch (Exception e)
            {
                res.error.number = e.HResult;
                res.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationConsolidatedNotificationsHisto error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            return res;
        }



        /// <summary>
        /// Returns one page of bank notifications for the logged user, with the total count, under
        /// the notifications right. When asked, it also returns the origin, entity and bank lookup
        /// lists, but no group list.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public OperationBankNotificationsListRep OperationBankNotificationsList(OperationBankNotificationsListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OperationBankNotificationsList method has been called");
            }

            OperationBankNotificationsListRep res = new OperationBankNotificationsListRep();

            res.error = new Erreur();
            try
            {
                // This right is shared with OperationNotificationsList and
                // OperationNotificationsTypes. Granting or removing it affects all three
                // operations.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_NOTIFICATIONS_))
                {
                    res.error.number = _RIGHT_OPERATION_NOTIFICATIONS_;
                    res.error.description = _PERMISSION_ERROR_MSG_;
                    return res;
                }

                string strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile;

                OPESTMT stmt1 = new OPESTMT(m_objNavXmlWidget, strModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].InitCatalog, m_oLoggedUser);
                stmt1.Debug = Debug;

                OPESTMT.sqlparamsnotif sparam = new OPESTMT.sqlparamsnotif();
                sparam.sortedColumn = p_oReq.sortedColumn;
                sparam.sortOrder = p_oReq.sortOrder;
                sparam.pageSize = p_oReq.pageSize;
                sparam.currentPage = p_oReq.currentPage;
                sparam.filter = new OPESTMT.sqlfilternotif();

                if (p_oReq.filter != null)
                {
                    // Compared with the consolidated list, this filter carries banks but no
                    // groups. The groups field of the OPESTMT filter therefore keeps its default.
                    sparam.filter.origin = p_oReq.filter.origin;
                    sparam.filter.banks = p_oReq.filter.banks;
                    sparam.filter.account = p_oReq.filter.account;
                    sparam.filter.accountcurr = p_oReq.filter.accountcurr;
                    // Account matching is forced to non-exact here as well, whatever the client
                    // sends.
                    sparam.filter.bMatchExactAccount = false;
                    // As in the consolidated list, the request's libbank is what feeds the
                    // filter's description field.
                    sparam.filter.description = p_oReq.filter.libbank;
                    sparam.filter.type = p_oReq.filter.type;
                    sparam.filter.withpendingstatus = p_oReq.filter.withpendingstatus;
                    sparam.filter.withinfostatus = p_oReq.filter.withinfostatus;
                }
                sparam.bGetCount = p_oReq.bGetCount;

                // Uses the bank notification query of OPESTMT, with the same parameter type as the
                // consolidated list, and writes the total into the response by ref.
                res.operationnotificationlist = stmt1.OperationBankNotificationsList(m_oLoggedUser, sparam, ref res.totalRecords);
                XPathNavigator xPathWidgetNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKOPERATION']/model[@m = '" + strModel + "']");

                // The origin list uses the same rules as in the consolidated list: always shown
                // for SELFWORKING, otherwise controlled by the model's display/origin setting.
                if (p_oReq.bGetFiltersList)
                {
                    //si panel pas perso ou perso et org autorisée
                    if (strModel == "SELFWORKING")
                    {
                        res.originlist = stmt1.AdditionalList(m_oLoggedUser, 1000);
                    }
                    else if (xPathWidgetNav != null)
                    {
                        if (xPathWidgetNav.SelectSingleNode("display/origin").ToString() == "false")
                        {
                            res.originlist = null;
                        }
                        else
                        {
                            res.originlist = stmt1.AdditionalList(m_oLoggedUser, 1000);
                        }
                    }

                    //toujours affichée
                    res.entitylist = stmt1.AdditionalList(m_oLoggedUser, 2); //entity
                    // Entity and bank lists are returned whenever filter lists are requested.
                    // There is no group list in this response.
                    res.banklist = stmt1.AdditionalList(m_oLoggedUser, 1); //bank
                }
            }
            catch (Exception e)
            {
                res.error.number = e.HResult;
                res.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationBankNotificationsList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            return res;
        }


        /// <summary>
        /// Returns one page of bank notification history for the logged user, with the total count,
        /// under the history right shared with the other history operation that carries the same
        /// right constant.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public OperationBankNotificationsHistoRep OperationBankNotificationsHisto(OperationBankNotificationsHistoReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OperationBankNotificationsHisto method has been called");
            }
            OperationBankNotificationsHistoRep res = new OperationBankNotificationsHistoRep();

            res.error = new Erreur();
            try
            {
                // Uses the same history right as OperationNotificationsHisto, so both history
                // views are granted or refused together.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_HISTO_))
                {
                    res.error.number = _RIGHT_OPERATION_HISTO_;
                    res.error.description = _PERMISSION_ERROR_MSG_;
                    return res;
                }
                string strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile;

                OPESTMT stmt1 = new OPESTMT(m_objNavXmlWidget, strModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].InitCatalog, m_oLoggedUser);
                stmt1.Debug = Debug;

                OPESTMT.sqlparamsnotif sparam = new OPESTMT.sqlparamsnotif();
                sparam.pageSize = p_oReq.pageSize;
                sparam.currentPage = p_oReq.currentPage;
                sparam.filter = new OPESTMT.sqlfilternotif();

                if (p_oReq.filter != null)
                {
                    sparam.filter.origin = p_oReq.filter.origin;
                    // This history filter uses the singular bank field plus the account currency.
                    // The plural banks field of the filter keeps its default.
                    sparam.filter.bank = p_oReq.filter.bank;
                    sparam.filter.accountcurr = p_oReq.filter.accountcurr;
                    sparam.filter.searchdatefrom = p_oReq.filter.searchdatefrom;
                    sparam.filter.searchdateto = p_oReq.filter.searchdateto;
                    sparam.filter.withpendingstatus = p_oReq.filter.withpendingstatus;
                    sparam.filter.withinfostatus = p_oReq.filter.withinfostatus;
                }
                sparam.bGetCount = p_oReq.bGetCount;

                // Calls the bank history query, which fills totalRecords in the response by ref.
                res.operationnotificationlist = stmt1.OperationBankNotificationsHisto(m_oLoggedUser, sparam, ref res.totalRecords);
                XPathNavigator xPathWidgetNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKOPERATION']/model[@m = '" + strModel + "']");
            }
            catch (Exception e)
            {
                res.error.number = e.HResult;
                res.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationBankNotificationsHisto error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            return res;
        }


        /// <summary>
        /// Returns one page of account-level notifications for the logged user, with the total
        /// count. It has the widest notification filter in this class, including entities and two
        /// typed date criteria. When asked, it also returns the origin, entity and bank lookup
        /// lists.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public OperationNotificationsListRep OperationNotificationsList(OperationNotificationsListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OperationNotificationsList method has been called");
            }

            OperationNotificationsListRep res = new OperationNotificationsListRep();

            res.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_NOTIFICATIONS_))
                {
                    res.error.number = _RIGHT_OPERATION_NOTIFICATIONS_;
                    res.error.description = _PERMISSION_ERROR_MSG_;
                    return res;
                }

                string strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile;

                OPESTMT stmt1 = new OPESTMT(m_objNavXmlWidget, strModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].InitCatalog, m_oLoggedUser);
                stmt1.Debug = Debug;

                OPESTMT.sqlparamsnotif sparam = new OPESTMT.sqlparamsnotif();
                sparam.sortedColumn = p_oReq.sortedColumn;
                sparam.sortOrder = p_oReq.sortOrder;
                sparam.pageSize = p_oReq.pageSize;
                sparam.currentPage = p_oReq.currentPage;
                sparam.filter = new OPESTMT.sqlfilternotif();

                if (p_oReq.filter != null)
                {
                    sparam.filter.origin = p_oReq.filter.origin;
                    // This is the only notification filter here that passes entities, next to
                    // banks and groups.
                    sparam.filter.entities = p_oReq.filter.entities;
                    sparam.filter.banks = p_oReq.filter.banks;
                    sparam.filter.groups = p_oReq.filter.groups;
                    sparam.filter.account = p_oReq.filter.account;
                    sparam.filter.accountcurr = p_oReq.filter.accountcurr;
                    // As in the other notification lists, exact account matching is turned off
                    // whatever the client sends.
                    sparam.filter.bMatchExactAccount = false;
                    // Here description comes from the request's libaccount, not from libbank as in
                    // the consolidated and bank lists.
                    sparam.filter.description = p_oReq.filter.libaccount;
                    sparam.filter.type = p_oReq.filter.type;
                    sparam.filter.withpendingstatus = p_oReq.filter.withpendingstatus;
                    sparam.filter.withinfostatus = p_oReq.filter.withinfostatus;
                    // Each of the two date criteria is a type paired with a value. The meaning of
                    // each type code is left to the OPESTMT query.
                    sparam.filter.searchdate1type = p_oReq.filter.searchdate1type;
                    sparam.filter.searchdate1 = p_oReq.filter.searchdate1;
                    sparam.filter.searchdate2type = p_oReq.filter.searchdate2type;
                    sparam.filter.searchdate2 = p_oReq.filter.searchdate2;
                }
                sparam.bGetCount = p_oReq.bGetCount;

                // Runs the account notification query and writes the total into the response by
                // ref.
                res.operationnotificationlist = stmt1.OperationNotificationsList(m_oLoggedUser, sparam, ref res.totalRecords);
                XPathNavigator xPathWidgetNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKOPERATION']/model[@m = '" + strModel + "']");

                // Builds the same lookup lists as the bank notification list: origin following the
                // SELFWORKING and display/origin rules, then entity and bank.
                if (p_oReq.bGetFiltersList)
                {
                    //si panel pas perso ou perso et org autorisée
                    if (strModel == "SELFWORKING")
                    {
                        res.originlist = stmt1.AdditionalList(m_oLoggedUser, 1000);
                    }
                    else if (xPathWidgetNav != null)
                    {
                        if (xPathWidgetNav.SelectSingleNode("display/origin").ToString() == "false")
                        {
                            res.originlist = null;
                        }
                        else
                        {
                            res.originlist = stmt1.AdditionalList(m_oLoggedUser, 1000);
                        }
                    }

                    //toujours affichée
                    res.entitylist = stmt1.AdditionalList(m_oLoggedUser, 2); //entity
                    res.banklist = stmt1.AdditionalList(m_oLoggedUser, 1); //bank
                }
            }
            catch (Exception e)
            {
                res.error.number = e.HResult;
                res.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationNotificationsList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            return res;
        }

        /// <summary>
        /// Returns one page of notifications filtered by account, type and a single creation date,
        /// with the total count, under the notifications right. No lookup lists are returned.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public OperationNotificationsTypesRep OperationNotificationsTypes(OperationNotificationsTypesReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OperationNotificationsTypes method has been called");
            }

            OperationNotificationsTypesRep res = new OperationNotificationsTypesRep();

            res.error = new Erreur();
            try
            {
                // Shares the notifications right with the two notification list operations.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_NOTIFICATIONS_))
                {
                    res.error.number = _RIGHT_OPERATION_NOTIFICATIONS_;
                    res.error.description = _PERMISSION_ERROR_MSG_;
                    return res;
                }

                string strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile;

                OPESTMT stmt1 = new OPESTMT(m_objNavXmlWidget, strModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].InitCatalog, m_oLoggedUser);
                stmt1.Debug = Debug;

                OPESTMT.sqlparamsnotif sparam = new OPESTMT.sqlparamsnotif();
                sparam.pageSize = p_oReq.pageSize;
                sparam.currentPage = p_oReq.currentPage;
                sparam.filter = new OPESTMT.sqlfilternotif();

                if (p_oReq.filter != null)
                {
                    sparam.filter.origin = p_oReq.filter.origin;
                    sparam.filter.account = p_oReq.filter.account;
                    sparam.filter.accountcurr = p_oReq.filter.accountcurr;
                    sparam.filter.searchdatefrom = p_oReq.filter.creationdate; //qd le user choisit la date, la date est mise dans nos 2 champs du filtre
                    // Both bounds get the same value. For example, a creationdate of X gives
                    // searchdatefrom = X and searchdateto = X, so the query sees a range that
                    // starts and ends on X.
                    sparam.filter.searchdateto = p_oReq.filter.creationdate;
                    sparam.filter.type = p_oReq.filter.type;
                    sparam.filter.withpendingstatus = p_oReq.filter.withpendingstatus;
                    sparam.filter.withinfostatus = p_oReq.filter.withinfostatus;
                }
                sparam.bGetCount = p_oReq.bGetCount;

                // Runs the types query, which writes the total into the response by ref.
                res.operationnotificationlist = stmt1.OperationNotificationsTypes(m_oLoggedUser, sparam, ref res.totalRecords);
                XPathNavigator xPathWidgetNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strModel + "']");
            }
            catch (Exception e)
            {
                res.error.number = e.HResult;
                res.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationNotificationsTypes error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            return res;
        }

        /// <summary>
        /// Returns one page of account-level notification history for the logged user, with the
        /// total count, filtered by origin, account, currency and a date range, under the history
        /// right.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public OperationNotificationsHistoRep OperationNotificationsHisto(OperationNotificationsHistoReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OperationNotificationsHisto method has been called");
            }
            OperationNotificationsHistoRep res = new OperationNotificationsHistoRep();

            res.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_HISTO_))
                {
                    res.error.number = _RIGHT_OPERATION_HISTO_;
                    res.error.description = _PERMISSION_ERROR_MSG_;
                    return res;
                }
                string strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile;

                OPESTMT stmt1 = new OPESTMT(m_objNavXmlWidget, strModel, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].InitCatalog, m_oLoggedUser);
                stmt1.Debug = Debug;

                OPESTMT.sqlparamsnotif sparam = new OPESTMT.sqlparamsnotif();
                sparam.pageSize = p_oReq.pageSize;
                sparam.currentPage = p_oReq.currentPage;
                sparam.filter = new OPESTMT.sqlfilternotif();

                if (p_oReq.filter != null)
                {
                    sparam.filter.origin = p_oReq.filter.origin;
                    // Unlike the bank history, this filter uses the account and its currency, with
                    // no bank field.
                    sparam.filter.account = p_oReq.filter.account;
                    sparam.filter.accountcurr = p_oReq.filter.accountcurr;
                    sparam.filter.searchdatefrom = p_oReq.filter.searchdatefrom;
                    sparam.filter.searchdateto = p_oReq.filter.searchdateto;
                    sparam.filter.withpendingstatus = p_oReq.filter.withpendingstatus;
                    sparam.filter.withinfostatus = p_oReq.filter.withinfostatus;
                }
                sparam.bGetCount = p_oReq.bGetCount;

                // Runs the account history query and writes the total into the response by ref.
                res.operationnotificationlist = stmt1.OperationNotificationsHisto(m_oLoggedUser, sparam, ref res.totalRecords);
                XPathNavigator xPathWidgetNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKACCOUNT']/model[@m = '" + strModel + "']");
            }
            catch (Exception e)
            {
                res.error.number = e.HResult;
                res.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationNotificationsHisto error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            return res;
        }


        /// <summary>
        /// Returns one page of bank statement transactions for the logged user, with the total
        /// count, under the transactions right. When filter lists are requested, it also returns
        /// the origin, entity and bank lists, a currency list in the user's language, and the raw
        /// text of two JSON description files read from the install folder.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public OperationTransactionsListRep OperationTransactionsList(OperationTransactionsListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OperationTransactionsList method has been called");
            }
            OperationTransactionsListRep res = new OperationTransactionsListRep();

            res.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_TRANSACTIONS_))
                {
                    res.error.number = _RIGHT_OPERATION_TRANSACTIONS_;
                    res.error.description = _PERMISSION_ERROR_MSG_;
                    return res;
                }

                string strModel = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile;

                // Builds OPESTMT from the same profile value that strModel already holds, read
                // again from the workgroup entry.
                OPESTMT stmt1 = new OPESTMT(m_objNavXmlWidget, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].Profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKOPERATION"].InitCatalog, m_oLoggedUser);
                stmt1.Debug = Debug;

                // Transactions use their own parameter and filter types (sqlparamstrn and
                // sqlfiltertrn) instead of the notification ones, and call a different OPESTMT
                // query.
                OPESTMT.sqlparamstrn sparam = new OPESTMT.sqlparamstrn();
                sparam.sortedColumn = p_oReq.sortedColumn;
                sparam.sortOrder = p_oReq.sortOrder;
                sparam.pageSize = p_oReq.pageSize;
                sparam.currentPage = p_oReq.currentPage;
                sparam.filter = new OPESTMT.sqlfiltertrn();

                if (p_oReq.filter != null)
                {
                    sparam.filter.origin = p_oReq.filter.origin;
                    sparam.filter.entity = p_oReq.filter.entity;
                    sparam.filter.bank = p_oReq.filter.bank;
                    sparam.filter.creditindicator = p_oReq.filter.creditindicator;
                    sparam.filter.status = p_oReq.filter.status;
                    sparam.filter.withpendingstatus = p_oReq.filter.withpendingstatus;
                    sparam.filter.withinfostatus = p_oReq.filter.withinfostatus;
                    sparam.filter.type = p_oReq.filter.type;
                    sparam.filter.account = p_oReq.filter.account;
                    sparam.filter.accountcurr = p_oReq.filter.accountcurr;
                    // Unlike the notification operations, exact account matching is taken from the
                    // client here.
                    sparam.filter.bMatchExactAccount = p_oReq.filter.bMatchExactAccount;
                    sparam.filter.libbank = p_oReq.filter.libbank;
                    sparam.filter.searchbookingdatefrom = p_oReq.filter.searchbookingdatefrom;
                    sparam.filter.searchbookingdateto = p_oReq.filter.searchbookingdateto;
                    sparam.filter.searchcreationdatefrom = p_oReq.filter.searchcreationdatefrom;
                    sparam.filter.searchcreationdateto = p_oReq.filter.searchcreationdateto;
                    // Each amount criterion is a type paired with a value, with two slots for the
                    // statement amount and two each for the transaction, instructed and counter
                    // amounts. Each amount family also has its own currency field below.
                    sparam.filter.searchamount1type = p_oReq.filter.searchamount1type;
                    sparam.filter.searchamount1 = p_oReq.filter.searchamount1;
                    sparam.filter.searchamount2type = p_oReq.filter.searchamount2type;
                    sparam.filter.searchamount2 = p_oReq.filter.searchamount2;
                    sparam.filter.searchdescription = p_oReq.filter.searchdescription;
                    sparam.filter.searchreference = p_oReq.filter.searchreference;
                    sparam.filter.searchchecknum = p_oReq.filter.searchchecknum;
                    sparam.filter.searchinstrid = p_oReq.filter.searchinstrid;
                    sparam.filter.searchendid = p_oReq.filter.searchendid;
                    sparam.filter.searchtrnid = p_oReq.filter.searchtrnid;
                    sparam.filter.searchpayinfoid = p_oReq.filter.searchpayinfoid;
                    sparam.filter.searchaccsrvref = p_oReq.filter.searchaccsrvref;
                    sparam.filter.searchmdteid = p_oReq.filter.searchmdteid;
                    sparam.filter.searchdebname = p_oReq.filter.searchdebname;
                    sparam.filter.searchcredname = p_oReq.filter.searchcredname;
                    sparam.filter.searchtrnamount1type = p_oReq.filter.searchtrnamount1type;
                    sparam.filter.searchtrnamount1 = p_oReq.filter.searchtrnamount1;
                    sparam.filter.searchtrnamount2type = p_oReq.filter.searchtrnamount2type;
                    sparam.filter.searchtrnamount2 = p_oReq.filter.searchtrnamount2;
                    sparam.filter.searchinstramount1type = p_oReq.filter.searchinstramount1type;
                    sparam.filter.searchinstramount1 = p_oReq.filter.searchinstramount1;
                    sparam.filter.searchinstramount2type = p_oReq.filter.searchinstramount2type;
                    sparam.filter.searchinstramount2 = p_oReq.filter.searchinstramount2;
                    sparam.filter.searchcontramount1type = p_oReq.filter.searchcontramount1type;
                    sparam.filter.searchcontramount1 = p_oReq.filter.searchcontramount1;
                    sparam.filter.searchcontramount2type = p_oReq.filter.searchcontramount2type;
                    sparam.filter.searchcontramount2 = p_oReq.filter.searchcontramount2;
                    sparam.filter.searchtrnamountcurr = p_oReq.filter.searchtrnamountcurr;
                    sparam.filter.searchinstramountcurr = p_oReq.filter.searchinstramountcurr;
                    sparam.filter.searchcontramountcurr = p_oReq.filter.searchcontramountcurr;
                    sparam.filter.value = p_oReq.filter.value;
                }
                // The count flag is set even when no filter was sent, in the same way as the
                // notification operations.
                sparam.bGetCount = p_oReq.bGetCount;
                // The total count arrives in the response through the ref argument, while the rows
                // go into operationtransactionlist rather than a notification list field.
                res.operationtransactionlist = stmt1.OperationTransactionList(m_oLoggedUser, sparam, ref res.totalRecords);
                XPathNavigator xPathWidgetNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKOPERATION']/model[@m = '" + strModel + "']");

                // The origin, entity and bank lists follow the same rules as in the notification
                // operations. The currency list and the two JSON texts are added only in this
                // operation.
                if (p_oReq.bGetFiltersList)
                {
                    //si panel pas perso ou perso et org autorisée
                    if (strModel == "SELFWORKING")
                    {
                        res.originlist = stmt1.AdditionalList(m_oLoggedUser, 1000);
                    }
                    else if (xPathWidgetNav != null)
                    {
                        if (xPathWidgetNav.SelectSingleNode("display/origin").ToString() == "false")
                        {
                            res.originlist = null;
                        }
                        else
                        {
                            res.originlist = stmt1.AdditionalList(m_oLoggedUser, 1000);
                        }
                    }

                    //toujours affichée
                    res.entitylist = stmt1.AdditionalList(m_oLoggedUser, 2); //entity
                    res.banklist = stmt1.AdditionalList(m_oLoggedUser, 1); //bank

                    // Maps the user's language code to a Windows locale ID for the currency names.
                    // "0C" gives 1036, "0A" gives 1034, and any other value, including null, gives
                    // 1033.
                    res.currencylist = new DORTAREN.SERVEROBRLib.Currency().GetCcyList(m_oLoggedUser.Lang == "0C" ? 1036 : m_oLoggedUser.Lang == "0A" ? 1034 : 1033); //fr, es, en

                    //relecture des json des infotypes et des motifs de rejet;
                    string strInstallspath = "";
                    // Reads the install folder from a LocalMachine registry key, opened read-only
                    // because OpenSubKey is called without the writable flag. If the key is
                    // absent, the path stays an empty string.
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\XRT\\Common");
                    if (rk != null)
                    {
                        // If the INSTALLPATH value is missing, GetValue returns null and ToString
                        // throws. The catch then reports it, after the lists above have already
                        // been set on the response.
                        strInstallspath = rk.GetValue("INSTALLPATH").ToString();
                        rk.Close();
                    }
                    // Adds a trailing backslash when the path lacks one, so that a path such as
                    // C:\App becomes C:\App\. With an empty path, Substring is called with a start
                    // of -1, throws ArgumentOutOfRangeException, and the catch block reports it.
                    if (String.Compare((strInstallspath).Substring(strInstallspath.Length - 1, 1), "\\") != 0)
                    {
                        strInstallspath += "\\";
                    }

                    // The JSON file is returned as raw text and is not parsed on the server. A
                    // missing file makes ReadAllText throw, and the catch block reports the error.
                    res.types = System.IO.File.ReadAllText(strInstallspath + "\\dts_cibdesc.json");
                    // The second JSON file is read in the same way and only after the first has
                    // been read. If the first read fails, this field stays unset.
                    res.retcodes = System.IO.File.ReadAllText(strInstallspath + "\\dts_retcodedesc.json");
                }

            }
            catch (Exception e)
            {
                // The same catch shape as the other operations applies. Everything filled before
                // the failure, such as the transaction rows or the lookup lists, stays in the
                // response next to the error.
                res.error.number = e.HResult;
                res.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationTransactionsList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            return res;
        }


    }
}
