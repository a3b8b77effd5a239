using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CYVOVO
{
    /// <summary>
    /// Afterbanks bank API connector. The configuration (base url, service key, one element per
    /// bank service with its credentials) is kept in the CYVOVOCONFIG tables under the provider
    /// AFTERBANKS, and the accounts (products) to import per service in CYVOVOSRVCPRODUCT.
    /// GetFileToIntrdayImp reads the day's transactions of those accounts and writes them as an
    /// intraday JSON file for the statement import.
    /// </summary>
    public class AFTERBANK
    {
        public bool Debug = false;
        public string DsnFi { get; set; }
        public Int16 DsnFiType { get; set; }
        /// <summary>
        /// Product (VPNAME) the services are listed for; "ALL" (or none) lists them whatever the
        /// product.
        /// </summary>
        public string Product { get; set; }

        private const string _PROVIDER_ = "AFTERBANKS";
        private const int _TIMEOUT_ = 120000;
        private readonly Random m_objRandom = new Random();

        public class AfterBankId
        {
            public string srvc;
            public string usr;
            /// <summary>
            /// Passwords are stored as received, base64 encoded.
            /// </summary>
            public string pwd;
            public string pwd2;
            public string pwd3;
        }
        public class SrvcParams
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
        }
        public class AFTERBANKSPRODUCTS
        {
            public string product;
            public string description;
            public string iban;
            public string cntrid;
            public string currency;
            public decimal balance;
            public List<AFTERBANKSTRANSACTION> transactions;
        }
        public class AFTERBANKSTRANSACTION
        {
            public string date;
            public string date2;
            public decimal amount;
            public string description;
            public decimal balance;
            public string transactionId;
        }
        public class AFTERBANKSPRODUCTSLIST
        {
            public List<AFTERBANKSPRODUCTS> productslist;
        }
        public class AFTERBANKSCNTR
        {
            public string account_id;
            public string description;
        }
        public class AFTERBANKSCNTRLIST
        {
            public List<AFTERBANKSCNTR> additional_info;
        }
        public class DATASRVC
        {
            public string srvcname;
            public List<AFTERBANKSPRODUCTS> productslist;
        }
        public class DATASRVCLIST
        {
            public List<DATASRVC> srvcs;
        }

        #region Configuration
        /// <summary>
        /// Returns base url, service key, the configured services and the origin (VPNAME).
        /// </summary>
        public (string strBaseUrl, string strServiceKey, List<AfterBankId> listId, string strOrigin) GetConfig()
        {
            ADODB.Connection cnn = new ADODB.Connection();
            ADODB.Command cmd = new ADODB.Command();
            ADODB.Recordset rst = null;
            object objRet = Type.Missing;
            var strBaseUrl = "";
            var strServiceKey = "";
            var strOrigin = "";
            var dicId = new SortedDictionary<int, AfterBankId>();
            try
            {
                cnn.Open(DsnFi);
                cmd.ActiveConnection = cnn;
                // Element 0 holds the connection settings, elements 1..n one service each.
                cmd.CommandText = "SELECT CYVOVOCONFIG.VPNAME,CYVOVOCONFIGELMNT.ELTPOS,CYVOVOCONFIGELMNTDATA.CONFIGDATANAME,CYVOVOCONFIGELMNTDATA.TVARCHAR FROM CYVOVOCONFIG,CYVOVOCONFIGELMNT,CYVOVOCONFIGELMNTDATA" +
                                  " WHERE CYVOVOCONFIG.PROVIDER = CYVOVOCONFIGELMNT.PROVIDER AND CYVOVOCONFIGELMNT.CONFIGELMNTID = CYVOVOCONFIGELMNTDATA.CONFIGELMNTID" +
                                  " AND CYVOVOCONFIG.PROVIDER = '" + _PROVIDER_ + "' ORDER BY CYVOVOCONFIGELMNT.ELTPOS";
                rst = cmd.Execute(out objRet);
                while (!rst.EOF)
                {
                    strOrigin = (rst["VPNAME"] is DBNull) ? "" : ((string)rst["VPNAME"]).Trim();
                    int iPos = Convert.ToInt32(rst["ELTPOS"]);
                    string strName = ((string)rst["CONFIGDATANAME"]).Trim();
                    string strValue = (rst["TVARCHAR"] is DBNull) ? "" : ((string)rst["TVARCHAR"]).Trim();
                    if (iPos == 0)
                    {
                        if (strName == "BASEURL") strBaseUrl = strValue;
                        else if (strName == "SERVICEKEY") strServiceKey = strValue;
                    }
                    else
                    {
                        if (!dicId.ContainsKey(iPos)) dicId[iPos] = new AfterBankId();
                        switch (strName)
                        {
                            case "SRVC": dicId[iPos].srvc = strValue; break;
                            case "USR": dicId[iPos].usr = strValue; break;
                            case "PWD": dicId[iPos].pwd = strValue; break;
                            case "PWD2": dicId[iPos].pwd2 = strValue; break;
                            case "PWD3": dicId[iPos].pwd3 = strValue; break;
                        }
                    }
                    rst.MoveNext();
                }
                rst.Close();
                cnn.Close();
                return (strBaseUrl, strServiceKey, dicId.Values.ToList(), strOrigin);
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("Afterbank GetConfig error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                throw new Exception(e.Message);
            }
            finally
            {
                if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen) cnn.Close();
            }
        }

        /// <summary>
        /// Replaces the whole AFTERBANKS configuration inside one transaction.
        /// </summary>
        public void SetConfig(string p_strBaseUrl, string p_strServiceKey, List<AfterBankId> p_listId, string p_strOrigin)
        {
            ADODB.Connection cnn = new ADODB.Connection();
            ADODB.Command cmd = new ADODB.Command();
            object objRet = Type.Missing;
            Int32 iTransaction = 0;
            try
            {
                cnn.Open(DsnFi);
                cmd.ActiveConnection = cnn;
                iTransaction = cnn.BeginTrans();
                cmd.CommandText = "DELETE FROM CYVOVOCONFIGELMNTDATA WHERE CONFIGELMNTID IN (SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE PROVIDER = '" + _PROVIDER_ + "')";
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                cmd.CommandText = "DELETE FROM CYVOVOCONFIGELMNT WHERE PROVIDER = '" + _PROVIDER_ + "'";
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                cmd.CommandText = "DELETE FROM CYVOVOCONFIG WHERE PROVIDER = '" + _PROVIDER_ + "'";
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                cmd.CommandText = "INSERT INTO CYVOVOCONFIG (PROVIDER,VPNAME) VALUES ('" + _PROVIDER_ + "',?)";
                cmd.Parameters.Append(cmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_strOrigin));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                cmd.Parameters.Delete(0);

                m_InsertElement(cmd, 0, new[] { ("BASEURL", p_strBaseUrl), ("SERVICEKEY", p_strServiceKey) });
                for (int i = 0; i < p_listId.Count; i++)
                {
                    m_InsertElement(cmd, i + 1, new[] { ("SRVC", p_listId[i].srvc), ("USR", p_listId[i].usr), ("PWD", p_listId[i].pwd), ("PWD2", p_listId[i].pwd2), ("PWD3", p_listId[i].pwd3) });
                }
                if (iTransaction != 0) cnn.CommitTrans();
                iTransaction = 0;
                cnn.Close();
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("Afterbank SetConfig error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen && iTransaction != 0) cnn.RollbackTrans();
                throw new Exception(e.Message);
            }
            finally
            {
                if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen) cnn.Close();
            }
        }

        /// <summary>
        /// Inserts one element at p_iPos and its name/value rows; empty values are not stored.
        /// The element is found back by its RECDATE and RANDOM, as SGMARKETS does.
        /// </summary>
        private void m_InsertElement(ADODB.Command cmd, int p_iPos, (string strName, string strValue)[] p_arrData)
        {
            object objRet = Type.Missing;
            DateTime dtWhen = DateTime.Now;
            Int32 iRandom = m_objRandom.Next();
            cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNT (RECDATE,RANDOM,PROVIDER,ELTPOS) VALUES (?,?,'" + _PROVIDER_ + "',?)";
            cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
            cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
            cmd.Parameters[1].NumericScale = 0;
            cmd.Parameters[1].Precision = 16;
            cmd.Parameters.Append(cmd.CreateParameter("ELTPOS", ADODB.DataTypeEnum.adInteger, ADODB.ParameterDirectionEnum.adParamInput, 4, p_iPos));
            cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
            foreach (var data in p_arrData)
            {
                if (string.IsNullOrEmpty(data.strValue)) continue;
                cmd.CommandText = "INSERT INTO CYVOVOCONFIGELMNTDATA (CONFIGELMNTID,CONFIGDATANAME,TVARCHAR) VALUES ((SELECT CONFIGELMNTID FROM CYVOVOCONFIGELMNT WHERE RECDATE = ? AND RANDOM = ?),?,?)";
                cmd.Parameters.Append(cmd.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, dtWhen));
                cmd.Parameters.Append(cmd.CreateParameter("RANDOM", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, iRandom));
                cmd.Parameters[1].NumericScale = 0;
                cmd.Parameters[1].Precision = 16;
                cmd.Parameters.Append(cmd.CreateParameter("NAME", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 30, data.strName));
                cmd.Parameters.Append(cmd.CreateParameter("TVARCHAR", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 4000, data.strValue));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
            }
        }

        /// <summary>
        /// Names of the services that have credentials in the configuration.
        /// </summary>
        public List<string> ConfiguretedBanks()
        {
            return GetConfig().listId.Select(id => id.srvc).Where(s => !string.IsNullOrEmpty(s)).Distinct().ToList();
        }
        #endregion

        #region Services and their accounts
        /// <summary>
        /// One page of the services that have accounts to import, sorted by name.
        /// </summary>
        public DATASRVCLIST SrvcList(SrvcParams p_oParams, out int p_iTotalRecords)
        {
            if (p_oParams.sortedColumn != "SRVCNAME" || (p_oParams.sortOrder != "ASC" && p_oParams.sortOrder != "DESC"))
                throw new Exception("Invalid sort.");
            var list = new DATASRVCLIST() { srvcs = new List<DATASRVC>() };
            ADODB.Connection cnn = new ADODB.Connection();
            ADODB.Command cmd = new ADODB.Command();
            ADODB.Recordset rst = null;
            object objRet = Type.Missing;
            try
            {
                cnn.Open(DsnFi);
                cmd.ActiveConnection = cnn;
                cmd.CommandText = "SELECT P.SRVCNAME,P.PRODUCT,P.IBAN,P.CNTRID,P.DESCRIPTION FROM CYVOVOSRVCPRODUCT P";
                if (!string.IsNullOrEmpty(Product) && Product != "ALL")
                {
                    // Only the services of the configuration made for this product.
                    cmd.CommandText += " WHERE EXISTS (SELECT 1 FROM CYVOVOCONFIG C WHERE C.PROVIDER = '" + _PROVIDER_ + "' AND C.VPNAME = ?)";
                    cmd.Parameters.Append(cmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, Product));
                }
                cmd.CommandText += " ORDER BY P.SRVCNAME " + p_oParams.sortOrder + ",P.PRODUCT";
                rst = cmd.Execute(out objRet);
                while (!rst.EOF)
                {
                    string strSrvc = ((string)rst["SRVCNAME"]).Trim();
                    if (list.srvcs.Count == 0 || list.srvcs[list.srvcs.Count - 1].srvcname != strSrvc)
                        list.srvcs.Add(new DATASRVC() { srvcname = strSrvc, productslist = new List<AFTERBANKSPRODUCTS>() });
                    list.srvcs[list.srvcs.Count - 1].productslist.Add(new AFTERBANKSPRODUCTS()
                    {
                        product = m_Str(rst["PRODUCT"]),
                        iban = m_Str(rst["IBAN"]),
                        cntrid = m_Str(rst["CNTRID"]),
                        description = m_Str(rst["DESCRIPTION"])
                    });
                    rst.MoveNext();
                }
                rst.Close();
                cnn.Close();
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("Afterbank SrvcList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                throw new Exception(e.Message);
            }
            finally
            {
                if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen) cnn.Close();
            }
            p_iTotalRecords = list.srvcs.Count;
            list.srvcs = list.srvcs.Skip((p_oParams.currentPage - 1) * p_oParams.pageSize).Take(p_oParams.pageSize).ToList();
            return list;
        }

        /// <summary>
        /// Removes the accounts of the given services.
        /// </summary>
        public void SrvcDelete(string[] p_arrSrvc)
        {
            m_Write(cmd =>
            {
                object objRet = Type.Missing;
                foreach (string strSrvc in p_arrSrvc)
                {
                    cmd.CommandText = "DELETE FROM CYVOVOSRVCPRODUCT WHERE SRVCNAME = ?";
                    cmd.Parameters.Append(cmd.CreateParameter("SRVCNAME", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 30, strSrvc));
                    cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    cmd.Parameters.Delete(0);
                }
            }, "SrvcDelete");
        }

        /// <summary>
        /// Replaces the accounts to import for one service.
        /// </summary>
        public void ManageSrvcInfo(AFTERBANKSPRODUCTSLIST p_oProducts, string p_strSrvc)
        {
            m_Write(cmd =>
            {
                object objRet = Type.Missing;
                cmd.CommandText = "DELETE FROM CYVOVOSRVCPRODUCT WHERE SRVCNAME = ?";
                cmd.Parameters.Append(cmd.CreateParameter("SRVCNAME", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 30, p_strSrvc));
                cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                cmd.Parameters.Delete(0);
                foreach (AFTERBANKSPRODUCTS p in p_oProducts.productslist)
                {
                    cmd.CommandText = "INSERT INTO CYVOVOSRVCPRODUCT (SRVCNAME,PRODUCT,IBAN,CNTRID,DESCRIPTION) VALUES (?,?,?,?,?)";
                    cmd.Parameters.Append(cmd.CreateParameter("SRVCNAME", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 30, p_strSrvc));
                    cmd.Parameters.Append(cmd.CreateParameter("PRODUCT", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p.product));
                    cmd.Parameters.Append(cmd.CreateParameter("IBAN", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p.iban));
                    cmd.Parameters.Append(cmd.CreateParameter("CNTRID", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 10, p.cntrid));
                    cmd.Parameters.Append(cmd.CreateParameter("DESCRIPTION", ADODB.DataTypeEnum.adVarChar, ADODB.ParameterDirectionEnum.adParamInput, 255, p.description));
                    cmd.Execute(out objRet, Type.Missing, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    for (Int32 iIndex = cmd.Parameters.Count - 1; iIndex >= 0; iIndex--) cmd.Parameters.Delete(iIndex);
                }
            }, "ManageSrvcInfo");
        }

        private void m_Write(Action<ADODB.Command> p_oWork, string p_strName)
        {
            ADODB.Connection cnn = new ADODB.Connection();
            ADODB.Command cmd = new ADODB.Command();
            Int32 iTransaction = 0;
            try
            {
                cnn.Open(DsnFi);
                cmd.ActiveConnection = cnn;
                iTransaction = cnn.BeginTrans();
                p_oWork(cmd);
                if (iTransaction != 0) cnn.CommitTrans();
                iTransaction = 0;
                cnn.Close();
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("Afterbank " + p_strName + " error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen && iTransaction != 0) cnn.RollbackTrans();
                throw new Exception(e.Message);
            }
            finally
            {
                if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen) cnn.Close();
            }
        }

        private static string m_Str(object p_oValue)
        {
            return (p_oValue is DBNull || p_oValue == null) ? null : p_oValue.ToString().Trim();
        }
        #endregion

        #region Afterbanks API
        /// <summary>
        /// Service names of the banks the Afterbanks API supports (its forms list).
        /// </summary>
        public List<string> SupportedBanks()
        {
            var config = GetConfig();
            try
            {
                using (var client = new WebClientEx() { Timeout = _TIMEOUT_, Encoding = Encoding.UTF8 })
                {
                    var banks = JArray.Parse(client.DownloadString(config.strBaseUrl.TrimEnd('/') + "/forms/"));
                    return banks.Select(b => (string)b["service"]).Where(s => !string.IsNullOrEmpty(s)).ToList();
                }
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("Afterbank SupportedBanks error : Message = [" + e.Message + "]");
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Accounts (products) of a configured service, and the contracts to choose from when the
        /// bank asks for one (additional_info).
        /// </summary>
        public Tuple<AFTERBANKSPRODUCTSLIST, AFTERBANKSCNTRLIST> ProductsList(string p_strSrvc, string p_strCntrId)
        {
            var config = GetConfig();
            var products = new AFTERBANKSPRODUCTSLIST();
            var cntrs = new AFTERBANKSCNTRLIST();
            JToken reply = m_CallService(config.strBaseUrl, config.strServiceKey, m_GetId(config.listId, p_strSrvc), "GLOBAL", null, p_strCntrId);
            if (reply is JArray)
                products.productslist = reply.ToObject<List<AFTERBANKSPRODUCTS>>();
            else if (reply["additional_info"] != null)
                cntrs.additional_info = reply["additional_info"].ToObject<List<AFTERBANKSCNTR>>();
            return new Tuple<AFTERBANKSPRODUCTSLIST, AFTERBANKSCNTRLIST>(products, cntrs);
        }

        /// <summary>
        /// Reads the transactions from p_strStartDate (dd-MM-yyyy) of the accounts kept for each
        /// configured service, and writes one intraday JSON file per service. Returns the (file,
        /// product) pairs; the first failure aborts the call.
        /// </summary>
        public Tuple<string, string>[] GetFileToIntrdayImp(string p_strStartDate)
        {
            var arrayOfFiles = new Tuple<string, string>[] { };
            try
            {
                var config = GetConfig();
                var srvcs = SrvcList(new SrvcParams() { sortedColumn = "SRVCNAME", sortOrder = "ASC", pageSize = int.MaxValue, currentPage = 1 }, out int iTotal).srvcs;
                foreach (DATASRVC srvc in srvcs)
                {
                    AfterBankId id = config.listId.FirstOrDefault(i => i.srvc == srvc.srvcname);
                    if (id == null)
                        continue;
                    var intraday = new Intraday() { GenericType = "MT942", SourceType = _PROVIDER_, SourceAddress = config.strBaseUrl, Report = new List<IntradayReport>() };
                    // One call per contract: the accounts of a service may belong to several.
                    foreach (var group in srvc.productslist.GroupBy(p => p.cntrid ?? ""))
                    {
                        JToken reply = m_CallService(config.strBaseUrl, config.strServiceKey, id, string.Join(",", group.Select(p => p.product)), p_strStartDate, group.Key);
                        if (!(reply is JArray))
                            throw new Exception("Afterbanks [" + srvc.srvcname + "] : no account data returned.");
                        foreach (AFTERBANKSPRODUCTS p in reply.ToObject<List<AFTERBANKSPRODUCTS>>())
                        {
                            var report = new IntradayReport()
                            {
                                ReportLocalAccountId = p.iban ?? p.product,
                                // The API gives neither the bank's BIC nor the account owner: the
                                // statement import reads both from the transcoding table
                                // RIB_BIC_OWNER_AVBAL (account|currency -> BIC|owner).
                                ReportBICAccount = "$TRANSCO$",
                                ReportAccountOwner = "$TRANSCO$",
                                IBANAccountId = p.iban,
                                AccountId = p.product,
                                AccountCurrency = p.currency,
                                SourcePosition = intraday.Report.Count + 1,
                                ReportId = intraday.Report.Count + 1,
                                SourceReportId = srvc.srvcname + "-" + p_strStartDate,
                                CreationDateTime = DateTime.Now,
                                AdditionnalInformation = p.description,
                                Entry = new List<IntradayEntry>()
                            };
                            foreach (AFTERBANKSTRANSACTION t in p.transactions ?? new List<AFTERBANKSTRANSACTION>())
                            {
                                report.Entry.Add(new IntradayEntry()
                                {
                                    ReportEntryId = report.Entry.Count + 1,
                                    Reference = t.transactionId,
                                    Amount = Math.Abs(t.amount),
                                    CreditIndicator = t.amount >= 0,
                                    Balance = t.balance,
                                    Currency = p.currency,
                                    BookingDateTime = DateTime.ParseExact(t.date, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture),
                                    ValueDateTime = DateTime.ParseExact(string.IsNullOrEmpty(t.date2) ? t.date : t.date2, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture),
                                    AdditionnalEntryInformation = t.description
                                });
                            }
                            intraday.NbofEntries += report.Entry.Count;
                            intraday.Report.Add(report);
                        }
                    }
                    intraday.NbofReports = intraday.Report.Count;
                    var strFileJsonOut = Path.GetTempPath() + Guid.NewGuid().ToString() + '_' + "intrdayfile.json";
                    File.WriteAllText(strFileJsonOut, JsonConvert.SerializeObject(intraday));
                    Array.Resize(ref arrayOfFiles, arrayOfFiles.Length + 1);
                    arrayOfFiles[arrayOfFiles.Length - 1] = new Tuple<string, string>(strFileJsonOut, config.strOrigin);
                }
            }
            catch (Exception e)
            {
                if (Debug) Console.WriteLine("GetFileToIntrdayImp error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                throw new Exception(e.Message);
            }
            return arrayOfFiles;
        }

        private static AfterBankId m_GetId(List<AfterBankId> p_listId, string p_strSrvc)
        {
            AfterBankId id = p_listId.FirstOrDefault(i => i.srvc == p_strSrvc);
            if (id == null)
                throw new Exception("Service [" + p_strSrvc + "] is not configured.");
            return id;
        }

        /// <summary>
        /// Posts one request to the service endpoint with the service credentials (passwords
        /// are stored base64 encoded). An error document ({code, message}) is thrown.
        /// </summary>
        private JToken m_CallService(string p_strBaseUrl, string p_strServiceKey, AfterBankId p_oId, string p_strProducts, string p_strStartDate, string p_strCntrId)
        {
            var values = new NameValueCollection();
            values.Add("servicekey", p_strServiceKey);
            values.Add("service", p_oId.srvc);
            values.Add("user", p_oId.usr);
            values.Add("pass", m_Decode(p_oId.pwd));
            if (!string.IsNullOrEmpty(p_oId.pwd2)) values.Add("pass2", m_Decode(p_oId.pwd2));
            if (!string.IsNullOrEmpty(p_oId.pwd3)) values.Add("pass3", m_Decode(p_oId.pwd3));
            values.Add("products", p_strProducts);
            if (!string.IsNullOrEmpty(p_strStartDate)) values.Add("startdate", p_strStartDate);
            if (!string.IsNullOrEmpty(p_strCntrId)) values.Add("account_id", p_strCntrId);
            string strResult;
            try
            {
                using (var client = new WebClientEx() { Timeout = _TIMEOUT_ })
                {
                    strResult = Encoding.UTF8.GetString(client.UploadValues(p_strBaseUrl.TrimEnd('/') + "/serviceV3/", "POST", values));
                }
            }
            catch (WebException e)
            {
                if (Debug) Console.WriteLine(String.Format("Afterbank {0} -> WebException=[{1}]", p_oId.srvc, e.Message));
                throw new Exception(e.Message);
            }
            JToken reply = JToken.Parse(strResult);
            if (reply is JObject && reply["additional_info"] == null && reply["message"] != null)
                throw new Exception((string)reply["message"]);
            return reply;
        }

        private static string m_Decode(string p_strBase64)
        {
            return string.IsNullOrEmpty(p_strBase64) ? "" : Encoding.UTF8.GetString(Convert.FromBase64String(p_strBase64));
        }
        #endregion
    }
}
