/*
 * Wraps each operation of a JSON-over-HTTP service under the /XDLO route as one typed method. The
 * request object, when there is one, is serialized with a shared JavaScriptSerializer and POSTed
 * through SendRequest, and the reply body is deserialized into that operation's reply class.
 * SendRequest builds a new WebClient per call, sets the JSON content type and an optional Token
 * header, lowercases the last URL segment and returns the raw body. Each operation then throws
 * when the reply's error.number is non-zero, and otherwise returns a new reply carrying only its
 * result field, or nothing. XDLOGetSession is the only operation sent with an empty token, and
 * XDLOCloseSession is the only one that discards failures instead of rethrowing them.
 */
using System;
using System.Net;
using System.Web.Script.Serialization;
using System.Net.Cache;

// The reply classes are the /XDLO service's own, nested in PrilaNia.XDLO (read with their error field, handed on without it).
using Public = PrilaNia.XDLO;
using Internal = PrilaNia.XDLO;

namespace Belmemex.client
{
    /// <summary>
    /// Apart from the two fields below, nothing is kept between calls: each method builds its own
    /// request and reply objects, so operations can be called in any order the service accepts. The
    /// HTTPS certificate callback set in SendRequest is the exception, because it is process-wide.
    /// </summary>
    internal class BelmeMexClientRequestBuilder
    {
        private Tools m_oTools = new Tools();
        /// <summary>
        /// One serializer instance does both jobs: it turns request objects into JSON bodies and
        /// JSON replies into reply objects. JavaScriptSerializer matches JSON member names to the
        /// public members of the target class, so the reply classes' member names must match what
        /// the service sends.
        /// </summary>
        private JavaScriptSerializer m_oJsonSerializer = new JavaScriptSerializer();

        /// <summary>
        /// Has no setup of its own; both fields are created by their initializers before this body
        /// runs.
        /// </summary>
        public BelmeMexClientRequestBuilder()
        {
        }

        /// <summary>
        /// Posts p_strJsonData to p_strUrl and returns the reply body unchanged as a string; every
        /// operation method below sends its traffic through here. A token of "" means no Token
        /// header is added. The default empty body is what the operations without a request object
        /// send.
        /// </summary>
        public string SendRequest(string p_strToken, string p_strUrl, string p_strJsonData = "")
        {
            // A new WebClient for each call, so the headers, encoding and cache policy set below
            // belong to this one request and cannot carry over to a later operation.
            WebClient oRequest = new WebClient();
            // With this set, the credentials of the account running the process are offered if the
            // server answers with an authentication challenge.
            oRequest.UseDefaultCredentials = true;

            // CacheIfAvailable lets the request be answered from the local cache when a matching
            // entry exists, and sends it to the server otherwise.
            RequestCachePolicy oCacheReloadPolicy =
              new RequestCachePolicy(RequestCacheLevel.CacheIfAvailable);

            oRequest.CachePolicy = oCacheReloadPolicy;

            try
            {
                ///////////////////////////////////////////////////////////////////////////////////////

                if (p_strUrl.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    System.Net.ServicePointManager.ServerCertificateValidationCallback =
                        delegate
                        (object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors error)
                        { return error == System.Net.Security.SslPolicyErrors.None; };
                }

                ///////////////////////////////////////////////////////////////////////////////////////
                // WebPost
                oRequest.Headers[HttpRequestHeader.ContentType] = "application/json";
                // Only the exact empty string skips the header; XDLOGetSession relies on this by
                // passing "". Any other value, including whitespace, is sent as given.
                if (p_strToken != "")
                {
                    // The token travels in a custom header named "Token", not in Authorization and
                    // not in the JSON body, so the request objects never need a token member.
                    oRequest.Headers["Token"] = p_strToken;
                }

                // UploadString uses this encoding both to turn the JSON body into bytes and to
                // decode the reply bytes into the returned string.
                oRequest.Encoding = System.Text.Encoding.UTF8;

                ///////////////////////////////////////////////////////////////////////////////////////
                // Response
                // The service's routes are the operation names in lower case (e.g. "xdlogetsession"),
                // matched case-sensitively under Mono.
                int iOperation = p_strUrl.LastIndexOf('/') + 1;
                return oRequest.UploadString(p_strUrl.Substring(0, iOperation) + p_strUrl.Substring(iOperation).ToLowerInvariant(), "POST", p_strJsonData);
            }
            catch (Exception Ex)
            {
                // Throws the caught object itself, so a direct caller of SendRequest still sees
                // the original type, such as WebException. The operation methods below instead
                // turn it into a plain Exception.
                throw Ex;
            }
        }

