/*
 * Creates or updates a bank contract in the database. It fills SQL templates held in instance
 * fields with values from a contract object, then runs the resulting statements inside one ADODB
 * transaction. Both methods take the same path: fill the common placeholders, build a list of
 * quoted service codes and a block of per-service SQL, and run the common script split on
 * $SEP_SQL$. When EBICS data is present, they then run the EBICS script, one statement per signer
 * and one per signer id. The Common and Ebics template fields are overwritten during a call and
 * restored in finally, and any failure rolls back the open transaction.
 */
using System;
using System.Linq;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Data.SqlClient;
using System.Web;
using System.Reflection;

using System.Runtime.InteropServices;
using ADODB;

using System.Globalization; 

namespace LORDENEX
{
    public partial class CNTR
    {
        // Fonction de gestion interne du contrat bancaire	
        public void BankCntrCreate(BNKCNTR.CntrObj p_oCntrObj)
        {
            ADODB.Connection oConn = null;
            ADODB.Command oCmd = null;
            ADODB.Recordset oRst = null;

            Type tmpConnType = null;
            Type tmpCmdType = null;
            Type tmpRSType = null;

            Guid strGuid;

            strGuid = new Guid("00000514-0000-0010-8000-00AA006D2EA4");

            strGuid = new Guid("00000507-0000-0010-8000-00AA006D2EA4");

            strGuid = new Guid("00000535-0000-0010-8000-00AA006D2EA4");

            // The ADO objects are created before the try block so the catch block can test oConn's
            // state and roll back.
            oConn = new ADODB.Connection();
            oCmd = new ADODB.Command();
            oRst = new ADODB.Recordset();
 

            object oObj;
            // Type.Missing is passed by reference as the Parameters argument of every Execute
            // call, so no parameters are supplied; oObj only receives the records-affected output.
            object oMissing = Type.Missing;
 
            string[] strRes;
 
            // Collects the comma-separated list of quoted service codes. It stays empty when there
            // is no EBICS section or no services, and $list_code_service$ is then replaced by an
            // empty string.
            string strTmp ="";
            // Copies of the templates taken before any substitution; finally writes them back
            // because the Replace calls below overwrite the fields themselves.
            string strTplCreaCommon = m_strBnkCntrCreaCommon;
            string strTplCreaEbics = m_strBnkCntrCreaEbics;
            // strSrv gathers one filled service-type statement per service, each ending in CRLF,
            // for $sql_service_type$; strTrf is the working buffer for a single statement.
            string strSrv = "";
            string strTrf = "";

            try
            {
                // Connexion à la BD
                oConn.Open(DsnFi);

                // Ouverture de la transaction
                oConn.BeginTrans();

                // Every statement runs through this one command on the transactional connection,
                // so they all commit or roll back together.
                oCmd.ActiveConnection = oConn;

                // Informations générales contrat ebics/service

                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$partnercode$", p_oCntrObj.common.partner.code.Replace("'", "''"));
                // Text values have single quotes doubled before substitution so each stays one SQL
                // string literal; for example a label O'Neil is inserted as O''Neil. The protocol
                // value is the string form of GetProtocolLib's result and is inserted without
                // quote handling.
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$protocol$", TRSPRTCOMMON.GetProtocolLib(p_oCntrObj.common.protocol).ToString());
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$clientcode$", p_oCntrObj.common.client.code.Replace("'", "''"));
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$label$", p_oCntrObj.common.label.Replace("'", "''"));
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$reference$", p_oCntrObj.common.reference.Replace("'", "''"));
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$clientcontactname$", p_oCntrObj.common.client.contact.name.Replace("'", "''"));
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$clientcontactphone$", p_oCntrObj.common.client.contact.phone.Replace("'", "''"));
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$clientcontactmail$", p_oCntrObj.common.client.contact.mail.Replace("'", "''"));
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$partnercontactname$", p_oCntrObj.common.partner.contact.name.Replace("'", "''"));
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$partnercontactphone$", p_oCntrObj.common.partner.contact.phone.Replace("'", "''"));
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$partnercontactmail$", p_oCntrObj.common.partner.contact.mail.Replace("'", "''"));
                // The sign date must be exactly yyyy-MM-dd and is rewritten as yyyyMMdd, dropping
                // the dashes. Any other form throws FormatException, which reaches the catch block
                // and rolls back.
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace("$signdate$", DateTime.ParseExact( p_oCntrObj.common.signdate,"yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture));

                //---------------
                if (p_oCntrObj.ebics != null)
                {
                    // For each service the quoted code is appended to strTmp, a comma-separated
                    // list; for example codes A and B' give 'A','B'''. A filled service-type
                    // statement is also appended to strSrv.
                    for (int i = 0; i < p_oCntrObj.ebics.services.Count; i++)
                    {
                        // Informations service ebics
                        if( strTmp=="")
                            strTmp = "'" + p_oCntrObj.ebics.services[i].code.Replace("'","''") + "'";
                        else
                            strTmp = strTmp + ",'" + p_oCntrObj.ebics.services[i].code.Replace("'", "''") + "'";

                        // Informations service type ebics ( XML FUL&FDL )

                        strTrf = m_strBnkCntrCreaSrvctype.Replace( "$servicescode$", p_oCntrObj.ebics.services[i].code.Replace("'", "''") );

                        // Type "0" is handled as an FUL upload service with sec_type 7 and only
                        // the write fields filled. Every other type value, not just one specific
                        // code, falls to the FDL download branch.
                        if (p_oCntrObj.ebics.services[i].type == "0") 
                        {
                            // Type de service FUL

                            strTrf = strTrf.Replace( "$sec_type$", "7");

                            // The placeholders for the unused read direction are replaced by empty
                            // strings so no $...$ token is left in the statement.
                            strTrf = strTrf.Replace( "$sReadOrderType$", "");
                            strTrf = strTrf.Replace( "$sReadFileFormat$", "");
                            strTrf = strTrf.Replace( "$sReadCountryCode$", "");

                            strTrf = strTrf.Replace("$sWriteOrderType$", "FUL");
                            strTrf = strTrf.Replace("$sWriteFileFormat$", p_oCntrObj.ebics.services[i].format.Replace("'", "''"));
                            strTrf = strTrf.Replace("$sWriteCountryCode$", "FR");
                            // The sign mode comes from the service and is formatted with the
                            // invariant culture, so its text does not depend on the server's
                            // culture.
                            strTrf = strTrf.Replace( "$signmode$", p_oCntrObj.ebics.services[i].signmode.ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                      
                            // Download branch: sec_type 0, only the read fields filled, with order
                            // type FDL and country FR.
                            strTrf = strTrf.Replace( "$sec_type$", "0");

                            strTrf = strTrf.Replace( "$sReadOrderType$", "FDL");
                            strTrf = strTrf.Replace( "$sReadFileFormat$", p_oCntrObj.ebics.services[i].format.Replace("'", "''"));
                            strTrf = strTrf.Replace( "$sReadCountryCode$", "FR");

                            strTrf = strTrf.Replace("$sWriteOrderType$", "");
                            strTrf = strTrf.Replace("$sWriteFileFormat$", "");
                            strTrf = strTrf.Replace("$sWriteCountryCode$", "");
                            // Download services always get -1 as sign mode, regardless of any sign
                            // mode in the input.
                            strTrf = strTrf.Replace("$signmode$", "-1");
                        }
                        // The per-service statements are joined with CRLF, not with $SEP_SQL$. The
                        // whole block is inserted into the EBICS template as one piece and runs
                        // inside whichever segment holds $sql_service_type$.
                        strTrf = strTrf + "\r\n"; //chr(13) & chr (10)
                        strSrv = strSrv + strTrf;
                    }
                }
             
                // The common template gets the service list even when it is empty. The common
                // statements run whether or not an EBICS section exists.
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace( "$list_code_service$", strTmp);
                // StringSplitOptions.None keeps empty segments; for example a template that starts
                // or ends with $SEP_SQL$ yields an empty element, which the test below skips.
                strRes = m_strBnkCntrCreaCommon.Split(new string[] {"$SEP_SQL$"}, StringSplitOptions.None);

                for (int i= 0; i < strRes.Length; i++)
                {
                    if (strRes[i] != "")
                    {
                        oCmd.CommandText = strRes[i];

                        // adExecuteNoRecords tells ADO the statement returns no rows, so no
                        // recordset is built.
                        oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                    }
                }
                // The common statements have already run on the same transaction, so a failure in
                // this EBICS part also undoes them.
                if (p_oCntrObj.ebics != null)
                {
                    // Informations générales ebics
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$partnercode$", p_oCntrObj.common.partner.code.Replace("'", "''"));
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$protocol$", TRSPRTCOMMON.GetProtocolLib(p_oCntrObj.common.protocol).ToString());
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$clientcode$", p_oCntrObj.common.client.code.Replace("'", "''"));
                    // The protocol version is taken from the common section but is only used in
                    // the EBICS template.
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$protversion$", p_oCntrObj.common.protversion.Replace("'", "''"));
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$hostid$", p_oCntrObj.ebics.ids.hostid.Replace("'", "''"));
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$partnerid$", p_oCntrObj.ebics.ids.partnerid.Replace("'", "''"));
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$userid$", p_oCntrObj.ebics.ids.userid.Replace("'", "''"));
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$url$", p_oCntrObj.ebics.ids.url.Replace("'", "''"));

                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$signdate$", DateTime.ParseExact(p_oCntrObj.common.signdate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture));

                    // Reuses the service list and service-type block built in the first loop, so
                    // both templates see the same services in the same order.
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$list_code_service$", strTmp);
                    m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$sql_service_type$", strSrv);

                    // Same split-and-skip rule as the common script.
                    strRes = m_strBnkCntrCreaEbics.Split(new string[] { "$SEP_SQL$" }, StringSplitOptions.None);
                    for (int i = 0; i < strRes.Length; i++)
                    {
                        if (strRes[i] != "")
                        {
                            oCmd.CommandText = strRes[i];

                            oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                        }
                    }

                    // Informations signataire(s)
                    for (int i = 0; i < p_oCntrObj.ebics.signusers.Count; i++)
                    {
                        // Informations signataire ebics
                        strTrf = m_strBnkCntrCreaSignUser.Replace("$signumuser$", p_oCntrObj.ebics.signusers[i].code.Replace("'", "''"));

                        // One signer statement per signer, built from a template where only
                        // $signumuser$ is replaced. The template field is read but never
                        // overwritten, so it needs no restore.
                        oCmd.CommandText = strTrf;

                        oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);

                        // Informations signataire ebics 
                        // Ids signataire ebics
                        if (p_oCntrObj.ebics.signusers[i].userid.Contains(","))
                        {
                            // A comma-separated userid gives one id statement per part; for
                            // example "U1,U2" runs two statements with U1 then U2. Parts are not
                            // trimmed, so "U1, U2" inserts " U2" and a trailing comma inserts an
                            // empty id.
                            foreach (var strId in p_oCntrObj.ebics.signusers[i].userid.Split(','))
                            { 
                                strTrf = m_strBnkCntrCreaSignIdEbics.Replace("$signumuser$", p_oCntrObj.ebics.signusers[i].code.Replace("'", "''"));
                                strTrf = strTrf.Replace("$partnercode$", p_oCntrObj.common.partner.code.Replace("'", "''"));
                                strTrf = strTrf.Replace("$signuserid$", strId.Replace("'", "''"));
                                strTrf = strTrf.Replace("$clientcode$", p_oCntrObj.common.client.code.Replace("'", "''"));

                                oCmd.CommandText = strTrf;

                                oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                            }
                        }
                        else
                        {
                            // Without a comma the whole userid is one id; an empty userid also
                            // lands here and is inserted as an empty string.
                            strTrf = m_strBnkCntrCreaSignIdEbics.Replace("$signumuser$", p_oCntrObj.ebics.signusers[i].code.Replace("'", "''"));
                            strTrf = strTrf.Replace("$partnercode$", p_oCntrObj.common.partner.code.Replace("'", "''"));
                            strTrf = strTrf.Replace("$signuserid$", p_oCntrObj.ebics.signusers[i].userid.Replace("'", "''"));
                            strTrf = strTrf.Replace("$clientcode$", p_oCntrObj.common.client.code.Replace("'", "''"));

                            oCmd.CommandText = strTrf;

                            oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                        }
                    }
                }

                // Validation de la transaction
                oConn.CommitTrans();

                // Fermeture de la connexion
                oCmd = null;
                // After commit, the command and recordset references are dropped and the
                // connection is closed. oConn is then set to null, so the catch block finds
                // nothing to roll back.
                oRst = null;
                oConn.Close();   
                oConn = null;
            }
            catch (Exception oEx)
            {
                // Rollback only happens on an open connection. If Open itself failed, the state is
                // not open and the exception is simply passed on.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oConn.RollbackTrans();
                    oConn.Close();
                }
                // The exception goes back to the caller after cleanup; finally still runs and
                // restores the templates.
                throw oEx;
            }
            finally
            {
                // Runs on both success and failure, so the next call finds the placeholders intact
                // instead of the values substituted here.
                m_strBnkCntrCreaCommon = strTplCreaCommon;
                m_strBnkCntrCreaEbics = strTplCreaEbics;
            }
        }


        //------------------------------------
        // Fonction de maj métier protocole Ebics
        // ( maj des paramètres du contrat protocole / service )
        //
        public void BankCntrUpdate(BNKCNTR.CntrObj p_oCntrObj)
        {

            // Mirrors BankCntrCreate step for step, but fills the Update templates. The same input
            // yields update statements with identical quoting, date format and service rules.
            ADODB.Connection oConn = null;
            ADODB.Command oCmd = null;
            ADODB.Recordset oRst = null;

            Type tmpConnType = null;
            Type tmpCmdType = null;
            Type tmpRSType = null;

            Guid strGuid;

            strGuid = new Guid("00000514-0000-0010-8000-00AA006D2EA4");

            strGuid = new Guid("00000507-0000-0010-8000-00AA006D2EA4");

            strGuid = new Guid("00000535-0000-0010-8000-00AA006D2EA4");

            oConn = new ADODB.Connection();
            oCmd = new ADODB.Command();
            oRst = new ADODB.Recordset();


            object oObj;
            object oMissing = Type.Missing;

            string[] strRes;

            string strTmp = "";
            // Saved copies of the update templates, written back in finally after the Replace
            // calls below overwrite the fields.
            string strTplUpdateCommon = m_strBnkCntrUpdateCommon;
            string strTplUpdateEbics = m_strBnkCntrUpdateEbics;
            string strSrv = "";
            string strTrf = "";

            try
            {
                // Connexion à la BD
                oConn.Open(DsnFi);

                // Ouverture de la transaction
                oConn.BeginTrans();
      
                // All update statements share this command and connection, so the whole update
                // commits or rolls back as one unit.
                oCmd.ActiveConnection = oConn;

                // Informations générales contrat ebics/service
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$partnercode$", p_oCntrObj.common.partner.code.Replace("'", "''"));
                // Same substitution as on create: quotes doubled in text values, protocol text
                // taken from GetProtocolLib.
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$protocol$", TRSPRTCOMMON.GetProtocolLib(p_oCntrObj.common.protocol).ToString());
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$clientcode$", p_oCntrObj.common.client.code.Replace("'", "''"));
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$label$", p_oCntrObj.common.label.Replace("'", "''"));
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$reference$", p_oCntrObj.common.reference.Replace("'", "''"));
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$clientcontactname$", p_oCntrObj.common.client.contact.name.Replace("'", "''"));
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$clientcontactphone$", p_oCntrObj.common.client.contact.phone.Replace("'", "''"));
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$clientcontactmail$", p_oCntrObj.common.client.contact.mail.Replace("'", "''"));
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$partnercontactname$", p_oCntrObj.common.partner.contact.name.Replace("'", "''"));
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$partnercontactphone$", p_oCntrObj.common.partner.contact.phone.Replace("'", "''"));
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$partnercontactmail$", p_oCntrObj.common.partner.contact.mail.Replace("'", "''"));

                // Sign date converted from yyyy-MM-dd to yyyyMMdd; any other form throws and rolls
                // back the update.
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$signdate$", DateTime.ParseExact(p_oCntrObj.common.signdate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture));

                //---------------
                if (p_oCntrObj.ebics != null)
                {
                    // Builds the quoted service-code list and the service-type block from the
                    // services in input order.
                    for (int i = 0; i < p_oCntrObj.ebics.services.Count; i++)
                    {
                        // Informations service ebics
                        if ( i == 0)
                        {
                            // The first code is chosen here by index rather than by an empty
                            // strTmp, with the same result; for example codes A and B give
                            // 'A','B'.
                            strTmp = "'" + p_oCntrObj.ebics.services[i].code.Replace("'", "''") + "'";
                        }
                        else
                        {
                            strTmp = strTmp + ",'" + p_oCntrObj.ebics.services[i].code.Replace("'", "''") + "'";
                        }             

                        // Informations service type ebics ( XML FUL&FDL )
                        strTrf = m_strBnkCntrUpdateSrvctype.Replace("$servicescode$", p_oCntrObj.ebics.services[i].code.Replace("'", "''"));

                        // Same split as on create: "0" is FUL upload with sec_type 7 and the input
                        // sign mode; anything else is FDL download with sec_type 0 and sign mode
                        // -1.
                        if (p_oCntrObj.ebics.services[i].type == "0") 
                        {
                            // Type de service FUL

                            strTrf = strTrf.Replace("$sec_type$", "7");

                            strTrf = strTrf.Replace("$sReadOrderType$", "");
                            strTrf = strTrf.Replace("$sReadFileFormat$", "");
                            strTrf = strTrf.Replace("$sReadCountryCode$", "");

                            strTrf = strTrf.Replace("$sWriteOrderType$", "FUL");
                            strTrf = strTrf.Replace("$sWriteFileFormat$", p_oCntrObj.ebics.services[i].format.Replace("'", "''"));
                            strTrf = strTrf.Replace("$sWriteCountryCode$", "FR");
                            strTrf = strTrf.Replace("$signmode$", p_oCntrObj.ebics.services[i].signmode.ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                          
                            // Download branch: only the read placeholders get values; the write
                            // ones are emptied.
                            strTrf = strTrf.Replace("$sec_type$", "0");

                            strTrf = strTrf.Replace("$sReadOrderType$", "FDL");
                            strTrf = strTrf.Replace("$sReadFileFormat$", p_oCntrObj.ebics.services[i].format.Replace("'", "''"));
                            strTrf = strTrf.Replace("$sReadCountryCode$", "FR");

                            strTrf = strTrf.Replace("$sWriteOrderType$", "");
                            strTrf = strTrf.Replace("$sWriteFileFormat$", "");
                            strTrf = strTrf.Replace("$sWriteCountryCode$", "");
                            strTrf = strTrf.Replace("$signmode$", "-1");
                        }
                        // CRLF joins the statements inside strSrv; they are not separated with
                        // $SEP_SQL$.
                        strTrf = strTrf + "\r\n"; //chr(13) & chr (10)
                        strSrv = strSrv + strTrf;
                    }
                }

                // The list is filled in even when empty, and the common update statements run
                // whether or not EBICS data exists.
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$list_code_service$", strTmp);
                // Empty segments from the split are kept here and skipped below.
                strRes = m_strBnkCntrUpdateCommon.Split(new string[] { "$SEP_SQL$" }, StringSplitOptions.None);
                for (int i = 0; i < strRes.Length; i++)
                {
                    if (strRes[i] != "")
                    {
                        oCmd.CommandText = strRes[i];

                        oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                    }
                }

                // The EBICS update runs only when the input has an EBICS section, after the common
                // update statements on the same transaction.
                if (p_oCntrObj.ebics != null)
                {
                    // Informations générales ebics
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$partnercode$", p_oCntrObj.common.partner.code.Replace("'", "''"));
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$protocol$", TRSPRTCOMMON.GetProtocolLib(p_oCntrObj.common.protocol).ToString());
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$clientcode$", p_oCntrObj.common.client.code.Replace("'", "''"));
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$protversion$", p_oCntrObj.common.protversion.Replace("'", "''"));
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$hostid$", p_oCntrObj.ebics.ids.hostid.Replace("'", "''"));
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$partnerid$", p_oCntrObj.ebics.ids.partnerid.Replace("'", "''"));
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$userid$", p_oCntrObj.ebics.ids.userid.Replace("'", "''"));
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$url$", p_oCntrObj.ebics.ids.url.Replace("'", "''"));

                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$signdate$", DateTime.ParseExact(p_oCntrObj.common.signdate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$list_code_service$", strTmp);
                    // The service-type block built earlier is inserted as one piece into the
                    // segment that contains $sql_service_type$.
                    m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$sql_service_type$", strSrv);

                    // Same split and empty-segment skip as for the common update script.
                    strRes = m_strBnkCntrUpdateEbics.Split(new string[] { "$SEP_SQL$" }, StringSplitOptions.None);

                    for (int i = 0; i < strRes.Length; i++)
                    {
                        if (strRes[i] != "")
                        {
                            oCmd.CommandText = strRes[i];

                            oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                        }
                    }
         
                    // Informations signataire(s)

                    for(int i = 0; i < p_oCntrObj.ebics.signusers.Count; i++)
                    {

                        // Informations signataire ebics
                        strTrf = m_strBnkCntrUpdateSignUser.Replace("$signumuser$", p_oCntrObj.ebics.signusers[i].code.Replace("'", "''"));

                        // One statement per signer with only $signumuser$ filled; the signer
                        // template field itself is left unchanged.
                        oCmd.CommandText = strTrf;

                        oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);

                        // Informations signataire ebics 
                        // Ids signataire ebics
                        if( p_oCntrObj.ebics.signusers[i].userid.Contains(",") )
                        {
                            // Each comma-separated part of userid yields its own id statement;
                            // parts are used as they are, untrimmed.
                            foreach (var strId in p_oCntrObj.ebics.signusers[i].userid.Split(','))
                            {
                                strTrf = m_strBnkCntrUpdateSignIdEbics.Replace("$signumuser$", p_oCntrObj.ebics.signusers[i].code.Replace("'", "''"));
                                strTrf = strTrf.Replace("$partnercode$", p_oCntrObj.common.partner.code.Replace("'", "''"));
                                strTrf = strTrf.Replace("$signuserid$", strId.Replace("'", "''"));
                                strTrf = strTrf.Replace("$clientcode$", p_oCntrObj.common.client.code.Replace("'", "''"));

                                oCmd.CommandText = strTrf;

                                oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                            }
                        }
                        else
                        {
                            // A userid without a comma, including an empty one, is inserted whole.
                            strTrf = m_strBnkCntrUpdateSignIdEbics.Replace("$signumuser$", p_oCntrObj.ebics.signusers[i].code.Replace("'", "''"));
                            strTrf = strTrf.Replace("$partnercode$", p_oCntrObj.common.partner.code.Replace("'", "''"));
                            strTrf = strTrf.Replace("$signuserid$", p_oCntrObj.ebics.signusers[i].userid.Replace("'", "''"));
                            strTrf = strTrf.Replace("$clientcode$", p_oCntrObj.common.client.code.Replace("'", "''"));

                            oCmd.CommandText =  strTrf;

                            oCmd.Execute(out oObj, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                        }
                    }
                }

                // Validation de la transaction
                oConn.CommitTrans();

                // Fermeture de la connexion
                oCmd = null;
                // The connection is closed only after the commit; nulling oConn keeps the catch
                // block from acting on it.
                oRst = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception oEx)
            {
                // Rolls back only an open connection, so a failure in Open just passes the
                // exception on.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oConn.RollbackTrans();
                    oConn.Close();
                }
                // The exception is passed to the caller; finally still restores both update
                // templates.
                throw oEx;
            }
            finally
            {
                // Restoring the templates on every exit keeps their placeholders for the next
                // call.
                m_strBnkCntrUpdateCommon = strTplUpdateCommon;
                m_strBnkCntrUpdateEbics = strTplUpdateEbics;
            }
        }
    }
}
