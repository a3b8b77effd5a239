/*
 * Wraps a set of JSON-over-HTTP server calls behind one blocking transport, SendRequest, which
 * POSTs when it is given a JSON body and GETs when the body is empty. Each endpoint method appends
 * its path constant to a base URL and copies the shared refBelmeMexClientDll.Token into the Token
 * property. It then builds the payload (an anonymous object, an internal request type or the
 * caller's own request object) and hands it to SendRequest. Methods that return a reply type turn
 * any exception raised inside their try block into a new reply whose erreur holds the message,
 * while the void endpoint methods rethrow it as ApplicationExceptionFcsClient. Two WinForms flows,
 * password reset and licence creation, show a dialog, drive these calls and report the outcome in
 * message boxes. Nested types at the end hold small data shapes, a marshaling layout and a
 * WebClient with a per-request timeout.
 */
#nullable enable

using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Belmemex.client;
using Newtonsoft.Json;
using Belmemex.client.Internal;
using Belmemex.client.Public;

namespace Belmemex.client {
    internal partial class BelmeMexClientRequestBuilder {
        /// <summary>
        /// Holds the token used by the most recent call. Most authenticated methods overwrite it
        /// from refBelmeMexClientDll.Token just before sending and then pass it explicitly, because
        /// SendRequest never reads this property itself.
        /// </summary>
        public Token? Token { get; set; }
        /// <summary>
        /// Sends one request and returns the response body as text, blocking the calling thread
        /// until the reply has been read. An empty p_strJsonData selects GET and any other string
        /// is posted as UTF-8 JSON; a null p_otoken skips token configuration. Only 200 OK and 100
        /// Continue count as success, and every other status raises an exception carrying the
        /// status and the body. Every exception, including that one, leaves the method rewrapped as
        /// ApplicationExceptionFcsClient through refTools.getExceptionMessages.
        /// </summary>
        public string SendRequest(string p_strUrl, string p_strJsonData = "", Token p_otoken = null) {
            string? strResult = string.Empty;
            try {
                // A new HttpClient and handler are built for each call and disposed when it ends,
                // so no default headers or connections carry over between requests. The server
                // certificate is judged by the SSLValidation callback rather than by the handler's
                // built-in decision.
                using (var http = new HttpClient(new HttpClientHandler {
                    ServerCertificateCustomValidationCallback = SSLValidation
                })) {
                    // The same absolute URL is also passed to PostAsync and GetAsync below, and an
                    // absolute request URI takes precedence over BaseAddress, so the target is
                    // p_strUrl either way.
                    http.BaseAddress = new Uri(p_strUrl);
                    // Comparing with "" is the only switch between POST and GET, so "{}" or a
                    // single space still goes out as a POST with that text as the body.
                    if (p_strJsonData != "") {
                        using (var content = new StringContent(p_strJsonData, Encoding.UTF8, FORMAT.APPLICATIONJSON)) {
                            if (p_otoken != null) {
                                // Configure receives the client before the request is issued, so
                                // anything it sets on the client applies to this one request only,
                                // since the client is discarded afterwards.
                                p_otoken.Configure(http);
                            }
                            var response = http.PostAsync(p_strUrl, content);
                            // Wait and Result block synchronously. A faulted task makes Wait throw
                            // an AggregateException, which the outer catch rewraps like any other
                            // error.
                            response.Wait();
                            HttpResponseMessage messages = response.Result;
                            // Continue is accepted alongside OK, and in both cases the body text
                            // becomes the result.
                            if (messages.StatusCode == HttpStatusCode.OK || messages.StatusCode == HttpStatusCode.Continue) {
                                Task<string> responseTask = messages.Content.ReadAsStringAsync();
                                responseTask.Wait();
                                strResult = responseTask.Result;
                            }
                            else {
                                // The error body is read with a blocking Result while the message
                                // is being built, so the text ends with the status name, a line
                                // break and whatever the server returned for the failing status.
                                throw new ApplicationExceptionFcsClient("Echec donc un statut ne s'est pas bien passé." + messages.StatusCode + ":\n" + messages.Content.ReadAsStringAsync().Result);
                            }
                        }
                    }
                    else {
                        if (p_otoken != null) {
                            p_otoken.Configure(http);
                        }
                        // With no body the request is a GET to the same URL. Token configuration
                        // still happens before it is sent.
                        var response = http.GetAsync(p_strUrl);
                        response.Wait();
                        HttpResponseMessage messages = response.Result;
                        if (messages.StatusCode == HttpStatusCode.OK || messages.StatusCode == HttpStatusCode.Continue) {
                            Task<string> responseTask = messages.Content.ReadAsStringAsync();
                            responseTask.Wait();
                            strResult = responseTask.Result;
                        }
                        else {
                            throw new ApplicationExceptionFcsClient("Echec donc un statut ne s'est pas bien passé." + messages.StatusCode + ":\n" + messages.Content.ReadAsStringAsync().Result);
                        }
                    }
                }
            }
            catch (Exception ex) {
                // This also catches the ApplicationExceptionFcsClient thrown above, so callers
                // always receive one wrapper whose message comes from
                // refTools.getExceptionMessages(ex) rather than from the original exception type.
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(ex));
            }
            // This line is reached only after a success status, so the value is the response body
            // as read, which may be an empty string.
            return strResult;
        }
        /// <summary>
        /// Logs in without a token. The anonymous object's property names become the JSON keys
        /// exactly as written; idprod is mapped through getLoginProductID, and coding is taken from
        /// refTools rather than from the request. Any failure, including a non-success status,
        /// comes back as a LoginRep with erreur set instead of as an exception.
        /// </summary>
        public LoginRep DoLogin(string serverUrl, LoginReq p_oReq) {
            LoginRep p_oRep;
            // The URL is plain string concatenation of serverUrl and the path constant, with no
            // separator added, so the two parts must already fit together.
            string apiUrl = serverUrl + LOGIN_HEADER;
            try {
                dynamic _js = new {
                    user = p_oReq.user,
                    password = p_oReq.password,
                    magicnumber = p_oReq.magicnumber,
                    newpassword = p_oReq.newpassword,
                    appli = p_oReq.appli,
                    idprod = getLoginProductID(p_oReq.idprod),
                    versionprod = p_oReq.versionprod,
                    coding = refTools.coding,
                    signeduser = p_oReq.signeduser,
                    hashalgo = p_oReq.hashalgo,
                    serialnumber = p_oReq.serialnumber,
                    __IdP = p_oReq.__IdP
                };
                // Newtonsoft deserializes the reply text into LoginRep. A malformed body throws
                // inside the try and therefore also ends up in erreur.
                p_oRep = JsonConvert.DeserializeObject<LoginRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js)));
            }
            catch (Exception e) {
                p_oRep = new LoginRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Lists workgroups with a GET that carries the shared token, deserializing the reply into
        /// WorkgroupListRep or filling erreur on failure.
        /// </summary>
        public WorkgroupListRep WorkGroupList(string serverUrl) {
            WorkgroupListRep p_oRep;
            string apiUrl = serverUrl + WORKGROUP_LIST_HEADER;
            try {
                // The shared token is copied inside the try, so the value sent is whatever is
                // current at call time. Most methods below begin with this same step.
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<WorkgroupListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new WorkgroupListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// POSTs {"user": ...} with the shared token and parses the reply into WorkgroupListNtRep.
        /// </summary>
        public WorkgroupListNtRep WorkGroupListNt(string serverUrl, WorkgroupListNtReq p_oReq) {
            WorkgroupListNtRep p_oRep;
            string apiUrl = serverUrl + WORKGROUP_LIST_NT_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    user = p_oReq.user
                };
                p_oRep = JsonConvert.DeserializeObject<WorkgroupListNtRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new WorkgroupListNtRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Fetches the secret code with an unauthenticated GET. Neither a body nor a token is
        /// passed, so Configure is never called for this request.
        /// </summary>
        public SecretCodeRep InitSecretCode(string serverUrl) {
            SecretCodeRep p_oRep;
            string apiUrl = serverUrl + INIT_SECRET_CODE_HEADER;
            try {
                p_oRep = JsonConvert.DeserializeObject<SecretCodeRep>(SendRequest(apiUrl));
            }
            catch (Exception e) {
                p_oRep = new SecretCodeRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// The base URL comes from the request's __IdP rather than from an argument. Because it is
        /// read before the try, a null p_oReq throws NullReferenceException to the caller instead
        /// of landing in erreur.
        /// </summary>
        public VerifCodeRep VerifCode(VerifCodeReq p_oReq) {
            VerifCodeRep p_oRep;
            string apiUrl = p_oReq.__IdP + VERIFY_CODE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    code = p_oReq.code
                };
                p_oRep = JsonConvert.DeserializeObject<VerifCodeRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new VerifCodeRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// POSTs the module name with the shared token and parses the reply into the Public
        /// FunctionRightsRep.
        /// </summary>
        public Belmemex.client.Public.FunctionRightsRep FunctionRights(string serverUrl, Belmemex.client.FunctionRightsReq p_oReq) {
            Belmemex.client.Public.FunctionRightsRep p_oRep;
            string apiUrl = serverUrl + FUNCTION_RIGHTS_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    module = p_oReq.module
                };
                p_oRep = JsonConvert.DeserializeObject<Belmemex.client.Public.FunctionRightsRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new Belmemex.client.Public.FunctionRightsRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Sends the product id through the same getLoginProductID mapping that DoLogin uses, so
        /// both calls identify a product the same way. The JSON key here is lower-case idprod.
        /// </summary>
        public ProductRightsRep ProductRights(string serverUrl, ProductRightsReq p_oReq) {
            ProductRightsRep p_oRep;
            string apiUrl = serverUrl + PRODUCT_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    idprod = getLoginProductID(p_oReq.idprod)
                };
                p_oRep = JsonConvert.DeserializeObject<ProductRightsRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new ProductRightsRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into ParamsInfosForClintRep.
        /// </summary>
        public ParamsInfosForClintRep ParamsInfosForClint(string serverUrl) {
            ParamsInfosForClintRep p_oRep;
            string apiUrl = serverUrl + PARAMS_INFO_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<ParamsInfosForClintRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new ParamsInfosForClintRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// POSTs the old and new passwords with the token. Unlike PasswordUpdatingByAction, it
        /// reports errors in PasswordRep.erreur instead of throwing.
        /// </summary>
        public PasswordRep PasswordUpdatingByRule(string serverUrl, Belmemex.client.PasswordReq p_oReq) {
            PasswordRep p_oRep;
            string apiUrl = serverUrl + PASSWORD_RULE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    oldpassword = p_oReq.oldpassword,
                    newpassword = p_oReq.newpassword
                };
                p_oRep = JsonConvert.DeserializeObject<PasswordRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new PasswordRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Shows the reset dialog and acts only on OK; any other dialog result returns without
        /// sending a request. Failures are displayed rather than thrown: a message containing
        /// "Unauthorized" gets an information box, and any other message gets an error box with the
        /// text appended.
        /// </summary>
        public void PasswordUpdatingByActionForm() {
            FormResetPassword cFormResetPassword = new FormResetPassword();
            if (cFormResetPassword.ShowDialog() == DialogResult.OK) {
                try {
                    PasswordReqByAction p_oReq = new PasswordReqByAction();
                    // The new password is taken from the dialog's text box and passed to
                    // SetPassword with null as the second argument.
                    p_oReq.SetPassword(cFormResetPassword.txtNewPass.Text, null);
                    PasswordUpdatingByAction(p_oReq);
                }
                catch (Exception ex) {
                    // This is a plain, case-sensitive substring test on the wrapped message. It
                    // depends on the status name that SendRequest puts into its error text
                    // surviving the wrapping done by getExceptionMessages.
                    if (ex.Message.Contains("Unauthorized")) {
                        tools.showMessageBox("FCS SERVER", "Access refused !", Tools.MsgBoxType.INFO);
                    }
                    else {
                        tools.showMessageBox("FCS SERVER", "Contoso FCS Server bug :" + ex.Message, Tools.MsgBoxType.ERROR);
                    }
                }
            }
        }
        /// <summary>
        /// Resets the shared token through SetTokenToNull before reading it back, so the request
        /// carries whatever token remains after that reset. Errors are rethrown as
        /// ApplicationExceptionFcsClient so that PasswordUpdatingByActionForm can display them.
        /// </summary>
        public void PasswordUpdatingByAction(PasswordReqByAction p_oReq) {
            refBelmeMexClientDll.SetTokenToNull();
            // __IdP is read before the try, so a null request fails here with an exception that
            // has not been wrapped.
            string apiUrl = p_oReq.__IdP + PASSWORD_ACTION_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                // The whole PasswordReqByAction object is serialized as it stands, so every member
                // that Newtonsoft serializes on it is sent. The reply body is discarded.
                SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// Authenticated GET for the tenant licence list. LicenseProductChecking and
        /// LicenseCreateForm both read its findlicense.
        /// </summary>
        public LicenseListRep LicenseList(string serverUrl) {
            LicenseListRep p_oRep;
            string apiUrl = serverUrl + LICENSE_LIST_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<LicenseListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new LicenseListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Same call as LicenseList but against the default-licence path, returning the same
        /// LicenseListRep shape so the two lists can be compared.
        /// </summary>
        public LicenseListRep DefaultLicenseList(string serverUrl) {
            LicenseListRep p_oRep;
            string apiUrl = serverUrl + DEFAULT_LICENSE_LIST_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<LicenseListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new LicenseListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        public LicenseDetailsRep LicenseDetails(string serverUrl, LicenseDetailsReq p_oReq) {
            LicenseDetailsRep p_oRep;
            string apiUrl = serverUrl + LICENSE_DETAILS_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    IdProd = p_oReq.IdProd
                };
                p_oRep = JsonConvert.DeserializeObject<LicenseDetailsRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new LicenseDetailsRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Default-licence counterpart of LicenseDetails, with the same payload shape and reply
        /// type.
        /// </summary>
        public LicenseDetailsRep DefaultLicenseDetails(string serverUrl, LicenseDetailsReq p_oReq) {
            LicenseDetailsRep p_oRep;
            string apiUrl = serverUrl + DEFAULT_LICENSE_DETAILS_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    IdProd = p_oReq.IdProd
                };
                p_oRep = JsonConvert.DeserializeObject<LicenseDetailsRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new LicenseDetailsRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Fetches both licence lists with two requests, tenant first, and looks up the product's
        /// string id in each findlicense. A flag is true only when that entry equals
        /// COMMON.STATUS_YES, and the method returns true only when both flags are true. For
        /// example, tenant "yes" with default anything else returns false while p_blnFindTenantLic
        /// is set to true.
        /// </summary>
        public bool LicenseProductChecking(LicenseProductID p_strProduct, ref bool p_blnFindTenantLic, ref bool p_blnFindDefaultLic) {
            // The URL comes from the shared token's FCSServerUrl, so a null shared token throws
            // NullReferenceException here. This method has no catch, so that exception reaches the
            // caller.
            LicenseListRep oRep = LicenseList(refBelmeMexClientDll.Token.FCSServerUrl);
            LicenseListRep oRepDft = DefaultLicenseList(refBelmeMexClientDll.Token.FCSServerUrl);
            // The lookup key is GetEnumStrId() of the product, the same string that
            // LicenseCreateForm passes as the first argument to SetParams.
            p_blnFindDefaultLic = oRepDft.findlicense[p_strProduct.GetEnumStrId()] == COMMON.STATUS_YES;
            p_blnFindTenantLic = oRep.findlicense[p_strProduct.GetEnumStrId()] == COMMON.STATUS_YES;
            return p_blnFindTenantLic && p_blnFindDefaultLic;
        }
        /// <summary>
        /// Creates a tenant licence. The payload carries IdProd, Params, lic and the two activation
        /// flags copied from the request, and the three methods below send this identical shape to
        /// their own paths.
        /// </summary>
        public LicenseCreateRep LicenseCreate(string serverUrl, LicenseCreateReq p_oReq) {
            LicenseCreateRep p_oRep;
            string apiUrl = serverUrl + LICENSE_ADD_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    IdProd = p_oReq.IdProd,
                    Params = p_oReq.Params,
                    lic = p_oReq.lic,
                    ApifmtActivate = p_oReq.ApifmtActivate,
                    GenericOdbcActivate = p_oReq.GenericOdbcActivate
                };
                p_oRep = JsonConvert.DeserializeObject<LicenseCreateRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new LicenseCreateRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Tenant licence update, using the same payload as LicenseCreate but a different path.
        /// </summary>
        public LicenseCreateRep LicenseUpdate(string serverUrl, LicenseCreateReq p_oReq) {
            LicenseCreateRep p_oRep;
            string apiUrl = serverUrl + LICENSE_UPDATE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    IdProd = p_oReq.IdProd,
                    Params = p_oReq.Params,
                    lic = p_oReq.lic,
                    ApifmtActivate = p_oReq.ApifmtActivate,
                    GenericOdbcActivate = p_oReq.GenericOdbcActivate
                };
                p_oRep = JsonConvert.DeserializeObject<LicenseCreateRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new LicenseCreateRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Default-licence creation, using the same payload but a different path.
        /// </summary>
        public LicenseCreateRep DefaultLicenseCreate(string serverUrl, LicenseCreateReq p_oReq) {
            LicenseCreateRep p_oRep;
            string apiUrl = serverUrl + DEFAULT_LICENSE_ADD_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    IdProd = p_oReq.IdProd,
                    Params = p_oReq.Params,
                    lic = p_oReq.lic,
                    ApifmtActivate = p_oReq.ApifmtActivate,
                    GenericOdbcActivate = p_oReq.GenericOdbcActivate
                };
                p_oRep = JsonConvert.DeserializeObject<LicenseCreateRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new LicenseCreateRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Default-licence update, using the same payload but a different path.
        /// </summary>
        public LicenseCreateRep DefaultLicenseUpdate(string serverUrl, LicenseCreateReq p_oReq) {
            LicenseCreateRep p_oRep;
            string apiUrl = serverUrl + DEFAULT_LICENSE_UPDATE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    IdProd = p_oReq.IdProd,
                    Params = p_oReq.Params,
                    lic = p_oReq.lic,
                    ApifmtActivate = p_oReq.ApifmtActivate,
                    GenericOdbcActivate = p_oReq.GenericOdbcActivate
                };
                p_oRep = JsonConvert.DeserializeObject<LicenseCreateRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new LicenseCreateRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Runs the licence dialog and then chooses among creating or updating a tenant or a
        /// default licence. The choice rests on three facts: whether each licence list has any
        /// entry, whether the user is an admin, and whether the dialog flagged an update. Every
        /// error inside the OK branch, including the "No License" refusal, is caught and shown in a
        /// message box rather than thrown.
        /// </summary>
        public void LicenseCreateForm() {
            string strProfilAccount;
            string strProfilEConnect;
            string strProfilPay;
            string strProfilOperation;
            string strProfilIotami;
            string strProfilIoContact;
            string strProfilSic2;
            string strProfilMoa;
            string strProfilXed;
            string strProfilCSP;
            DialogResult dlgResult;
            LicenseProductID strProduct;
            bool blnFindTenantLic = false;
            bool blnFindDefaultLic = false;
            bool blnAdmin = false;
            // Controls and listeners are initialised before the first ShowDialog, and again before
            // each reshow in the loop below.
            FormLicenseCreateStatus cFormLicenseCreate = new FormLicenseCreateStatus();
            refControls.InitialisationCtrls(cFormLicenseCreate);
            refControls.FiatActionListeners(cFormLicenseCreate);
            // MaximumSize is pinned to the current width and height, so the user cannot enlarge
            // the form beyond its size at this moment.
            cFormLicenseCreate.MaximumSize = new System.Drawing.Size(cFormLicenseCreate.Width, cFormLicenseCreate.Height);
            dlgResult = cFormLicenseCreate.ShowDialog();
            // Cancel does not end the flow: the dialog is reset and shown again until it returns
            // some other result. In WinForms, closing a modal form from its title bar also yields
            // Cancel, so that reopens it as well.
            while (dlgResult == DialogResult.Cancel) {
                // The profile combo box is emptied before the controls are initialised again for
                // the next showing.
                cFormLicenseCreate.cboProfil.Items.Clear();
                refControls.InitialisationCtrls(cFormLicenseCreate);
                refControls.FiatActionListeners(cFormLicenseCreate);
                cFormLicenseCreate.MaximumSize = new System.Drawing.Size(cFormLicenseCreate.Width, cFormLicenseCreate.Height);
                dlgResult = cFormLicenseCreate.ShowDialog();
            }
            // A result that is neither Cancel nor OK, for example Abort, falls through this test,
            // and the method returns without sending anything.
            if (dlgResult == DialogResult.OK) {
                try {
                    LicenseListRep oRep;
                    LicenseCreateReq p_oReq = new LicenseCreateReq();
                    // The request starts from the shared token's server URL and the licence key
                    // typed into the dialog.
                    p_oReq.SetLicenseCreate(refBelmeMexClientDll.Token.FCSServerUrl, cFormLicenseCreate.txtLicKey.Text);
                    oRep = LicenseList(refBelmeMexClientDll.Token.FCSServerUrl);
                    // Any() is true for any entry at all, whatever its value.
                    // LicenseProductChecking differs: it tests one product's entry for STATUS_YES.
                    blnFindTenantLic = oRep.findlicense.Any();
                    oRep = DefaultLicenseList(refBelmeMexClientDll.Token.FCSServerUrl);
                    blnFindDefaultLic = oRep.findlicense.Any();
                    // Admin status is read once here and reused for every branch below.
                    blnAdmin = process.IfAnAdm();
                    // When neither list has an entry, an admin's request is switched to
                    // default-licence mode with SetDefaultLicense. A non-admin is stopped with
                    // ApplicationExceptionLicModule("No License"), which the catch shows as an
                    // error box because the message lacks "Unauthorized".
                    if (!(blnFindTenantLic || blnFindDefaultLic)) {
                        if (blnAdmin) {
                            p_oReq.SetDefaultLicense();
                        } else {
                            throw new ApplicationExceptionLicModule("No License");
                        }
                    }
                    // The `as` cast yields null when nothing is selected, so the member access
                    // then throws NullReferenceException, which the catch below shows as an error.
                    strProduct = (LicenseProductID)(cFormLicenseCreate.cboProduct.SelectedItem as FGProduct).ID;
                    // Each field of the selected profile is read into its own variable, casting
                    // the combo box's selected item again for every read.
                    strProfilAccount = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).T;
                    strProfilEConnect = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).EC;
                    strProfilPay = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).P;
                    strProfilOperation = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).O;
                    strProfilIotami = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).I;
                    strProfilIoContact = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).J;
                    strProfilSic2 = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).SII;
                    strProfilMoa = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).MOA;
                    strProfilCSP = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).CSP;
                    strProfilXed = (cFormLicenseCreate.cboProfil.SelectedItem as FGProfil).X;
                    // SetParams receives the product's string id followed by the profile values.
                    // strProfilXed is passed before strProfilCSP, the reverse of the order in
                    // which they were read, so SetParams' own parameter order decides where each
                    // value lands.
                    p_oReq.SetParams(strProduct.GetEnumStrId(), strProfilAccount, strProfilEConnect, strProfilPay, strProfilOperation, strProfilIotami, strProfilIoContact, strProfilSic2, strProfilMoa, strProfilXed, strProfilCSP);
                    // Tag.ToString() throws if Tag is null, and that exception is caught and
                    // displayed like any other. When Tag's text equals STATUS_YES the dialog asked
                    // for an update: a tenant licence takes precedence, otherwise a default update
                    // needs both a default licence and admin rights. With neither, nothing is sent
                    // and no message appears.
                    if (cFormLicenseCreate.lblUpd.Tag.ToString() == COMMON.STATUS_YES) {
                        if (blnFindTenantLic) {
                            LicenseUpdate(refBelmeMexClientDll.Token.FCSServerUrl, p_oReq);
                            tools.showMessageBox("FCS SERVER", "Update des informations de licence réussie", Belmemex.client.Tools.MsgBoxType.INFO);
                        } else if (blnFindDefaultLic && blnAdmin) {
                            DefaultLicenseUpdate(refBelmeMexClientDll.Token.FCSServerUrl, p_oReq);
                            tools.showMessageBox("FCS SERVER", "Update des informations de licence réussie", Belmemex.client.Tools.MsgBoxType.INFO);
                        }
                    } else if (!(blnFindTenantLic || blnFindDefaultLic)) {
                        LicenseCreate(refBelmeMexClientDll.Token.FCSServerUrl, p_oReq);
                        tools.showMessageBox("FCS SERVER", "Création de licence réussie", Belmemex.client.Tools.MsgBoxType.INFO);
                    } else if (blnFindTenantLic) {
                        LicenseUpdate(refBelmeMexClientDll.Token.FCSServerUrl, p_oReq);
                        tools.showMessageBox("FCS SERVER", "Update des informations de licence réussie", Belmemex.client.Tools.MsgBoxType.INFO);
                    } else if (blnAdmin) {
                        DefaultLicenseCreate(refBelmeMexClientDll.Token.FCSServerUrl, p_oReq);
                        tools.showMessageBox("FCS SERVER", "Création de licence réussie", Belmemex.client.Tools.MsgBoxType.INFO);
                    }
                }
                catch (Exception ex) {
                    // Uses the same "Unauthorized" substring test as the password form to choose
                    // between an information box and an error box.
                    if (ex.Message.Contains("Unauthorized")) {
                        tools.showMessageBox("FCS SERVER", "Access refused !", Belmemex.client.Tools.MsgBoxType.INFO);
                    } else {
                        tools.showMessageBox("FCS SERVER", "Contoso FCS Server bug :" + ex.Message, Belmemex.client.Tools.MsgBoxType.ERROR);
                    }
                }
            }
        }
        /// <summary>
        /// POSTs Serial and Key with the token. The reply body is ignored, and errors are rethrown
        /// wrapped.
        /// </summary>
        public void LicenseMigrate(string serverUrl, LisenceMigrateReq p_oReq) {
            string apiUrl = serverUrl + LICENSE_MIGRATE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    Serial = p_oReq.Serial,
                    Key = p_oReq.Key
                };

                SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into TranscoTableListRep.
        /// </summary>
        public TranscoTableListRep TranscoTableList(string serverUrl) {
            TranscoTableListRep p_oRep;
            string apiUrl = serverUrl + TRANSCO_TABLE_LIST_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<TranscoTableListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new TranscoTableListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into ProfileListRep.
        /// </summary>
        public ProfileListRep ProfileList(string serverUrl) {
            ProfileListRep p_oRep;
            string apiUrl = serverUrl + PROFILE_LIST_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<ProfileListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new ProfileListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET to the refresh path. The body is discarded and nothing here stores a
        /// new token, so only a normal return or an exception signals the outcome.
        /// </summary>
        public void RefreshToken(string serverUrl) {
            string apiUrl = serverUrl + REFRESH_TOKEN_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                SendRequest(apiUrl, "", Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// Signs the username with a certificate and requests a token without sending one.
        /// getCertStoreForSign fills oCert by reference, and a null result becomes the erreur
        /// "Certificate File not Found!!!" through the catch below.
        /// </summary>
        public GenerateTokenRep GenerateToken(string serverUrl, GenerateTokenReq p_oReq) {
            GenerateTokenRep p_oRep;
            string apiUrl = serverUrl + GENERATE_TOKEN_HEADER;
            try {
                X509Certificate2 oCert = null;
                RSA rsa = null;
                string signature = null, serialNumber = null;

                Validation788.getCertStoreForSign(ref oCert);
                if (oCert != null) {
                    // The certificate's RSA private key is handed to createSign, which also
                    // reports the hash algorithm name through its out parameter.
                    rsa = oCert.GetRSAPrivateKey();
                    signature = Validation788.createSign(p_oReq.username, ref oCert, rsa, out string hashAlgo);
                    // GetSerialNumberString returns the certificate serial number as a hexadecimal
                    // string, and that string is sent as-is.
                    serialNumber = oCert.GetSerialNumberString();

                    // This internal object, not p_oReq, is what gets serialized: username,
                    // signature, hash algorithm and serial number.
                    GenerateTokenReqInt input = new GenerateTokenReqInt();
                    input.username = p_oReq.username;
                    input.signedusername = signature;
                    input.hashalgo = hashAlgo;
                    input.serialnumber = serialNumber;

                    p_oRep = JsonConvert.DeserializeObject<GenerateTokenRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(input)));
                } else {
                    throw new ApplicationExceptionFcsClient("Certificate File not Found!!!");
                }
            }
            catch (Exception e) {
                p_oRep = new GenerateTokenRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Looks up a service URL. The base comes from getGTMSrvcUrl rather than from an argument,
        /// no token is sent, and the body is {"type": ...}.
        /// </summary>
        public GetSrvcUrlRep GetSrvcUrl(GetSrvcUrlReq p_oReq) {
            GetSrvcUrlRep p_oRep;
            // getGTMSrvcUrl is evaluated before the try, so anything it throws is not turned into
            // erreur.
            string apiUrl = getGTMSrvcUrl + GET_SRVC_URL_HEADER;
            try {
                dynamic _js = new {
                    type = p_oReq.type
                };
                p_oRep = JsonConvert.DeserializeObject<GetSrvcUrlRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js)));
            }
            catch (Exception e) {
                p_oRep = new GetSrvcUrlRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET to the session-check path. A normal return means the server answered
        /// 200 or 100; any other status surfaces as ApplicationExceptionFcsClient.
        /// </summary>
        public void CheckSession(string serverUrl) {
            string apiUrl = serverUrl + CHECK_SESSION_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                SendRequest(apiUrl, "", Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// POSTs {"password": ...} with the token. The method returns normally only on a success
        /// status, and the reply body is discarded.
        /// </summary>
        public void CheckUser(string serverUrl, CheckUserReq p_oDataReq) {
            string apiUrl = serverUrl + CHECK_USER_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    password = p_oDataReq.password
                };
                SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// Authenticated GET to the logout path. Errors are rethrown wrapped, and nothing local is
        /// cleared here.
        /// </summary>
        public void Disconnect(string serverUrl) {
            string apiUrl = serverUrl + LOGOUT_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                SendRequest(apiUrl, "", Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// POSTs {"email": ...} with the token and discards the reply.
        /// </summary>
        public void DoLoginServiceExt(string serverUrl, DoLoginServiceExtReq p_oReq) {
            string apiUrl = serverUrl + DO_LOGIN_SERVICE_EXT_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    email = p_oReq.email
                };
                SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// POSTs pattern and param with the token and discards the reply.
        /// </summary>
        public void DoLoginService(string serverUrl, DoLoginServiceReq p_oReq) {
            string apiUrl = serverUrl + DO_LOGIN_SERVICE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    pattern = p_oReq.pattern,
                    param = p_oReq.param
                };
                SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// POSTs {"user": ...} with the token and parses the reply into UserInfosRep.
        /// </summary>
        public UserInfosRep UserInfos(string serverUrl, DataUserInfosReq p_oReq) {
            UserInfosRep p_oRep;
            string apiUrl = serverUrl + USER_INFOS_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    user = p_oReq.user
                };
                p_oRep = JsonConvert.DeserializeObject<UserInfosRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new UserInfosRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// POSTs wkgrp and adm with the token and parses the reply into UserListRep.
        /// </summary>
        public UserListRep UserList(string serverUrl, UserListReq p_oReq) {
            UserListRep p_oRep;
            string apiUrl = serverUrl + USER_LIST_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    wkgrp = p_oReq.wkgrp,
                    adm = p_oReq.adm
                };
                p_oRep = JsonConvert.DeserializeObject<UserListRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new UserListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into PwdInfosRep.
        /// </summary>
        public PwdInfosRep PwdInfos(string serverUrl) {
            PwdInfosRep p_oRep;
            string apiUrl = serverUrl + PWD_INFOS_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<PwdInfosRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new PwdInfosRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into DataParamsUpdateElmntSec, which also
        /// carries an erreur field for failures.
        /// </summary>
        public DataParamsUpdateElmntSec ParamInfosElmntSec(string serverUrl) {
            DataParamsUpdateElmntSec p_oRep;
            string apiUrl = serverUrl + PARAMS_INFO_ES_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<DataParamsUpdateElmntSec>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new DataParamsUpdateElmntSec {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Converts the public request into ConnectionStringReq, casting produitBDD to
        /// DatabaseProductID and passing the other fields through SetConnectionString. The whole
        /// internal object is then serialized.
        /// </summary>
        public ConnectionStringRep ConnectionString(string serverUrl, ConnectionStringReqPub p_oReqPub) {
            ConnectionStringRep p_oRep;
            string apiUrl = serverUrl + CONNECTION_STRING_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                ConnectionStringReq p_oReq = new ConnectionStringReq();
                p_oReq.SetConnectionString((DatabaseProductID)p_oReqPub.produitBDD, p_oReqPub.serveur, p_oReqPub.trustConnection, p_oReqPub.user, p_oReqPub.password, p_oReqPub.port, p_oReqPub.apipath, p_oReqPub.nomEnseigne, p_oReqPub.nomBureau, p_oReqPub.modeNom);
                p_oRep = JsonConvert.DeserializeObject<ConnectionStringRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new ConnectionStringRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into UmDataVersionRep.
        /// </summary>
        public UmDataVersionRep UmDataVersion(string serverUrl) {
            UmDataVersionRep p_oRep;
            string apiUrl = serverUrl + UM_DATAVERSION_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<UmDataVersionRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new UmDataVersionRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// SetDataUm copies the public request into the internal UmFeaturesProductKeyReq, and that
        /// internal object is what gets serialized.
        /// </summary>
        public UmFeaturesProductKeyRep UmFeaturesProductKey(string serverUrl, UmFeaturesProductKeyReqPub p_oReq) {
            UmFeaturesProductKeyRep p_oRep;
            string apiUrl = serverUrl + UM_FEATURE_PRODUCT_KEY_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                UmFeaturesProductKeyReq _js = new UmFeaturesProductKeyReq();
                _js.SetDataUm(p_oReq);

                p_oRep = JsonConvert.DeserializeObject<UmFeaturesProductKeyRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new UmFeaturesProductKeyRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Sends the request and waits for the reply; errors reach the caller as
        /// ApplicationExceptionFcsClient, and serverUrl is not used.
        /// </summary>
        public void ImpStmt(string serverUrl, ImportStmtReq p_oReq) {
            // No token argument is given to SendRequest, so Configure is not applied to this
            // client even though Token is refreshed on the next line.
            string apiUrl = getBFSrvcUrl + IMP_STMT_HEADER;

            try {
                Token = refBelmeMexClientDll.Token;
                this.SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq));
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// Like ImpStmt, this builds its URL from getBFSrvcUrl, ignores serverUrl and calls
        /// SendRequest without a token. Failures are rethrown as ApplicationExceptionFcsClient.
        /// </summary>
        public void GrpImportBatchStmt(string serverUrl, GroupImportBatchReq p_oReq) {
            string apiUrl = getBFSrvcUrl + GRP_IMP_STMT_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                this.SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq));
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        public void OpeGetDataToCtrl(string serverUrl, OpeGetDataToCtrlReq p_oReq) {
            string apiUrl = serverUrl + OPE_GET_DATA_TO_CTRL_HEADER;

            try {
                Token = refBelmeMexClientDll.Token;

                // datelastrun becomes text through its own ToString, so the lastrun value on the
                // wire is whatever that conversion produces.
                string? lastrun = p_oReq.datelastrun.ToString();

                // Only lastrun and type are copied into the internal request. The reply body is
                // discarded.
                OpeGetDataToCtrlReqInt _js = new OpeGetDataToCtrlReqInt();
                _js.lastrun = lastrun;
                _js.type = p_oReq.type;

                SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// POSTs limit and estimate with the token and parses the reply into ProjectListRep.
        /// </summary>
        public ProjectListRep ProjectList(string serverUrl, ProjectListReq p_oReq) {
            ProjectListRep p_oRep;
            string apiUrl = serverUrl + PROJECT_LIST_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    limit = p_oReq.limit,
                    estimate = p_oReq.estimate
                };

                p_oRep = JsonConvert.DeserializeObject<ProjectListRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new ProjectListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// POSTs limit with the token and parses the reply into WorkListRep.
        /// </summary>
        public WorkListRep WorkList(string serverUrl, WorkListReq p_oReq) {
            WorkListRep p_oRep;
            string apiUrl = serverUrl + WORK_LIST_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    limit = p_oReq.limit
                };

                p_oRep = JsonConvert.DeserializeObject<WorkListRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new WorkListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into ApifmtFormatListRep.
        /// </summary>
        public ApifmtFormatListRep FormatList(string serverUrl) {
            ApifmtFormatListRep p_oRep;
            string apiUrl = serverUrl + Format_List_Header;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<ApifmtFormatListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new ApifmtFormatListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into ApifmtFamilyListRep.
        /// </summary>
        public ApifmtFamilyListRep FamilyList(string serverUrl) {
            ApifmtFamilyListRep p_oRep;
            string apiUrl = serverUrl + Family_List_Header;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<ApifmtFamilyListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new ApifmtFamilyListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into ApifmtProductListRep.
        /// </summary>
        public ApifmtProductListRep ProductList(string serverUrl) {
            ApifmtProductListRep p_oRep;
            string apiUrl = serverUrl + Product_List_Header;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<ApifmtProductListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new ApifmtProductListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Serializes the caller's GenericWorkExecReq as it stands, without building a separate
        /// payload.
        /// </summary>
        public GenericWorkExecRep GenericWorkExec(string serverUrl, GenericWorkExecReq p_oWorkExecReq) {
            GenericWorkExecRep p_oRep;
            string apiUrl = serverUrl + RUN_GENERIC_WORK_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<GenericWorkExecRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oWorkExecReq), Token));
            }
            catch (Exception e) {
                p_oRep = new GenericWorkExecRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into OdbcTextSeparatorRep.
        /// </summary>
        public OdbcTextSeparatorRep OdbcTextSeparator(string serverUrl) {
            OdbcTextSeparatorRep p_oRep;
            string apiUrl = serverUrl + ODBC_SEPARATOR_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<OdbcTextSeparatorRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new OdbcTextSeparatorRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Serializes the caller's WorkExecReq as it stands.
        /// </summary>
        public WorkExecRep WorkExec(string serverUrl, WorkExecReq p_oWorkExecReq) {
            WorkExecRep p_oRep;
            string apiUrl = serverUrl + RUN_WORK_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<WorkExecRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oWorkExecReq), Token));
            }
            catch (Exception e) {
                p_oRep = new WorkExecRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Takes its base URL from the request's __IdP, read before the try, and POSTs Serial, Key
        /// and DirPath. Errors inside the try are rethrown wrapped.
        /// </summary>
        public void SetConfigFile(ConfigFileReq p_oReq) {
            string apiUrl = p_oReq.__IdP + SET_CONFIG_FILE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    Serial = p_oReq.Serial,
                    Key = p_oReq.Key,
                    DirPath = p_oReq.DirPath
                };
                SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// Serializes the caller's PayPostTrnReq as it stands and parses the reply into
        /// PayPostTrnRep.
        /// </summary>
        public PayPostTrnRep PayPostTrn(string serverUrl, PayPostTrnReq p_oReq) {
            PayPostTrnRep p_oRep;
            string apiUrl = serverUrl + PAY_POST_TRN_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<PayPostTrnRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new PayPostTrnRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Serializes the caller's PayFollowBatchReq as it stands.
        /// </summary>
        public PayFollowBatchRep PayFollowBatch(string serverUrl, PayFollowBatchReq p_oReq) {
            PayFollowBatchRep p_oRep;
            string apiUrl = serverUrl + PAY_FOLLOW_BATCH_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<PayFollowBatchRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new PayFollowBatchRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Serializes the caller's request as it stands and parses the reply into
        /// PayFollowTrnInXrtSolutionsRep.
        /// </summary>
        public PayFollowTrnInXrtSolutionsRep PayFollowTrnInXrtSolutions(string serverUrl, PayFollowTrnInXrtSolutionsReq p_oReq) {
            PayFollowTrnInXrtSolutionsRep p_oRep;
            string apiUrl = serverUrl + PAY_FOLLOW_TRN_IN_XRT_SOL_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<PayFollowTrnInXrtSolutionsRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new PayFollowTrnInXrtSolutionsRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Serializes the caller's request as it stands and parses the reply into
        /// SxaCodetrnIssuingagentbicRep.
        /// </summary>
        public SxaCodetrnIssuingagentbicRep GetSxaCodetrnIssuingagentbic(string serverUrl, SxaCodetrnIssuingagentbicReq p_oReq) {
            SxaCodetrnIssuingagentbicRep p_oRep;
            string apiUrl = serverUrl + GET_SXA_CODETRN_ISSUINGAGENTBIC_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<SxaCodetrnIssuingagentbicRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new SxaCodetrnIssuingagentbicRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }

        /// <summary>
        /// Serializes the caller's FrpSessionConnInfoReq as it stands.
        /// </summary>
        public FrpSessionConnInfoRep GetFrpSessionConnInfo(string serverUrl, FrpSessionConnInfoReq p_oReq) {
            FrpSessionConnInfoRep p_oRep;
            string apiUrl = serverUrl + FRP_SESI_INFO_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<FrpSessionConnInfoRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new FrpSessionConnInfoRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Serializes the caller's TranscoTranslateReq as it stands.
        /// </summary>
        public TranscoTranslateRep TranscoTranslate(string serverUrl, TranscoTranslateReq p_oReq) {
            TranscoTranslateRep p_oRep;
            string apiUrl = serverUrl + TRANSCO_TRANSLATE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<TranscoTranslateRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new TranscoTranslateRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// The whole body sits inside the try, so a null request or a null invalue is also rethrown
        /// as ApplicationExceptionFcsClient.
        /// </summary>
        public void TranscoDel(string serverUrl, TranscoDelReq p_oReq) {
            try {
                TranscoDelReqInt _js = new TranscoDelReqInt();
                _js.tablename = p_oReq.tablename;
                // invalue is split on commas with no trimming and no removal of empty entries. For
                // example, "A, B,,C" gives ["A", " B", "", "C"], and an empty string gives one
                // empty element.
                _js.correspondanceslist = p_oReq.invalue.Split(",").ToList();
                string apiUrl = serverUrl + TRANSCO_DEL_HEADER;
                Token = refBelmeMexClientDll.Token;
                SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// Serializes the caller's TranscoAddReq as it stands. The reply is discarded and errors
        /// are rethrown wrapped.
        /// </summary>
        public void TranscoAdd(string serverUrl, TranscoAddReq p_oReq) {
            string apiUrl = serverUrl + TRANSCO_ADD_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into CurrencyListRep.
        /// </summary>
        public CurrencyListRep CurrencyList(string serverUrl) {
            CurrencyListRep p_oRep;
            string apiUrl = serverUrl + CURRENCY_LIST_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<CurrencyListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new CurrencyListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Serializes the caller's PayManageFileAddFileReq as it stands.
        /// </summary>
        public PayManageFileAddFileRep PayManageFileAddFile(string serverUrl, PayManageFileAddFileReq p_oReq) {
            PayManageFileAddFileRep p_oRep;
            string apiUrl = serverUrl + PAY_MANAGE_FILE_ADD_FILE;
            try {
                Token = refBelmeMexClientDll.Token;


                p_oRep = JsonConvert.DeserializeObject<PayManageFileAddFileRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new PayManageFileAddFileRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// POSTs {"fileid": ...} with the token and parses the reply into PayManageFileCheckAfRep.
        /// </summary>
        public PayManageFileCheckAfRep PayManageFileCheckAf(string serverUrl, PayManageFileCheckAfReq p_oReq) {
            PayManageFileCheckAfRep p_oRep;
            string apiUrl = serverUrl + PAY_MANAGE_FILE_CHECK_AF;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    fileid = p_oReq.fileid
                };

                p_oRep = JsonConvert.DeserializeObject<PayManageFileCheckAfRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new PayManageFileCheckAfRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into WorkflowListRep.
        /// </summary>
        public WorkflowListRep WorkflowList(string serverUrl) {
            WorkflowListRep p_oRep;
            string apiUrl = serverUrl + WORKFLOW_LIST_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<WorkflowListRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new WorkflowListRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into PrevisionFlowBudgetRep.
        /// </summary>
        public PrevisionFlowBudgetRep PrevisionFlowBudget(string serverUrl) {
            PrevisionFlowBudgetRep p_oRep;
            string apiUrl = serverUrl + PREVISION_FLOW_BUDGET_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<PrevisionFlowBudgetRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new PrevisionFlowBudgetRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Authenticated GET whose reply is parsed into CryptKeyGetRep.
        /// </summary>
        public CryptKeyGetRep CryptKeyGet(string serverUrl) {
            CryptKeyGetRep p_oRep;
            string apiUrl = serverUrl + CRYPT_KEY_GET_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                p_oRep = JsonConvert.DeserializeObject<CryptKeyGetRep>(SendRequest(apiUrl, "", Token));
            }
            catch (Exception e) {
                p_oRep = new CryptKeyGetRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// POSTs {"cryptkey": ...} with the token. The reply is discarded and errors are rethrown
        /// wrapped.
        /// </summary>
        public void CryptKeySet(string serverUrl, CryptKeySetReq p_oReq) {
            string apiUrl = serverUrl + CRYPT_KEY_SET_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;
                dynamic _js = new {
                    cryptkey = p_oReq.cryptkey
                };
                SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token);
            }
            catch (Exception e) {
                throw new ApplicationExceptionFcsClient(refTools.getExceptionMessages(e));
            }
        }
        /// <summary>
        /// Serializes the caller's ImportWhiteThdPartReq as it stands.
        /// </summary>
        public ImportWhiteThdPartRep ImportWhiteThdPart(string serverUrl, ImportWhiteThdPartReq p_oReq) {
            ImportWhiteThdPartRep p_oRep;
            string apiUrl = serverUrl + IMPORT_WHITE_THD_PART_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;


                p_oRep = JsonConvert.DeserializeObject<ImportWhiteThdPartRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new ImportWhiteThdPartRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Only six fields come from the caller: sessioncode, connectioncode, reference,
        /// application, useinternalworkflow and filename.
        /// </summary>
        public SignAddSendFileRep SignAddSendFile(string serverUrl, SignAddSendFileReq p_oReq) {
            SignAddSendFileRep p_oRep;
            string apiUrl = serverUrl + SIGN_ADD_SEND_FILE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                SignAddSendFileReqInt _js = new SignAddSendFileReqInt();
                _js.sessioncode = p_oReq.sessioncode;
                _js.connectioncode = p_oReq.connectioncode;
                _js.reference = p_oReq.reference;
                _js.application = p_oReq.application;
                _js.useinternalworkflow = p_oReq.useinternalworkflow;
                // useprepauto and authdupfile are always false, and filedata and
                // filedatacompression are always empty, whatever p_oReq holds.
                _js.useprepauto = false;
                _js.authdupfile = false;
                _js.filename = p_oReq.filename;
                _js.filedata = "";
                _js.filedatacompression = "";

                p_oRep = JsonConvert.DeserializeObject<SignAddSendFileRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(_js), Token));
            }
            catch (Exception e) {
                p_oRep = new SignAddSendFileRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        /// <summary>
        /// Serializes the caller's SignAddFollowFileReq as it stands.
        /// </summary>
        public SignAddFollowFileRep SignAddFollowFile(string serverUrl, SignAddFollowFileReq p_oReq) {
            SignAddFollowFileRep p_oRep;
            string apiUrl = serverUrl + SIGN_ADD_FOLLOW_FILE_HEADER;
            try {
                Token = refBelmeMexClientDll.Token;

                p_oRep = JsonConvert.DeserializeObject<SignAddFollowFileRep>(SendRequest(apiUrl, JsonConvert.SerializeObject(p_oReq), Token));
            }
            catch (Exception e) {
                p_oRep = new SignAddFollowFileRep {
                    erreur = e.Message
                };
            }
            return p_oRep;
        }
        internal class Printer {
            /// <summary>
            /// Sequential layout keeps the three fields in declared order, and each string is
            /// marshaled as a pointer to a null-terminated ANSI string, so the field order must
            /// stay as it is.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            private class DOCINFO {
                [MarshalAs(UnmanagedType.LPStr)]
                public string? pDocName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string? pOutputFile;
                [MarshalAs(UnmanagedType.LPStr)]
                public string? pDataType;
            }
            public bool SendFileToPrinter(string pdfFileName, string printerName) {
                return false;
            }
        }
        /// <summary>
        /// Each property is a nullable string that starts as null. ImpReport, ImpNotification and
        /// ImpStatus below share the same status and error pair and differ only in their two
        /// identifying properties.
        /// </summary>
        internal class ImpStatement {
            public string? ibanaccountid { get; set; }
            public string? statementid { get; set; }
            public string? status { get; set; }
            public string? error { get; set; }
        }
        internal class ImpReport {
            public string? ibanaccountid { get; set; }
            public string? reportid { get; set; }
            public string? status { get; set; }
            public string? error { get; set; }
        }
        internal class ImpNotification {
            public string? ibanaccountid { get; set; }
            public string? notificationid { get; set; }
            public string? status { get; set; }
            public string? error { get; set; }
        }
        internal class ImpStatus {
            public string? bicbank { get; set; }
            public string? messageid { get; set; }
            public string? status { get; set; }
            public string? error { get; set; }
        }
        /// <summary>
        /// Timeout is copied onto every WebRequest the base class creates, replacing WebRequest's
        /// own default. WebRequest.Timeout is in milliseconds, and the int default of 0 is copied
        /// as well when Timeout was never set.
        /// </summary>
        internal class WebClientEx : WebClient {
            public int Timeout { get; set; }
            protected override WebRequest GetWebRequest(Uri uri) {
                // The base class still builds the request; only its Timeout is changed before it
                // is returned.
                WebRequest request = base.GetWebRequest(uri);
                request.Timeout = Timeout;
                return request;
            }
        }
    }
}
