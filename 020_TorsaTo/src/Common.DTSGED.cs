using System;
using System.IO;
using System.Net;
using System.Text;
using ADODB;

namespace DTSGED
{
    /// <summary>
    /// Shared part of the document-management (GED) links: the configuration of each link kind
    /// is one row of DTS_GEDCONFIG in the workgroup database (DsnFi).
    /// </summary>
    public abstract class GEDCONFIG
    {
        public bool Debug { get; set; }
        /// <summary>Connection string of the workgroup database.</summary>
        public string DsnFi { get; set; }
        /// <summary>1 MSSql &amp; MySql, 2 Oracle.</summary>
        public int DsnFiType { get; set; } = 1;

        protected abstract string GedType { get; }

        protected const string cszColumns = "USERNAME, PWD, BASEURL, SERVICECONTEXT, TENANTID, DEPARTMENTID, PACID, ORIGIN";

        /// <summary>The stored row, in cszColumns order; empty strings when nothing is stored.</summary>
        protected string[] m_ReadConfig()
        {
            string[] arrValues = new string[8];
            for (int i = 0; i < arrValues.Length; i++)
                arrValues[i] = "";

            Connection oCn = new Connection();
            oCn.Open(DsnFi, "", "", -1);
            try
            {
                Command oCmd = new Command { ActiveConnection = oCn, CommandText = "SELECT " + cszColumns + " FROM DTS_GEDCONFIG WHERE GEDTYPE = ?" };
                oCmd.Parameters.Append(oCmd.CreateParameter("GEDTYPE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 20, GedType));
                Recordset oRs = oCmd.Execute();
                if (!oRs.EOF)
                {
                    for (int i = 0; i < arrValues.Length; i++)
                        arrValues[i] = oRs.Fields[i].Value is DBNull ? "" : Convert.ToString(oRs.Fields[i].Value);
                }
                oRs.Close();
            }
            finally
            {
                oCn.Close();
            }
            return arrValues;
        }

        /// <summary>Replaces the stored row of this link kind.</summary>
        protected void m_WriteConfig(params string[] p_arrValues)
        {
            Connection oCn = new Connection();
            oCn.Open(DsnFi, "", "", -1);
            try
            {
                oCn.BeginTrans();
                Command oDel = new Command { ActiveConnection = oCn, CommandText = "DELETE FROM DTS_GEDCONFIG WHERE GEDTYPE = ?" };
                oDel.Parameters.Append(oDel.CreateParameter("GEDTYPE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 20, GedType));
                oDel.Execute();

                Command oIns = new Command { ActiveConnection = oCn, CommandText = "INSERT INTO DTS_GEDCONFIG (GEDTYPE, " + cszColumns + ") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)" };
                oIns.Parameters.Append(oIns.CreateParameter("GEDTYPE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 20, GedType));
                for (int i = 0; i < 8; i++)
                    oIns.Parameters.Append(oIns.CreateParameter("P" + i, DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 2048, i < p_arrValues.Length && p_arrValues[i] != null ? p_arrValues[i] : ""));
                oIns.Execute();
                oCn.CommitTrans();
            }
            catch
            {
                oCn.RollbackTrans();
                throw;
            }
            finally
            {
                oCn.Close();
            }
        }
    }

    /// <summary>
    /// Youdoc document-management access: user, password (base64), service url and the Youdoc
    /// context identifiers.
    /// </summary>
    public class YOUDOC : GEDCONFIG
    {
        protected override string GedType { get { return "YOUDOC"; } }

        public (string user, string pwd, string baseurl, string servicecontext, string tenantid, string departmentid, string pacid, string origin) GetConfig()
        {
            string[] v = m_ReadConfig();
            if (Debug)
                Console.WriteLine("YOUDOC GetConfig : baseurl [" + v[2] + "]");
            return (v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]);
        }

        public void SetConfig(string p_strUser, string p_strPwd, string p_strBaseUrl, string p_strServiceContext, string p_strTenantId, string p_strDepartmentId, string p_strPacId, string p_strOrigin)
        {
            m_WriteConfig(p_strUser, p_strPwd, p_strBaseUrl, p_strServiceContext, p_strTenantId, p_strDepartmentId, p_strPacId, p_strOrigin);
        }
    }

    /// <summary>
    /// External document link ("datalink"): a document server reached over HTTP at the configured
    /// url, which hands back a document from its file id, transaction position and remittance id.
    /// </summary>
    public class EXTERNAL : GEDCONFIG
    {
        protected override string GedType { get { return "EXTERNAL"; } }

        /// <summary>Initial catalog of the signature (PDS) database, sent along for SIGN documents.</summary>
        public string InitCatalogPds { get; set; }

        public (string baseurl, string origin) GetConfig()
        {
            string[] v = m_ReadConfig();
            return (v[2], v[7]);
        }

        public void SetConfig(string p_strBaseUrl, string p_strOrigin)
        {
            m_WriteConfig("", "", p_strBaseUrl, "", "", "", "", p_strOrigin);
        }

        /// <summary>True when an external link url is configured.</summary>
        public bool IsExtGedActivate(string p_strModule)
        {
            return !string.IsNullOrWhiteSpace(GetConfig().baseurl);
        }

        /// <summary>
        /// Asks the document server for the document; returns it base64 encoded with its file
        /// extension (from the reply's file name, else empty).
        /// </summary>
        public (string file, string ext) GetDoc(string p_strFileId, string p_strPos, string p_strHpNum, string p_strModule)
        {
            (string strBaseUrl, string strOrigin) = GetConfig();
            if (string.IsNullOrWhiteSpace(strBaseUrl))
                throw new Exception("External document link is not configured.");

            StringBuilder sbUrl = new StringBuilder(strBaseUrl.TrimEnd('/'));
            sbUrl.Append("/").Append(Uri.EscapeDataString(p_strFileId));
            sbUrl.Append("?pos=").Append(Uri.EscapeDataString(p_strPos ?? ""));
            sbUrl.Append("&hpnum=").Append(Uri.EscapeDataString(p_strHpNum ?? ""));
            sbUrl.Append("&module=").Append(Uri.EscapeDataString(p_strModule ?? "PARAPH"));
            sbUrl.Append("&origin=").Append(Uri.EscapeDataString(strOrigin ?? ""));
            if (string.Compare(p_strModule, "SIGN", true) == 0 && !string.IsNullOrEmpty(InitCatalogPds))
                sbUrl.Append("&catalog=").Append(Uri.EscapeDataString(InitCatalogPds));

            if (Debug)
                Console.WriteLine("EXTERNAL GetDoc : [" + sbUrl + "]");

            HttpWebRequest oReq = (HttpWebRequest)WebRequest.Create(sbUrl.ToString());
            oReq.Method = "GET";
            using (HttpWebResponse oRep = (HttpWebResponse)oReq.GetResponse())
            using (Stream oStream = oRep.GetResponseStream())
            using (MemoryStream oMem = new MemoryStream())
            {
                oStream.CopyTo(oMem);

                string strExt = "";
                string strDisposition = oRep.Headers["Content-Disposition"];
                if (!string.IsNullOrEmpty(strDisposition))
                {
                    int iPos = strDisposition.IndexOf("filename=", StringComparison.OrdinalIgnoreCase);
                    if (iPos >= 0)
                        strExt = Path.GetExtension(strDisposition.Substring(iPos + 9).Trim().Trim('"', ';')).TrimStart('.');
                }
                return (Convert.ToBase64String(oMem.ToArray()), strExt);
            }
        }
    }
}
