using System;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    /// <summary>
    /// Transport front office: communication list, sessions, immediate communication, file
    /// sending, following and reception, all served by the communication server (/BCPPROD/).
    /// </summary>
    public partial class TRANSPORT : ITRANSPORT
    {
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtComListRep TrsprtComList(string type, TrsprtComListReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtComList method has been called");
            TrsprtComListRep oRep = new TrsprtComListRep();
            oRep.error = new Erreur();
            try
            {
                // The side comes from the address (trsprtcomlist/PAY or trsprtcomlist/STMT).
                if (type != "PAY" && type != "STMT")
                    throw new Exception("Value for type is incorrect.");
                if (p_oReq == null)
                    p_oReq = new TrsprtComListReq();
                p_oReq.type = type;

                if (IsAllowedTo(oRep.error, "TRSPRTMANAGECOM", type == "PAY" ? _RIGHT_TRANSPORT_MANAGECOM_PAY_ACCESS_ : _RIGHT_TRANSPORT_MANAGECOM_STMT_ACCESS_))
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string strRep = SendComRequest("comlist", false, m_oJsonSerializer.Serialize(p_oReq));
                    oRep = m_oJsonSerializer.Deserialize<TrsprtComListRep>(strRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtComList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtSessionListRep TrsprtSessionList()
        {
            if (Debug) Console.WriteLine("TrsprtSessionList method has been called");
            TrsprtSessionListRep oRep = new TrsprtSessionListRep();
            oRep.error = new Erreur();
            try
            {
                // The sessions are listed to launch an immediate communication, payment or
                // statement side.
                if (IsAllowedTo(oRep.error, "TRSPRTMANAGECOM", _RIGHT_TRANSPORT_MANAGECOM_PAY_IMMEDIATECOM_, _RIGHT_TRANSPORT_MANAGECOM_STMT_IMMEDIATECOM_))
                {
                    TrsprtSessionListReq oReq = new TrsprtSessionListReq();
                    m_GetWidgetParams(ref oReq.widgetparams);
                    string strRep = SendComRequest("seslist", false, m_oJsonSerializer.Serialize(oReq));
                    oRep = m_oJsonSerializer.Deserialize<TrsprtSessionListRep>(strRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtSessionList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAddJobRep TrsprtAddJob(TrsprtAddJobReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAddJob method has been called");
            TrsprtAddJobRep oRep = new TrsprtAddJobRep();
            oRep.error = new Erreur();
            try
            {
                if (IsAllowedTo(oRep.error, "TRSPRTMANAGECOM", p_oReq.type == "PAY" ? _RIGHT_TRANSPORT_MANAGECOM_PAY_IMMEDIATECOM_ : _RIGHT_TRANSPORT_MANAGECOM_STMT_IMMEDIATECOM_))
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string strRep = SendComRequest("addjob", false, m_oJsonSerializer.Serialize(p_oReq));
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAddJobRep>(strRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAddJob error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtSendFileRep TrsprtSendFile(TrsprtSendFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtSendFile method has been called");
            TrsprtSendFileRep oRep = new TrsprtSendFileRep();
            oRep.error = new Erreur();
            try
            {
                // A file sent is a payment file put on the session and connection given.
                if (IsAllowedTo(oRep.error, "TRSPRTMANAGECOM", _RIGHT_TRANSPORT_MANAGECOM_PAY_IMMEDIATECOM_))
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string strRep = SendComRequest("sendfile", false, m_oJsonSerializer.Serialize(p_oReq));
                    oRep = m_oJsonSerializer.Deserialize<TrsprtSendFileRep>(strRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtSendFile error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtFollowFileRep TrsprtFollowFile(TrsprtFollowFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtFollowFile method has been called");
            TrsprtFollowFileRep oRep = new TrsprtFollowFileRep();
            oRep.error = new Erreur();
            try
            {
                if (IsAllowedTo(oRep.error, "TRSPRTMANAGECOM", _RIGHT_TRANSPORT_MANAGECOM_PAY_ACCESS_, _RIGHT_TRANSPORT_MANAGECOM_STMT_ACCESS_))
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string strRep = SendComRequest("followfile", false, m_oJsonSerializer.Serialize(p_oReq));
                    oRep = m_oJsonSerializer.Deserialize<TrsprtFollowFileRep>(strRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtFollowFile error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtGetFileReceivedRep TrsprtGetFileReceived(TrsprtGetFileReceivedReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtGetFileReceived method has been called");
            TrsprtGetFileReceivedRep oRep = new TrsprtGetFileReceivedRep();
            oRep.error = new Erreur();
            try
            {
                // Files received are statement files.
                if (IsAllowedTo(oRep.error, "TRSPRTMANAGECOM", _RIGHT_TRANSPORT_MANAGECOM_STMT_ACCESS_))
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string strRep = SendComRequest("getfilereceived", false, m_oJsonSerializer.Serialize(p_oReq));
                    oRep = m_oJsonSerializer.Deserialize<TrsprtGetFileReceivedRep>(strRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtGetFileReceived error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public RedirectToXrtEbankingRep RedirectToXrtEbanking()
        {
            if (Debug) Console.WriteLine("RedirectToXrtEbanking method has been called");
            RedirectToXrtEbankingRep oRep = new RedirectToXrtEbankingRep();
            oRep.error = new Erreur();
            try
            {
                // The communication server gives the e-banking address with a single sign-on
                // token for the calling user.
                if (IsAllowedTo(oRep.error, "TRSPRTMANAGECOM", _RIGHT_TRANSPORT_XRTEBANKING_ACCESS_))
                {
                    string strRep = SendComRequest("redirecttoxrtebanking", false, "");
                    oRep = m_oJsonSerializer.Deserialize<RedirectToXrtEbankingRep>(strRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("RedirectToXrtEbanking error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }
    }
}
