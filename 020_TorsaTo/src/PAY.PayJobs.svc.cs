/*
 * Exposes the payment operations of the partial PAY service: starting and validating instant
 * payments through DTSPAYMENT.BANKAPI, listing banks, redirecting the browser for the bank token
 * and OTP steps, and monitoring payment jobs through DTSPAYMENT.HISTORY, DTSPAYMENT.RULES and
 * direct ADODB queries. Most public methods first check a right of m_oLoggedUser. They then fill a
 * reply object whose Erreur is created before any work, and they turn exceptions into a numeric
 * code plus the exception message instead of letting them propagate. The two redirect methods
 * instead write a 302 status and a Location header on the current WebOperationContext and rethrow
 * failures as a new Exception. Database access takes m_oLoggedUser.ActiveConnection as its
 * connection string.
 */
using ADODB;
using DevTrends.WCFDataAnnotations;
using CYVOVO;
using DORTAREN.SERVEROBRLib;
using DTSPAYMENT;
using TorsaTo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Script.Serialization;
using UMAPILib;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {

        /// <summary>
        /// Asks the bank API to start an instant payment and returns its data unchanged; requires
        /// the instant-request right. When the right is missing, the reply carries that right's
        /// value as the error number and the permission message, and no data. Any exception,
        /// including a null p_oReq being dereferenced, gives error 15 with the exception message.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public PayPostUnitInstRep PayPostUnitInst(PayPostUnitInstReq p_oReq)
        {
            if (Debug) Console.WriteLine("PayPostUnitInst method has been called");

            // The error object is created before the try so that both the permission branch and
            // the catch can write into it without a null check, and a successful reply still
            // carries an Erreur.
            PayPostUnitInstRep oResult = new PayPostUnitInstRep();
            oResult.error = new Erreur();

            try
            {
                // The right constant is cast to UmapiFunctionsEnum because IsAllowedTo takes the
                // enum; the same pattern is repeated in every method that checks a right.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_INSTANT_REQUEST_))
                {
                    // Using the right's own value as the error number lets the caller tell which
                    // right was missing.
                    oResult.error.number = _RIGHT_INSTANT_REQUEST_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                // A fresh BANKAPI is created per call, and the service's Debug flag is passed on
                // so its tracing follows this method's.
                DTSPAYMENT.BANKAPI oRules = new DTSPAYMENT.BANKAPI { Debug = Debug };
                // The request's bank, code, trn and redirecturladdon are passed in that order.
                oResult.data = oRules.SendPayInitRequest(p_oReq.bank, p_oReq.code, p_oReq.trn, p_oReq.redirecturladdon);

            }
            catch (Exception exc)
            {
                oResult.error.number = 15;
                oResult.error.description = exc.Message;
                if (Debug) Console.WriteLine("PayPostUnitInst error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }

            return oResult;
        }

        /// <summary>
        /// Validates an instant payment. The bank API returns a JSON string, which is deserialized
        /// into ValidUnitIns as the result. It uses the same right as PayPostUnitInst, and
        /// failures, including JSON that does not match ValidUnitIns, give error 17.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public PayValidUnitInstRep PayValidUnitInst(PayValidUnitInstReq p_oReq)
        {
            if (Debug) Console.WriteLine("PayValidUnitInst method has been called");

            PayValidUnitInstRep oResult = new PayValidUnitInstRep();
            oResult.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_INSTANT_REQUEST_))
                {
                    oResult.error.number = _RIGHT_INSTANT_REQUEST_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                DTSPAYMENT.BANKAPI oRules = new DTSPAYMENT.BANKAPI { Debug = Debug };
                string strData = oRules.SendPayValidRequest(p_oReq.bank, p_oReq.auth, p_oReq.trn);

                // The serializer keeps its default MaxJsonLength here, whereas CheckTrnRef and
                // PayJsonFlowOri raise it to int.MaxValue.
                JavaScriptSerializer oSerializer = new JavaScriptSerializer();
                oResult.result = oSerializer.Deserialize<ValidUnitIns>(strData);

            }
            catch (Exception exc)
            {
                oResult.error.number = 17;
                oResult.error.description = exc.Message;
                if (Debug) Console.WriteLine("PayValidUnitInst error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }

            return oResult;
        }

        /// <summary>
        /// Returns the banks known to the bank API, parsed from its JSON reply into a list of
        /// BankApi. No right is checked, and any failure gives error 16.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public BankApiRep BankApiList()
        {
            if (Debug) Console.WriteLine("BankApiList method has been called");

            BankApiRep oResult = new BankApiRep();
            oResult.error = new Erreur();

            try
            {
                JavaScriptSerializer oSerializer = new JavaScriptSerializer();

                DTSPAYMENT.BANKAPI oBankApi = new DTSPAYMENT.BANKAPI();
                string strJsonResult = oBankApi.GetListBank();
                oBankApi.Debug = Debug;

                oResult.bankapilist = oSerializer.Deserialize<List<BankApi>>(strJsonResult);
            }
            catch (Exception exc)
            {
                oResult.error.number = 16;
                oResult.error.description = exc.Message;
                if (Debug) Console.WriteLine("BankApiList error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }

            return oResult;
        }

        /// <summary>
        /// Answers the browser with a 302 redirect to the PAYINSTANT widget on m_strWebsitehost,
        /// with the target chosen by bank. For "bbvaes" it forwards the incoming query; for
        /// "natixis" it first gets a token from BANKAPI and appends it as code. The comparisons are
        /// case-sensitive, so "BBVAES" matches neither branch and no status or header is written.
        /// Exceptions are printed when Debug is on and rethrown as a plain Exception whose message
        /// holds HResult, message and stack trace.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public void InitBankApiToken(string bank)
        {
            if (Debug) Console.WriteLine("InitBankApiToken method has been called");

            string sCheminDefautInexplicable_PourcheckSiCelaChange;

            try
            {
                // redirecturladdon is read from the raw query string. If the parameter is absent,
                // Get returns null, which string.Compare treats as different from "YES", so the
                // query is forwarded as is.
                string strSaveUrlLoginWebsite = HttpUtility.ParseQueryString(WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.Query).Get("redirecturladdon");

                if (string.Compare(bank, "bbvaes") == 0)
                {
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Found;
                    // Example: the query "?x=1&redirecturladdon=NO" gives host +
                    // "/WIDGETS/PAYINSTANT/#/?x=1&redirecturladdon=NO&bank=BBVAES". With
                    // redirecturladdon=YES, Substring(1) drops the leading "?" and the rest
                    // follows the fixed data value after "&". The query is never empty in that
                    // case, since it contains the parameter.
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("Location", m_strWebsitehost + "/WIDGETS/PAYINSTANT/#/" + (string.Compare(strSaveUrlLoginWebsite, "YES") != 0 ? WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.Query : "?data=eyJ1cmxnb2JhY2siOiIvU0NEVFMvaW5kZXguaHRtbCNwYXltZW50In0%3D&" + WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.Query.Substring(1)) + "&bank=BBVAES");
                }
                else if (string.Compare(bank, "natixis") == 0)
                {
                    // This BANKAPI instance is used only to get the token, which is URL-encoded
                    // below so that reserved characters survive inside the redirect target.
                    var strApiToken = new DTSPAYMENT.BANKAPI().InitBankApiToken("NATIXIS");

                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Found;
                    // Unlike the bbvaes branch, with "YES" the incoming query is not appended:
                    // only the fixed data value, the code and the bank follow.
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("Location", m_strWebsitehost + "/WIDGETS/PAYINSTANT/#/" + (string.Compare(strSaveUrlLoginWebsite, "YES") != 0 ? WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.Query : "?data=eyJ1cmxnb2JhY2siOiIvU0NEVFMvaW5kZXguaHRtbCNwYXltZW50In0%3D") + "&code=" + HttpUtility.UrlEncode(strApiToken) + "&bank=NATIXIS");
                }
            }
            catch (Exception exc)
            {
                // The composed text is kept in sCheminDefautInexplicable_PourcheckSiCelaChange so
                // the same string is both printed and thrown. The caught exception is not attached
                // as an inner exception, so callers see only this text.
                sCheminDefautInexplicable_PourcheckSiCelaChange = "InitBankApiToken error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]";
                if (Debug) Console.WriteLine(sCheminDefautInexplicable_PourcheckSiCelaChange);
                throw new Exception(sCheminDefautInexplicable_PourcheckSiCelaChange);
            }
        }

        /// <summary>
        /// Handles the return step of the bank OTP flow and redirects the browser. For "bbvaes" the
        /// query decides the case: a non-blank data parameter makes BANKAPI resolve an OTP URL and
        /// an authorization value; otherwise a non-blank result parameter sends the user back to
        /// the widget with the query forwarded, as InitBankApiToken does; otherwise the user goes
        /// to the widget root. Banks other than "bbvaes" and "natixis" also go to the widget root.
        /// Errors are rethrown as in InitBankApiToken.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public void ManageBankApiOtp(string bank)
        {
            if (Debug) Console.WriteLine("ManageBankApiOtp method has been called");

            string sCheminDefautInexplicable_PourcheckSiCelaChange;

            try
            {
                string strSaveUrlLoginWebsite = HttpUtility.ParseQueryString(WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.Query).Get("redirecturladdon");

                if (string.Compare(bank, "bbvaes") == 0)
                {
                    // The query is parsed again for each parameter. data takes precedence over
                    // result: when both are present, only the data branch runs.
                    string strDataBBVAES = HttpUtility.ParseQueryString(WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.Query).Get("data");
                    string strResultBBVAES = HttpUtility.ParseQueryString(WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.Query).Get("result");

                    if (!string.IsNullOrWhiteSpace(strDataBBVAES))
                    {
                        DTSPAYMENT.BANKAPI oBankApi = new DTSPAYMENT.BANKAPI();

                        var oAuthentication = new DTSPAYMENT.REQUESTDATA();
                        var oAuthenticationresult = (object)oAuthentication;

                        var strOtpurL = "";
                        oBankApi.Debug = Debug;
                        // GetOtpInfo takes the bank code, the data value and redirecturladdon. It
                        // receives strOtpurL and the REQUESTDATA as ref arguments; after the call,
                        // strOtpurL is used as the redirect target.
                        oBankApi.GetOtpInfo("BBVAES", strDataBBVAES, ref strOtpurL, ref oAuthenticationresult, strSaveUrlLoginWebsite);

                        WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Found;
                        // The authorization value read from oAuthentication is sent with a "jwt "
                        // prefix on the same 302 response that carries the Location header.
                        WebOperationContext.Current.OutgoingResponse.Headers.Add("Authorization", "jwt " + oAuthentication["Authorization"]);
                        WebOperationContext.Current.OutgoingResponse.Headers.Add("Location", strOtpurL);
                    }
                    else if (!string.IsNullOrWhiteSpace(strResultBBVAES))
                    {
                        WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Found;
                        WebOperationContext.Current.OutgoingResponse.Headers.Add("Location", m_strWebsitehost + "/WIDGETS/PAYINSTANT/#/" + (string.Compare(strSaveUrlLoginWebsite, "YES") != 0 ? WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.Query : "?data=eyJ1cmxnb2JhY2siOiIvU0NEVFMvaW5kZXguaHRtbCNwYXltZW50In0%3D&" + WebOperationContext.Current.IncomingRequest.UriTemplateMatch.RequestUri.Query.Substring(1)) + "&bank=BBVAES");
                    }
                    else
                    {
                        WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Found;
                        // Without "YES" the target is the widget root with no fragment. With "YES"
                        // it gets "/#/" and the fixed data value, and nothing from the incoming
                        // query is forwarded.
                        WebOperationContext.Current.OutgoingResponse.Headers.Add("Location", m_strWebsitehost + "/WIDGETS/PAYINSTANT" + (string.Compare(strSaveUrlLoginWebsite, "YES") != 0 ? "" : "/#/?data=eyJ1cmxnb2JhY2siOiIvU0NEVFMvaW5kZXguaHRtbCNwYXltZW50In0%3D"));
                    }
                }
                else if (string.Compare(bank, "natixis") == 0)
                {
                }
                else
                {
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Found;
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("Location", m_strWebsitehost + "/WIDGETS/PAYINSTANT" + (string.Compare(strSaveUrlLoginWebsite, "YES") != 0 ? "" : "/#/?data=eyJ1cmxnb2JhY2siOiIvU0NEVFMvaW5kZXguaHRtbCNwYXltZW50In0%3D"));
                }
            }
            catch (Exception exc)
            {
                sCheminDefautInexplicable_PourcheckSiCelaChange = "ManageBankApiOtp error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]";
                if (Debug) Console.WriteLine(sCheminDefautInexplicable_PourcheckSiCelaChange);
                throw new Exception(sCheminDefautInexplicable_PourcheckSiCelaChange);
            }
        }

        /// <summary>
        /// Runs the PowerShell script file p_strCmd and returns its standard output. p_strCmd is
        /// placed after "-File " without quotes, so it must be a path PowerShell reads as one
        /// argument. A non-zero exit code and any non-blank error text both count as failure. Every
        /// exception, including a failure to start the process, is rethrown as an
        /// ApplicationException that keeps only the message.
        /// </summary>
        private string m_RunPowershellScript(string p_strCmd)
        {
            int iExitCode;
            string strOutput = "";
            string strError = "";

            try
            {
                // Redirecting standard output and error requires UseShellExecute to be false;
                // CreateNoWindow keeps the service from opening a console.
                System.Diagnostics.ProcessStartInfo oStartInfo = new System.Diagnostics.ProcessStartInfo("powershell.exe", "-File " + p_strCmd)
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };

                System.Diagnostics.Process oProcess = System.Diagnostics.Process.Start(oStartInfo);
                // Both streams are read to the end before WaitForExit, so the output is complete
                // when it is printed and returned.
                strOutput = oProcess.StandardOutput.ReadToEnd();
                strError = oProcess.StandardError.ReadToEnd();

                if (Debug) Console.WriteLine("Run Cmd [{0}] Output [{1}] Error[{2}]", p_strCmd, strOutput, strError);

                oProcess.WaitForExit();
                // ExitCode is read before Close, because Close releases the process resources that
                // ExitCode needs.
                iExitCode = oProcess.ExitCode;
                oProcess.Close();

                // Example: exit code 0 with the error text "warning" still throws, and so does
                // exit code 1 with empty error text.
                if (iExitCode != 0 || !string.IsNullOrWhiteSpace(strError))
                    throw new Exception(" Error [" + strError + "]");

                return strOutput;
            }
            catch (Exception exc)
            {
                throw new ApplicationException(exc.Message);
            }
        }

        /// <summary>
        /// Looks up each transaction reference through DTSPAYMENT.RULES over one shared ADODB
        /// connection and returns one TrnRefData per reference, in request order. It requires the
        /// mass follow-job right. If a lookup fails, the catch sets error 14 and the list keeps the
        /// entries already added, so the caller gets a partial list together with the error.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public CheckTrnRefRep CheckTrnRef(CheckTrnRefReq p_oDataReq)
        {
            ADODB.Connection oConnection = new ADODB.Connection();
            // MaxJsonLength is raised to int.MaxValue so that long JSON replies for a reference
            // can still be deserialized.
            JavaScriptSerializer oSerializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

            if (Debug) Console.WriteLine("CheckTrnRef method has been called");

            CheckTrnRefRep oResult = new CheckTrnRefRep();
            oResult.error = new Erreur();
            // The list is created up front, so even on a permission failure or an error the reply
            // holds a list rather than null.
            oResult.TransactionReferenceList = new List<TrnRefData>();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MASS_FOLLOWJOB_))
                {
                    oResult.error.number = _RIGHT_MASS_FOLLOWJOB_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                oConnection.Open(m_oLoggedUser.ActiveConnection, "", "", -1);

                DTSPAYMENT.RULES oRules = new DTSPAYMENT.RULES();
                // The request's origin becomes the EntityName once, for all references in the
                // loop.
                oRules.EntityName = p_oDataReq.origin;

                // An empty TransactionReferenceList gives an empty list with no error; a null list
                // throws inside the try and ends as error 14.
                for (int iIndex = 0; iIndex < p_oDataReq.TransactionReferenceList.Count; iIndex++)
                {
                    // The connection opened above is passed by ref, so every lookup reuses it
                    // instead of opening its own.
                    string strJsonResult = oRules.CheckTrnRef(p_oDataReq.TransactionReferenceList[iIndex].TransactionReference, ref oConnection);
                    TrnRefData oTrnRefData = oSerializer.Deserialize<TrnRefData>(strJsonResult);
                    oResult.TransactionReferenceList.Add(oTrnRefData);
                }
            }
            catch (Exception exc)
            {
                oResult.error.number = 14;
                oResult.error.description = exc.Message;
                if (Debug) Console.WriteLine("CheckTrnRef error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }
            finally
            {
                // The finally also runs after the early return on a missing right. The state check
                // skips Close when Open was never reached or failed.
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConnection.Close();
            }

            return oResult;
        }

        /// <summary>
        /// Returns one page of payment jobs from DTSPAYMENT.HISTORY, with the total record count,
        /// under the list-job right. Request fields are copied into PayJobListParams. Job errors
        /// that contain "IDS_" are replaced by application message text from m_GetAppError, and a
        /// currency list is added when bGetFiltersList is set. Failures give error 15.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public PayJobListRep PayJobList(PayJobListReq p_oDataReq)
        {
            if (Debug) Console.WriteLine("PayJobList method has been called");

            PayJobListRep oResult = new PayJobListRep();
            oResult.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_LISTJOB_))
                {
                    oResult.error.number = _RIGHT_MON_LISTJOB_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                DTSPAYMENT.HISTORY oHistory = new DTSPAYMENT.HISTORY();
                // HISTORY gets DsnFiType 2 when the user's connection is Oracle and 1 otherwise,
                // and takes the connection string as DsnFi; both are set before any HISTORY query.
                if (((UMAPILib.BaseObject)m_oLoggedUser).IsOracleConnection())
                    oHistory.DsnFiType = 2;
                else
                    oHistory.DsnFiType = 1;
                oHistory.DsnFi = m_oLoggedUser.ActiveConnection;

                DTSPAYMENT.PayJobListParams oParams = new DTSPAYMENT.PayJobListParams();
                // The column name "status" is mapped to "JOBSTATUS"; any other name is passed
                // through unchanged.
                oParams.sortedcolumn = p_oDataReq.sortedColumn == "status" ? "JOBSTATUS" : p_oDataReq.sortedColumn;
                oParams.sortorder = p_oDataReq.sortOrder;
                oParams.pagesize = p_oDataReq.pageSize;
                oParams.currentpage = p_oDataReq.currentPage;
                oParams.filter = new DTSPAYMENT.PayJobListFilter();

                // When the filter is null, every field of the new PayJobListFilter stays at its
                // default value.
                if (p_oDataReq.filter != null)
                {
                    oParams.filter.idjob = p_oDataReq.filter.idjob;
                    oParams.filter.statusjob = p_oDataReq.filter.statusjob;
                    oParams.filter.periodjob = p_oDataReq.filter.periodjob;
                    oParams.filter.trntype = p_oDataReq.filter.searchtrntype;
                    oParams.filter.execdatefrom = p_oDataReq.filter.searchexecdatefrom;
                    oParams.filter.execdateto = p_oDataReq.filter.searchexecdateto;
                    oParams.filter.payoraccount = p_oDataReq.filter.searchpayoraccount;
                    oParams.filter.debbic = p_oDataReq.filter.searchdebbic;
                    oParams.filter.payor = p_oDataReq.filter.searchpayor;
                    oParams.filter.paye = p_oDataReq.filter.searchpaye;
                    oParams.filter.payeaccount = p_oDataReq.filter.searchpayeaccount;
                    oParams.filter.trnamount1type = p_oDataReq.filter.searchtrnamount1type;
                    oParams.filter.trnamount1 = p_oDataReq.filter.searchtrnamount1;
                    oParams.filter.trnamount2type = p_oDataReq.filter.searchtrnamount2type;
                    oParams.filter.trnamount2 = p_oDataReq.filter.searchtrnamount2;
                    oParams.filter.trnamountcurr = p_oDataReq.filter.searchtrnamountcurr;
                    oParams.filter.trnref = p_oDataReq.filter.searchtrnref;
                    oParams.filter.urgent = p_oDataReq.filter.searchurgent;
                    oParams.filter.motif = p_oDataReq.filter.searchmotif;
                }

                // totalRecords is passed by ref, so HISTORY writes the count straight into the
                // reply alongside the returned page.
                oResult.payjoblist = oHistory.PayJobList(oParams, ref oResult.totalRecords);

                for (int iIndex = 0; iIndex < oResult.payjoblist.Count; iIndex++)
                {
                    // Only messages containing "IDS_" are translated. The language argument is
                    // always "en", so this text does not follow m_oLoggedUser.Lang as the currency
                    // list below does.
                    if (oResult.payjoblist[iIndex].joberror.Contains("IDS_"))
                        oResult.payjoblist[iIndex].joberror = m_GetAppError(oResult.payjoblist[iIndex].joberror, "en");
                }

                if (p_oDataReq.bGetFiltersList)
                {
                    // Example: Lang "0C" gives 1036, "0A" gives 1034, and any other value gives
                    // 1033.
                    oResult.currencylist = new DORTAREN.SERVEROBRLib.Currency().GetCcyList(m_oLoggedUser.Lang == "0C" ? 1036 : m_oLoggedUser.Lang == "0A" ? 1034 : 1033);
                }
            }
            catch (Exception exc)
            {
                oResult.error.number = 15;
                oResult.error.description = exc.Message;
                if (Debug) Console.WriteLine("PayJobList error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }

            return oResult;
        }

        /// <summary>
        /// Returns one page of the transactions of job idjob. It uses the same right, HISTORY setup
        /// and error number as PayJobList. The filter copies only the transaction fields; idjob,
        /// statusjob and periodjob are left unset, since the job is chosen by the idjob argument.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public PayTrnListByJobRep PayTrnListByJob(string idjob, PayTrnListByJobReq p_oDataReq)
        {
            if (Debug) Console.WriteLine("PayTrnListByJob method has been called");

            PayTrnListByJobRep oResult = new PayTrnListByJobRep();
            oResult.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_LISTJOB_))
                {
                    oResult.error.number = _RIGHT_MON_LISTJOB_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                DTSPAYMENT.HISTORY oHistory = new DTSPAYMENT.HISTORY();
                if (((UMAPILib.BaseObject)m_oLoggedUser).IsOracleConnection())
                    oHistory.DsnFiType = 2;
                else
                    oHistory.DsnFiType = 1;
                oHistory.DsnFi = m_oLoggedUser.ActiveConnection;

                DTSPAYMENT.PayJobListParams oParams = new DTSPAYMENT.PayJobListParams();
                // Example: "dateexec" becomes "OP_DATE", "ref" becomes "REFERENCE" and "amount"
                // becomes "AMOUNT". "status" stays "status" here, since only PayJobList maps it.
                oParams.sortedcolumn = p_oDataReq.sortedColumn == "ref" ? "REFERENCE" : p_oDataReq.sortedColumn == "dateexec" ? "OP_DATE" : p_oDataReq.sortedColumn == "amount" ? "AMOUNT" : p_oDataReq.sortedColumn;
                oParams.sortorder = p_oDataReq.sortOrder;
                oParams.pagesize = p_oDataReq.pageSize;
                oParams.currentpage = p_oDataReq.currentPage;
                oParams.filter = new DTSPAYMENT.PayJobListFilter();

                if (p_oDataReq.filter != null)
                {
                    oParams.filter.trntype = p_oDataReq.filter.searchtrntype;
                    oParams.filter.execdatefrom = p_oDataReq.filter.searchexecdatefrom;
                    oParams.filter.execdateto = p_oDataReq.filter.searchexecdateto;
                    oParams.filter.payoraccount = p_oDataReq.filter.searchpayoraccount;
                    oParams.filter.debbic = p_oDataReq.filter.searchdebbic;
                    oParams.filter.payor = p_oDataReq.filter.searchpayor;
                    oParams.filter.paye = p_oDataReq.filter.searchpaye;
                    oParams.filter.payeaccount = p_oDataReq.filter.searchpayeaccount;
                    oParams.filter.trnamount1type = p_oDataReq.filter.searchtrnamount1type;
                    oParams.filter.trnamount1 = p_oDataReq.filter.searchtrnamount1;
                    oParams.filter.trnamount2type = p_oDataReq.filter.searchtrnamount2type;
                    oParams.filter.trnamount2 = p_oDataReq.filter.searchtrnamount2;
                    oParams.filter.trnamountcurr = p_oDataReq.filter.searchtrnamountcurr;
                    oParams.filter.trnref = p_oDataReq.filter.searchtrnref;
                    oParams.filter.urgent = p_oDataReq.filter.searchurgent;
                    oParams.filter.motif = p_oDataReq.filter.searchmotif;
                }

                oResult.paytrnlist = oHistory.PayTrnListByJob(idjob, oParams, ref oResult.totalRecords);
            }
            catch (Exception exc)
            {
                oResult.error.number = 15;
                oResult.error.description = exc.Message;
                if (Debug) Console.WriteLine("PayTrnListByJob error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }

            return oResult;
        }

        /// <summary>
        /// Relaunches a payment job through HISTORY.RelaunchPayJob with the job id, the file id and
        /// DatetimeServiceStarted, under the relaunch right. HISTORY also receives the user code,
        /// the workgroup and Debug, and WriteStackTrace is set to the inverse of Debug. Failures
        /// give error 15.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public PayJobRelaunchRep PayJobRelaunch(PayJobRelaunchReq p_oDataReq)
        {
            if (Debug) Console.WriteLine("PayJobRelaunch method has been called");

            PayJobRelaunchRep oResult = new PayJobRelaunchRep();
            oResult.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_RELAUNCH_PAYJOB_))
                {
                    oResult.error.number = _RIGHT_MON_RELAUNCH_PAYJOB_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                DTSPAYMENT.HISTORY oHistory = new DTSPAYMENT.HISTORY();
                if (((UMAPILib.BaseObject)m_oLoggedUser).IsOracleConnection())
                    oHistory.DsnFiType = 2;
                else
                    oHistory.DsnFiType = 1;
                oHistory.DsnFi = m_oLoggedUser.ActiveConnection;
                oHistory.UserName = m_oLoggedUser.Code;
                oHistory.Debug = Debug;
                oHistory.WriteStackTrace = !Debug;
                oHistory.Workgroup = m_oLoggedUser.Workgroup;

                oHistory.RelaunchPayJob(p_oDataReq.payidjob, p_oDataReq.payidfic, DatetimeServiceStarted);

                // ShutdownPayEventTask1 is state shared across the service. The null and key
                // checks mean Set is called only when an entry exists for the user's workgroup,
                // and only after RelaunchPayJob returned without throwing.
                if (ShutdownPayEventTask1 != null && ShutdownPayEventTask1.ContainsKey(m_oLoggedUser.Workgroup))
                    ShutdownPayEventTask1[m_oLoggedUser.Workgroup].Set();
            }
            catch (Exception exc)
            {
                oResult.error.number = 15;
                oResult.error.description = exc.Message;
                if (Debug) Console.WriteLine("PayJobList error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }

            return oResult;
        }

        /// <summary>
        /// Returns the original JSON flow of a payment job. It reads REQUEST from DTSPAYJOB for the
        /// job id, deserializes it as PayRequest and returns its file field as jsonori, under the
        /// list-job right. Error codes: 21 when the job is unknown, 22 when REQUEST is null, 23
        /// when file is blank, and 20 for any exception.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public PayJsonFlowOriRep PayJsonFlowOri(PayJsonFlowOriReq p_oDataReq)
        {
            if (Debug) Console.WriteLine("PayJsonFlowOri method has been called");

            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRecordset = null;
            object oRecordsAffected = Type.Missing;

            PayJsonFlowOriRep oResult = new PayJsonFlowOriRep();
            oResult.error = new Erreur();

            string strNoLock = "";
            string strSql;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_LISTJOB_))
                {
                    oResult.error.number = _RIGHT_MON_LISTJOB_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                oConnection.Open(m_oLoggedUser.ActiveConnection, "", "", -1);

                // The DBMS Name is checked case-insensitively. Only names starting with
                // "Microsoft" get the WITH (NOLOCK) table hint, which is SQL Server syntax; other
                // databases get an empty string in its place.
                string strDbmsName = oConnection.Properties["DBMS Name"].Value;
                if (strDbmsName.StartsWith("Microsoft", true, null))
                    strNoLock = "WITH (NOLOCK)";

                oCommand.ActiveConnection = oConnection;
                // The job id is bound through the "?" placeholder as a parameter rather than
                // concatenated into the SQL text.
                strSql = "SELECT REQUEST FROM DTSPAYJOB " + strNoLock + "  WHERE DTSPAYJOB.IDJOB = ?";
                oCommand.CommandText = strSql;
                // The parameter is declared as adChar with size 50, holding payidjob as input.
                oCommand.Parameters.Append(oCommand.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.payidjob));

                object oCommandParams = Type.Missing;
                oRecordset = oCommand.Execute(out oRecordsAffected, ref oCommandParams, -1);
                // Deleting the parameter after execution leaves oCommand without IDJOB once the
                // query has run.
                oCommand.Parameters.Delete("IDJOB");

                // Only the first row is read; any other rows with the same IDJOB are ignored.
                if (!oRecordset.EOF)
                {
                    // REQUEST is checked for a database null before it is deserialized.
                    if (DBNull.Value.Equals(oRecordset["REQUEST"]))
                    {
                        oResult.error.number = 22;
                        oResult.error.description = "NO REQUEST FOR THIS IDJOB.";
                    }
                    else
                    {
                        JavaScriptSerializer oSerializer = new JavaScriptSerializer();
                        oSerializer.MaxJsonLength = int.MaxValue;

                        // MaxJsonLength is raised just above because the stored request carries
                        // the whole flow in its file field.
                        PayRequest oPayRequest = oSerializer.Deserialize<PayRequest>((string)oRecordset["REQUEST"]);

                        if (string.IsNullOrWhiteSpace(oPayRequest.file))
                        {
                            oResult.error.number = 23;
                            oResult.error.description = "NO JSON FLOW FOR THIS IDJOB.";
                        }
                        else
                        {
                            // idjob and jsonori are filled only on this success path; every error
                            // branch leaves both empty.
                            oResult.idjob = p_oDataReq.payidjob;
                            oResult.jsonori = oPayRequest.file;
                        }
                    }
                }
                else
                {
                    oResult.error.number = 21;
                    oResult.error.description = "IDJOB IS UNKNOWN.";
                }

                // The recordset is closed inside the try, so this runs only when nothing above
                // threw; the connection itself is closed in the finally.
                oRecordset.Close();
                oRecordset = null;
            }
            catch (Exception exc)
            {
                oResult.error.number = 20;
                oResult.error.description = exc.Message;
                if (Debug) Console.WriteLine("PayJsonFlowOri error : HResult = [" + exc.HResult.ToString() + "] ,Message = [" + exc.Message + "], StackTrace = [" + exc.StackTrace + "]");
            }
            finally
            {
                // As in CheckTrnRef, the finally also runs after the early return on a missing
                // right, and the state check skips Close when the connection never opened.
                if (oConnection != null && oConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConnection.Close();
            }

            return oResult;
        }

    }

}
