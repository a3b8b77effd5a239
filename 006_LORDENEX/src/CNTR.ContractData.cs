/*
 * Fills four caller-supplied lists from one ADO connection by running the client, partner, service
 * and file format queries in that order on a single reused command. For each row, the first column
 * becomes a trimmed name and the second a description. Rows are appended, so entries already in
 * the lists stay. Service rows also map a third column to a type through a lookup table. On any
 * failure, the connection is closed if open and the exception is rethrown.
 */
using System;
using UMAPILib;
using System.Security.AccessControl;
using Microsoft.CSharp;
using System.Collections.Generic;

namespace LORDENEX
{
    public partial class CNTR
    {
        /// <summary>
        /// The lists are passed by ref but are only appended to, never replaced. The connection
        /// string and query texts come from class fields.
        /// </summary>
        public void BankCntrData(ref List<Client> p_oListClient, ref List<Partner> p_oListPartner, ref List<Service> p_oListService, ref List<FileFormat> p_oListFileFormat)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
    
            try
            {
                oConn.Open(DsnFi, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                
                oCmd.ActiveConnection = oConn;
                oCmd.CommandText = m_strClientList;
                // Each query reuses this command and its connection, and only CommandText changes
                // between them.
                oRs = (ADODB.Recordset)oCmd.Execute();
              
                while ( !oRs.EOF)
                {
                    Client oClient = new Client();
                    oClient.name = oRs[0].Trim();
                    // A NULL description becomes an empty string. The name column is trimmed
                    // without a NULL check.
                    oClient.description = DBNull.Value.Equals(oRs[1]) ? "" : oRs[1].Trim();
                    p_oListClient.Add(oClient);
                    oRs.MoveNext();
                }

                // Each recordset is closed before the next query runs on the same command.
                oRs.Close();
                oRs = null;
                oCmd.CommandText = m_strPartnerList;
                oRs = (ADODB.Recordset)oCmd.Execute();
                while (!oRs.EOF)
                {
                    Partner oPartner = new Partner();
                    oPartner.name = oRs[0].Trim();
                    oPartner.description = DBNull.Value.Equals(oRs[1]) ? "" : oRs[1].Trim();
                    p_oListPartner.Add(oPartner);
                    oRs.MoveNext();
                }

                oRs.Close();
                oRs = null;
                oCmd.CommandText = m_strServiceList;
                oRs = (ADODB.Recordset)oCmd.Execute();
            
                while (!oRs.EOF)
                {
                    Service oService = new Service();
                    oService.name = oRs[0].Trim();
                    oService.description = DBNull.Value.Equals(oRs[1]) ? "" : oRs[1].Trim();
                    // A NULL type column gives the key "". Like any other key not found in
                    // m_dicServiceType, that key falls back to READING.
                    string strKey = DBNull.Value.Equals(oRs[2]) ? "" : oRs[2].Trim();
                    if (m_dicServiceType.ContainsKey(strKey))
                        oService.type = m_dicServiceType[strKey];
                    else
                        oService.type = "READING";

                    p_oListService.Add(oService);
                    oRs.MoveNext();
                }

                oRs.Close();
                oRs = null;
                oCmd.CommandText = m_strFileFormatList;
                oRs = (ADODB.Recordset)oCmd.Execute();

                while (!oRs.EOF)
                {
                    FileFormat oFileFormat = new FileFormat();
                    oFileFormat.name = oRs[0].Trim();                    
                    oFileFormat.description = DBNull.Value.Equals(oRs[1]) ? "" : oRs[1].Trim();
                    p_oListFileFormat.Add(oFileFormat);
                    oRs.MoveNext();
                }

                oRs.Close();
                oRs = null;
                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // Only the connection is cleaned up here. Rows added before the failure stay in
                // the caller's lists.
                if (oConn != null)
                    if (oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                        oConn.Close();

                throw ex;
            }
        }
    }
}
