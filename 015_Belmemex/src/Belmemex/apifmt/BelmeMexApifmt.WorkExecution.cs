/*
 * Runs one remote work from command-line style options. DoLogin authenticates against the URL from
 * getSCASServer_URL and stores the authorization, user and workgroup in the shared Token. Execute
 * hands that Token to the request builder, fetches the work's definition from the
 * getSCDTSServer_URL address, checks and packs the inputs that the work's code, type or product
 * needs, posts the work, and writes the returned file to disk. DoLogin must therefore run before
 * Execute. Input files are zipped and Base64-encoded before they are sent, and the reply file is
 * Base64-decoded and then unzipped; option errors print a message and return, while login and
 * unzip failures throw.
 */
using System;

namespace Belmemex.apifmt
{
    /// <summary>
    /// Exposes only the Token, so callers can read the login state without reaching the request
    /// builder.
    /// </summary>
    public interface IBelmeMexApifmt
    {
        Token Token { get; }
    }

    public class BelmeMexApifmt : IBelmeMexApifmt
    {
        /// <summary>
        /// Supplies both server URLs: the login address in DoLogin and the work address used twice
        /// in Execute.
        /// </summary>
        private Tools m_oTools;
        /// <summary>
        /// Empty after construction; DoLogin fills it, and Execute passes this same instance to the
        /// request builder before any work call.
        /// </summary>
        private Token m_oToken;
        /// <summary>
        /// Performs the login, work-data and execution calls; its Token is set only inside Execute,
        /// not in DoLogin.
        /// </summary>
        private BelmeMexApifmtRequestBuilder m_oBelmeMexApifmtRequestBuilder;

        /// <summary>
        /// Each instance owns its own helpers, so a Token obtained on one instance is not seen by
        /// another.
        /// </summary>
        public BelmeMexApifmt() {
            m_oTools = new Tools();
            m_oToken = new Token();
            m_oBelmeMexApifmtRequestBuilder = new BelmeMexApifmtRequestBuilder();
        }

        public Token Token
        {
            get { return m_oToken; }
        }

        /// <summary>
        /// The mode is fixed, and any twofactorauth value other than "0", including null, which
        /// string.Compare orders before "0", throws before the Token is touched. A rejected login
        /// therefore leaves any earlier Token values in place.
        /// </summary>
        public void DoLogin(string p_sWorkgroup, string p_sUser, string p_sPassword, string p_sPwdCryptType)
        {
            LoginReq loginReq = new LoginReq();
            loginReq.workgroup = p_sWorkgroup ;
            loginReq.user = p_sUser;
            loginReq.password = p_sPassword;
            loginReq.pwdcryptype = p_sPwdCryptType;
            loginReq.mode = "STANDARD_AUTH";
            LoginRep loginRep = m_oBelmeMexApifmtRequestBuilder.DoLogin(m_oTools.getSCASServer_URL(), loginReq);
            if (string.Compare(loginRep.twofactorauth, "0") != 0)
                throw new Exception("Two factors authentication is forbidden.");
            // User and workgroup are copied from the request that was sent, not from the reply;
            // only the authorization comes from the server.
            m_oToken.SageAuth = loginRep.authorization;
            m_oToken.SageUsr = loginReq.user;
            m_oToken.SageWkGrp = loginReq.workgroup;
        }

