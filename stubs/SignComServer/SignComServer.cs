// Stand-in for the two outside servers the SIGN (/DTSSIGN) and TRANSPORT (/LORDENEX) services forward
// to over HTTP: the signature server (http_servicehost_SXSAPDSServer_priv of Belmemex.client.dll.config,
// POST /PDSPROD/<action> and /PDSADMIN/<action>) and the communication server
// (http_servicehost_SXSABCPServer_priv, POST /BCPPROD/<action> and /BCPADMIN/<action>). One small local
// program plays both. Each call carries the SageAuth/SageUser/SageWkGrp headers and the operation's request
// as JSON; the answer is the JSON of the operation's reply (its *Rep class, with "error").
// It keeps what it is sent, per server and workgroup, in memory while it runs:
//   - files to sign (addfile): listed to sign (filelist TOSIGN), signed (filesign), sent (filesend),
//     refused, archived, purged, followed (followfile), and their monitoring rows (hstfilelist,
//     hststatuslist, hstloglist) and history rows (PDSADMIN hstlist, hstfilters, delhst), and the board
//     statistics computed from them (boardstatvolume, boardstatgraph);
//   - EBICS user ids with their certificates (certificateebicssendh3k initialises one, certificateebicsupdate
//     renews it, certificateebicsrevoke removes it; certificateebicslist lists them with their contracts);
//   - transport jobs (sendfile): an id, followed (followfile), listed (comlist), received
//     (getfilereceived: no bank is reached, the file comes back as the bank got it), history (admhstlist);
//   - every other entity through one generic store, by the action's name: <x>create / save<x> / <x>save /
//     <x>add create, <x>update updates, <x>delete / del<x> / <x>del delete, <x>list lists,
//     <x>get / <x>getdata / get<x> read, start<x> / stop<x> / <x>status a state; administration writes
//     are kept as log rows (loglist, logfilters, dellog).
// Signing checks no certificate or password and sending reaches no bank: the stand-in only keeps states.
//   mono SignComServer.exe [http://localhost:8090/]
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace SignComServer
{
    public class SignComServer : IDisposable
    {
        private readonly HttpListener m_oListener = new HttpListener();
        private readonly JavaScriptSerializer m_oJson = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };
        // server ("PDS" or "BCP") + workgroup -> entity -> items
        private readonly Dictionary<string, Dictionary<string, List<Dictionary<string, object>>>> m_dicStores = new Dictionary<string, Dictionary<string, List<Dictionary<string, object>>>>();
        private int m_iCounter;
        private int m_iReference;
        public readonly string Prefix;

        // Reply field holding the items of a list action, where it is not "list".
        private static readonly Dictionary<string, string> s_dicListFields = new Dictionary<string, string>
        {
            { "clientlist", "listitem" }, { "contractlist", "listitem" }, { "servicelist", "listitem" }, { "partnerlist", "listitem" },
            { "signatorylist", "signatorylist" }, { "signatorygrplist", "signatorygrplist" }, { "boardlist", "boards" },
            { "workflowlist", "workflowlist" }, { "translist", "translist" }, { "sesconnlist", "sessions" },
        };

        // Request field -> item field, per entity, where the item a list gives back names it otherwise.
        private static readonly Dictionary<string, Dictionary<string, string>> s_dicRenames = new Dictionary<string, Dictionary<string, string>>
        {
            { "signatorygrp", new Dictionary<string, string> { { "groupcode", "name" }, { "signlist", "signers" }, { "signcode", "code" }, { "security", "typesec" }, { "identification", "id" } } },
            { "se", new Dictionary<string, string> { { "session", "alias" } } },
        };

        // Fields naming an item, in the order they are looked for.
        private static readonly string[] s_arrKeys = { "alias", "code", "name", "id", "guid", "reference", "tenant", "type" };

        public static void Main(string[] args)
        {
            using (SignComServer oServer = new SignComServer(args.Length > 0 ? args[0] : "http://localhost:8090/"))
            {
                Console.WriteLine("Signature and communication server on " + oServer.Prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public SignComServer(string p_strPrefix)
        {
            Prefix = p_strPrefix.EndsWith("/") ? p_strPrefix : p_strPrefix + "/";
            m_oListener.Prefixes.Add(Prefix);
            m_oListener.Start();
            m_oListener.BeginGetContext(OnRequest, null);
        }

        public void Dispose()
        {
            m_oListener.Close();
        }

        private void OnRequest(IAsyncResult p_oResult)
        {
            HttpListenerContext oCtx;
            try { oCtx = m_oListener.EndGetContext(p_oResult); }
            catch (Exception) { return; }
            m_oListener.BeginGetContext(OnRequest, null);
            int iStatus = 200;
            string strReply;
            try
            {
                string strBody = new StreamReader(oCtx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                // <prefix>[...]/<PDSPROD|PDSADMIN|BCPPROD|BCPADMIN>/<action>[/<argument>]
                string[] arrPath = oCtx.Request.Url.AbsolutePath.Trim('/').Split('/');
                int iArea = Array.FindIndex(arrPath, s => s == "PDSPROD" || s == "PDSADMIN" || s == "BCPPROD" || s == "BCPADMIN");
                string strUser = oCtx.Request.Headers["SageUser"], strWkGrp = oCtx.Request.Headers["SageWkGrp"];
                if (iArea < 0 || iArea + 1 >= arrPath.Length || oCtx.Request.HttpMethod != "POST")
                {
                    iStatus = 404;
                    strReply = "";
                }
                else if (string.IsNullOrEmpty(strUser) || string.IsNullOrEmpty(strWkGrp) || string.IsNullOrEmpty(oCtx.Request.Headers["SageAuth"]))
                {
                    iStatus = 403;
                    strReply = "";
                }
                else
                {
                    var oReq = string.IsNullOrWhiteSpace(strBody) ? new Dictionary<string, object>() : m_oJson.Deserialize<Dictionary<string, object>>(strBody);
                    var oCall = new Call
                    {
                        Area = arrPath[iArea], Action = arrPath[iArea + 1].ToLowerInvariant(), Argument = iArea + 2 < arrPath.Length ? arrPath[iArea + 2] : null,
                        User = strUser, Machine = oCtx.Request.RemoteEndPoint.Address.ToString(), Req = oReq ?? new Dictionary<string, object>()
                    };
                    lock (m_dicStores)
                    {
                        string strStore = oCall.Area.Substring(0, 3) + "|" + strWkGrp;
                        if (!m_dicStores.TryGetValue(strStore, out oCall.Store))
                            m_dicStores[strStore] = oCall.Store = new Dictionary<string, List<Dictionary<string, object>>>();
                        oCall.Sessions = Items(Store("BCP|" + strWkGrp), "se");
                        strReply = m_oJson.Serialize(Handle(oCall));
                    }
                }
            }
            catch (Exception ex)
            {
                iStatus = 500;
                strReply = "";
                Console.WriteLine("SignComServer: " + ex);
            }
            try
            {
                byte[] arrBody = Encoding.UTF8.GetBytes(strReply);
                oCtx.Response.StatusCode = iStatus;
                oCtx.Response.ContentType = "application/json";
                oCtx.Response.ContentLength64 = arrBody.Length;
                oCtx.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
                oCtx.Response.Close();
            }
            catch (Exception) { }
        }

        private class Call
        {
            public string Area, Action, Argument, User, Machine;
            public Dictionary<string, object> Req;
            public Dictionary<string, List<Dictionary<string, object>>> Store;
            public List<Dictionary<string, object>> Sessions;
        }

        private Dictionary<string, List<Dictionary<string, object>>> Store(string p_strKey)
        {
            Dictionary<string, List<Dictionary<string, object>>> dicStore;
            if (!m_dicStores.TryGetValue(p_strKey, out dicStore))
                m_dicStores[p_strKey] = dicStore = new Dictionary<string, List<Dictionary<string, object>>>();
            return dicStore;
        }

        private static List<Dictionary<string, object>> Items(Dictionary<string, List<Dictionary<string, object>>> p_dicStore, string p_strEntity)
        {
            List<Dictionary<string, object>> lstItems;
            if (!p_dicStore.TryGetValue(p_strEntity, out lstItems))
                p_dicStore[p_strEntity] = lstItems = new List<Dictionary<string, object>>();
            return lstItems;
        }

        private static Dictionary<string, object> Reply(int p_iError = 0, string p_strDescription = "")
        {
            return new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "number", p_iError }, { "description", p_strDescription } } } };
        }

        private static string Str(Dictionary<string, object> p_oItem, string p_strField)
        {
            object oValue;
            return p_oItem != null && p_oItem.TryGetValue(p_strField, out oValue) && oValue != null && !(oValue is IDictionary) && !(oValue is IList) ? Convert.ToString(oValue, System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        private static bool Bool(Dictionary<string, object> p_oItem, string p_strField)
        {
            object oValue;
            return p_oItem.TryGetValue(p_strField, out oValue) && oValue is bool && (bool)oValue;
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private object Handle(Call p_oCall)
        {
            switch (p_oCall.Area + "/" + p_oCall.Action)
            {
                case "PDSPROD/addfile": return AddFile(p_oCall, "_file", "TOSIGN");
                case "BCPPROD/sendfile": return AddFile(p_oCall, "_job", "SENT");
                case "PDSPROD/filelist": return FileList(p_oCall);
                case "PDSPROD/filesign": return FileChange(p_oCall, "TOSIGN", "SIGNED");
                case "PDSPROD/filesend": return FileChange(p_oCall, "SIGNED", "SENT");
                case "PDSPROD/filerefuse": return FileChange(p_oCall, "TOSIGN", "REFUSED");
                case "PDSPROD/filearchive":
                case "PDSPROD/fileunlock":
                case "PDSPROD/filepurge":
                case "PDSPROD/fileafstatus":
                case "PDSPROD/filecheckcert": return FileChange(p_oCall, null, null);
                case "PDSPROD/followfile":
                case "BCPPROD/followfile": return FollowFile(p_oCall);
                case "PDSPROD/hstfilelist": return Listed(p_oCall, "hstfilelist", Files(p_oCall, "_file").Where(f => Matches(f, p_oCall.Req)).Select(Visible));
                case "PDSPROD/hststatuslist": return HstStatusList(p_oCall);
                case "PDSPROD/hstloglist":
                case "PDSADMIN/hstlist": return Listed(p_oCall, p_oCall.Action == "hstlist" ? "list" : "hstloglist", Items(p_oCall.Store, "hst").Where(h => Matches(h, p_oCall.Req)));
                case "PDSADMIN/loglist":
                case "BCPADMIN/admloglist": return Listed(p_oCall, "list", Items(p_oCall.Store, "log").Where(h => Matches(h, p_oCall.Req)));
                case "PDSADMIN/hstfilters":
                case "PDSADMIN/logfilters":
                case "BCPADMIN/admlogfilters": return Filters(p_oCall, p_oCall.Action == "hstfilters" ? "hst" : "log");
                case "PDSADMIN/delhst":
                case "PDSADMIN/dellog": return DeleteRows(p_oCall, p_oCall.Action.Substring(3));
                case "BCPPROD/comlist": return Listed(p_oCall, "comlist", Files(p_oCall, "_job").Where(j => Matches(j, p_oCall.Req)).Select(Com));
                case "BCPADMIN/admhstlist": return Listed(p_oCall, "list", Files(p_oCall, "_job").Where(j => Matches(j, p_oCall.Req)).Select(Com));
                case "BCPPROD/getfilereceived": return FileReceived(p_oCall);
                case "BCPPROD/seslist":
                case "PDSPROD/sesconnlist": return SessionList(p_oCall);
                case "PDSPROD/boardstatvolume": return BoardStatVolume(p_oCall);
                case "PDSPROD/boardstatgraph": return BoardStatGraph(p_oCall);
                case "PDSPROD/certificateebicspreinit":
                case "PDSPROD/certificateebicspreupdate": return EbicsSeal(p_oCall);
                case "PDSPROD/certificateebicssendh3k":
                case "PDSPROD/certificateebicsupdate": return EbicsInit(p_oCall);
                case "PDSPROD/certificateebicsrevoke": return EbicsRevoke(p_oCall);
                case "PDSPROD/certificateebicslist": return EbicsList(p_oCall);
            }
            return Generic(p_oCall);
        }

        // ---- files to sign (PDS) and transport jobs (BCP) ----

        private List<Dictionary<string, object>> Files(Call p_oCall, string p_strEntity)
        {
            return Items(p_oCall.Store, p_strEntity);
        }

        private object AddFile(Call p_oCall, string p_strEntity, string p_strState)
        {
            var oReq = p_oCall.Req;
            if (string.IsNullOrEmpty(Str(oReq, "filename")) || string.IsNullOrEmpty(Str(oReq, "filedata")))
                return Reply(1, "The file name and the file data are required.");
            var lstFiles = Files(p_oCall, p_strEntity);
            if (!Bool(oReq, "authdupfile") && lstFiles.Exists(f => Str(f, "filename") == Str(oReq, "filename") && Str(f, "filedata") == Str(oReq, "filedata")))
                return Reply(2, "The file " + Str(oReq, "filename") + " has already been sent.");
            string strId = Guid.NewGuid().ToString().ToUpperInvariant();
            string strRef = (++m_iReference).ToString();
            var oFile = new Dictionary<string, object>
            {
                { "id", strId }, { "guid", strId }, { "fileid", strId }, { "reference", strRef }, { "rid", strRef }, { "refext", Str(oReq, "reference") }, { "extref", Str(oReq, "reference") },
                { "depositdate", Now() }, { "bank", Str(oReq, "sessioncode") }, { "partner", Str(oReq, "sessioncode") }, { "session", Str(oReq, "sessioncode") },
                { "service", Str(oReq, "connectioncode") }, { "protocol", Str(oReq, "connectioncode") }, { "entity", Str(oReq, "application") }, { "client", Str(oReq, "application") },
                { "filename", Str(oReq, "filename") }, { "filedata", Str(oReq, "filedata") }, { "filedatacompression", Str(oReq, "filedatacompression") },
                { "signint", Bool(oReq, "useinternalworkflow") ? "1" : "0" }, { "arcflag", "0" }, { "nbtrn", "0" }, { "hasreject", "0" }, { "locktype", "" },
                { "states", new List<Dictionary<string, object>>() }
            };
            lstFiles.Add(oFile);
            SetState(p_oCall, oFile, p_strState);
            var oRep = Reply();
            oRep["id"] = strId;
            return oRep;
        }

        private void SetState(Call p_oCall, Dictionary<string, object> p_oFile, string p_strState)
        {
            p_oFile["status"] = p_oFile["state"] = p_strState;
            p_oFile["statusdate"] = Now();
            p_oFile["statuscode"] = p_strState == "REFUSED" ? 2 : 0;
            ((List<Dictionary<string, object>>)p_oFile["states"]).Add(new Dictionary<string, object>
            {
                { "id", p_oFile["id"] }, { "state", p_strState }, { "timestate", Now() }, { "reference", p_oFile["reference"] },
                { "status", p_strState }, { "status_date", Now() }, { "status_user", p_oCall.User }
            });
            Row(p_oCall, "hst", p_oCall.Action, (string)p_oFile["reference"], p_strState + " " + p_oFile["filename"]);
        }

        // A history (hst) or log row: the shapes of the history and log lists of both servers.
        private void Row(Call p_oCall, string p_strEntity, string p_strCommand, string p_strReference, string p_strInfos)
        {
            var lstRows = Items(p_oCall.Store, p_strEntity);
            lstRows.Add(new Dictionary<string, object>
            {
                { "id", (++m_iCounter).ToString() }, { "datecrea", Now() }, { "command", p_strCommand }, { "reference", p_strReference },
                { "type", p_strEntity == "hst" ? "FILE" : "ADMIN" }, { "user", p_oCall.User }, { "machine", p_oCall.Machine },
                { "application", p_oCall.Area }, { "module", p_oCall.Area }, { "infos", p_strInfos }, { "label", p_strInfos }
            });
        }

        private static Dictionary<string, object> Visible(Dictionary<string, object> p_oFile)
        {
            var oItem = new Dictionary<string, object>(p_oFile);
            oItem.Remove("filedata");
            oItem.Remove("states");
            return oItem;
        }

        private object FileList(Call p_oCall)
        {
            var oFilter = p_oCall.Req.ContainsKey("filter") ? p_oCall.Req["filter"] as Dictionary<string, object> : null;
            string strList = Str(oFilter, "typlist") ?? "TOSIGN";
            var lstFiles = Files(p_oCall, "_file").Where(f =>
                strList == "ARCHIVED" ? Str(f, "arcflag") != "0"
                : Str(f, "arcflag") == "0" && (strList == "TOSIGN" ? Str(f, "state") == "TOSIGN" : Str(f, "state") == "SIGNED" || Str(f, "state") == "SENT"));
            return Listed(p_oCall, "filelist", lstFiles.Where(f => Matches(f, p_oCall.Req)).Select(Visible));
        }

        // Files named by the request: references [{guid, reference}], id or reference.
        private List<Dictionary<string, object>> Named(Call p_oCall, string p_strEntity, out string p_strUnknown)
        {
            var lstNames = new List<string>();
            object oRefs;
            if (p_oCall.Req.TryGetValue("references", out oRefs) && oRefs is IList)
                foreach (object oRef in (IList)oRefs)
                    lstNames.Add(oRef is Dictionary<string, object> ? (Str((Dictionary<string, object>)oRef, "guid") ?? Str((Dictionary<string, object>)oRef, "reference")) : Convert.ToString(oRef));
            foreach (string strField in new[] { "id", "idjob", "reference" })
                if (lstNames.Count == 0 && Str(p_oCall.Req, strField) != null)
                    lstNames.Add(Str(p_oCall.Req, strField));
            if (lstNames.Count == 0 && p_oCall.Argument != null)
                lstNames.Add(p_oCall.Argument);
            var lstFiles = new List<Dictionary<string, object>>();
            p_strUnknown = lstNames.Count == 0 ? "" : null;
            foreach (string strName in lstNames)
            {
                var oFile = Files(p_oCall, p_strEntity).Find(f => string.Equals(Str(f, "guid"), strName, StringComparison.OrdinalIgnoreCase) || Str(f, "reference") == strName);
                if (oFile == null)
                    p_strUnknown = strName;
                else
                    lstFiles.Add(oFile);
            }
            return lstFiles;
        }

        private object FileChange(Call p_oCall, string p_strFrom, string p_strTo)
        {
            string strUnknown;
            var lstFiles = Named(p_oCall, "_file", out strUnknown);
            if (strUnknown != null)
                return Reply(3, "Unknown file " + strUnknown + ".");
            var oBad = lstFiles.Find(f => p_strFrom != null && Str(f, "state") != p_strFrom);
            if (oBad != null)
                return Reply(4, "The file " + oBad["reference"] + " is " + oBad["state"] + ", not " + p_strFrom + ".");
            if (p_oCall.Action == "filesign" && string.IsNullOrEmpty(Str(p_oCall.Req, "pwd")) && string.IsNullOrEmpty(Str(p_oCall.Req, "cn")) && !(p_oCall.Req.ContainsKey("signatures") && p_oCall.Req["signatures"] is IList))
                return Reply(5, "A password, a certificate or signatures are required to sign.");
            foreach (var oFile in lstFiles)
            {
                if (p_strTo != null)
                {
                    if (p_strTo == "SIGNED")
                        oFile["signinfos"] = new Dictionary<string, object> { { "signer", p_oCall.User }, { "date", Now() } };
                    SetState(p_oCall, oFile, p_strTo);
                }
                else if (p_oCall.Action == "filearchive")
                {
                    oFile["arcflag"] = Str(p_oCall.Req, "arcflag") ?? "1";
                    Row(p_oCall, "hst", p_oCall.Action, (string)oFile["reference"], "ARCHIVED " + oFile["filename"]);
                }
                else if (p_oCall.Action == "filepurge")
                {
                    Files(p_oCall, "_file").Remove(oFile);
                    Row(p_oCall, "hst", p_oCall.Action, (string)oFile["reference"], "PURGED " + oFile["filename"]);
                }
            }
            return Reply();
        }

        private object FollowFile(Call p_oCall)
        {
            string strUnknown;
            var lstFiles = Named(p_oCall, p_oCall.Area == "BCPPROD" ? "_job" : "_file", out strUnknown);
            if (strUnknown != null)
                return Reply(3, "Unknown file " + strUnknown + ".");
            var oFile = lstFiles[0];
            var oRep = Reply();
            oRep["rid"] = oFile["reference"];
            oRep["state"] = oFile["state"];
            oRep["refusals"] = Str(oFile, "state") == "REFUSED";
            oRep["rejects"] = false;
            if (Bool(p_oCall.Req, "reftfi"))
                oRep["reftfi"] = oFile["reference"];
            if (Bool(p_oCall.Req, "history"))
                oRep["status"] = oFile["states"];
            return oRep;
        }

        private object HstStatusList(Call p_oCall)
        {
            string strUnknown;
            var lstFiles = Named(p_oCall, "_file", out strUnknown);
            if (strUnknown != null)
                return Reply(3, "Unknown file " + strUnknown + ".");
            var oRep = Reply();
            oRep["hststatuslist"] = lstFiles[0]["states"];
            return oRep;
        }

        // One line of the transport monitor (comlist) and history (admhstlist).
        private static Dictionary<string, object> Com(Dictionary<string, object> p_oJob)
        {
            var oItem = Visible(p_oJob);
            oItem["date"] = p_oJob["statusdate"];
            oItem["request"] = p_oJob["filename"];
            oItem["filelength"] = (Str(p_oJob, "filedata") ?? "").Length * 3 / 4;
            oItem["recv"] = Str(p_oJob, "state") == "RECEIVED";
            return oItem;
        }

        private object FileReceived(Call p_oCall)
        {
            string strUnknown;
            var lstJobs = Named(p_oCall, "_job", out strUnknown);
            if (strUnknown != null)
                return Reply(3, "Unknown job " + strUnknown + ".");
            if (Str(lstJobs[0], "state") != "RECEIVED")
                SetState(p_oCall, lstJobs[0], "RECEIVED");
            var oRep = Reply();
            oRep["file"] = lstJobs[0]["filedata"];
            return oRep;
        }

        // Sessions of the communication server (BCPADMIN sessave) with their connections.
        private object SessionList(Call p_oCall)
        {
            var oRep = Reply();
            oRep["sessions"] = p_oCall.Sessions.Select(s => new Dictionary<string, object>
            {
                { "sessioncode", s["alias"] },
                { "connections", (s.ContainsKey("cnxs") && s["cnxs"] is IList ? ((IList)s["cnxs"]).OfType<Dictionary<string, object>>() : Enumerable.Empty<Dictionary<string, object>>())
                    .Select(c => new Dictionary<string, object> { { "conncode", Str(c, "alias") }, { "partnercode", s["alias"] } }).ToList() }
            }).ToList();
            return oRep;
        }

        // ---- signature board statistics, computed from the files kept ----

        // Start of a board period, as the transport board computes it (TRANSPORT.m_FromPeriod).
        private static DateTime PeriodStart(string p_strPeriod)
        {
            DateTime dtToday = DateTime.Today;
            switch (p_strPeriod)
            {
                case "TODAY": return dtToday;
                case "LAST30DAYS": return dtToday.AddDays(-29);
                case "LAST6MONTHS": return dtToday.AddDays(-182);
                case "LAST12MONTHS": return dtToday.AddDays(-364);
                case "THISWEEK": return dtToday.AddDays(dtToday.DayOfWeek == 0 ? -6 : -(int)dtToday.DayOfWeek + 1);
                case "THISMONTH": return new DateTime(dtToday.Year, dtToday.Month, 1);
                case "THISSEMESTER": return new DateTime(dtToday.Year, dtToday.Month > 6 ? 7 : 1, 1);
                case "THISYEAR": return new DateTime(dtToday.Year, 1, 1);
                default: return dtToday.AddDays(-6);
            }
        }

        // Files deposited from the start of the request's period.
        private List<Dictionary<string, object>> FilesOfPeriod(Call p_oCall)
        {
            DateTime dtFrom = PeriodStart(Str(p_oCall.Req, "period"));
            return Files(p_oCall, "_file").Where(f => DateTime.ParseExact(Str(f, "depositdate"), "yyyy-MM-dd HH:mm:ss", null) >= dtFrom).ToList();
        }

        // Files of one kind: SIGN to sign, SEND signed and to send, REJECTED refused, ARCHIVED archived,
        // others by their state; ...LOCKED those locked; spec narrows to internal or real signature,
        // partial or total rejection.
        private object BoardStatVolume(Call p_oCall)
        {
            string strType = Str(p_oCall.Req, "type") ?? "SIGN", strSpec = Str(p_oCall.Req, "spec");
            bool bLocked = strType.EndsWith("LOCKED");
            string strState = strType.Replace("LOCKED", "");
            strState = strState == "SIGN" ? "TOSIGN" : strState == "SEND" ? "SIGNED" : strState == "REJECTED" ? "REFUSED" : strState;
            var lstFiles = FilesOfPeriod(p_oCall).Where(f => strType == "ARCHIVED" ? Str(f, "arcflag") != "0"
                : Str(f, "arcflag") == "0" && (Str(f, "state") == strState || strType == "REJECTED" && Str(f, "hasreject") == "1") && (!bLocked || !string.IsNullOrEmpty(Str(f, "locktype"))))
                .Where(f => strSpec == "SIGNINTERNAL" ? Str(f, "signint") == "1" : strSpec == "SIGNREAL" ? Str(f, "signint") != "1"
                    : strSpec == "REJPARTIAL" ? Str(f, "hasreject") == "1" : strSpec != "REJTOTAL" || Str(f, "state") == "REFUSED").ToList();
            var oRep = Reply();
            // The files added carry no execution date nor amount: no alert, no total.
            oRep["data"] = new Dictionary<string, object> { { "nbfiles", lstFiles.Count.ToString() }, { "nbalert", "0" }, { "amountlist", "" } };
            return oRep;
        }

        // Files of the period by bank (by currency for VOLNBTRNCURR) and deposit day: their count for the
        // ...FILES... graphs, their transactions otherwise.
        private object BoardStatGraph(Call p_oCall)
        {
            string strType = Str(p_oCall.Req, "type") ?? "";
            var oRep = Reply();
            oRep["data"] = FilesOfPeriod(p_oCall)
                .GroupBy(f => new { group = (strType == "VOLNBTRNCURR" ? Str(f, "currency") : Str(f, "bank")) ?? "", datecrea = Str(f, "depositdate").Substring(0, 10) })
                .Select(g => new Dictionary<string, object> { { "group", g.Key.group }, { "datecrea", g.Key.datecrea },
                    { "nb", (strType.Contains("FILES") ? g.Count() : g.Sum(f => int.Parse(Str(f, "nbtrn") ?? "0"))).ToString() } }).ToList();
            return oRep;
        }

        // ---- EBICS user ids and their certificates ----

        private static string Seal(string p_strB64Cert)
        {
            using (var oSha = System.Security.Cryptography.SHA256.Create())
                return BitConverter.ToString(oSha.ComputeHash(Convert.FromBase64String(p_strB64Cert))).Replace("-", "");
        }

        private static Dictionary<string, object> UserId(List<Dictionary<string, object>> p_lstIds, Dictionary<string, object> p_oReq)
        {
            return p_lstIds.Find(u => Str(u, "partner") == Str(p_oReq, "partner") && Str(u, "vfs") == Str(p_oReq, "service") && Str(u, "vc") == Str(p_oReq, "client") && Str(u, "id") == Str(p_oReq, "userid"));
        }

        // preinit / preupdate: the seal of the certificate, for the initialisation letter.
        private object EbicsSeal(Call p_oCall)
        {
            string strCert = Str(p_oCall.Req, p_oCall.Action == "certificateebicspreinit" ? "b64cert" : "newb64cert");
            if (string.IsNullOrEmpty(strCert))
                return Reply(1, "The certificate is required.");
            if (p_oCall.Action == "certificateebicspreupdate" && UserId(Items(p_oCall.Store, "_ebics"), p_oCall.Req) == null)
                return Reply(3, "Unknown EBICS user id " + Str(p_oCall.Req, "userid") + ".");
            var oRep = Reply();
            oRep["sealandcerts"] = Seal(strCert);
            return oRep;
        }

        // sendh3k: the user id of the contract (partner, service, client) is initialised with its
        // signature certificate; update: it takes its new certificate. INI when only the signature
        // certificate is sent, H3K with the authentication and encryption ones.
        private object EbicsInit(Call p_oCall)
        {
            var lstIds = Items(p_oCall.Store, "_ebics");
            var oId = UserId(lstIds, p_oCall.Req);
            bool bUpdate = p_oCall.Action == "certificateebicsupdate";
            if (bUpdate && oId == null)
                return Reply(3, "Unknown EBICS user id " + Str(p_oCall.Req, "userid") + ".");
            if (!bUpdate && oId != null)
                return Reply(6, "The EBICS user id " + Str(p_oCall.Req, "userid") + " is already initialised.");
            if (oId == null)
                lstIds.Add(oId = new Dictionary<string, object> { { "partner", Str(p_oCall.Req, "partner") }, { "vfs", Str(p_oCall.Req, "service") }, { "vc", Str(p_oCall.Req, "client") }, { "id", Str(p_oCall.Req, "userid") } });
            oId["cn"] = Str(p_oCall.Req, bUpdate ? "newcn" : "cn");
            oId["b64cert"] = Str(p_oCall.Req, bUpdate ? "newb64cert" : "b64cert");
            oId["dateinit"] = Now();
            Row(p_oCall, "log", p_oCall.Action, Str(p_oCall.Req, "userid"), "EBICS user id " + Str(p_oCall.Req, "userid") + " " + oId["cn"]);
            var oRep = Reply();
            oRep["iniorh3k"] = !string.IsNullOrEmpty(Str(p_oCall.Req, "certauth")) && !string.IsNullOrEmpty(Str(p_oCall.Req, "certchif")) ? "H3K" : "INI";
            return oRep;
        }

        private object EbicsRevoke(Call p_oCall)
        {
            var lstIds = Items(p_oCall.Store, "_ebics");
            var oId = UserId(lstIds, p_oCall.Req);
            if (oId == null || Str(oId, "cn") != Str(p_oCall.Req, "cn"))
                return Reply(3, "Unknown EBICS user id " + Str(p_oCall.Req, "userid") + " of " + Str(p_oCall.Req, "cn") + ".");
            lstIds.Remove(oId);
            Row(p_oCall, "log", p_oCall.Action, Str(p_oCall.Req, "userid"), "EBICS user id " + Str(p_oCall.Req, "userid") + " revoked");
            return Reply();
        }

        // The user ids, their certificates and their EBICS contracts (a JSON list of partner, protocol,
        // vfs, vc).
        private object EbicsList(Call p_oCall)
        {
            var lstIds = Items(p_oCall.Store, "_ebics");
            var oRep = Reply();
            oRep["useridlist"] = lstIds.Select(u => new Dictionary<string, object> { { "userid", u.Where(p => p.Key != "b64cert").ToDictionary(p => p.Key, p => p.Value) } }).ToList();
            oRep["certlist"] = lstIds.Select(u => Str(u, "cn")).Distinct().Select(c => new Dictionary<string, object> { { "cert", new Dictionary<string, object> { { "cn", c } } } }).ToList();
            oRep["certcloudlist"] = new List<object>();
            oRep["ebicscontractslist"] = m_oJson.Serialize(lstIds.Select(u => new { partner = Str(u, "partner"), protocol = "EBICS", vfs = Str(u, "vfs"), vc = Str(u, "vc") }).Distinct().ToList());
            oRep["pkcs11module"] = "";
            return oRep;
        }

        // ---- lists ----

        // Items whose fields equal the filter's (request "filter" object, or the request itself for
        // a reference), "find..." and "search..." filters matching a part of the item's name.
        private static bool Matches(Dictionary<string, object> p_oItem, Dictionary<string, object> p_oReq)
        {
            var oFilter = p_oReq.ContainsKey("filter") ? p_oReq["filter"] as Dictionary<string, object> : null;
            if (oFilter == null)
                return true;
            foreach (var oPair in oFilter)
            {
                string strValue = oPair.Value is IDictionary || oPair.Value is IList ? null : Convert.ToString(oPair.Value);
                if (string.IsNullOrEmpty(strValue) || oPair.Key == "typlist")
                    continue;
                if (oPair.Key.StartsWith("find") || oPair.Key.StartsWith("search"))
                {
                    string strField = oPair.Key.StartsWith("find") ? null : oPair.Key.Substring(6);
                    string strItem = (strField != null ? Str(p_oItem, strField) : null) ?? Key(p_oItem);
                    if (strField == "status")
                        strItem = Str(p_oItem, "state");
                    if (strItem != null && strItem.IndexOf(strValue, StringComparison.OrdinalIgnoreCase) < 0)
                        return false;
                }
                else if (p_oItem.ContainsKey(oPair.Key) && Str(p_oItem, oPair.Key) != strValue)
                    return false;
            }
            return true;
        }

        private static object Listed(Call p_oCall, string p_strField, IEnumerable<Dictionary<string, object>> p_lstItems)
        {
            var lstAll = p_lstItems.ToList();
            int iSize = p_oCall.Req.ContainsKey("pageSize") ? Convert.ToInt32(p_oCall.Req["pageSize"]) : 1000;
            int iPage = p_oCall.Req.ContainsKey("currentPage") ? Convert.ToInt32(p_oCall.Req["currentPage"]) : 1;
            if (Str(p_oCall.Req, "sortOrder") == "DESC")
                lstAll.Reverse();
            var oRep = Reply();
            oRep[p_strField] = lstAll.Skip(Math.Max(0, iPage - 1) * Math.Max(1, iSize)).Take(Math.Max(1, iSize)).ToList();
            oRep["totalRecords"] = lstAll.Count;
            return oRep;
        }

        private object Filters(Call p_oCall, string p_strEntity)
        {
            var lstRows = Items(p_oCall.Store, p_strEntity);
            var oRep = Reply();
            oRep["users"] = lstRows.Select(r => Str(r, "user")).Distinct().ToList();
            oRep["machines"] = lstRows.Select(r => Str(r, "machine")).Distinct().ToList();
            oRep["apps"] = oRep["modules"] = lstRows.Select(r => Str(r, "application")).Distinct().ToList();
            return oRep;
        }

        private object DeleteRows(Call p_oCall, string p_strEntity)
        {
            var lstIds = Names(p_oCall.Req);
            int iRemoved = Items(p_oCall.Store, p_strEntity).RemoveAll(r => lstIds.Contains(Str(r, "id")));
            return iRemoved == 0 ? Reply(3, "Nothing to delete.") : Reply();
        }

        // ---- the generic entity store ----

        private static string Key(Dictionary<string, object> p_oItem)
        {
            foreach (string strKey in s_arrKeys)
                if (!string.IsNullOrEmpty(Str(p_oItem, strKey)))
                    return Str(p_oItem, strKey);
            return null;
        }

        // The names a delete request gives: its first list of plain values, else its key.
        private static List<string> Names(Dictionary<string, object> p_oReq)
        {
            foreach (var oValue in p_oReq.Values)
                if (oValue is IList && ((IList)oValue).Count > 0 && !(((IList)oValue)[0] is IDictionary))
                    return ((IList)oValue).Cast<object>().Select(o => Convert.ToString(o)).ToList();
            string strKey = Key(p_oReq);
            return strKey == null ? new List<string>() : new List<string> { strKey };
        }

        private static object Renamed(object p_oValue, Dictionary<string, string> p_dicRenames)
        {
            if (p_oValue is Dictionary<string, object>)
            {
                var oItem = new Dictionary<string, object>();
                foreach (var oPair in (Dictionary<string, object>)p_oValue)
                {
                    // The "params" of a request are the item's own fields.
                    if (oPair.Key == "params" && oPair.Value is Dictionary<string, object>)
                        foreach (var oParam in (Dictionary<string, object>)Renamed(oPair.Value, p_dicRenames))
                            oItem[oParam.Key] = oParam.Value;
                    else
                        oItem[p_dicRenames != null && p_dicRenames.ContainsKey(oPair.Key) ? p_dicRenames[oPair.Key] : oPair.Key] = Renamed(oPair.Value, p_dicRenames);
                }
                // Counts the lists give ("nbcertif" of "certif").
                foreach (var oPair in oItem.ToList())
                    if (oPair.Value is IList && !oItem.ContainsKey("nb" + oPair.Key))
                        oItem["nb" + oPair.Key] = ((IList)oPair.Value).Count.ToString();
                return oItem;
            }
            if (p_oValue is IList)
                return ((IList)p_oValue).Cast<object>().Select(o => Renamed(o, p_dicRenames)).ToList();
            return p_oValue;
        }

        private static string Entity(string p_strName)
        {
            if (p_strName.StartsWith("adm") && p_strName.Length > 3)
                p_strName = p_strName.Substring(3);
            if (p_strName.EndsWith("list") && p_strName.Length > 4)
                p_strName = p_strName.Substring(0, p_strName.Length - 4);
            return p_strName.TrimEnd('s');
        }

        private object Generic(Call p_oCall)
        {
            string strAction = p_oCall.Action.StartsWith("adm") && p_oCall.Action.Length > 3 ? p_oCall.Action.Substring(3) : p_oCall.Action;
            foreach (string strVerb in new[] { "status", "start", "stop", "create", "save", "add", "update", "delete", "del", "getdata", "get", "data", "list" })
            {
                string strEntity = null;
                if (strAction.EndsWith(strVerb) && strAction.Length > strVerb.Length)
                    strEntity = strAction.Substring(0, strAction.Length - strVerb.Length);
                else if (strAction.StartsWith(strVerb) && strAction.Length > strVerb.Length && strVerb != "data" && strVerb != "status")
                    strEntity = strAction.Substring(strVerb.Length);
                if (strEntity == null)
                    continue;
                bool bWholeList = strEntity.EndsWith("list") && (strVerb == "save");
                strEntity = Entity(strEntity);
                Dictionary<string, string> dicRenames;
                s_dicRenames.TryGetValue(strEntity, out dicRenames);
                var lstItems = Items(p_oCall.Store, strEntity);
                var oItem = (Dictionary<string, object>)Renamed(p_oCall.Req, dicRenames);
                string strKey = Key(oItem);
                switch (strVerb)
                {
                    case "create":
                    case "save":
                    case "add":
                        if (bWholeList)
                        {
                            // save<x>list: the list sent replaces the one kept.
                            var oList = oItem.Values.OfType<IList>().FirstOrDefault();
                            lstItems.Clear();
                            if (oList != null)
                                lstItems.AddRange(oList.OfType<Dictionary<string, object>>());
                            else
                                lstItems.Add(oItem);
                        }
                        else
                        {
                            var oOld = strKey == null ? null : lstItems.Find(i => Key(i) == strKey);
                            if (oOld != null && strVerb != "save")
                                return Reply(6, strEntity + " " + strKey + " already exists.");
                            // Settings (save<x> without a name) are one item; other new items get an id.
                            if (strKey == null && strVerb == "save")
                                lstItems.Clear();
                            else if (strKey == null)
                                oItem["id"] = strKey = (++m_iCounter).ToString();
                            if (oOld != null)
                                lstItems[lstItems.IndexOf(oOld)] = oItem;
                            else
                                lstItems.Add(oItem);
                        }
                        Row(p_oCall, "log", p_oCall.Action, strKey, strEntity + " " + strKey + " saved");
                        var oRep = Reply();
                        if (oItem.ContainsKey("id"))
                            oRep["id"] = oItem["id"];
                        return oRep;
                    case "update":
                        var oCurrent = strKey == null ? null : lstItems.Find(i => Key(i) == strKey);
                        if (oCurrent == null)
                            return Reply(3, "Unknown " + strEntity + " " + strKey + ".");
                        foreach (var oPair in oItem)
                            oCurrent[oPair.Key] = oPair.Value;
                        Row(p_oCall, "log", p_oCall.Action, strKey, strEntity + " " + strKey + " updated");
                        return Reply();
                    case "delete":
                    case "del":
                        var lstNames = Names(p_oCall.Req);
                        int iRemoved = lstItems.RemoveAll(i => lstNames.Contains(Key(i)));
                        if (iRemoved == 0)
                            return Reply(3, "Unknown " + strEntity + " " + string.Join(", ", lstNames) + ".");
                        Row(p_oCall, "log", p_oCall.Action, string.Join(",", lstNames), strEntity + " " + string.Join(", ", lstNames) + " deleted");
                        return Reply();
                    case "getdata":
                    case "get":
                    case "data":
                        var oRead = Reply();
                        var oFound = strKey == null ? (lstItems.Count == 1 && strVerb == "get" ? lstItems[0] : null) : lstItems.Find(i => Key(i) == strKey);
                        if (oFound == null && strKey != null)
                            return Reply(3, "Unknown " + strEntity + " " + strKey + ".");
                        if (oFound != null)
                            foreach (var oPair in oFound)
                                oRead[oPair.Key] = oPair.Value;
                        if (oFound != null && oFound.ContainsKey("password"))
                            oRead["haspwd"] = !string.IsNullOrEmpty(Str(oFound, "password"));
                        oRead.Remove("password");
                        return oRead;
                    case "list":
                        string strField;
                        if (!s_dicListFields.TryGetValue(p_oCall.Action, out strField))
                            strField = "list";
                        return Listed(p_oCall, strField, lstItems.Where(i => Matches(i, p_oCall.Req)));
                    case "start":
                    case "stop":
                        lstItems.Clear();
                        lstItems.Add(new Dictionary<string, object> { { "status", strVerb == "start" ? "STARTED" : "STOPPED" } });
                        Row(p_oCall, "log", p_oCall.Action, strEntity, strEntity + " " + lstItems[0]["status"]);
                        return Reply();
                    case "status":
                        var oState = Reply();
                        strEntity = Entity(strAction.StartsWith("get") ? strEntity.Substring(3) : strEntity);
                        var lstState = Items(p_oCall.Store, strEntity);
                        oState["status"] = lstState.Count == 1 && lstState[0].ContainsKey("status") ? lstState[0]["status"] : "STOPPED";
                        return oState;
                }
            }
            // Any other action: what was sent is kept under its name, and is answered.
            var lstKept = Items(p_oCall.Store, p_oCall.Action);
            lstKept.Add(p_oCall.Req);
            var oOther = Reply();
            oOther["list"] = lstKept;
            return oOther;
        }
    }
}
