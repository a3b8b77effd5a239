/*
 * Command-line entry point that checks the executable's embedded signature, parses /XXX:value
 * switches into local strings, validates them, and hands them to a BelmeMexApifmt client that logs
 * in and then runs one piece of work. Control moves strictly in that order: signature, argument
 * count, parsing, checks on required fields and values, checks that given files exist, then the
 * login and execution calls. Every failure prints a single message or the usage text and returns
 * at once, so only the first problem found is reported. Nothing is shared between methods except
 * Usage, which only writes the help text.
 */
using System;
using System.IO;
using Belmemex.apifmt;
using Security.WinTrust;

namespace Belmemex.client
{
    class Program
    {
        /// <summary>
        /// Writes the full switch reference to the console; Main calls it for too few arguments, a
        /// switch shorter than six characters or an unknown switch, and then returns.
        /// </summary>
        private static void Usage()
        {
            // The help text groups optional switches by kind of work, such as report views,
            // conversions and file filtering; Main enforces none of these groupings, only the
            // common switches and value formats.
            Console.WriteLine($"Usage : Belmemex.apifmt.exe /WKG: /USR: /PWD: [/PWT:] /PRD: /PRJ: /WRK: [/NOW:] [/CLV:] [/RPV:] [...]\n\n{"/WKG: \tWorkgroup\n/USR: \tUser login\n/PWD: \tBase64 password\n/PWT: \tPassword type (RSA|B64 - B64 is default value)\n/PRD: \tProduct code (BCP|DTS|PDS|SMP_P5|SXA|U2)\n/PRJ: \tProject code (SCT|VIR_160|XML|...)\n/WRK: \tWork code (VIR_160_VISU|XML_VISU_PAY|...)\n/NOW: \tExecution is prioritary on server (Y|N - N is default value)\n\n/CLV: \t.cli version (<number>)\n/RPV: \t.rpt version (<number>)\nOPTIONAL ARGUMENTS\n\n\tRemittance slip /WRK:{REMITTANCESLIP|BORDEREAU} /FIL: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/H00: \tFile .H00 (<path>)\n\t\t/B01: \tFile .C01 (<path>)\n\t\t/OUT: \tOutput PDF file (<path>)\n\n\tView file (general case) /FIL: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/OUT: \tOutput PDF file (<path>)\n\n\tView file (Ebics) /WRK:{HAA_VISU|HKD_VISU|HTD_VISU} /FIL: /EBP: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/EBP: \tEbics partner\n\t\t/OUT: \tOutput PDF file (<path>)\n\n\tView with banking rights /H00: /C00: [/C01:] /B00: /TOT: /OUT:\n\t\t/H00: \tFile .H00 (<path>)\n\t\t/C00: \tFile .C00 (<path>)\n\t\t/C01: \tFile .C01 (<path>)\n\t\t/B00: \tFile .B00 (<path>)\n\t\t/TOT: \tFile .TOT (<path>)\n\t\t/OUT: \tOutput PDF file (<path>)\n\n\tView report /WRK:ODBC_TXT_VISU /RPT: [/LAN:] /ZIP: /OUT:\n\t\t/RPT: \tReport name (without path)\n\t\t/LAN: \tReport language (1033|1034|1036 - 1036 is default value)\n\t\t/ZIP: \tZipped ODBC text files (<path>)\n\t\t/OUT: \tOutput PDF file (<path>)\n\n\tView report /WRK:SQL_FORMULA_VISU /RPT: [/LAN:] /PAR: [/SQL:] /OUT:\n\t\t/RPT: \tReport name (without path)\n\t\t/LAN: \tReport language (1033|1034|1036 - 1036 is default value)\n\t\t/PAR: \tFormulas list\n\t\t/SQL: \tSQL request\n\t\t/OUT: \tOutput PDF file (<path>)\n\n\tView report /WRK:SQL_TABLES_VISU /RPT: [/LAN:] [/SQL:] /OUT:\n\t\t/RPT: \tReport name (without path)\n\t\t/LAN: \tReport language (1033|1034|1036 - 1036 is default value)\n\t\t/SQL: \tSQL request\n\t\t/OUT: \tOutput PDF file (<path>)\n\n\tConversion (general case) /FIL: [/OUT:]\n\t\t/FIL: \tInput file (<path>)\n\t\t/OUT: \tOutput base file name (<path>), if not present output files (*.out, .ERR) will be generated from input file name\n\n\tConversion /WRK:{*_SCT_VIASBE} /FIL: /SBS: /SBF: [/OUT:]\n\t\t/FIL: \tInput file (<path>)\n\t\t/SBS: \tSBE service\n\t\t/SBF: \tFinality\n\t\t/OUT: \tOutput file name (<path>), if not present output file (.out) will be generated from input file name\n\n\tConversion /WRK:{*_VIASBE} /FIL: /SBS: [/OUT:]\n\t\t/FIL: \tInput file (<path>)\n\t\t/SBS: \tSBE service\n\t\t/OUT: \tOutput file name (<path>), if not present output file (.out) will be generated from input file name\n\n\tConversion /WRK:P160_2_SDD_VIA_FRPPAIEMENT /FIL: /FPT: /FPR: [/OUT:]\n\t\t/FIL: \tInput file (<path>)\n\t\t/FPT: \tTransaction code\n\t\t/FPR: \tRank\n\t\t/OUT: \tOutput file name (<path>), if not present output file (.out) will be generated from input file name\n\n\tConversion /WRK:{*_RB7|*_RB9} /FIL: /RBB: [/OUT:]\n\t\t/FIL: \tInput file (<path>)\n\t\t/RBB: \tCreditor BIC for domestic transfers (0|1)\n\t\t/FPR: \tRank\n\t\t/OUT: \tOutput base file name (<path>), if not present output files (*.out, .ERR) will be generated from input file name\n\n\tPrepare file /WRK:Prepa /FIL: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/OUT: \tOutput ZIP file (<path>)\n\n\tInvalid records /WRK:DelRejet /FIL: /REJ: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/REJ: \tReject file (<path>)\n\t\t/OUT: \tOutput file (<path>)\n\n\tValid records /WRK:DelSigne /FIL: /REJ: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/REJ: \tReject file (<path>)\n\t\t/OUT: \tOutput file (<path>)\n\n\tBank Import /WRK:{BCP_GEN_CERG|CONV_FMT_CERG} /FIL: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/OUT: \tOutput file (<path>)\n\n\tFilter bank statements /WRK:UPDATEFILE /FIL: /UFP: /UFT: /UFS: /UFC: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/UFP: \tPartner\n\t\t/UFT: \tProtocol (ex. : FILE)\n\t\t/UFS: \tService\n\t\t/UFC: \tClient\n\t\t/OUT: \tOutput file (<path>)\n\n\tBank Import /WRK:BFI_MQ /FIL: /QUE: /BNK: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/QUE: \tQueue\n\t\t/BNK: \tBank\n\t\t/OUT: \tOutput file (<path>)\n\n\tFile generation for U2 /FIL: /OUT:\n\t\t/FIL: \tInput file (<path>)\n\t\t/OUT: \tOutput file (<path>)\n\n\tExecute /ARG: [/FIL: /OUT:]\n\t\t/ARG: \tArguments ($INPUTFILE$ for input file, $OUTPUTFILE$ for output file)\n\t\t/FIL: \tInput file (<path>), mandatory if $INPUTFILE$ in /ARG:\n\t\t/OUT: \tOutput file (<path>), mandatory if $OUTPUTFILE$ in /ARG:\n"}");
        }
        static void Main(string[] args)
        {
            // errors is passed by ref and printed as-is when verification fails.
            string errors = "";
            // The signature check runs before any argument is read; if it fails, its text is
            // printed and nothing else happens.
            if (!WinTrust.VerifyEmbeddedSignatureForEXE(ref errors))
            {
                Console.Write(errors);
                return;
            }


            // Three is only a first filter: the six mandatory switches (/WKG:, /USR:, /PWD:,
            // /PRD:, /PRJ:, /WRK:) are each checked after parsing.
            if (args is null || args.Length < 3)
            {
                Usage();
                return;
            }
            // Every option starts empty, meaning not supplied; only /PWT: (B64), /NOW: (N) and
            // /LAN: (1036) have defaults that the later checks accept without input.
            string sWorkGroup = "";
            string sUser = "";
            string sPassword = "";
            string sPasswordType = "B64";

            string sProdCode = "";
            string sProjectCode = "";
            string sWorkCode = "";
            string sNow = "N";

            // Version texts stay strings: they are validated below but passed to Execute
            // unchanged.
            string nClierVers = "";
            string nReportVers = "";
            string sInputFile = "";
            string sRejectFile = "";
            string sUpdateFilePartner = "";
            string sUpdateFileProtocol = "";
            string sUpdateFileService = "";
            string sUpdateFileClient = "";
            string sQueue = "";
            string sBank = "";
            string sEbicsPartner = "";
            string sReportName = "";
            string sReportLanguage = "1036";
            string sParameters = "";
            string sSQL = "";
            string sZIP = "";
            string sH00 = "";
            string sB00 = "";
            string sB01 = "";
            string sC00 = "";
            string sC01 = "";
            string sTOT = "";
            string sSBEService = "";
            string sSBEFinality = "";
            string sFinancialPaymentTransactionCode = "";
            string sFinancialPaymentRank = "";
            string sRBCreditorBIC = "";
            string sArguments = "";
            string sOutputFile = "";

            // nVersion receives the parsed value of /CLV: and then /RPV:, and is read only by the
            // range checks.
            int nVersion;


            // Arguments may come in any order, since each one sets only its own variable.
            for (int nArg = 0; nArg < args.Length; nArg++)
            {
                // Each argument must be a five-character switch plus at least one value character,
                // so a bare /OUT: shows the usage instead of clearing the option.
                if (args[nArg].Length < 6)
                {
                    Usage();
                    return;
                }
                // Only the switch is uppercased; the value keeps its case and may contain colons,
                // so /fil:C:\in\pay.txt yields /FIL: and C:\in\pay.txt. A switch given twice keeps
                // its last value.
                string sArg = args[nArg].Substring(0, 5).ToUpper();
                string sValue = args[nArg].Substring(5);
                switch (sArg)
                {
                    case "/WKG:":
                        sWorkGroup = sValue;
                        break;
                    case "/USR:":
                        sUser = sValue;
                        break;
                    case "/PWD:":
                        sPassword = sValue;
                        break;
                    case "/PWT:":
                        sPasswordType = sValue;
                        break;
                    case "/PRD:":
                        sProdCode = sValue;
                        break;
                    case "/PRJ:":
                        sProjectCode = sValue;
                        break;
                    case "/WRK:":
                        sWorkCode = sValue;
                        break;
                    case "/NOW:":
                        sNow = sValue;
                        break;

                    case "/CLV:":
                        nClierVers = sValue;
                        break;
                    case "/RPV:":
                        nReportVers = sValue;
                        break;
                    case "/FIL:":
                        sInputFile = sValue;
                        break;
                    case "/REJ:":
                        sRejectFile = sValue;
                        break;
                    case "/UFP:":
                        sUpdateFilePartner = sValue;
                        break;
                    case "/UFT:":
                        sUpdateFileProtocol = sValue;
                        break;
                    case "/UFS:":
                        sUpdateFileService = sValue;
                        break;
                    case "/UFC:":
                        sUpdateFileClient = sValue;
                        break;
                    case "/QUE:":
                        sQueue = sValue;
                        break;
                    case "/BNK:":
                        sBank = sValue;
                        break;
                    case "/EBP:":
                        sEbicsPartner = sValue;
                        break;
                    case "/RPT:":
                        sReportName = sValue;
                        break;
                    case "/LAN:":
                        sReportLanguage = sValue;
                        break;
                    case "/PAR:":
                        sParameters = sValue;
                        break;
                    case "/SQL:":
                        sSQL = sValue;
                        break;
                    case "/ZIP:":
                        sZIP = sValue;
                        break;
                    case "/H00:":
                        sH00 = sValue;
                        break;
                    case "/C00:":
                        sC00 = sValue;
                        break;
                    case "/C01:":
                        sC01 = sValue;
                        break;
                    case "/B00:":
                        sB00 = sValue;
                        break;
                    case "/TOT:":
                        sTOT = sValue;
                        break;
                    case "/B01:":
                        sB01 = sValue;
                        break;
                    case "/SBS:":
                        sSBEService = sValue;
                        break;
                    case "/SBF:":
                        sSBEFinality = sValue;
                        break;
                    case "/FPT:":
                        sFinancialPaymentTransactionCode = sValue;
                        break;
                    case "/FPR:":
                        sFinancialPaymentRank = sValue;
                        break;
                    case "/RBB:":
                        sRBCreditorBIC = sValue;
                        break;
                    case "/OUT:":
                        sOutputFile = sValue;
                        break;
                    case "/ARG:":
                        sArguments = sValue;
                        break;
                    // Any unlisted switch stops the run with the usage text, even when valid
                    // switches came before it.
                    default:
                        Usage();
                        return;
                }
            }
            // Checks run in a fixed order and each returns at its first failure, so one run
            // reports at most one problem. Main is void, so these returns still end the process
            // with exit code 0.
            if (sWorkGroup == "")
            {
                Console.WriteLine("Missing workgroup (/WKG:)");
                return;
            }
            if (sUser == "")
            {
                Console.WriteLine("Missing user login (/USR:)");
                return;
            }
            if (sPassword == "")
            {
                Console.WriteLine("Missing password (/PWD:)");
                return;
            }
            // Comparisons are case-sensitive: b64 or rsa are rejected here, as are lowercase
            // product codes below and y for /NOW:.
            if (sPasswordType != "B64" && sPasswordType != "RSA")
            {
                Console.WriteLine("Bad password type (/PWT:)");
                return;
            }
            // The product code must be one of the six exact values; the project and work codes
            // only need to be non-empty and are passed to Execute without further checks.
            if (sProdCode != "SMP_P5" && sProdCode != "BCP" && sProdCode != "PDS" && sProdCode != "U2" && sProdCode != "DTS" && sProdCode != "SXA")
            {
                Console.WriteLine("Bad or missing product code (/PRD:)");
                return;
            }
            if (sProjectCode == "")
            {
                Console.WriteLine("Missing project code (/PRJ:)");
                return;
            }
            if (sWorkCode == "")
            {
                Console.WriteLine("Missing work code (/WRK:)");
                return;
            }
            if (sNow != "Y" && sNow != "N")
            {
                Console.WriteLine("Bad value (/NOW:)");
                return;
            }

            // A given version must parse as an int and not exceed 999: 12 passes, while 1000 or v2
            // fails. An empty value skips the check.
            nVersion = 0;
            if (nClierVers != "")
            {
                if (!int.TryParse(nClierVers, out nVersion) || nVersion > 999)
                {
                    Console.WriteLine("Bad .cli version (/CLV:)");
                    return;
                }
            }
            // /RPV: is parsed into the same nVersion, so after both checks it holds the report
            // version if one was given.
            if (nReportVers != "")
            {
                if (!int.TryParse(nReportVers, out nVersion) || nVersion > 999)
                {
                    Console.WriteLine("Bad .rpt version (/RPV:)");
                    return;
                }
            }
            // File options are checked for existence only when given, and nothing here ties a file
            // option to a particular work code. The /ZIP: and /OUT: paths are not checked at all.
            if (sInputFile != "" && !File.Exists(sInputFile))
            {
                Console.WriteLine("Input file {0} does not exist ! (/FIL:) ", sInputFile);
                return;
            }
            // The reject file and the .H00, .C00, .C01, .B00, .TOT and .B01 files follow the same
            // rule: checked only when supplied.
            if (sRejectFile != "" && !File.Exists(sRejectFile))
            {
                Console.WriteLine("Reject file {0} does not exist ! (/REJ:) ", sRejectFile);
                return;
            }
            if (sH00 != "" && !File.Exists(sH00))
            {
                Console.WriteLine("File {0} does not exist ! (/H00:)", sH00);
                return;
            }
            if (sC00 != "" && !File.Exists(sC00))
            {
                Console.WriteLine("File {0} does not exist ! (/C00:)", sC00);
                return;
            }
            if (sC01 != "" && !File.Exists(sC01))
            {
                Console.WriteLine("File {0} does not exist ! (/C01:)", sC01);
                return;
            }
            if (sB00 != "" && !File.Exists(sB00))
            {
                Console.WriteLine("Prepa file {0} does not exist ! (/B00:)", sB00);
                return;
            }
            if (sTOT != "" && !File.Exists(sTOT))
            {
                Console.WriteLine("File {0} does not exist ! (/TOT:)", sTOT);
                return;
            }
            if (sB01 != "" && !File.Exists(sB01))
            {
                Console.WriteLine("File {0} does not exist ! (/B01:)", sB01);
                return;
            }
            // /LAN: always has a value because of its 1036 default, so this test only rejects a
            // wrong explicit code.
            if (sReportLanguage != "1033" && sReportLanguage != "1034" && sReportLanguage != "1036")
            {
                Console.WriteLine("Bad report language {0} ! (/LAN:)", sReportLanguage);
                return;
            }
            // /RBB: may be omitted (left empty) or be exactly 0 or 1.
            if (sRBCreditorBIC != "" && sRBCreditorBIC != "0" && sRBCreditorBIC != "1")
            {
                Console.WriteLine("Bad value for Creditor BIC {0} ! (/RBB:)", sRBCreditorBIC);
                return;
            }

            try
            {
                // The same instance is logged in and then runs the work; if DoLogin throws,
                // Execute is skipped and the catch below reports it.
                var client = new BelmeMexApifmt();
                client.DoLogin(sWorkGroup, sUser, sPassword, sPasswordType);
                // All arguments are strings passed by position, so their order must match
                // Execute's parameters exactly; a swap of two of them still compiles.
                client.Execute(sProdCode, sProjectCode, sWorkCode, sNow, nClierVers, nReportVers,
                   sInputFile, sRejectFile, sUpdateFilePartner, sUpdateFileProtocol, sUpdateFileService, sUpdateFileClient, sQueue, sBank,
                   sEbicsPartner, sReportName, sReportLanguage, sParameters, sSQL, sZIP, sH00, sC00, sC01, sB00, sTOT, sB01,
                   sSBEService, sSBEFinality, sFinancialPaymentTransactionCode, sFinancialPaymentRank, sRBCreditorBIC, sArguments, sOutputFile);
            }
            catch (Exception ex)
            {
                // Any exception from login or execution is printed as HResult, message and stack
                // trace rather than rethrown, so the process still ends normally.
                Console.WriteLine("HResult : " + ex.HResult);
                Console.WriteLine("Message :" + ex.Message);
                Console.WriteLine("Stack Trace :" + ex.StackTrace);
            }
        }
    }
}
