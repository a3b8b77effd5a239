/*
 * Builds a JSON-style text listing report definitions and their stored parameter values, read
 * through ADO. ExpParamExport opens a connection with the logged user's connection string and
 * reads one report by ID, or all reports. For each report row it runs a second query on the same
 * Command to get that report's data rows, and writes each one as a name/type/value object. Because
 * the one Command serves both queries, its parameter collection is emptied after every execute.
 */
using System;
using ADODB;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class EXPORTSTMT
    {
        /// <summary>
        /// Returns report objects separated by commas, without enclosing array brackets. Each
        /// object holds the header fields and a "details" array. When the query yields no rows the
        /// result is the empty string.
        /// </summary>
        public string ExpParamExport(UMAPIUser p_oLoggedUser,
                                            string p_oExportID)
        {

            Connection l_oIDTSConn = new Connection();
            Command l_oIDTSCmd = new Command();
            Recordset l_oIDTSRSHM = null;
            Recordset l_oIDTSRSDT = null;
            // Type.Missing only fills the variable before use; each Execute overwrites it through
            // the out argument, and the count is never read.
            object l_oIDTSRecordsAffected = System.Type.Missing;

            string l_sJSON = "";


            try
            {
                // The -1 options argument is ADO's unspecified connect option, so the connection
                // opens synchronously.
                l_oIDTSConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                l_oIDTSCmd.ActiveConnection = l_oIDTSConn;

                l_oIDTSCmd.CommandText = "SELECT " +
                                            "RPTID,RPTTYPE,RPTNAME,RPTTITLE,RPTSTATUS,RPTSUBTYPE,RPTFORMAT," +
                                            "RPTRUNUSERCODE,RPTVPNAME,RPTLCID " +
                                            "FROM DTSREPORT";


                // With a null ID no WHERE clause is added, and every DTSREPORT row is read.
                if (p_oExportID != null)
                {
                    l_oIDTSCmd.CommandText += " WHERE RPTID = ?";

                    // The ID string is bound as a numeric input. Precision 16 and scale 0 below
                    // make it a whole number of up to 16 digits.
                    l_oIDTSCmd.Parameters.Append(l_oIDTSCmd.CreateParameter("RPTID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_oExportID));

                    l_oIDTSCmd.Parameters[0].NumericScale = 0;
                    l_oIDTSCmd.Parameters[0].Precision = 16;
                }

                l_oIDTSRSHM = l_oIDTSCmd.Execute(out l_oIDTSRecordsAffected);

                // The same command is reused for the detail query, which appends its own parameter
                // and addresses it as Parameters[0]. A leftover parameter would shift that index.
                // Deleting from the highest index down keeps the remaining indices valid while
                // items are removed.
                if (p_oExportID != null)
                {
                    for (int i = l_oIDTSCmd.Parameters.Count - 1; i >= 0; i--)
                        l_oIDTSCmd.Parameters.Delete(i);
                }

                while (!l_oIDTSRSHM.EOF)
                {
                    l_sJSON += "\t\t\t{\r\n";
                    l_sJSON += "\t\t\t\t\"type\": \"" + l_oIDTSRSHM["RPTTYPE"] + "\"," + "\r\n";
                    l_sJSON += "\t\t\t\t\"name\": \"" + l_oIDTSRSHM["RPTNAME"] + "\"," + "\r\n";
                    l_sJSON += "\t\t\t\t\"title\": \"" + l_oIDTSRSHM["RPTTITLE"] + "\"," + "\r\n";
                    l_sJSON += "\t\t\t\t\"status\": \"" + l_oIDTSRSHM["RPTSTATUS"] + "\"," + "\r\n";
                    l_sJSON += "\t\t\t\t\"subtype\": \"" + l_oIDTSRSHM["RPTSUBTYPE"] + "\"," + "\r\n";
                    l_sJSON += "\t\t\t\t\"format\": \"" + l_oIDTSRSHM["RPTFORMAT"] + "\"," + "\r\n";
                    l_sJSON += "\t\t\t\t\"runforuser\": \"" + l_oIDTSRSHM["RPTRUNUSERCODE"] + "\"," + "\r\n";
                    // Entity is the only field trimmed before output.
                    l_sJSON += "\t\t\t\t\"entity\": \"" + l_oIDTSRSHM["RPTVPNAME"].ToString().Trim() + "\"," + "\r\n";
                    l_sJSON += "\t\t\t\t\"language\": \"" + l_oIDTSRSHM["RPTLCID"] + "\"," + "\r\n";

                    l_sJSON += "\t\t\t\t\"details\": [\r\n";

                    // This query runs once per report row, so exporting N reports issues N+1
                    // queries on the one connection.
                    l_oIDTSCmd.CommandText = "SELECT " +
                                                "RPTDATANAME,TINTEGER,TSHORT,TDATETIME,TVARCHAR,TFLOAT " +
                                                "FROM DTSREPORTDATA WHERE RPTID = ?";

                    // The report's RPTID is unboxed with a cast to long, so that field must hold a
                    // long value.
                    l_oIDTSCmd.Parameters.Append(l_oIDTSCmd.CreateParameter("RPTID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, (long)l_oIDTSRSHM["RPTID"]));

                    l_oIDTSCmd.Parameters[0].NumericScale = 0;
                    l_oIDTSCmd.Parameters[0].Precision = 16;

                    l_oIDTSRSDT = l_oIDTSCmd.Execute(out l_oIDTSRecordsAffected);

                    for (int i = l_oIDTSCmd.Parameters.Count - 1; i >= 0; i--)
                        l_oIDTSCmd.Parameters.Delete(i);

                    while (!l_oIDTSRSDT.EOF)
                    {
                        l_sJSON += "\t\t\t\t\t{ ";
                        l_sJSON += "\"name\": \"" + l_oIDTSRSDT["RPTDATANAME"] + "\", ";

                        // Only one typed column is written per data row. The checks run TINTEGER,
                        // TSHORT, TDATETIME, TVARCHAR, TFLOAT, and the first non-null one wins: a
                        // row with TSHORT 5 and TVARCHAR "x" yields type TSHORT, value "5". If all
                        // five are null, no type or value is written. Values are always quoted
                        // strings from default ToString formatting, so TDATETIME text follows the
                        // current culture.
                        if (!DBNull.Value.Equals(l_oIDTSRSDT["TINTEGER"]))
                        {
                            l_sJSON += "\"type\": \"TINTEGER\", ";
                            l_sJSON += "\"value\": \"" + l_oIDTSRSDT["TINTEGER"] + "\" ";
                        }
                        else
                        {
                            if (!DBNull.Value.Equals(l_oIDTSRSDT["TSHORT"]))
                            {
                                l_sJSON += "\"type\": \"TSHORT\", ";
                                l_sJSON += "\"value\": \"" + l_oIDTSRSDT["TSHORT"] + "\" ";
                            }
                            else
                            {
                                if (!DBNull.Value.Equals(l_oIDTSRSDT["TDATETIME"]))
                                {
                                    l_sJSON += "\"type\": \"TDATETIME\", ";
                                    l_sJSON += "\"value\": \"" + l_oIDTSRSDT["TDATETIME"] + "\" ";
                                }
                                else
                                {
                                    if (!DBNull.Value.Equals(l_oIDTSRSDT["TVARCHAR"]))
                                    {
                                        l_sJSON += "\"type\": \"TVARCHAR\", ";
                                        l_sJSON += "\"value\": \"" + l_oIDTSRSDT["TVARCHAR"] + "\" ";
                                    }
                                    else
                                    {
                                        if (!DBNull.Value.Equals(l_oIDTSRSDT["TFLOAT"]))
                                        {
                                            l_sJSON += "\"type\": \"TFLOAT\", ";
                                            l_sJSON += "\"value\": \"" + l_oIDTSRSDT["TFLOAT"] + "\" ";
                                        }
                                    }
                                }
                            }
                        }

                        l_sJSON += "}";

                                         // Advancing before the EOF test places commas only
                                         // between entries, so the last detail gets none.
                                         l_oIDTSRSDT.MoveNext();
                        if (!l_oIDTSRSDT.EOF)
                            l_sJSON += ",";
                        l_sJSON += "\r\n";
                    }

                    // The detail recordset is closed before the next report row, so at most one is
                    // open at a time.
                    l_oIDTSRSDT.Close();
                    l_oIDTSRSDT = null;


                    l_sJSON += "\t\t\t\t]\r\n";
                    l_sJSON += "\t\t\t}";

                    l_oIDTSRSHM.MoveNext();

                    // Report objects use the same pattern as details: separators go only between
                    // them.
                    if (!l_oIDTSRSHM.EOF)
                        l_sJSON += ",\r\n";
                }

                l_oIDTSRSHM.Close();
                l_oIDTSRSHM = null;

                l_oIDTSCmd = null;

                l_oIDTSConn.Close();
                l_oIDTSConn = null;

                return l_sJSON;
            }
            catch (Exception ex)
            {
                // The connection is closed only if it reached the open state, so a failure inside
                // Open does not cause a second error here. The exception is then rethrown to the
                // caller.
                if (l_oIDTSConn != null)
                {
                    if (l_oIDTSConn.State == (int)ObjectStateEnum.adStateOpen)
                        l_oIDTSConn.Close();
                }
                throw ex;
            }
        }
    }
}
