/*
 * Provides the helpers and contract types of the DTS service for the apifmt API. Two methods turn
 * an integer bit mask into lists of coded project types or work types, and one reads a string
 * value under HKLM. A pair of methods, holding a shared named mutex, removes the current
 * workgroup's entries from the static caches. SetForceFormatACE reads a switch from the registry
 * and, unless that switch holds text other than Y, rewrites the text-engine Format and
 * CharacterSet values where they differ. The nested classes are request and response shapes whose
 * DataAnnotations attributes limit incoming values and whose SwaggerWcf attributes describe them.
 * The caches, the mutex and the flags are static, so every DTS instance shares them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using SwaggerWcf.Attributes;
using System.ComponentModel.DataAnnotations;
using Microsoft.Win32;
using System.Web.Configuration;
using System.Threading;
using DevTrends.WCFDataAnnotations;
using Sage.SCDTSCommonLib;

namespace TorsaTo
{
    public partial class DTS : IDTS
    {
        /// <summary>
        /// Static, so one dictionary is shared by all DTS instances; it starts null and must be
        /// assigned before any lookup, or the access throws NullReferenceException.
        /// </summary>
        public static Dictionary<string, AutoResetEvent> ShutdownApiFmtEventWork2 = null;

        #region Method
        /// <summary>
        /// get ApifmtProjectType data, list increasing
        /// </summary>
        /// <param name="p_oApifmtProjectType">list to completed</param>
        /// <param name="p_iProjectType">ApifmtProjectType code</param>
        private void m_GetApifmtProjectType(ref List<ApifmtProjectType> p_oApifmtProjectType, int p_iProjectType)
        {
            // The keys are the type codes, and each key is also its bit position in the mask plus
            // one. Codes 10 to 16 are absent, so bits 9 to 15 of the mask are never read.
            Dictionary<int, string> dicProjectType = new Dictionary<int, string>()
            {
                { 1,"Domestictransfer" },
                { 2,"Treasurytransfer" },
                { 3,"Internationaltransfer" },
                { 4,"Maturitytransfer" },
                { 5,"Domesticdirectdebit" },
                { 6,"Earlycredit" },
                { 7,"Clientdraft" },
                { 8,"CreditLetter" },
                { 9,"Cheque" },
                { 17,"Accountstatement" },
                { 18,"Acknowledgement" },
                { 19,"Reporting" },
                { 20,"Intraday" },
                { 21,"CreditLetterAcknowledgment" }
            };

            foreach (var item in dicProjectType)
            {
                // Bit (code - 1) selects a type. A mask of 5 (binary 101) sets bits 0 and 2, so
                // codes 1 Domestictransfer and 3 Internationaltransfer are appended, and a mask of
                // 0 appends nothing. A negative mask such as -1 keeps its sign on the arithmetic
                // shift and sets every tested bit, so all 14 entries are added.
                if (((p_iProjectType >> (item.Key - 1)) & 1) > 0)
                {
                    // Matches are appended to the caller's list and existing items are kept, so
                    // two calls with the same list duplicate entries.
                    ApifmtProjectType vpa = new ApifmtProjectType();
                    vpa.code = item.Key;
                    vpa.desc = item.Value;
                    p_oApifmtProjectType.Add(vpa);
                }
            }

            return;
        }

        /// <summary>
        /// get ApifmtWorkType data
        /// </summary>
        /// <param name="p_oApifmtWorkType">list to completed</param>
        /// <param name="p_iWorkType">ApifmtWorkType code</param>
        private void m_GetApifmtWorkType(ref List<ApifmtWorkType> p_oApifmtWorkType, int p_iWorkType)
        {
            // Unlike the project types, each code here is its own bit position, so bit 0 is never
            // read, and codes 2 and 3 are read inverted.
            Dictionary<int, string> dicWorkType = new Dictionary<int, string>();

            dicWorkType.Add(1, "AsynchronousProcess");
            dicWorkType.Add(2, "Stdout");
            dicWorkType.Add(3, "AsynchronousTasks");
            dicWorkType.Add(4, "CommonParameters");
            dicWorkType.Add(5, "Visualization");
            dicWorkType.Add(6, "BankRules");
            dicWorkType.Add(7, "ConvertToFormat");

            foreach (var item in dicWorkType)
            {
                // For code k the mask is 1 << k, and the right shift brings that single bit down
                // to 0 or 1; with keys up to 7 the mask never reaches the sign bit.
                int vmask = 1 << item.Key;
                int vbit = (p_iWorkType & vmask) >> item.Key;
                bool vadd = (1 == vbit);

                // Stdout and AsynchronousTasks are listed when their bit is clear, so a mask of 0
                // yields exactly these two. Traced with 35 (binary 100011): bit 1 is set and adds
                // code 1, bits 2 and 3 are clear and add codes 2 and 3, bit 5 is set and adds code
                // 5, and bits 4, 6 and 7 are clear. The result is codes 1, 2, 3 and 5.
                if (item.Key == 2 || item.Key == 3)
                {
                    vadd = !vadd;
                }

                if (vadd)
                {
                    // Appends like the project-type helper and keeps whatever the list already
                    // holds.
                    ApifmtWorkType vpa = new ApifmtWorkType();
                    vpa.code = item.Key;
                    vpa.desc = item.Value;
                    p_oApifmtWorkType.Add(vpa);
                }
            }

            return;
        }

        /// <summary>
        /// Get registry string
        /// </summary>
        /// <param name="key">registry path ex XRT\Common\apifmt</param>
        /// <param name="name">\ValueName ex: Format </param>
        /// <returns>string ex: Delimited(;)</returns>
        private string m_GetRegistryString(string key, string name)
        {
            try
            {
                string vResult = "";

                // Opens the key read-only and only under HKLM; if the key does not exist,
                // OpenSubKey returns null and the result stays an empty string.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key, false);
                
                if (regKey != null)
                {
                    // If the key exists but the value does not, GetValue returns null and ToString
                    // throws; the catch turns that into an empty string too, so callers cannot
                    // tell a missing value from an empty one. A DWORD value comes back as its
                    // decimal text.
                    vResult = regKey.GetValue(name).ToString();
                    regKey.Close();
                }

                return vResult;
            }
            catch { }
            return "";
        }        
        #endregion      

        /// <summary>
        /// Remove cache for one workgroup
        /// </summary>
        /// <param name="p_strCache">a Cache ex: CacheWork or CacheCountProject</param>
        private void m_FreeCacheForOneWkGrp(string p_strCache)
        {
            List<string> vlistKeyRm = null;
            bool vbRelease = false;

            // Waits without a timeout. WaitOne returns true once the mutex is owned, and the flag
            // keeps the release at the end tied to a successful wait.
            vbRelease = m_mutexHnd.WaitOne();

            try
            {
                //19/10/2023 CACHE COUNT PROJECT
                if (string.Compare(p_strCache, "CacheCountProject") == 0)
                {
                    // Keys are collected first and removed afterwards, because removing entries
                    // from a Hashtable while its Keys collection is being enumerated makes the
                    // enumerator throw InvalidOperationException. Only the CacheCountProject and
                    // CacheWork names are handled, and the comparison is case-sensitive. Any other
                    // text, "cachework" included, removes nothing, and m_oHashCacheFamily and
                    // m_oHashCacheFormat are never touched here.
                    vlistKeyRm = m_FindCacheKeyAndClean(m_oHashCacheCountProject.Keys);

                    if (vlistKeyRm.Count > 0)
                    {
                        foreach (var key in vlistKeyRm)
                        {
                            m_oHashCacheCountProject.Remove(key);
                        }
                    }
                }
                else if (string.Compare(p_strCache, "CacheWork") == 0)
                {
                    vlistKeyRm = m_FindCacheKeyAndClean(m_oHashCacheWork.Keys);

                    if (vlistKeyRm.Count > 0)
                    {
                        foreach (var key in vlistKeyRm)
                        {
                            m_oHashCacheWork.Remove(key);
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                // Errors are swallowed and reach the console only when the static Debug flag is
                // on. Execution then continues to the release below, so a caught error does not
                // leave the mutex owned.
                if (Debug)
                {
                    Console.WriteLine("FreeCacheForOneWkGrp Error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            if (vbRelease)
            {
                m_mutexHnd.ReleaseMutex();
            }
        }

        /// <summary>
        /// to find keys of cache for one workgroup (ex : [Work_Name])
        /// </summary>
        /// <param name="p_collKeysCount">collection to browse to find all keys of cache for one workgroup</param>
        /// <returns>List of string type of key to remove</returns>
        private List<string> m_FindCacheKeyAndClean(ICollection p_collKeysCount)
        {
            // Only gathers matching keys and removes nothing itself; removal is left to the
            // caller, which already holds the mutex.
            List<string> vlistKeyRm = new List<string>();

            var enumerator = p_collKeysCount.GetEnumerator();
                    
            while (enumerator.MoveNext())
            {
                string myKey = enumerator.Current.ToString();

                // The closing bracket keeps prefixes apart: for workgroup SALES,
                // "[SALES]Work_Name" matches but "[SALESX]Work_Name" does not. A null Workgroup
                // gives the prefix "[]". With a single string argument, StartsWith compares
                // culture-sensitively.
                if (myKey.StartsWith("[" + m_oLoggedUser.Workgroup + "]"))
                {
                    vlistKeyRm.Add(myKey);
                }               
            }
                    
            return vlistKeyRm;
        }        

        /// <summary>
        /// Static, so switching it on turns on console error output for every instance at once.
        /// </summary>
        public static bool Debug = false;

        /// <summary>
        /// The caches are static, so they last as long as the application domain and are shared by
        /// all service instances. The value 256 is only the starting capacity. The removals shown
        /// here run while holding the mutex below.
        /// </summary>
        private  static Hashtable m_oHashCacheWork = new Hashtable(256);         //19/10/2023
        private static Hashtable m_oHashCacheFamily = new Hashtable(256);        //19/10/2023
        private static Hashtable m_oHashCacheFormat = new Hashtable(256);        //19/10/2023
        private static Hashtable m_oHashCacheCountProject = new Hashtable(256);  //19/10/2023

        /// <summary>
        /// Not owned when created. Because it is named, any process in the same session that opens
        /// MUTEX_CACHE waits on the same lock, not only threads in this process.
        /// </summary>
        private static Mutex m_mutexHnd = new Mutex(false, "MUTEX_CACHE");

        //10/11/2023
        /// <summary>
        /// Force ACE engine to :
        ///     - Delimiter semicolon [registry HKLM\SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text][Value Name : Format = "Delimited(;)"]
        ///     - Character Set [registry HKLM\SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text][Value Name : CharacterSet = "65001"] 
        /// if registry value Software\XRT\Common\apifmt\UpdateFormat = Y.
        /// </summary>
        public static void SetForceFormatACE()
        {
            // Runs in two stages: it reads the on/off switch, and if forcing applies it reads the
            // two engine values and writes only those that differ. Every error is logged to the
            // Application event log and none is rethrown.
            try
            {
                string vPerf = "";

                try
                {
                    // The switch is read without write access. A read error is logged and leaves
                    // vPerf empty, which the default below treats as Y, so a failed read still
                    // leads to the forcing.
                    RegistryKey regKeyForce = Registry.LocalMachine.OpenSubKey(registryFmtApiPath, false);

                    if (regKeyForce != null)
                    {
                        object oPerf = regKeyForce.GetValue(cszUpdateFormat);
                        if (oPerf != null)
                        {
                            vPerf = oPerf.ToString();
                        }
                        regKeyForce.Close();
                        regKeyForce.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    using (EventLog eventLog = new EventLog("Application"))
                    {
                        eventLog.Source = "Application";
                        eventLog.WriteEntry("Error SetForceFormatACE : [" + registryFmtApiPath + "] [" + ex.Message + "]", EventLogEntryType.Error);
                    }
                }

                //If the forcing isn't found in the registry, it defaults to Y
                if (string.IsNullOrEmpty(vPerf))
                {
                    // A missing or empty value means forcing. Otherwise ToUpper makes the test
                    // case-insensitive: "y" forces, while "N", "no" or any other text skips the
                    // whole second stage.
                    vPerf = "Y";//Defaut value
                }
                else
                {
                    vPerf = vPerf.ToUpper();
                }

                if (vPerf == "Y")//Do the forcing
                {
                    string noFormat = "";
                    string noUnicode = "";
                    try
                    {
                        // The current values are read first, so the key is opened for writing only
                        // when something differs. After a read error both values stay empty and
                        // both writes are tried.
                        RegistryKey regKeyForce = Registry.LocalMachine.OpenSubKey(registryJet, false);

                        if (regKeyForce != null)
                        {
                            object oPerf = regKeyForce.GetValue(cszFormat);
                            if (oPerf != null)
                            {
                                noFormat = oPerf.ToString();
                            }
                            oPerf = regKeyForce.GetValue(cszCharacterSet);
                            if (oPerf != null)
                            {
                                noUnicode = oPerf.ToString();
                            }
                            regKeyForce.Close();
                            regKeyForce.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        using (EventLog eventLog = new EventLog("Application"))
                        {
                            eventLog.Source = "Application";
                            eventLog.WriteEntry("Error SetForceFormatACE : [" + registryJet + "] [" + ex.Message + "]", EventLogEntryType.Error);
                        }
                    }

                    // The comparison is exact and case-sensitive, so "delimited(;)" is rewritten
                    // as well. If the engine key does not exist, OpenSubKey returns null and
                    // nothing is created or written.
                    if (noFormat != "Delimited(;)")
                    {
                        // The writable opens sit outside the inner try blocks. If write access is
                        // refused, the exception goes to the outer catch, and the CharacterSet
                        // step below is then skipped too.
                        RegistryKey regKeyForce = Registry.LocalMachine.OpenSubKey(registryJet, true);
                        if (regKeyForce != null)
                        {
                            regKeyForce.SetValue(cszFormat, "Delimited(;)");
                            regKeyForce.Close();
                            regKeyForce.Dispose();
                        }
                    }

                    // Compared as text, so an existing DWORD 65001 reads back as "65001" and is
                    // left alone; a new value is written as a string.
                    if (noUnicode != "65001")
                    {
                        RegistryKey regKeyForce = Registry.LocalMachine.OpenSubKey(registryJet, true);
                        if (regKeyForce != null)
                        {
                            regKeyForce.SetValue(cszCharacterSet, "65001");
                            regKeyForce.Close();
                            regKeyForce.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Final catch-all: the message goes to the Application event log and the method
                // returns normally, so callers never see an error from it.
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    eventLog.WriteEntry("Error SetForceFormatACE : [" + ex.Message + "]", EventLogEntryType.Error);
                }
            }
        }

        private static string _PERMISSION_ERROR_MSG_ = "Permission error";
        /// <summary>
        /// Numbered rights, grouped by area: products 6103 to 6107, projects 6108 to 6112, works
        /// 6113 to 6120, then import, export and setup 6130 to 6134. They are static but not
        /// readonly, so any code in the class can reassign them.
        /// </summary>
        private static int _RIGHT_FORMATS_PRODUCTS_ACCESS_ = 6103;//VREQ-SCDTS_103 AD00143897 - ACC
        private static int _RIGHT_FORMATS_PRODUCTS_CREATE_ = 6104;//VREQ-SCDTS_010 AD00143898 - CRE
        private static int _RIGHT_FORMATS_PRODUCTS_UPDATE_ = 6106;//VREQ-SCDTS_094 AD00143899 - UPD
        private static int _RIGHT_FORMATS_PRODUCTS_DELETE_ = 6107;//VREQ-SCDTS_015 AD00143900 - DEL
        private static int _RIGHT_FORMATS_PROJECTS_ACCESS_ = 6108;//VREQ-SCDTS_104 AD00143901 - ALL
        private static int _RIGHT_FORMATS_PROJECTS_CREATE_ = 6109;//VREQ-SCDTS_020 AD00143902 - CRE
        private static int _RIGHT_FORMATS_PROJECTS_UPDATE_ = 6111;//VREQ-SCDTS_053 AD00143903 - UPD
        private static int _RIGHT_FORMATS_PROJECTS_DELETE_ = 6112;//VREQ-SCDTS_024 AD00143904 - DEL
        private static int _RIGHT_FORMATS_WORKS_ACCESS_ = 6113;//VREQ-SCDTS_105 AD00143905 - ACC
        private static int _RIGHT_FORMATS_WORKS_CREATE_ = 6114;//VREQ-SCDTS_030 AD00143906 - CRE
        private static int _RIGHT_FORMATS_WORKS_EDIT_ = 6115;//VREQ-SCDTS_093 AD00143907 - EDIT
        private static int _RIGHT_FORMATS_WORKS_UPDATE_ = 6116;//VREQ-SCDTS_057 AD00143908 - UPD
        private static int _RIGHT_FORMATS_WORKS_DELETE_ = 6117;//VREQ-SCDTS_034 AD00143909 - DEL
        private static int _RIGHT_FORMATS_WORKS_SYNCEXEC_ = 6118;//VREQ-SCDTS_106 AD00163712 - SYN
        private static int _RIGHT_FORMATS_WORKS_ASYNCEXEC_ = 6119;//VREQ-SCDTS_106 AD00163709 - ASY
        private static int _RIGHT_FORMATS_WORKS_GETASYNCRESULT_ = 6120;//VREQ-SCDTS_360 AD00163715 - GRES
        private static int _RIGHT_FORMATS_IMPORT_ = 6130;//VREQ-SCDTS_120 AD00143907 - ALL
        private static int _RIGHT_FORMATS_EXPORT_ = 6131;//VREQ-SCDTS_108 AD00143908 - ALL
        private static int _RIGHT_FORMATS_SETUP_CLINT_ = 6133;//VREQ-SCDTS_099 AD00143909 - ALL
        private static int _RIGHT_FORMATS_SETUP_FORMATS_ = 6134;//VREQ-SCDTS_098 AD00143910 - ALL
		
        public class Format
        {
            public string Name;
            public string Description;
            public string Version;
        }

        public class FormatsList
        {
            public List<Format> formatlist;
        }

        /// <summary>
        /// Use to manage parameter error in return
        /// </summary>
        public class RetourSourceFormat
        {
            public Sage.SCDTSCommonLib.Erreur error;
            public string formats;
        }

        /// <summary>
        /// Use to manage parameter error in return
        /// </summary>
        public class RetourEntryFields
        {
            public Sage.SCDTSCommonLib.Erreur error;
            public string fields;
        }

        /// <summary>
        /// Import return structure
        /// </summary>
        public class RetourImport
        {
            public Sage.SCDTSCommonLib.Erreur error;
            public string file;
            public string filelog;
        }

        /// <summary>
        /// Class Data Import to provide for import sub methods
        /// </summary>
        public class DataImport
        {
            /// <summary>
            /// StringLength lets null through, so sageid and name may be left out; only their
            /// lengths are capped, at 128 and 30 characters.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string sageid { get; set; }

            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            public string name { get; set; }

            /// <summary>
            /// RegularExpressionAttribute passes only when the match covers the whole value, so
            /// file may contain base64 characters only: a space or a line break fails it. The
            /// attribute accepts null and empty, so Required is what rejects those.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string file { get; set; }
        }

        /// <summary>
        /// Response for request of import block
        /// </summary>
        public class ApifmtImportRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
        }

        /// <summary>
        /// Request for import block
        /// </summary>
        public class ApifmtImportReq
        {
            /// <summary>
            /// Uses the same full-value base64 character check as DataImport.file. The attributes
            /// check only the characters and never look inside the gzip content.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]+", Example = "", Required = true, Description = "apifmt xml file zipped with gzip and base64 encoded")]
            public string file { get; set; }
        }


        /// <summary>
        /// Response for request of export block
        /// </summary>
        public class ApifmtExportRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
            public string file { get; set; }
        }



        public class ProductList
        {
            public int id { get; set; }
            public string code { get; set; }
            public string name { get; set; }
            public int nbrproject { get; set; }
        }

        /// <summary>
        /// Response for request to product list.
        /// </summary>
        public class ApifmtProductListRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
            public List<ProductList> products { get; set; }
        }

        public class ApifmtProductAddRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
        }

        public class ApifmtProductAddReq
        {
            /// <summary>
            /// \w already covers letters, digits and underscore in any script, so the pattern
            /// allows 1 to 128 of those plus dot, space and hyphen. Because the match must cover
            /// the whole value, "DTS" passes and "DTS/1" fails.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string code { get; set; }

            /// <summary>
            /// Defaults to an empty string, so a name left out arrives as "" rather than null.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Data Transformation Service", Required = false, Description = "Product Description")]
            public string name { get; set; } = "";
        }

        public class ApifmtProductUpdateRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
        }

        public class ApifmtProductUpdateReq
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string code { get; set; }

            /// <summary>
            /// Has no default, unlike the add request, so a name left out stays null.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Data Transformation Service", Required = false, Description = "Product Description")]
            public string name { get; set; }

            /// <summary>
            /// The regex is applied to the integer's text. Required never fails for an int, so it
            /// is the -1 default that makes a missing id fail, because "-1" does not match
            /// \d{1,18}; 7 passes.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"\d{1,18}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "7", Required = true, Description = "Product ID")]
            public int id { get; set; } = -1;
        }

        public class ApifmtProductDelRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
            public List<string> productdeletedlist { get; set; }
            public string productinerror { get; set; }
            public List<string> productnotdeletedlist { get; set; }
        }

        public class ApifmtProductDelReq
        {
            /// <summary>
            /// Takes an array instead of one string. The element pattern is the same 1-to-128 rule
            /// as a single product code, and the error text covers both a bad value and too many
            /// items, with 1000 given as the second argument.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\w_. -]{1,128}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = new string[] { "PRODUCT1", "PRODUCT2" }, Required = true, Description = "Product Code List")]
            public string[] productlist { get; set; }
        }

        public class ApifmtProjectType
        {
            /// <summary>
            /// Holds the key from the project-type table, which is one more than the bit it was
            /// read from.
            /// </summary>
            public int code;
            public string desc;
        }

        public class ApifmtFamily
        {
            public int id;
            public string name;
            public string desc;
        }

        public class ApifmtFamilyListRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
            public List<ApifmtFamily> families { get; set; }
        }

        public class ApifmtFormat
        {
            public int id;
            public string name;
            public string desc;
            public int licence;
        }

        public class ApifmtFormatListRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
            public List<ApifmtFormat> formats { get; set; }
        }

        public class ProjectList
        {
            public string code { get; set; }
            public string name { get; set; }
            /// <summary>
            /// types holds decoded project-type entries, and works nests WorkList items that carry
            /// their own decoded types and tasks.
            /// </summary>
            public List<ApifmtProjectType> types { get; set; }
            public int licence { get; set; }
            public ApifmtFamily family { get; set; }
            public ApifmtFormat format { get; set; }
            public int nbrwork { get; set; }
            public int productid { get; set; }
            public List<WorkList> works { get; set; }
        }

        /// <summary>
        /// Structure for one project creation
        /// </summary>
        public class ProjectCrea
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = "PROJECT_CODE", Required = true, Description = "Project Code")]
            public string code { get; set; }

            /// <summary>
            /// Read as a mask by m_GetApifmtProjectType, the example 0 sets no bit and decodes to
            /// an empty list, while 5 decodes to codes 1 and 3.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"\d{1,18}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Required = true, Description = "Project Type")]
            public int type { get; set; }

            [DataMember]
            [Required]
            [RegularExpression(@"\d{1,18}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "10", Required = true, Description = "Project Family")]
            public int familyid { get; set; }

            [DataMember]
            [Required]
            [RegularExpression(@"\d{1,18}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "14", Required = true, Description = "Project Format")]
            public int formatid { get; set; }

            /// <summary>
            /// Defaults to "" when left out, whereas ProjectUpdate.name has no default.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PROJECT_DESC", Required = false, Description = "Project Description")]
            public string name { get; set; } = "";
        }

        public class ProjectUpdate
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = "PROJECT_CODE", Required = true, Description = "Project Code")]
            public string code { get; set; }

            /// <summary>
            /// Has no default, so a name left out stays null.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "PROJECT_DESC", Required = false, Description = "Project Description")]
            public string name { get; set; }

            /// <summary>
            /// The -1 default passes the pattern, so a type, familyid or formatid left out stays
            /// -1. Only the first regex match counts and it must cover the whole text: "12" passes,
            /// but "-12" fails, because "-1" alone matches at the start.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"-1|\d+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Required = false, Description = "Project Type")]
            public int type { get; set; } = -1;

            [DataMember]
            [Required]
            [RegularExpression(@"-1|\d+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "10", Required = false, Description = "Project Family")]
            public int familyid { get; set; } = -1;

            [DataMember]
            [Required]
            [RegularExpression(@"-1|\d+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "14", Required = false, Description = "Project Format")]
            public int formatid { get; set; } = -1;
        }

        /// <summary>
        /// Response for request of project list
        /// </summary>
        public class ApifmtProjectListRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
            public List<ProjectList> projects { get; set; }
        }

        /// <summary>
        /// Request for project list
        /// </summary>
        public class ApifmtProjectListReq
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }
        }

        public class ApifmtProjectAddRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
        }

        public class ApifmtProjectAddReq
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }

            /// <summary>
            /// Required rejects a missing project object; ProjectCrea's own fields carry their own
            /// constraints.
            /// </summary>
            [DataMember]
            [Required]
            public ProjectCrea project { get; set; }
        }

        public class ApifmtProjectDelRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
            public List<string> projectdeletedlist { get; set; }
            public string projectinerror { get; set; }
            public List<string> projectnotdeletedlist { get; set; }
        }

        public class ApifmtProjectDelReq
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }

            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\w_. -]{1,128}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = new string[] { "PROJECT_CODE1", "PROJECT_CODE2" }, Required = true, Description = "Project Code")]
            public string[] projectlist { get; set; }
        }

        public class ApifmtProjectUpdateRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
        }

        public class ApifmtProjectUpdateReq
        {
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }

            [DataMember]
            [Required]
            public ProjectUpdate project { get; set; }
        }

        public class Task
        {
            /// <summary>
            /// Allows word characters, apostrophe, parentheses, colon, hyphen, space and dot, 1 to
            /// 128 in all. "script.cli" passes, but any slash or backslash, as in "C:\x", fails the
            /// full-value match.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_')(:\- .]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "script.cli", Required = true, Description = "Task Parameters")]
            public string param { get; set; }
        }

        public class ApifmtWorkType
        {
            /// <summary>
            /// Holds the work-type key, which is also the exact bit position it was read from.
            /// </summary>
            public int code;
            public string desc;
        }

        public class WorkList
        {
            public string code { get; set; }
            public string name { get; set; }
            public string version { get; set; }
            public List<ApifmtWorkType> types { get; set; }
            public List<Task> tasks { get; set; }
        }

        /// <summary>
        /// Structure for one work creation
        /// </summary>
        public class WorkCrea
        {
            /// <summary>
            /// Work codes are limited to 30 characters, against 128 for product and project codes.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,30}", Example = "WORK_CODE", Required = true, Description = "Work Code")]
            public string code { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WORK_DESC", Required = false, Description = "Work Description")]
            public string name { get; set; } = "";

            /// <summary>
            /// Only the allowed characters are checked, not how they are arranged, so "1.0.0" and
            /// "..." both pass; a version left out defaults to "1.0.0".
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\d.]{1,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d.]{1,30}", Example = "1.0.0", Required = false, Description = "Work Version")]
            public string version { get; set; } = "1.0.0";

            /// <summary>
            /// Read as a mask by m_GetApifmtWorkType, the example 35 decodes to codes 1, 2, 3 and
            /// 5, and 0 decodes to codes 2 and 3 because those two bits are inverted.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"\d{1,18}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "35", Required = true, Description = "Work Type")]
            public int worktype { get; set; }

            /// <summary>
            /// Required rejects a missing list but lets an empty list through.
            /// </summary>
            [DataMember]
            [Required]
            public List<Task> tasks { get; set; }
        }

        /// <summary>
        /// Structure for one work update
        /// </summary>
        public partial class WorkUpdate
        {
            /// <summary>
            /// Same 1-to-30 character rule as WorkCrea.code.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,30}", Example = "WORK_CODE", Required = true, Description = "Work Code")]
            public string code { get; set; }

            /// <summary>
            /// Has no default, unlike WorkCrea.name, so a name left out stays null.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "WORK_DESC", Required = false, Description = "Work Description")]
            public string name { get; set; }
        }
    }
}
