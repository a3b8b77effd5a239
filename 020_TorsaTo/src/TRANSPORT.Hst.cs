using System;
using System.Collections.Generic;
using SwaggerWcf.Attributes;
using UMAPILib;
using LORDENEX;

namespace TorsaTo
{
    /// <summary>
    /// Payment and statement transport history (widget TRSPRTHST) and bank contracts (widget
    /// TRSPRTCNTR), read and written by LORDENEX's HST and CNTR on the transport catalog.
    /// </summary>
    public partial class TRANSPORT : ITRANSPORT
    {
        #region History

        private HST m_NewHst()
        {
            WidgetInfos oInfos = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTHST"];
            HST oHst = new HST(m_objNavXmlWidget, oInfos.Profile, oInfos.InitCatalog, m_oLoggedUser, m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile, m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog, m_strFedUser);
            oHst.DsnFi = m_oLoggedUser.ActiveConnection;
            oHst.Debug = Debug;
            return oHst;
        }

        private bool m_HstAllowed(Erreur p_oError, int p_iRight)
        {
            if (m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)p_iRight))
                return true;
            p_oError.number = p_iRight;
            p_oError.description = _PERMISSION_ERROR_MSG_;
            return false;
        }

        private static HST.sqlfilterhst m_HstFilter(HstPayListFilter p_oFilter)
        {
            if (p_oFilter == null) return null;
            return new HST.sqlfilterhst
            {
                searchservice = p_oFilter.searchservice,
                searchentity = p_oFilter.searchentity,
                searchbankname = p_oFilter.searchbankname,
                searchaccount = p_oFilter.searchaccount,
                searchstatus = p_oFilter.searchstatus,
                searchdatestatusfrom = p_oFilter.searchdatestatusfrom,
                searchdatestatusto = p_oFilter.searchdatestatusto,
                searchdateexecfrom = p_oFilter.searchdateexecfrom,
                searchdateexecto = p_oFilter.searchdateexecto,
                searchamount1type = p_oFilter.searchamount1type,
                searchamount1 = p_oFilter.searchamount1,
                searchamount2type = p_oFilter.searchamount2type,
                searchamount2 = p_oFilter.searchamount2,
                searchrefext = p_oFilter.searchrefext
            };
        }

        private static HST.sqlfilterhst m_HstFilter(HstStmtListFilter p_oFilter)
        {
            if (p_oFilter == null) return null;
            return new HST.sqlfilterhst
            {
                searchservice = p_oFilter.searchservice,
                searchentity = p_oFilter.searchentity,
                searchbankname = p_oFilter.searchbankname,
                searchaccount = p_oFilter.searchaccount,
                searchstatus = p_oFilter.searchstatus,
                searchdatestatusfrom = p_oFilter.searchdatestatusfrom,
                searchdatestatusto = p_oFilter.searchdatestatusto,
                searchdateexecfrom = p_oFilter.searchdateexecfrom,
                searchdateexecto = p_oFilter.searchdateexecto
            };
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public HstPayListRep HstPayList(HstPayListReq p_oReq)
        {
            if (Debug) Console.WriteLine("HstPayList method has been called");
            HstPayListRep oRep = new HstPayListRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_HST_PAY_ACCESS_))
                    return oRep;
                HST oHst = m_NewHst();
                int iTotal = 0;
                oRep.hstlist = oHst.HstList("PAY", m_oLoggedUser, new HST.sqlparamshst { sortedColumn = p_oReq.sortedColumn, sortOrder = p_oReq.sortOrder, pageSize = p_oReq.pageSize, currentPage = p_oReq.currentPage, filter = m_HstFilter(p_oReq.filter), bGetCount = p_oReq.bGetCount }, ref iTotal);
                oRep.totalRecords = iTotal;
                if (p_oReq.bGetFiltersList)
                {
                    oRep.servicelist = oHst.ServiceList("PAY", m_oLoggedUser);
                    oRep.entitylist = oHst.EntityList(m_oLoggedUser);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("HstPayList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public HstPayRemListRep HstPayRemList(HstPayRemListReq p_oReq)
        {
            if (Debug) Console.WriteLine("HstPayRemList method has been called");
            HstPayRemListRep oRep = new HstPayRemListRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_HST_PAY_ACCESS_))
                    return oRep;
                HST.sqlfilterhstrem oFilter = p_oReq.filter == null ? null : new HST.sqlfilterhstrem { searchfileid = p_oReq.filter.searchfileid, searchreference = p_oReq.filter.searchreference, searchaccount = p_oReq.filter.searchaccount, searchdateexecfrom = p_oReq.filter.searchdateexecfrom, searchdateexecto = p_oReq.filter.searchdateexecto };
                int iTotal = 0;
                oRep.hstremlist = m_NewHst().HstRemList("PAY", m_oLoggedUser, new HST.sqlparamshstrem { sortedColumn = p_oReq.sortedColumn, sortOrder = p_oReq.sortOrder, pageSize = p_oReq.pageSize, currentPage = p_oReq.currentPage, filter = oFilter, bGetCount = p_oReq.bGetCount }, ref iTotal);
                oRep.totalRecords = iTotal;
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("HstPayRemList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public HstPayTrnListRep HstPayTrnList(HstPayTrnListReq p_oReq)
        {
            if (Debug) Console.WriteLine("HstPayTrnList method has been called");
            HstPayTrnListRep oRep = new HstPayTrnListRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_HST_PAY_ACCESS_))
                    return oRep;
                HstPayTrnListFilter f = p_oReq.filter;
                HST.sqlfilterhsttrn oFilter = f == null ? null : new HST.sqlfilterhsttrn { searchfileid = f.searchfileid, searchhpnum = f.searchhpnum, searchreference = f.searchreference, searchamount1type = f.searchamount1type, searchamount1 = f.searchamount1, searchamount2type = f.searchamount2type, searchamount2 = f.searchamount2, searchdateexecfrom = f.searchdateexecfrom, searchdateexecto = f.searchdateexecto };
                int iTotal = 0;
                oRep.hsttrnlist = m_NewHst().HstTrnList("PAY", m_oLoggedUser, new HST.sqlparamshsttrn { sortedColumn = p_oReq.sortedColumn, sortOrder = p_oReq.sortOrder, pageSize = p_oReq.pageSize, currentPage = p_oReq.currentPage, filter = oFilter, bGetCount = p_oReq.bGetCount }, ref iTotal);
                oRep.totalRecords = iTotal;
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("HstPayTrnList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public HstStmtListRep HstStmtList(HstStmtListReq p_oReq)
        {
            if (Debug) Console.WriteLine("HstStmtList method has been called");
            HstStmtListRep oRep = new HstStmtListRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_HST_STMT_ACCESS_))
                    return oRep;
                HST oHst = m_NewHst();
                int iTotal = 0;
                oRep.hstlist = oHst.HstList("STMT", m_oLoggedUser, new HST.sqlparamshst { sortedColumn = p_oReq.sortedColumn, sortOrder = p_oReq.sortOrder, pageSize = p_oReq.pageSize, currentPage = p_oReq.currentPage, filter = m_HstFilter(p_oReq.filter), bGetCount = p_oReq.bGetCount }, ref iTotal);
                oRep.totalRecords = iTotal;
                if (p_oReq.bGetFiltersList)
                {
                    oRep.servicelist = oHst.ServiceList("STMT", m_oLoggedUser);
                    oRep.entitylist = oHst.EntityList(m_oLoggedUser);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("HstStmtList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public HstStmtRemListRep HstStmtRemList(HstStmtRemListReq p_oReq)
        {
            if (Debug) Console.WriteLine("HstStmtRemList method has been called");
            HstStmtRemListRep oRep = new HstStmtRemListRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_HST_STMT_ACCESS_))
                    return oRep;
                HST.sqlfilterhstrem oFilter = p_oReq.filter == null ? null : new HST.sqlfilterhstrem { searchfileid = p_oReq.filter.searchfileid, searchreference = p_oReq.filter.searchreference, searchaccount = p_oReq.filter.searchaccount, searchdateexecfrom = p_oReq.filter.searchdateexecfrom, searchdateexecto = p_oReq.filter.searchdateexecto };
                int iTotal = 0;
                oRep.hstremlist = m_NewHst().HstRemList("STMT", m_oLoggedUser, new HST.sqlparamshstrem { sortedColumn = p_oReq.sortedColumn, sortOrder = p_oReq.sortOrder, pageSize = p_oReq.pageSize, currentPage = p_oReq.currentPage, filter = oFilter, bGetCount = p_oReq.bGetCount }, ref iTotal);
                oRep.totalRecords = iTotal;
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("HstStmtRemList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public HstStmtTrnListRep HstStmtTrnList(HstStmtTrnListReq p_oReq)
        {
            if (Debug) Console.WriteLine("HstStmtTrnList method has been called");
            HstStmtTrnListRep oRep = new HstStmtTrnListRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_HST_STMT_ACCESS_))
                    return oRep;
                HstStmtTrnListFilter f = p_oReq.filter;
                HST.sqlfilterhsttrn oFilter = f == null ? null : new HST.sqlfilterhsttrn { searchfileid = f.searchfileid, searchhpnum = f.searchhpnum, searchreference = f.searchreference, searchamount1type = f.searchamount1type, searchamount1 = f.searchamount1, searchamount2type = f.searchamount2type, searchamount2 = f.searchamount2, searchdateexecfrom = f.searchdateexecfrom, searchdateexecto = f.searchdateexecto };
                int iTotal = 0;
                oRep.hsttrnlist = m_NewHst().HstTrnList("STMT", m_oLoggedUser, new HST.sqlparamshsttrn { sortedColumn = p_oReq.sortedColumn, sortOrder = p_oReq.sortOrder, pageSize = p_oReq.pageSize, currentPage = p_oReq.currentPage, filter = oFilter, bGetCount = p_oReq.bGetCount }, ref iTotal);
                oRep.totalRecords = iTotal;
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("HstStmtTrnList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public HstEditionRep HstEdition(HstEditionReq p_oReq)
        {
            if (Debug) Console.WriteLine("HstEdition method has been called");
            HstEditionRep oRep = new HstEditionRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, p_oReq.type == "PAY" ? _RIGHT_TRANSPORT_HST_PAY_EDITION_ : _RIGHT_TRANSPORT_HST_STMT_EDITION_))
                    return oRep;
                // The transported file itself, base64 encoded; empty when the reference has no
                // stored content.
                HST.Edition oEdition = m_NewHst().HstEdition(p_oReq.reference, p_oReq.type);
                oRep.file = oEdition.filecontent == null ? "" : Convert.ToBase64String(oEdition.filecontent);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("HstEdition error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public HstRelaunchRep HstRelaunch(HstRelaunchReq p_oReq)
        {
            if (Debug) Console.WriteLine("HstRelaunch method has been called");
            HstRelaunchRep oRep = new HstRelaunchRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, p_oReq.type == "PAY" ? _RIGHT_TRANSPORT_HST_PAY_RELAUNCH_ : _RIGHT_TRANSPORT_HST_STMT_RELAUNCH_))
                    return oRep;
                // References are checked by the request pattern ([A-Za-z0-9-]); they go into the
                // relaunch query's IN list as quoted literals.
                m_NewHst().HstRelaunch("'" + String.Join("','", p_oReq.listref) + "'", p_oReq.type);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("HstRelaunch error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        #endregion

        #region Bank contracts

        private CNTR m_NewCntr()
        {
            WidgetInfos oInfos = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTCNTR"];
            CNTR oCntr = new CNTR(m_objNavXmlWidget, oInfos.Profile, oInfos.InitCatalog, oInfos.InitCatalogPDS, m_oLoggedUser);
            oCntr.DsnFi = m_oLoggedUser.ActiveConnection;
            oCntr.Debug = Debug;
            return oCntr;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public BankCntrListRep BankCntrList(BankCntrListReq p_oReq)
        {
            if (Debug) Console.WriteLine("BankCntrList method has been called");
            BankCntrListRep oRep = new BankCntrListRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_BANKCNTR_ACCESS_))
                    return oRep;
                CNTR.BankCntrParams oParams = new CNTR.BankCntrParams { sortedColumn = p_oReq.sortedColumn, sortOrder = p_oReq.sortOrder, pageSize = p_oReq.pageSize, currentPage = p_oReq.currentPage };
                if (p_oReq.filter != null)
                    oParams.filter = new CNTR.BankCntrFilter { searchclient = p_oReq.filter.filterclient, searchpartner = p_oReq.filter.filterpartner, searchprotocol = p_oReq.filter.filterprotocol, searchstatus = p_oReq.filter.filterstatus, searchlabel = p_oReq.filter.findcntrbylabel, searchref = p_oReq.filter.findcntrbyref };
                List<CNTR.BankCntr> lstCntr = new List<CNTR.BankCntr>();
                m_NewCntr().BankCntrList(ref lstCntr, oParams);
                oRep.bankcntrlist = lstCntr;
                oRep.totalRecords = lstCntr.Count;
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("BankCntrList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public BankCntrDataRep BankCntrData()
        {
            if (Debug) Console.WriteLine("BankCntrData method has been called");
            BankCntrDataRep oRep = new BankCntrDataRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_BANKCNTR_ACCESS_))
                    return oRep;
                List<CNTR.Client> lstClient = new List<CNTR.Client>();
                List<CNTR.Partner> lstPartner = new List<CNTR.Partner>();
                List<CNTR.Service> lstService = new List<CNTR.Service>();
                List<CNTR.FileFormat> lstFormat = new List<CNTR.FileFormat>();
                m_NewCntr().BankCntrData(ref lstClient, ref lstPartner, ref lstService, ref lstFormat);

                oRep.clientlist = lstClient.ConvertAll(c => new Client { name = c.name, description = c.description });
                oRep.partnerlist = lstPartner.ConvertAll(p => new Partner { name = p.name, description = p.description });
                oRep.servicelist = lstService;
                oRep.fileformatlist = lstFormat;

                // Users of the workgroup that may sign for a contract
                oRep.users = new List<CNTR.User>();
                UMAPIUsers oUsers = new UMAPIUsers();
                oUsers.CopyWorkgroupInfos(m_oLoggedUser);
                oUsers.Open(m_oLoggedUser.Database, m_oLoggedUser, "");
                foreach (UMAPIUser oUser in oUsers)
                {
                    if (Array.IndexOf(m_SrvcUser, oUser.Code) != -1)
                        continue;
                    oRep.users.Add(new CNTR.User { name = oUser.Code, description = oUser.Description, lang = oUser.Lang, email = oUser.EMail, securitylevel = (int)oUser.SecurityLevel, isvirtual = oUser.Virtual, active = oUser.Active == "1" });
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("BankCntrData error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public BankCntrCreateRep BankCntrCreate(BankCntrCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("BankCntrCreate method has been called");
            BankCntrCreateRep oRep = new BankCntrCreateRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_BANKCNTR_CREATE_))
                    return oRep;
                CNTR.BNKCNTR.CntrObj oCntrObj = m_oJsonSerializer.Deserialize<CNTR.BNKCNTR.CntrObj>(m_GunzipBase64(p_oReq.cntrdata));
                m_NewCntr().BankCntrCreate(oCntrObj);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("BankCntrCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public BankCntrUpdateRep BankCntrUpdate(BankCntrUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("BankCntrUpdate method has been called");
            BankCntrUpdateRep oRep = new BankCntrUpdateRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_BANKCNTR_UPDATE_))
                    return oRep;
                CNTR.BNKCNTR.CntrObj oCntrObj = m_oJsonSerializer.Deserialize<CNTR.BNKCNTR.CntrObj>(m_GunzipBase64(p_oReq.cntrdata));
                m_NewCntr().BankCntrUpdate(oCntrObj);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("BankCntrUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public BankCntrUpdateGetDataRep BankCntrUpdateGetData(BankCntrUpdateGetDataReq p_oReq)
        {
            if (Debug) Console.WriteLine("BankCntrUpdateGetData method has been called");
            BankCntrUpdateGetDataRep oRep = new BankCntrUpdateGetDataRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_BANKCNTR_UPDATE_))
                    return oRep;
                CNTR.BNKCNTR.CntrObj oCntrObj = new CNTR.BNKCNTR.CntrObj();
                m_NewCntr().BankCntrUpdateGetData(ref oCntrObj, p_oReq.client, p_oReq.partner, p_oReq.protocol);
                oRep.cntrdata = m_GzipBase64(m_oJsonSerializer.Serialize(oCntrObj));
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("BankCntrUpdateGetData error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public BankCntrValidRep BankCntrValid(BankCntrValidReq p_oReq)
        {
            if (Debug) Console.WriteLine("BankCntrValid method has been called");
            BankCntrValidRep oRep = new BankCntrValidRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_BANKCNTR_ACTIVE_))
                    return oRep;
                m_NewCntr().BankCntrOpposition(p_oReq.validcntr.ConvertAll(o => new CNTR.BankCntrValidate { client = o.client, partner = o.partner, protocol = o.protocol, opposition = o.opposition }));
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("BankCntrValid error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public BankCntrDeleteRep BankCntrDelete(BankCntrDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("BankCntrDelete method has been called");
            BankCntrDeleteRep oRep = new BankCntrDeleteRep();
            oRep.error = new Erreur();
            try
            {
                if (!m_HstAllowed(oRep.error, _RIGHT_TRANSPORT_BANKCNTR_UPDATE_))
                    return oRep;
                m_NewCntr().BankCntrDelete(p_oReq.deletecntr.ConvertAll(o => new CNTR.BankCntrDel { client = o.client, partner = o.partner, protocol = o.protocol }));
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("BankCntrDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        #endregion
    }
}
