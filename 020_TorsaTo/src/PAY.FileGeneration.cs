/*
 * Returns a stored payment-generation file as Base64 text for a requested file id. The caller's
 * right is checked first. A connection is then opened from the logged user's connection string,
 * and a parameterized query reads the FILEDATA column. Outcomes are reported through the
 * response's error object, not by throwing.
 */
using SwaggerWcf.Attributes;
using System;
using System.Runtime.InteropServices;
using UMAPILib;
namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        #region METHODS

        [SwaggerWcfTag("DTS - PAYMENT", false)]
       
        public PayFileGenRep PayFileGen(PayFileGenReq p_oDataReq)
        {
            if (Debug) Console.WriteLine("PayFileGen method has been called");

            /*INFO : ADODB.Connection*/
            ADODB.Connection l_oADOConnection = new ADODB.Connection();

            /*INFO : ADODB.Command*/
            ADODB.Command l_oCommand = new ADODB.Command();

            /*INFO : ADODB.Recordset*/
            ADODB.Recordset l_oRecordset = new ADODB.Recordset();

            /*INFO : Variant*/
            object l_oRecordsAffected = Type.Missing;
            PayFileGenRep l_oRes = new PayFileGenRep();
            l_oRes.error = new Erreur();
            string tablock = "";


            try
            {

                // A caller without the right gets the right's own code as the error number and
                // returns before any connection is opened.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_LISTJOB_))
                {
                    l_oRes.error.number = _RIGHT_MON_LISTJOB_;
                    l_oRes.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRes;
                }

                l_oADOConnection.Open(m_oLoggedUser.ActiveConnection, "", "", -1);

                // Only when the provider's DBMS name starts with "Microsoft" is the NOLOCK hint
                // added; otherwise tablock stays empty and the query carries no hint.
                if (((string)l_oADOConnection.Properties["DBMS Name"].Value).StartsWith("Microsoft",StringComparison.CurrentCultureIgnoreCase)) tablock = "WITH (NOLOCK)";
               
                l_oCommand.ActiveConnection = l_oADOConnection;
                string strQuery = "";
                
                strQuery = "SELECT FILEDATA FROM DTSPAYGENFILE " + tablock + "  WHERE DTSPAYGENFILE.IDFIC = ?";
                l_oCommand.CommandText = strQuery;
                // The id is bound by position to the ? placeholder as a numeric input; precision
                // 16 and scale 0 below make it an integer of up to 16 digits.
                l_oCommand.Parameters.Append(l_oCommand.CreateParameter(
                                "IDFIC", ADODB.DataTypeEnum.adNumeric
                                , ADODB.ParameterDirectionEnum.adParamInput, 50
                                , p_oDataReq.payidfile));
                l_oCommand.Parameters[0].NumericScale = 0;
                l_oCommand.Parameters[0].Precision = 16;

                l_oRecordset = l_oCommand.Execute(out l_oRecordsAffected, Type.Missing, -1);
                l_oCommand.Parameters.Delete("IDFIC");

                // EOF right after execution means no row matched the id; otherwise only the first
                // row is read.
                if (!l_oRecordset.EOF)
                {
                    if (l_oRecordset["FILEDATA"].Equals(DBNull.Value))
                    {
                        l_oRes.error.number = 28;
                        l_oRes.error.description = "NO FILEDATA FOR THIS ID FILE.";
                    }
                    else
                    {
                        l_oRes.idfile = p_oDataReq.payidfile;
                        // FILEDATA is cast to a byte array before encoding, and idfile is set only
                        // on this success path.
                        l_oRes.paygenfile = Convert.ToBase64String((byte[])l_oRecordset["FILEDATA"]);
                    }

                }
                else
                {
                    l_oRes.error.number = 26;
                    l_oRes.error.description = "IDFILE IS UNKNOWN.";
                }
                l_oRecordset.Close();
                l_oRecordset = null;
            }
            catch (Exception e)
            {
                // Any exception, including a failed open or cast, becomes error 25 with the
                // exception's message.
                l_oRes.error.number = 25;
                l_oRes.error.description = e.Message;
                if (Debug) Console.WriteLine($"PayFileGen error : HResult = [{e.HResult}] ,Message = [{e.Message}], StackTrace = [{e.StackTrace}]");
            }
            finally
            {
                // A State of 1 is ADO's open state, so only a connection that was actually opened
                // gets closed.
                if( (l_oADOConnection != null) && (l_oADOConnection.State == 1) )
                    l_oADOConnection.Close();
            }
            return l_oRes;
        }

        #endregion METHODS
    }
}