        /// <summary>
        /// An empty string marks an option that was not given. Each branch below checks only the
        /// options its work needs and returns after printing which switch is missing, so nothing is
        /// posted until every check in the chosen branch passes.
        /// </summary>
        public void Execute(string p_sProduct, string p_sProject, string p_sWork, string p_sNow, string p_sClintVersion, string p_sRptVersion,
            string p_sFile, string p_sRejectFile, string p_sUpdateFilePartner, string p_sUpdateFileProtocol, string p_sUpdateFileService, string p_sUpdateFileClient,
            string p_sBfiQueue, string p_sBfiBank, string p_sEbicsPartner,
            string p_sRptName, string p_sRptLang, string p_sRptParams, string p_sRptSQL, string p_sRptZip, string p_sH00, string p_sC00, string p_sC01, string p_sB00, string p_sTOT, string p_sB01,
            string p_sConvSbeService, string p_sConvSbeFinality, string p_sConvTransactionCode, string p_sConvRank, string p_sConvRBBic, string p_sArgs, string p_sOutputFile) {

            ApifmtWorkDataReq oApifmtWorkDataReq = new ApifmtWorkDataReq();
            oApifmtWorkDataReq.product = p_sProduct;
            oApifmtWorkDataReq.project = p_sProject;
            oApifmtWorkDataReq.work = p_sWork;
            // Must happen before GetWorkData, because both server calls in this method go through
            // the builder and rely on this Token.
            m_oBelmeMexApifmtRequestBuilder.Token = this.Token;
            ApifmtWorkDataRep oApifmtWorkDataRep = m_oBelmeMexApifmtRequestBuilder.GetWorkData(m_oTools.getSCDTSServer_URL(), oApifmtWorkDataReq);
            // A null work in the reply means the server has no such work; the method stops here
            // without posting anything.
            if (oApifmtWorkDataRep.work == null) {
                Console.WriteLine(string.Format("Work {0} does not exist for project {1} of product {2}.",
                    p_sWork, p_sProject, p_sProduct));
                return;
            }
            // Dispatch uses the server's code in upper case, while the request keeps p_sWork as
            // the caller typed it; for example "prepa" reaches the PREPA branch if the server
            // returns that code.
            string sWork = oApifmtWorkDataRep.work.code.ToUpper();

            ApifmtPostWorkReq oApifmtPostWorkReq = new ApifmtPostWorkReq();
            oApifmtPostWorkReq.product = p_sProduct;
            oApifmtPostWorkReq.project = p_sProject;
            oApifmtPostWorkReq.work = p_sWork;
            oApifmtPostWorkReq.cliversion = p_sClintVersion;
            oApifmtPostWorkReq.rptversion = p_sRptVersion;
            // Chooses how the reply is written: true sends it to UnzipInFiles and false to
            // UnzipInFile. Only PREPA and some type-7 works set it.
            bool bZip = false;
            // The branches are tried in order: fixed work names, then type code 5, then type code
            // 7, then product U2 or XES, and finally the generic argument form. A work that
            // matches a name never reaches the type checks.
            if (sWork == "REMITTANCESLIP" || sWork == "BORDEREAU") {
                if (p_sFile == "") {
                    Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sOutputFile == "") {
                    Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                // /FIL: and /OUT: are required here, while the H00 and B01 files are sent only
                // when given.
                oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                if (p_sH00 != "") {
                    oApifmtPostWorkReq.fileh00 = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sH00)));
                }
                if (p_sB01 != "") {
                    oApifmtPostWorkReq.fileb01 = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sB01)));
                }
            } else if (sWork == "PREPA") {
                if (p_sFile == "") {
                    Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sOutputFile == "") {
                    Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                // PREPA is the only fixed-name work whose reply goes through UnzipInFiles.
                bZip = true;
            } else if (sWork == "DELREJET" || sWork == "DELSIGNE") {
                if (p_sFile == "") {
                    Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sRejectFile == "") {
                    Console.WriteLine(string.Format("Reject file (/REJ:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sOutputFile == "") {
                    Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                // The reject file travels in errfile, zipped and encoded like the main input.
                oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                oApifmtPostWorkReq.errfile = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sRejectFile)));
            } else if (sWork == "BCP_GEN_CERG" || sWork == "CONV_FMT_CERG") {
                if (p_sFile == "") {
                    Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sOutputFile == "") {
                    Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
            } else if (sWork == "UPDATEFILE") {
                if (p_sFile == "") {
                    Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sUpdateFilePartner == "") {
                    Console.WriteLine(string.Format("Partner (/UFP:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sUpdateFileProtocol == "") {
                    Console.WriteLine(string.Format("Protocol (/UFT:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sUpdateFileService == "") {
                    Console.WriteLine(string.Format("Service (/UFS:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sUpdateFileClient == "") {
                    Console.WriteLine(string.Format("Client (/UFC:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sOutputFile == "") {
                    Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                // The four update-file values are sent as given, without further checks beyond
                // being non-empty.
                oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                oApifmtPostWorkReq.updatefile_interlocutor = p_sUpdateFilePartner;
                oApifmtPostWorkReq.updatefile_protocolo = p_sUpdateFileProtocol;
                oApifmtPostWorkReq.updatefile_servicio = p_sUpdateFileService;
                oApifmtPostWorkReq.updatefile_cliente = p_sUpdateFileClient;
            } else if (sWork == "BFI_MQ") {
                if (p_sFile == "") {
                    Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sBfiQueue == "") {
                    Console.WriteLine(string.Format("Queue (/QUE:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sBfiBank == "") {
                    Console.WriteLine(string.Format("Bank (/BNK:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sOutputFile == "") {
                    Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                oApifmtPostWorkReq.bankimport_queue = p_sBfiQueue;
                oApifmtPostWorkReq.bankimport_bank = p_sBfiBank;
            } else if (oApifmtWorkDataRep.work.types.FindIndex((ApifmtWorkType t) => { return t.code == 5; }) != -1) {
                if (sWork == "HAA_VISU" || sWork == "HKD_VISU" || sWork == "HTD_VISU") {
                    if (p_sFile == "") {
                        Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    if (p_sEbicsPartner == "") {
                        Console.WriteLine(string.Format("Ebics partner (/EBP:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    if (p_sOutputFile == "") {
                        Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                    oApifmtPostWorkReq.ebics_partner = p_sEbicsPartner;
                } else if (sWork == "ODBC_TXT_VISU" || sWork == "SQL_FORMULA_VISU" || sWork == "SQL_TABLES_VISU") {
                    if (p_sRptName == "") {
                        Console.WriteLine(string.Format("Report name (/RPT:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    // The report language is sent even when empty; only the report name is
                    // required for all three report works.
                    oApifmtPostWorkReq.rptfile = p_sRptName;
                    oApifmtPostWorkReq.rptlang = p_sRptLang;
                    // Each report work has its own extra requirement: the formula list for
                    // SQL_FORMULA_VISU, nothing for SQL_TABLES_VISU where the SQL text is
                    // optional, and a zip file for ODBC_TXT_VISU.
                    switch (sWork)
                    {
                        case "SQL_FORMULA_VISU":
                            if (p_sRptParams == "") {
                                Console.WriteLine(string.Format("Formulas list (/PAR:) is missing for work {0} of project {1} of product {2}.",
                                    p_sWork, p_sProject, p_sProduct));
                                return;
                            }
                            oApifmtPostWorkReq.rptparam = p_sRptParams;
                            oApifmtPostWorkReq.rptsqlreq = p_sRptSQL;
                            break;
                        case "SQL_TABLES_VISU":
                            oApifmtPostWorkReq.rptsqlreq = p_sRptSQL;
                            break;
                        case "ODBC_TXT_VISU":
                            if (p_sRptZip == "") {
                                Console.WriteLine(string.Format("Report zip file (/ZIP:) is missing for work {0} of project {1} of product {2}.",
                                    p_sWork, p_sProject, p_sProduct));
                                return;
                            }
                            // Unlike every other input, this file is Base64-encoded without
                            // passing through JsonHelpers.Zip.
                            oApifmtPostWorkReq.file = Convert.ToBase64String(System.IO.File.ReadAllBytes(p_sRptZip));
                            break;
                    }
                } else if (oApifmtWorkDataRep.work.types.FindIndex((ApifmtWorkType t) => { return t.code == 6; }) != -1) {
                    if (p_sFile == "" && p_sH00 == "") {
                        Console.WriteLine(string.Format("Input file (/FIL:) or File .H00 (/H00:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    if (p_sOutputFile == "") {
                        Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    if (p_sFile != "") {
                        oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                    } else {
                        // The H00 path needs C00, B00 and TOT as well, with C01 optional. All five
                        // are checked before any file is read.
                        if (p_sC00 == "") {
                            Console.WriteLine(string.Format("File .C00 (/C00:) is missing for work {0} of project {1} of product {2}.",
                                p_sWork, p_sProject, p_sProduct));
                            return;
                        }
                        if (p_sB00 == "") {
                            Console.WriteLine(string.Format("File .B00 (/B00:) is missing for work {0} of project {1} of product {2}.",
                                p_sWork, p_sProject, p_sProduct));
                            return;
                        }
                        if (p_sTOT == "") {
                            Console.WriteLine(string.Format("File .TOT (/TOT:) is missing for work {0} of project {1} of product {2}.",
                                p_sWork, p_sProject, p_sProduct));
                            return;
                        }
                        // visuprepa is set only on this H00 path. The H00 content is sent in the
                        // main file field, not in fileh00.
                        oApifmtPostWorkReq.visuprepa = "L";
                        oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sH00)));
                        oApifmtPostWorkReq.filec00 = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sC00)));
                        if (p_sC01 != "") {
                            oApifmtPostWorkReq.filec01 = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sC01)));
                        }
                        oApifmtPostWorkReq.fileb00 = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sB00)));
                        oApifmtPostWorkReq.filetot = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sTOT)));
                    }
                } else {
                    if (p_sFile == "") {
                        Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    if (p_sOutputFile == "") {
                        Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                }
            } else if (oApifmtWorkDataRep.work.types.FindIndex((ApifmtWorkType t) => { return t.code == 7; }) != -1) {
                if (p_sFile == "") {
                    Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                // This test must come before the _VIASBE one, because a code ending in
                // "_SCT_VIASBE" also ends in "_VIASBE" and would otherwise skip the finality
                // check. It tests the raw server code, while the checks below use the upper-cased
                // sWork.
                if (oApifmtWorkDataRep.work.code.EndsWith("_SCT_VIASBE")) {
                    if (p_sConvSbeService == "") {
                        Console.WriteLine(string.Format("SBE service (/SBS:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    if (p_sConvSbeFinality == "") {
                        Console.WriteLine(string.Format("Finality (/SBF:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    oApifmtPostWorkReq.sbeservice = p_sConvSbeService;
                    oApifmtPostWorkReq.finality = p_sConvSbeFinality;
                } else if (sWork.EndsWith("_VIASBE")) {
                    if (p_sConvSbeService == "") {
                        Console.WriteLine(string.Format("Finality (/SBS:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    oApifmtPostWorkReq.sbeservice = p_sConvSbeService;
                } else if (sWork == "P160_2_SDD_VIA_FRPPAIEMENT") {
                    if (p_sConvTransactionCode == "") {
                        Console.WriteLine(string.Format("Transaction code (/FPT:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    if (p_sConvRank == "") {
                        Console.WriteLine(string.Format("Rank (/FPR:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    oApifmtPostWorkReq.transactioncode = p_sConvTransactionCode;
                    oApifmtPostWorkReq.rank = p_sConvRank;
                } else if (sWork.EndsWith("_RB7") || sWork.EndsWith("_RB9")) {
                    bZip = true;
                    if (p_sConvRBBic == "") {
                        Console.WriteLine(string.Format("Creditor BIC for domestic transfers (/RBB:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    oApifmtPostWorkReq.rulebook_bic = p_sConvRBBic;
                } else {
                    bZip = true;
                }
                // Runs after whichever sub-branch passed, so every type-7 work sends the zipped
                // input.
                oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
            } else if (p_sProduct == "U2" || p_sProduct == "XES") {
                if (p_sFile == "") {
                    Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                // The input is read and encoded before the output check. If /OUT: is empty, the
                // method still returns without posting.
                oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                if (p_sOutputFile == "") {
                    Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
            } else {
                // The generic form sends the argument string unchanged. The placeholders only
                // decide which of /FIL: and /OUT: must be present.
                if (p_sArgs == "") {
                    Console.WriteLine(string.Format("Arguments (/ARG:) is missing for work {0} of project {1} of product {2}.",
                        p_sWork, p_sProject, p_sProduct));
                    return;
                }
                if (p_sArgs.Contains("$INPUTFILE$")) {
                    if (p_sFile == "") {
                        Console.WriteLine(string.Format("Input file (/FIL:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                    oApifmtPostWorkReq.file = Convert.ToBase64String(JsonHelpers.Zip(System.IO.File.ReadAllBytes(p_sFile)));
                }
                // Only the presence of an output path is checked; the path itself is not sent and
                // is used only when the reply is written.
                if (p_sArgs.Contains("$OUTPUTFILE$")) {
                    if (p_sOutputFile == "") {
                        Console.WriteLine(string.Format("Output file (/OUT:) is missing for work {0} of project {1} of product {2}.",
                            p_sWork, p_sProject, p_sProduct));
                        return;
                    }
                }
                oApifmtPostWorkReq.args = p_sArgs;
            }

            Console.WriteLine("Executing work {0} of project {1} of product {2}",
                oApifmtPostWorkReq.work, oApifmtPostWorkReq.project, oApifmtPostWorkReq.product);
            // "N" is replaced by a value that grows with the input size; any other value is passed
            // through unchanged. Size comes from /FIL:, else /H00:, else 0. Under 1,000,000 bytes
            // it gives "30". Otherwise integer division applies: 2,500,000 bytes gives 2 * 30 =
            // "60", and 1,000,000 bytes gives "30".
            if (p_sNow == "N") {
                long lFileLength = 0;
                if (p_sFile != "") {
                    lFileLength = new System.IO.FileInfo(p_sFile).Length;
                } else if (p_sH00 != "") {
                    lFileLength = new System.IO.FileInfo(p_sH00).Length;
                }
                if (lFileLength < 1000000) {
                    p_sNow = "30";
                } else {
                    p_sNow = (lFileLength / 1000000 * 30).ToString();
                }
            }

            // A non-zero error number ends the run after printing the error and trace, and no
            // output file is written.
            ApifmtPostWorkSyncRep oApifmtPostWorkSyncRep = m_oBelmeMexApifmtRequestBuilder.ExecuteWork(m_oTools.getSCDTSServer_URL(), oApifmtPostWorkReq, p_sNow);
            if (oApifmtPostWorkSyncRep.error.number != 0) {
                Console.WriteLine("\nExecution has failed with error {0} : {1}",
                    oApifmtPostWorkSyncRep.error.number, oApifmtPostWorkSyncRep.error.description);
                Console.WriteLine("Trace : {0}", oApifmtPostWorkSyncRep.trace);
                return;
            }

            Console.WriteLine("\nExecution has succeeded");
            Console.WriteLine("Trace : {0}", oApifmtPostWorkSyncRep.trace);
            // Any decode or unzip failure is rethrown as a plain Exception whose text carries the
            // original HResult and message.
            try {
                // With bZip, the files go to /OUT:, or to the input path when /OUT: is empty. That
                // case can arise for type-7 works, which do not check /OUT:.
                if (bZip) { 
                    JsonHelpers.UnzipInFiles(
                        Convert.FromBase64String(oApifmtPostWorkSyncRep.file),
                        (p_sOutputFile == "") ? p_sFile :  p_sOutputFile);
                } else if (p_sOutputFile != "") {
                    JsonHelpers.UnzipInFile(
                        Convert.FromBase64String(oApifmtPostWorkSyncRep.file),
                        p_sOutputFile);
                } else {
                    // With no output path, the result goes next to the input: for example
                    // "data.txt" gives "data.txt.out".
                    JsonHelpers.UnzipInFile(
                        Convert.FromBase64String(oApifmtPostWorkSyncRep.file),
                        p_sFile + ".out");
                }
            } catch (Exception oException) {
                throw new Exception(string.Format("Failed {0} to unzip result into output file : {1}.",
                        oException.HResult, oException.Message));
            }

        }
    }
}