        /// <summary>
        /// Opens the exchange: it is sent with an empty token, so no Token header goes out, and
        /// with an empty body. It returns the reply's xdloguid. Any failure surfaces as a plain
        /// Exception carrying the message.
        /// </summary>
        public Public.XDLOGetSessionRep XDLOGetSession(string serverUrl)
        {
            try
            {
                string strResult = this.SendRequest("", serverUrl + "/XDLO/XDLOGetSession", "");
                // Deserialize throws when the body is not valid JSON, for example an HTML error
                // page returned with a success status. That exception is caught below like any
                // other.
                Internal.XDLOGetSessionRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOGetSessionRep>(strResult);

                // Zero is the only value treated as success; any other number, positive or
                // negative, becomes an exception whose message is the server's description text.
                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                // Only xdloguid is copied into a new object; every other member of the returned
                // reply keeps its default value.
                return new Public.XDLOGetSessionRep
                {
                    xdloguid = oRep.xdloguid
                };
            }
            catch (Exception Ex)
            {
                // Keeps only the message: the original type and stack trace are not attached as an
                // inner exception. Callers therefore cannot tell a WebException from a
                // server-reported error by type, only by the message text. Every operation method
                // below ends with the same wrapping.
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Sends the token with an empty body but never deserializes the reply, so a non-zero error
        /// number from the server goes unseen. Any exception from SendRequest, including a
        /// WebException, is caught and dropped, so the method returns normally whether or not the
        /// request reached the server.
        /// </summary>
        public void XDLOCloseSession(string token, string serverUrl)
        {
            try
            {
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOCloseSession", "");
            }
            catch (Exception Ex)
            {
            }
        }


        /// <summary>
        /// This is the first of the methods that take a request object, and all of them share one
        /// shape. p_oReq is serialized, sent with the token, and the reply is deserialized and its
        /// error number checked. One result field is then copied out, here dlgroupsguid.
        /// </summary>
        public Public.XDLOGetDLGroupsRep XDLOGetDLGroups(string token, string serverUrl, XDLOGetDLGroupsReq p_oReq)
        {
            try
            {
                // The JSON body holds p_oReq's public members under their own names, so the
                // request class's member names are what the service receives.
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // Goes out as ".../XDLO/xdlogetdlgroups" after SendRequest lowercases the final
                // segment.
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOGetDLGroups", strReq);
                Internal.XDLOGetDLGroupsRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOGetDLGroupsRep>(strResult);

                // The check runs before any result is read, so a failed reply never yields a
                // partly filled return value.
                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                // A new object with only dlgroupsguid set, taken from the deserialized reply.
                return new Public.XDLOGetDLGroupsRep
                {
                    dlgroupsguid = oRep.dlgroupsguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Takes a token but no request object, so it posts an empty body, and it returns the
        /// reply's version field. The route is sent as "xdloversion".
        /// </summary>
        public Public.XDLOVersionRep XDLOVersion(string token, string serverUrl)
        {
            try
            {
                // An empty string is passed explicitly as the body, matching SendRequest's
                // default.
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOVersion", "");
                Internal.XDLOVersionRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOVersionRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.XDLOVersionRep
                {
                    version = oRep.version
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes XDLOGetExReq as the body and returns the reply's value field. It is sent to
        /// "/XDLO/xdlogetex".
        /// </summary>
        public Public.XDLOGetExRep XDLOGetEx(string token, string serverUrl, XDLOGetExReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOGetEx", strReq);
                Internal.XDLOGetExRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOGetExRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.XDLOGetExRep
                {
                    value = oRep.value
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Posts an empty body with the token and returns the reply's name field. The ServPrcName
        /// methods further down differ from this one by taking a request object.
        /// </summary>
        public Public.XDLOServPrcNameRep XDLOServPrcName(string token, string serverUrl)
        {
            try
            {
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOServPrcName", "");
                Internal.XDLOServPrcNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOServPrcNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.XDLOServPrcNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Has no result: the reply is deserialized only so its error number can be checked. The
        /// method returns normally when that number is 0 and throws otherwise.
        /// </summary>
        public void XDLOUpdate(string token, string serverUrl)
        {
            try
            {
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOUpdate", "");
                Internal.XDLOUpdateRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOUpdateRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Like XDLOUpdate, this sends no body. It also hands back the reply's version field once
        /// the error number is 0.
        /// </summary>
        public Public.XDLOUpdateExRep XDLOUpdateEx(string token, string serverUrl)
        {
            try
            {
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOUpdateEx", "");
                Internal.XDLOUpdateExRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOUpdateExRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.XDLOUpdateExRep
                {
                    version = oRep.version
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Sends the token with no body and returns the reply's status field as deserialized; this
        /// class applies no mapping or range check to it.
        /// </summary>
        public Public.XDLOClientNTAccountStatusRep XDLOClientNTAccountStatus(string token, string serverUrl)
        {
            try
            {
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOClientNTAccountStatus", "");
                Internal.XDLOClientNTAccountStatusRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOClientNTAccountStatusRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.XDLOClientNTAccountStatusRep
                {
                    status = oRep.status
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes XDLOIsExistentNtGroupReq and returns the reply's exists field. A non-zero
        /// error number throws instead of returning a negative answer.
        /// </summary>
        public Public.XDLOIsExistentNtGroupRep XDLOIsExistentNtGroup(string token, string serverUrl, XDLOIsExistentNtGroupReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // Sent as ".../XDLO/xdloisexistentntgroup"; only the last segment is lowercased.
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOIsExistentNtGroup", strReq);
                Internal.XDLOIsExistentNtGroupRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOIsExistentNtGroupRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.XDLOIsExistentNtGroupRep
                {
                    exists = oRep.exists
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Token only, no body. Returns the reply's name field exactly as the service sent it.
        /// </summary>
        public Public.XDLOLocalAdministratorsGroupNameRep XDLOLocalAdministratorsGroupName(string token, string serverUrl)
        {
            try
            {
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/XDLOLocalAdministratorsGroupName", "");
                Internal.XDLOLocalAdministratorsGroupNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.XDLOLocalAdministratorsGroupNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.XDLOLocalAdministratorsGroupNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupsGetCountReq and returns the reply's count field. The route reaches
        /// the service as "dlgroupsgetcount".
        /// </summary>
        public Public.DLGroupsGetCountRep DLGroupsGetCount(string token, string serverUrl, DLGroupsGetCountReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsGetCount", strReq);
                Internal.DLGroupsGetCountRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsGetCountRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                // The count is copied without checks, so a zero or any other value the service
                // sends reaches the caller unchanged.
                return new Public.DLGroupsGetCountRep
                {
                    count = oRep.count
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupsFindReq and returns dlgroupguid. Find, GetItem, GetByLoggedNTUser and
        /// AddNew in this group all return that same field.
        /// </summary>
        public Public.DLGroupsFindRep DLGroupsFind(string token, string serverUrl, DLGroupsFindReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsFind", strReq);
                Internal.DLGroupsFindRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsFindRep>(strResult);

                // A lookup the service reports as failed arrives here as a non-zero error number
                // and becomes an exception, not an empty result.
                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupsFindRep
                {
                    dlgroupguid = oRep.dlgroupguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupsGetItemReq and returns the reply's dlgroupguid field.
        /// </summary>
        public Public.DLGroupsGetItemRep DLGroupsGetItem(string token, string serverUrl, DLGroupsGetItemReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsGetItem", strReq);
                Internal.DLGroupsGetItemRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsGetItemRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupsGetItemRep
                {
                    dlgroupguid = oRep.dlgroupguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupsGetByLoggedNTUserReq and returns dlgroupguid. Whatever identifies the
        /// user must be inside the request object or the token, since nothing else is sent.
        /// </summary>
        public Public.DLGroupsGetByLoggedNTUserRep DLGroupsGetByLoggedNTUser(string token, string serverUrl, DLGroupsGetByLoggedNTUserReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsGetByLoggedNTUser", strReq);
                Internal.DLGroupsGetByLoggedNTUserRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsGetByLoggedNTUserRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupsGetByLoggedNTUserRep
                {
                    dlgroupguid = oRep.dlgroupguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupsAddNewReq and returns the dlgroupguid found in the reply.
        /// </summary>
        public Public.DLGroupsAddNewRep DLGroupsAddNew(string token, string serverUrl, DLGroupsAddNewReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsAddNew", strReq);
                Internal.DLGroupsAddNewRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsAddNewRep>(strResult);

                if (oRep.error.number != 0)
                {
                    // When this throws, the caller gets no dlgroupguid back.
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupsAddNewRep
                {
                    dlgroupguid = oRep.dlgroupguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLGroupsRemoveReq, and success means only that the reply's error number
        /// was 0. Nothing from the reply is returned.
        /// </summary>
        public void DLGroupsRemove(string token, string serverUrl, DLGroupsRemoveReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsRemove", strReq);
                Internal.DLGroupsRemoveRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsRemoveRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLGroupsRenameReq and throws the server's description when the error
        /// number is non-zero.
        /// </summary>
        public void DLGroupsRename(string token, string serverUrl, DLGroupsRenameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsRename", strReq);
                Internal.DLGroupsRenameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsRenameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLGroupsMoveNTAccountReq, posts it to "dlgroupsmoventaccount" and
        /// checks only the error number.
        /// </summary>
        public void DLGroupsMoveNTAccount(string token, string serverUrl, DLGroupsMoveNTAccountReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsMoveNTAccount", strReq);
                Internal.DLGroupsMoveNTAccountRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsMoveNTAccountRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupsIsNTUserGrantedToWriteReq and returns isgranted. A service error
        /// throws instead of reading as not granted.
        /// </summary>
        public Public.DLGroupsIsNTUserGrantedToWriteRep DLGroupsIsNTUserGrantedToWrite(string token, string serverUrl, DLGroupsIsNTUserGrantedToWriteReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsIsNTUserGrantedToWrite", strReq);
                Internal.DLGroupsIsNTUserGrantedToWriteRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsIsNTUserGrantedToWriteRep>(strResult);

                if (oRep.error.number != 0)
                {
                    // The message comes from the service's description field, so its wording
                    // depends entirely on the server.
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupsIsNTUserGrantedToWriteRep
                {
                    isgranted = oRep.isgranted
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupsIsPresentLoggedInReq and returns the reply's ispresent field.
        /// </summary>
        public Public.DLGroupsIsPresentLoggedInRep DLGroupsIsPresentLoggedIn(string token, string serverUrl, DLGroupsIsPresentLoggedInReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsIsPresentLoggedIn", strReq);
                Internal.DLGroupsIsPresentLoggedInRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsIsPresentLoggedInRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupsIsPresentLoggedInRep
                {
                    ispresent = oRep.ispresent
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLGroupsInitializeReq, sends it to "dlgroupsinitialize" and throws on a
        /// non-zero error number.
        /// </summary>
        public void DLGroupsInitialize(string token, string serverUrl, DLGroupsInitializeReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupsInitialize", strReq);
                Internal.DLGroupsInitializeRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupsInitializeRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupGetNameReq and returns name. DLGroupPutName is the matching write.
        /// </summary>
        public Public.DLGroupGetNameRep DLGroupGetName(string token, string serverUrl, DLGroupGetNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupGetName", strReq);
                Internal.DLGroupGetNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupGetNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupGetNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void counterpart of DLGroupGetName: serializes DLGroupPutNameReq and checks only the
        /// error number.
        /// </summary>
        public void DLGroupPutName(string token, string serverUrl, DLGroupPutNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupPutName", strReq);
                Internal.DLGroupPutNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupPutNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupGetDataLinksReq and returns dlinksguid. The DLinks methods further
        /// down also take request objects.
        /// </summary>
        public Public.DLGroupGetDataLinksRep DLGroupGetDataLinks(string token, string serverUrl, DLGroupGetDataLinksReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupGetDataLinks", strReq);
                Internal.DLGroupGetDataLinksRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupGetDataLinksRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupGetDataLinksRep
                {
                    dlinksguid = oRep.dlinksguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupGetNTAccountsReq and returns the reply's ntaccountsguid field.
        /// </summary>
        public Public.DLGroupGetNTAccountsRep DLGroupGetNTAccounts(string token, string serverUrl, DLGroupGetNTAccountsReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupGetNTAccounts", strReq);
                Internal.DLGroupGetNTAccountsRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupGetNTAccountsRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupGetNTAccountsRep
                {
                    ntaccountsguid = oRep.ntaccountsguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }


        /// <summary>
        /// Serializes DLGroupGetConnStringReq and returns the reply's cs field as a whole string;
        /// nothing in this class parses it.
        /// </summary>
        public Public.DLGroupGetConnStringRep DLGroupGetConnString(string token, string serverUrl, DLGroupGetConnStringReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupGetConnString", strReq);
                Internal.DLGroupGetConnStringRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupGetConnStringRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupGetConnStringRep
                {
                    cs = oRep.cs
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Same shape as DLGroupGetConnString, but posts to "dlgroupgetdsnconnstring" with
        /// DLGroupGetDSNConnStringReq; returns cs.
        /// </summary>
        public Public.DLGroupGetDSNConnStringRep DLGroupGetDSNConnString(string token, string serverUrl, DLGroupGetDSNConnStringReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupGetDSNConnString", strReq);
                Internal.DLGroupGetDSNConnStringRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupGetDSNConnStringRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupGetDSNConnStringRep
                {
                    cs = oRep.cs
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }


        /// <summary>
        /// Void: serializes DLGroupPutLoggedNTUserReq and throws on a non-zero error number;
        /// nothing is returned.
        /// </summary>
        public void DLGroupPutLoggedNTUser(string token, string serverUrl, DLGroupPutLoggedNTUserReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupPutLoggedNTUser", strReq);
                Internal.DLGroupPutLoggedNTUserRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupPutLoggedNTUserRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLGroupGetServPrcNameReq and returns the reply's name field.
        /// </summary>
        public Public.DLGroupGetServPrcNameRep DLGroupGetServPrcName(string token, string serverUrl, DLGroupGetServPrcNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLGroupGetServPrcName", strReq);
                Internal.DLGroupGetServPrcNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLGroupGetServPrcNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLGroupGetServPrcNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }



        /// <summary>
        /// Serializes DLinksGetCountReq and returns count. The route is sent as "dlinksgetcount".
        /// </summary>
        public Public.DLinksGetCountRep DLinksGetCount(string token, string serverUrl, DLinksGetCountReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinksGetCount", strReq);
                Internal.DLinksGetCountRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinksGetCountRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinksGetCountRep
                {
                    count = oRep.count
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinksGetItemReq and returns dlinkguid, the same field that DLinksFind and
        /// DLinksAddNewEx return.
        /// </summary>
        public Public.DLinksGetItemRep DLinksGetItem(string token, string serverUrl, DLinksGetItemReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinksGetItem", strReq);
                Internal.DLinksGetItemRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinksGetItemRep>(strResult);

                if (oRep.error.number != 0)
                {
                    // This is the same check as everywhere else: any non-zero number throws with
                    // the server's text, and 0 falls through to the copy below.
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinksGetItemRep
                {
                    dlinkguid = oRep.dlinkguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinksFindReq and returns the reply's dlinkguid field.
        /// </summary>
        public Public.DLinksFindRep DLinksFind(string token, string serverUrl, DLinksFindReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinksFind", strReq);
                Internal.DLinksFindRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinksFindRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinksFindRep
                {
                    dlinkguid = oRep.dlinkguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinksAddNewExReq, posts it to "dlinksaddnewex" and returns dlinkguid.
        /// </summary>
        public Public.DLinksAddNewExRep DLinksAddNewEx(string token, string serverUrl, DLinksAddNewExReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinksAddNewEx", strReq);
                Internal.DLinksAddNewExRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinksAddNewExRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinksAddNewExRep
                {
                    dlinkguid = oRep.dlinkguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLinksRemoveReq; the reply is read only for its error number.
        /// </summary>
        public void DLinksRemove(string token, string serverUrl, DLinksRemoveReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinksRemove", strReq);
                Internal.DLinksRemoveRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinksRemoveRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinksGetServPrcNameReq and returns name.
        /// </summary>
        public Public.DLinksGetServPrcNameRep DLinksGetServPrcName(string token, string serverUrl, DLinksGetServPrcNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinksGetServPrcName", strReq);
                Internal.DLinksGetServPrcNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinksGetServPrcNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinksGetServPrcNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }



        /// <summary>
        /// Serializes DLinkGetConnStrReq and returns cs as delivered. Note the route spelling
        /// "ConnStr", as against "ConnString" in the DLGroup methods.
        /// </summary>
        public Public.DLinkGetConnStrRep DLinkGetConnStr(string token, string serverUrl, DLinkGetConnStrReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetConnStr", strReq);
                Internal.DLinkGetConnStrRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetConnStrRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetConnStrRep
                {
                    cs = oRep.cs
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetNameReq and returns name. DLinkPutName is the matching write.
        /// </summary>
        public Public.DLinkGetNameRep DLinkGetName(string token, string serverUrl, DLinkGetNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetName", strReq);
                Internal.DLinkGetNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLinkPutNameReq and throws when the reply's error number is non-zero.
        /// </summary>
        public void DLinkPutName(string token, string serverUrl, DLinkPutNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutName", strReq);
                Internal.DLinkPutNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetDBAccountsReq and returns dbaccountsguid.
        /// </summary>
        public Public.DLinkGetDBAccountsRep DLinkGetDBAccounts(string token, string serverUrl, DLinkGetDBAccountsReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetDBAccounts", strReq);
                Internal.DLinkGetDBAccountsRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetDBAccountsRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetDBAccountsRep
                {
                    dbaccountsguid = oRep.dbaccountsguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetConnStrDBAReq and returns cs. It posts to "dlinkgetconnstrdba", which
        /// is distinct from the DBO variant below.
        /// </summary>
        public Public.DLinkGetConnStrDBARep DLinkGetConnStrDBA(string token, string serverUrl, DLinkGetConnStrDBAReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetConnStrDBA", strReq);
                Internal.DLinkGetConnStrDBARep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetConnStrDBARep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetConnStrDBARep
                {
                    cs = oRep.cs
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetConnStrDBOReq and returns the reply's cs field.
        /// </summary>
        public Public.DLinkGetConnStrDBORep DLinkGetConnStrDBO(string token, string serverUrl, DLinkGetConnStrDBOReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetConnStrDBO", strReq);
                Internal.DLinkGetConnStrDBORep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetConnStrDBORep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetConnStrDBORep
                {
                    cs = oRep.cs
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetProviderReq and returns provider. DLinkPutProvider below is its write
        /// counterpart.
        /// </summary>
        public Public.DLinkGetProviderRep DLinkGetProvider(string token, string serverUrl, DLinkGetProviderReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetProvider", strReq);
                Internal.DLinkGetProviderRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetProviderRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetProviderRep
                {
                    provider = oRep.provider
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLinkPutProviderReq; success is simply the absence of an exception.
        /// </summary>
        public void DLinkPutProvider(string token, string serverUrl, DLinkPutProviderReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutProvider", strReq);
                Internal.DLinkPutProviderRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutProviderRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetDataSourceReq and returns the reply's datasource field.
        /// </summary>
        public Public.DLinkGetDataSourceRep DLinkGetDataSource(string token, string serverUrl, DLinkGetDataSourceReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetDataSource", strReq);
                Internal.DLinkGetDataSourceRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetDataSourceRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetDataSourceRep
                {
                    datasource = oRep.datasource
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLinkPutDataSourceReq, posts it to "dlinkputdatasource" and checks the
        /// error number.
        /// </summary>
        public void DLinkPutDataSource(string token, string serverUrl, DLinkPutDataSourceReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutDataSource", strReq);
                Internal.DLinkPutDataSourceRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutDataSourceRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetInitCatalogReq and returns initcatalog.
        /// </summary>
        public Public.DLinkGetInitCatalogRep DLinkGetInitCatalog(string token, string serverUrl, DLinkGetInitCatalogReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetInitCatalog", strReq);
                Internal.DLinkGetInitCatalogRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetInitCatalogRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetInitCatalogRep
                {
                    initcatalog = oRep.initcatalog
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void write counterpart of DLinkGetInitCatalog, built on DLinkPutInitCatalogReq.
        /// </summary>
        public void DLinkPutInitCatalog(string token, string serverUrl, DLinkPutInitCatalogReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutInitCatalog", strReq);
                Internal.DLinkPutInitCatalogRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutInitCatalogRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetDSNReq and returns the reply's dsn field.
        /// </summary>
        public Public.DLinkGetDSNRep DLinkGetDSN(string token, string serverUrl, DLinkGetDSNReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetDSN", strReq);
                Internal.DLinkGetDSNRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetDSNRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetDSNRep
                {
                    dsn = oRep.dsn
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLinkPutDSNReq and throws with the server's description on failure.
        /// </summary>
        public void DLinkPutDSN(string token, string serverUrl, DLinkPutDSNReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutDSN", strReq);
                Internal.DLinkPutDSNRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutDSNRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetServerVersionReq and returns serverversion. XDLOVersion is a separate
        /// call with its own route.
        /// </summary>
        public Public.DLinkGetServerVersionRep DLinkGetServerVersion(string token, string serverUrl, DLinkGetServerVersionReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetServerVersion", strReq);
                Internal.DLinkGetServerVersionRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetServerVersionRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetServerVersionRep
                {
                    serverversion = oRep.serverversion
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLinkPutServerVersionReq and sends it to "dlinkputserverversion".
        /// </summary>
        public void DLinkPutServerVersion(string token, string serverUrl, DLinkPutServerVersionReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutServerVersion", strReq);
                Internal.DLinkPutServerVersionRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutServerVersionRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetODBCDriverReq and returns odbcdriver.
        /// </summary>
        public Public.DLinkGetODBCDriverRep DLinkGetODBCDriver(string token, string serverUrl, DLinkGetODBCDriverReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetODBCDriver", strReq);
                Internal.DLinkGetODBCDriverRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetODBCDriverRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetODBCDriverRep
                {
                    odbcdriver = oRep.odbcdriver
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLinkPutODBCDriverReq and checks only the error number.
        /// </summary>
        public void DLinkPutODBCDriver(string token, string serverUrl, DLinkPutODBCDriverReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutODBCDriver", strReq);
                Internal.DLinkPutODBCDriverRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutODBCDriverRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetIsODBCReq and returns isodbc. A service error throws, so a false
        /// value always comes from a successful reply.
        /// </summary>
        public Public.DLinkGetIsODBCRep DLinkGetIsODBC(string token, string serverUrl, DLinkGetIsODBCReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetIsODBC", strReq);
                Internal.DLinkGetIsODBCRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetIsODBCRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetIsODBCRep
                {
                    isodbc = oRep.isodbc
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void write counterpart of DLinkGetIsODBC, built on DLinkPutIsODBCReq.
        /// </summary>
        public void DLinkPutIsODBC(string token, string serverUrl, DLinkPutIsODBCReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutIsODBC", strReq);
                Internal.DLinkPutIsODBCRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutIsODBCRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetIsAvailabilityGroupReq. The value returned is the reply field named
        /// isavailable, not one named after the route.
        /// </summary>
        public Public.DLinkGetIsAvailabilityGroupRep DLinkGetIsAvailabilityGroup(string token, string serverUrl, DLinkGetIsAvailabilityGroupReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetIsAvailabilityGroup", strReq);
                Internal.DLinkGetIsAvailabilityGroupRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetIsAvailabilityGroupRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                // Only isavailable is copied; the returned object's member name differs from the
                // operation name, so look for isavailable when reading the result.
                return new Public.DLinkGetIsAvailabilityGroupRep
                {
                    isavailable = oRep.isavailable
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLinkPutIsAvailabilityGroupReq and throws on a non-zero error number.
        /// </summary>
        public void DLinkPutIsAvailabilityGroup(string token, string serverUrl, DLinkPutIsAvailabilityGroupReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutIsAvailabilityGroup", strReq);
                Internal.DLinkPutIsAvailabilityGroupRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutIsAvailabilityGroupRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetExtraParametersReq and returns the reply's parameters field exactly
        /// as deserialized.
        /// </summary>
        public Public.DLinkGetExtraParametersRep DLinkGetExtraParameters(string token, string serverUrl, DLinkGetExtraParametersReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetExtraParameters", strReq);
                Internal.DLinkGetExtraParametersRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetExtraParametersRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetExtraParametersRep
                {
                    parameters = oRep.parameters
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DLinkPutExtraParametersReq and posts it to "dlinkputextraparameters".
        /// </summary>
        public void DLinkPutExtraParameters(string token, string serverUrl, DLinkPutExtraParametersReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkPutExtraParameters", strReq);
                Internal.DLinkPutExtraParametersRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkPutExtraParametersRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetServPrcNameReq and returns name; it is a different route from
        /// DLinksGetServPrcName above.
        /// </summary>
        public Public.DLinkGetServPrcNameRep DLinkGetServPrcName(string token, string serverUrl, DLinkGetServPrcNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetServPrcName", strReq);
                Internal.DLinkGetServPrcNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetServPrcNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetServPrcNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetDSNCSReq and returns cs. This is one of three DSNCS routes that
        /// differ only in their name suffix.
        /// </summary>
        public Public.DLinkGetDSNCSRep DLinkGetDSNCS(string token, string serverUrl, DLinkGetDSNCSReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetDSNCS", strReq);
                Internal.DLinkGetDSNCSRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetDSNCSRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetDSNCSRep
                {
                    cs = oRep.cs
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetDSNCSDBAReq and returns cs from "dlinkgetdsncsdba".
        /// </summary>
        public Public.DLinkGetDSNCSDBARep DLinkGetDSNCSDBA(string token, string serverUrl, DLinkGetDSNCSDBAReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetDSNCSDBA", strReq);
                Internal.DLinkGetDSNCSDBARep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetDSNCSDBARep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetDSNCSDBARep
                {
                    cs = oRep.cs
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetDSNCSDBOReq and returns cs from "dlinkgetdsncsdbo".
        /// </summary>
        public Public.DLinkGetDSNCSDBORep DLinkGetDSNCSDBO(string token, string serverUrl, DLinkGetDSNCSDBOReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetDSNCSDBO", strReq);
                Internal.DLinkGetDSNCSDBORep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetDSNCSDBORep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetDSNCSDBORep
                {
                    cs = oRep.cs
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DLinkGetIsClientDBOReq and returns the reply field isclient.
        /// </summary>
        public Public.DLinkGetIsClientDBORep DLinkGetIsClientDBO(string token, string serverUrl, DLinkGetIsClientDBOReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DLinkGetIsClientDBO", strReq);
                Internal.DLinkGetIsClientDBORep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DLinkGetIsClientDBORep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DLinkGetIsClientDBORep
                {
                    isclient = oRep.isclient
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountsGetItemReq and returns dbaccountguid, the same field that
        /// DBAccountsAddNew and DBAccountsFind return.
        /// </summary>
        public Public.DBAccountsGetItemRep DBAccountsGetItem(string token, string serverUrl, DBAccountsGetItemReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountsGetItem", strReq);
                Internal.DBAccountsGetItemRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountsGetItemRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountsGetItemRep
                {
                    dbaccountguid = oRep.dbaccountguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountsGetCountReq and returns count as sent by the service.
        /// </summary>
        public Public.DBAccountsGetCountRep DBAccountsGetCount(string token, string serverUrl, DBAccountsGetCountReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountsGetCount", strReq);
                Internal.DBAccountsGetCountRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountsGetCountRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountsGetCountRep
                {
                    count = oRep.count
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountsAddNewReq and returns the dbaccountguid found in the reply.
        /// </summary>
        public Public.DBAccountsAddNewRep DBAccountsAddNew(string token, string serverUrl, DBAccountsAddNewReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountsAddNew", strReq);
                Internal.DBAccountsAddNewRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountsAddNewRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountsAddNewRep
                {
                    dbaccountguid = oRep.dbaccountguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DBAccountsRemoveReq and throws with the server's description if removal
        /// is reported as failed.
        /// </summary>
        public void DBAccountsRemove(string token, string serverUrl, DBAccountsRemoveReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountsRemove", strReq);
                Internal.DBAccountsRemoveRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountsRemoveRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountsFindReq and returns dbaccountguid. A failed lookup reported by the
        /// service throws rather than returning an empty value.
        /// </summary>
        public Public.DBAccountsFindRep DBAccountsFind(string token, string serverUrl, DBAccountsFindReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountsFind", strReq);
                Internal.DBAccountsFindRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountsFindRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountsFindRep
                {
                    dbaccountguid = oRep.dbaccountguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountsGetServPrcNameReq and returns name. DBAccountGetServPrcName further
        /// down is a separate route.
        /// </summary>
        public Public.DBAccountsGetServPrcNameRep DBAccountsGetServPrcName(string token, string serverUrl, DBAccountsGetServPrcNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountsGetServPrcName", strReq);
                Internal.DBAccountsGetServPrcNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountsGetServPrcNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountsGetServPrcNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountGetNameReq and returns name. DBAccountPutName is its write
        /// counterpart.
        /// </summary>
        public Public.DBAccountGetNameRep DBAccountGetName(string token, string serverUrl, DBAccountGetNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountGetName", strReq);
                Internal.DBAccountGetNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountGetNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountGetNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DBAccountPutNameReq and checks the reply's error number.
        /// </summary>
        public void DBAccountPutName(string token, string serverUrl, DBAccountPutNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountPutName", strReq);
                Internal.DBAccountPutNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountPutNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountGetUserReq and returns the reply's user field.
        /// </summary>
        public Public.DBAccountGetUserRep DBAccountGetUser(string token, string serverUrl, DBAccountGetUserReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountGetUser", strReq);
                Internal.DBAccountGetUserRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountGetUserRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountGetUserRep
                {
                    user = oRep.user
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DBAccountPutUserReq and posts it to "dbaccountputuser".
        /// </summary>
        public void DBAccountPutUser(string token, string serverUrl, DBAccountPutUserReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountPutUser", strReq);
                Internal.DBAccountPutUserRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountPutUserRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountGetPasswordReq and returns the password field exactly as it arrived
        /// in the JSON reply; this class applies no transformation to it.
        /// </summary>
        public Public.DBAccountGetPasswordRep DBAccountGetPassword(string token, string serverUrl, DBAccountGetPasswordReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountGetPassword", strReq);
                Internal.DBAccountGetPasswordRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountGetPasswordRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountGetPasswordRep
                {
                    password = oRep.password
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DBAccountPutPasswordReq, so the value travels inside the JSON body over
        /// whatever scheme serverUrl uses.
        /// </summary>
        public void DBAccountPutPassword(string token, string serverUrl, DBAccountPutPasswordReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountPutPassword", strReq);
                Internal.DBAccountPutPasswordRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountPutPasswordRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void despite the AddNew in its name: it serializes DBAccountAddNewRefReq, and unlike the
        /// other AddNew methods it returns no identifier from the reply.
        /// </summary>
        public void DBAccountAddNewRef(string token, string serverUrl, DBAccountAddNewRefReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountAddNewRef", strReq);
                Internal.DBAccountAddNewRefRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountAddNewRefRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountIsRefPresentReq and returns ispresent.
        /// </summary>
        public Public.DBAccountIsRefPresentRep DBAccountIsRefPresent(string token, string serverUrl, DBAccountIsRefPresentReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountIsRefPresent", strReq);
                Internal.DBAccountIsRefPresentRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountIsRefPresentRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountIsRefPresentRep
                {
                    ispresent = oRep.ispresent
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountGetAuthorizationTypeReq and returns the reply's type field without
        /// interpreting it.
        /// </summary>
        public Public.DBAccountGetAuthorizationTypeRep DBAccountGetAuthorizationType(string token, string serverUrl, DBAccountGetAuthorizationTypeReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountGetAuthorizationType", strReq);
                Internal.DBAccountGetAuthorizationTypeRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountGetAuthorizationTypeRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountGetAuthorizationTypeRep
                {
                    type = oRep.type
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes DBAccountPutAuthorizationTypeReq and throws on a non-zero error number.
        /// </summary>
        public void DBAccountPutAuthorizationType(string token, string serverUrl, DBAccountPutAuthorizationTypeReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountPutAuthorizationType", strReq);
                Internal.DBAccountPutAuthorizationTypeRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountPutAuthorizationTypeRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes DBAccountGetReferencesReq and returns referencesguid, which is the handle the
        /// References methods below operate with.
        /// </summary>
        public Public.DBAccountGetReferencesRep DBAccountGetReferences(string token, string serverUrl, DBAccountGetReferencesReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountGetReferences", strReq);
                Internal.DBAccountGetReferencesRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountGetReferencesRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountGetReferencesRep
                {
                    referencesguid = oRep.referencesguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }


        /// <summary>
        /// Serializes DBAccountGetServPrcNameReq and returns name from "dbaccountgetservprcname".
        /// </summary>
        public Public.DBAccountGetServPrcNameRep DBAccountGetServPrcName(string token, string serverUrl, DBAccountGetServPrcNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/DBAccountGetServPrcName", strReq);
                Internal.DBAccountGetServPrcNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.DBAccountGetServPrcNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.DBAccountGetServPrcNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes ReferencesGetItemReq and returns ntaccountguid, not a reference-specific
        /// field.
        /// </summary>
        public Public.ReferencesGetItemRep ReferencesGetItem(string token, string serverUrl, ReferencesGetItemReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/ReferencesGetItem", strReq);
                Internal.ReferencesGetItemRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.ReferencesGetItemRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.ReferencesGetItemRep
                {
                    ntaccountguid = oRep.ntaccountguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes ReferencesGetCountReq and returns count.
        /// </summary>
        public Public.ReferencesGetCountRep ReferencesGetCount(string token, string serverUrl, ReferencesGetCountReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/ReferencesGetCount", strReq);
                Internal.ReferencesGetCountRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.ReferencesGetCountRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.ReferencesGetCountRep
                {
                    count = oRep.count
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes ReferencesAddNewReq and, unlike NTAccountsAddNew, returns no
        /// identifier.
        /// </summary>
        public void ReferencesAddNew(string token, string serverUrl, ReferencesAddNewReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/ReferencesAddNew", strReq);
                Internal.ReferencesAddNewRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.ReferencesAddNewRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes ReferencesRemoveReq and checks only the error number.
        /// </summary>
        public void ReferencesRemove(string token, string serverUrl, ReferencesRemoveReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/ReferencesRemove", strReq);
                Internal.ReferencesRemoveRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.ReferencesRemoveRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes ReferencesFindReq and returns ntaccountguid, the same field that
        /// ReferencesGetItem returns.
        /// </summary>
        public Public.ReferencesFindRep ReferencesFind(string token, string serverUrl, ReferencesFindReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/ReferencesFind", strReq);
                Internal.ReferencesFindRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.ReferencesFindRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.ReferencesFindRep
                {
                    ntaccountguid = oRep.ntaccountguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes NTAccountsGetItemReq and returns ntaccountguid.
        /// </summary>
        public Public.NTAccountsGetItemRep NTAccountsGetItem(string token, string serverUrl, NTAccountsGetItemReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountsGetItem", strReq);
                Internal.NTAccountsGetItemRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountsGetItemRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.NTAccountsGetItemRep
                {
                    ntaccountguid = oRep.ntaccountguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes NTAccountsGetCountReq and returns the reply's count field.
        /// </summary>
        public Public.NTAccountsGetCountRep NTAccountsGetCount(string token, string serverUrl, NTAccountsGetCountReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountsGetCount", strReq);
                Internal.NTAccountsGetCountRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountsGetCountRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.NTAccountsGetCountRep
                {
                    count = oRep.count
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes NTAccountsAddNewReq and returns the ntaccountguid found in the reply.
        /// </summary>
        public Public.NTAccountsAddNewRep NTAccountsAddNew(string token, string serverUrl, NTAccountsAddNewReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountsAddNew", strReq);
                Internal.NTAccountsAddNewRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountsAddNewRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.NTAccountsAddNewRep
                {
                    ntaccountguid = oRep.ntaccountguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes NTAccountsRemoveReq and posts it to "ntaccountsremove".
        /// </summary>
        public void NTAccountsRemove(string token, string serverUrl, NTAccountsRemoveReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountsRemove", strReq);
                Internal.NTAccountsRemoveRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountsRemoveRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes NTAccountsFindReq and returns ntaccountguid.
        /// </summary>
        public Public.NTAccountsFindRep NTAccountsFind(string token, string serverUrl, NTAccountsFindReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountsFind", strReq);
                Internal.NTAccountsFindRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountsFindRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.NTAccountsFindRep
                {
                    ntaccountguid = oRep.ntaccountguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }


        /// <summary>
        /// Serializes NTAccountsAddNewGroupReq and returns ntaccountguid, the same field that
        /// NTAccountsAddNew returns; it is a separate route from NTAccountsAddNew.
        /// </summary>
        public Public.NTAccountsAddNewGroupRep NTAccountsAddNewGroup(string token, string serverUrl, NTAccountsAddNewGroupReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountsAddNewGroup", strReq);
                Internal.NTAccountsAddNewGroupRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountsAddNewGroupRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.NTAccountsAddNewGroupRep
                {
                    ntaccountguid = oRep.ntaccountguid
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes NTAccountGetNameReq and returns name. NTAccountPutName is its write
        /// counterpart.
        /// </summary>
        public Public.NTAccountGetNameRep NTAccountGetName(string token, string serverUrl, NTAccountGetNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountGetName", strReq);
                Internal.NTAccountGetNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountGetNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.NTAccountGetNameRep
                {
                    name = oRep.name
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Void: serializes NTAccountPutNameReq and throws with the server's description on
        /// failure.
        /// </summary>
        public void NTAccountPutName(string token, string serverUrl, NTAccountPutNameReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountPutName", strReq);
                Internal.NTAccountPutNameRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountPutNameRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes NTAccountIsGrantedToWriteReq and returns isgranted. It differs from
        /// DLGroupsIsNTUserGrantedToWrite by route and request type.
        /// </summary>
        public Public.NTAccountIsGrantedToWriteRep NTAccountIsGrantedToWrite(string token, string serverUrl, NTAccountIsGrantedToWriteReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountIsGrantedToWrite", strReq);
                Internal.NTAccountIsGrantedToWriteRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountIsGrantedToWriteRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.NTAccountIsGrantedToWriteRep
                {
                    isgranted = oRep.isgranted
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }       


        /// <summary>
        /// Void: serializes NTAccountChangeWriteAccessReq. The new access state is not returned, so
        /// reading it back takes a separate NTAccountIsGrantedToWrite call.
        /// </summary>
        public void NTAccountChangeWriteAccess(string token, string serverUrl, NTAccountChangeWriteAccessReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountChangeWriteAccess", strReq);
                Internal.NTAccountChangeWriteAccessRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountChangeWriteAccessRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }


        /// <summary>
        /// Serializes NTAccountGetIsNTGroupReq and returns the reply's isntgroup field.
        /// </summary>
        public Public.NTAccountGetIsNTGroupRep NTAccountGetIsNTGroup(string token, string serverUrl, NTAccountGetIsNTGroupReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountGetIsNTGroup", strReq);
                Internal.NTAccountGetIsNTGroupRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountGetIsNTGroupRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.NTAccountGetIsNTGroupRep
                {
                    isntgroup = oRep.isntgroup
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Serializes NTAccountGetParentNtGroupReq and returns parent. It is the last operation
        /// here, and it follows the same throw-on-non-zero and wrap-on-failure pattern as the
        /// others.
        /// </summary>
        public Public.NTAccountGetParentNtGroupRep NTAccountGetParentNtGroup(string token, string serverUrl, NTAccountGetParentNtGroupReq p_oReq)
        {
            try
            {
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                string strResult = this.SendRequest(token, serverUrl + "/XDLO/NTAccountGetParentNtGroup", strReq);
                Internal.NTAccountGetParentNtGroupRep oRep =
                    m_oJsonSerializer.Deserialize<Internal.NTAccountGetParentNtGroupRep>(strResult);

                if (oRep.error.number != 0)
                {
                    throw new Exception(oRep.error.description);
                }
                return new Public.NTAccountGetParentNtGroupRep
                {
                    parent = oRep.parent
                };
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }

    }
}
