/*
 * Builds, at construction, a set of SQL text templates for one widget model read from an XML
 * configuration, then uses one of them to list services from the database. The constructor selects
 * the model node that matches the widget profile and decodes each Base64 element as UTF-8 text. It
 * then fills placeholder tokens with security clauses, catalog names, the user code and the
 * profile list. Users at total security level get the unrestricted lists, and all other users get
 * the restricted ones. The results are held in readonly fields and do not change after
 * construction. ServiceList runs the data-service query on the user's connection and keeps rows by
 * service family.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Data;
using ADODB;
using UMAPILib;
using DORTAREN;

#pragma warning disable IDE0051, SYSLIB0014, CS0169
namespace LORDENEX
{
    public partial class HST
    {
        public string DsnFi;

        /// <summary>
        /// Gates the console trace written at the start of the constructor.
        /// </summary>
        public bool Debug = false;

        /// <summary>
        /// The initializer is overwritten by the constructor, so this holds true only when the
        /// widget profile is exactly "FRPCOM".
        /// </summary>
        readonly bool m_bWithFRPCOM = true;
        /// <summary>
        /// The pay and statement list queries and their Rem and Trn variants start empty and are
        /// replaced by decoded templates in the constructor.
        /// </summary>
        readonly string m_strListPay = "";
        readonly string m_strListPayRem = "";
        readonly string m_strListPayTrn = "";
        readonly string m_strListStmt = "";
        readonly string m_strListStmtRem = "";
        readonly string m_strListStmtTrn = "";
        /// <summary>
        /// The relaunch templates get only the standard placeholders, and they are filled the same
        /// way in both security modes.
        /// </summary>
        readonly string m_strRelaunchPay = "";
        readonly string m_strRelaunchStmt = "";
        /// <summary>
        /// In restricted mode the edition templates also receive the forbidden-account clause
        /// through $NOTACCOUNTLIST$.
        /// </summary>
        readonly string m_strEditionPay = "";
        readonly string m_strEditionStmt = "";
        /// <summary>
        /// m_strDataService becomes the query text that ServiceList executes, and m_strDataEntity
        /// is filled by the same standard pass.
        /// </summary>
        readonly string m_strDataService = "";
        readonly string m_strDataEntity = "";

        /// <summary>
        /// Construction throws if no model matches the profile. If a matched model lacks any child
        /// element read below, SelectSingleNode returns null and reading .Value throws. Malformed
        /// Base64 makes Convert throw FormatException, so no instance is produced from incomplete
        /// configuration.
        /// </summary>
        public HST(XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, UMAPIUser p_oLoggedUser, string p_strFunctionalProfile, string p_strFunctionalCatalog, string p_strFedUser)
        {
            // Trc.
            if (Debug)
                Console.WriteLine("Widgets TRSPRTHST is working with " + p_strWidgetProfile + " profile.");

            // Gestion du profil
            m_bWithFRPCOM = (p_strWidgetProfile == "FRPCOM");

            // Lit le profil demandé.
            XPathNavigator l_objNavXMLModel = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'TRSPRTHST']/model[@m = '" + p_strWidgetProfile + "']");            
            // Example: profile "FRPCOM" selects /widgets/widget[@n = 'TRSPRTHST']/model[@m =
            // 'FRPCOM']. All later paths are relative to this node.
            if (l_objNavXMLModel != null)
            {
                // Gestion de la base de données
                string l_strDbProvider = (p_oLoggedUser.IsOracleConnection()) ? "ora" : "sql";
                // The provider string chosen just above is the last path step for
                // provider-specific templates, for example "list/pay/ora" on Oracle and
                // "list/pay/sql" otherwise. The profile list fills $UMPROFILES$ and the
                // SELFWORKING clauses.
                string l_strProfiles = TRSPRTCOMMON.GetProfilesList(p_oLoggedUser);

                // Récupère les listes en securité totale
                if (p_oLoggedUser.SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelTotal)
                {
                    // At total security the templates are taken as stored and only go through the
                    // standard pass below. pay, payrem, stmt and stmtrem have one template per
                    // provider, while paytrn and stmttrn share one template for both providers.
                    m_strListPay = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("list/pay/" + l_strDbProvider).Value.ToString()));
                    m_strListPayRem = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("list/payrem/" + l_strDbProvider).Value.ToString()));
                    m_strListPayTrn = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("list/paytrn").Value.ToString()));
                    m_strListStmt = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("list/stmt/" + l_strDbProvider).Value.ToString()));
                    m_strListStmtRem = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("list/stmtrem/" + l_strDbProvider).Value.ToString()));
                    m_strListStmtTrn = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("list/stmttrn").Value.ToString()));

                    // The edition templates have no provider step in their path.
                    m_strEditionPay = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("edition/pay").Value.ToString()));
                    m_strEditionStmt = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("edition/stmt").Value.ToString()));
                }
                else
                {
                    // FRPTREASURY is handled exactly like SELFWORKING. Any other functional
                    // profile name selects its own security[@s = name] node.
                    string l_strFunctionalProfile = (p_strFunctionalProfile == "FRPTREASURY") ? "SELFWORKING" : p_strFunctionalProfile;

                    // Construit les clauses de sécurité
                    string l_strAccountAuthor = "";
                    // For SELFWORKING the authorized-account clause is built in code rather than
                    // read from XML. If the profile list is P, it becomes "NOT IN (SELECT COMPTE
                    // FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN (P))".
                    if (l_strFunctionalProfile == "SELFWORKING")
                        l_strAccountAuthor = string.Format("NOT IN (SELECT COMPTE FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN ({0}))", l_strProfiles);
                    else
                    {
                        // Other profiles read the clause from authoraccount and substitute the
                        // functional catalog, user code and federated user. Replace changes every
                        // occurrence and leaves a template without the token unchanged.
                        l_strAccountAuthor = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("security[@s = '" + l_strFunctionalProfile + "']/authoraccount").Value.ToString()));
                        l_strAccountAuthor = l_strAccountAuthor.Replace("$FUNCTIONALCATALOG$", p_strFunctionalCatalog);
                        l_strAccountAuthor = l_strAccountAuthor.Replace("$UMUSER$", p_oLoggedUser.Code);
                        l_strAccountAuthor = l_strAccountAuthor.Replace("$FEDUSER$", p_strFedUser);
                    }

                    string l_strAccountForbid = "";
                    // For SELFWORKING the forbidden clause is the IN form over the same subquery
                    // as the authorized clause, so the two clauses split accounts by the same
                    // profile-linked set.
                    if (l_strFunctionalProfile == "SELFWORKING")
                        l_strAccountForbid = string.Format("IN (SELECT COMPTE FROM UM_PROFILES_ACCOUNT WHERE PROFILE_CODE IN ({0}))", l_strProfiles);
                    else
                    {
                        l_strAccountForbid = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("security[@s = '" + l_strFunctionalProfile + "']/forbidaccount").Value.ToString()));
                        l_strAccountForbid = l_strAccountForbid.Replace("$FUNCTIONALCATALOG$", p_strFunctionalCatalog);
                        l_strAccountForbid = l_strAccountForbid.Replace("$UMUSER$", p_oLoggedUser.Code);
                        l_strAccountForbid = l_strAccountForbid.Replace("$FEDUSER$", p_strFedUser);
                    }

                    // The SELFWORKING node holds one pay account expression for both providers,
                    // while other profiles have one per provider. Only $FUNCTIONALCATALOG$ is
                    // replaced here. Any $INITCATALOG$, $UMUSER$ or $UMPROFILES$ inside it is
                    // resolved later by the standard pass, because the expression is inserted into
                    // the list first.
                    string l_strCptPay = (l_strFunctionalProfile == "SELFWORKING") ?
                        System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("security[@s = 'SELFWORKING']/account/pay").Value.ToString())) :
                        System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("security[@s = '" + l_strFunctionalProfile + "']/account/pay/" + l_strDbProvider).Value.ToString()));
                    l_strCptPay = l_strCptPay.Replace("$FUNCTIONALCATALOG$", p_strFunctionalCatalog);

                    // Récupère les listes restraintes
                    m_strListPay = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("listsec/pay/" + l_strDbProvider).Value.ToString()));
                    // The main pay list receives all three security tokens.
                    m_strListPay = m_strListPay.Replace("$CPTVALUE$", l_strCptPay);
                    m_strListPay = m_strListPay.Replace("$ACCOUNTLIST$", l_strAccountAuthor);
                    m_strListPay = m_strListPay.Replace("$NOTACCOUNTLIST$", l_strAccountForbid);

                    // The Rem and Trn variants receive only $CPTVALUE$ and $ACCOUNTLIST$.
                    m_strListPayRem = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("listsec/payrem/" + l_strDbProvider).Value.ToString()));
                    m_strListPayRem = m_strListPayRem.Replace("$CPTVALUE$", l_strCptPay);
                    m_strListPayRem = m_strListPayRem.Replace("$ACCOUNTLIST$", l_strAccountAuthor);

                    m_strListPayTrn = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("listsec/paytrn").Value.ToString()));
                    m_strListPayTrn = m_strListPayTrn.Replace("$CPTVALUE$", l_strCptPay);
                    m_strListPayTrn = m_strListPayTrn.Replace("$ACCOUNTLIST$", l_strAccountAuthor);

                    // The statement account expression is chosen by the same rule as the pay one:
                    // a shared SELFWORKING element, otherwise one element per provider.
                    string l_strCptStmt = (l_strFunctionalProfile == "SELFWORKING") ?
                        System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("security[@s = 'SELFWORKING']/account/stmt").Value.ToString())) :
                        System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("security[@s = '" + l_strFunctionalProfile + "']/account/stmt/" + l_strDbProvider).Value.ToString()));
                    l_strCptStmt = l_strCptStmt.Replace("$FUNCTIONALCATALOG$", p_strFunctionalCatalog);

                    // The statement lists mirror the pay lists. Only the main list takes
                    // $NOTACCOUNTLIST$, while Rem and Trn take the account value and the
                    // authorized clause.
                    m_strListStmt = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("listsec/stmt/" + l_strDbProvider).Value.ToString()));
                    m_strListStmt = m_strListStmt.Replace("$CPTVALUE$", l_strCptStmt);
                    m_strListStmt = m_strListStmt.Replace("$ACCOUNTLIST$", l_strAccountAuthor);
                    m_strListStmt = m_strListStmt.Replace("$NOTACCOUNTLIST$", l_strAccountForbid);

                    m_strListStmtRem = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("listsec/stmtrem/" + l_strDbProvider).Value.ToString()));
                    m_strListStmtRem = m_strListStmtRem.Replace("$CPTVALUE$", l_strCptStmt);
                    m_strListStmtRem = m_strListStmtRem.Replace("$ACCOUNTLIST$", l_strAccountAuthor);

                    m_strListStmtTrn = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("listsec/stmttrn").Value.ToString()));
                    m_strListStmtTrn = m_strListStmtTrn.Replace("$CPTVALUE$", l_strCptStmt);
                    m_strListStmtTrn = m_strListStmtTrn.Replace("$ACCOUNTLIST$", l_strAccountAuthor);

                    // In restricted mode the edition templates get only the forbidden-account
                    // clause before the standard pass.
                    m_strEditionPay = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("edition/pay").Value.ToString()));
                    m_strEditionPay = m_strEditionPay.Replace("$NOTACCOUNTLIST$", l_strAccountForbid);
                    m_strEditionStmt = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("edition/stmt").Value.ToString()));
                    m_strEditionStmt = m_strEditionStmt.Replace("$NOTACCOUNTLIST$", l_strAccountForbid);
                }

                // Remplace les valeurs standards
                m_strListPay = m_strListPay.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                // This standard pass runs after the security substitution in both modes. As a
                // result, tokens carried inside inserted fragments such as the account expressions
                // are also resolved here.
                m_strListPay = m_strListPay.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strListPay = m_strListPay.Replace("$UMPROFILES$", l_strProfiles);
                m_strListPayRem = m_strListPayRem.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strListPayRem = m_strListPayRem.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strListPayRem = m_strListPayRem.Replace("$UMPROFILES$", l_strProfiles);
                m_strListPayTrn = m_strListPayTrn.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strListPayTrn = m_strListPayTrn.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strListPayTrn = m_strListPayTrn.Replace("$UMPROFILES$", l_strProfiles);
                m_strListStmt = m_strListStmt.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strListStmt = m_strListStmt.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strListStmt = m_strListStmt.Replace("$UMPROFILES$", l_strProfiles);
                m_strListStmtRem = m_strListStmtRem.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strListStmtRem = m_strListStmtRem.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strListStmtRem = m_strListStmtRem.Replace("$UMPROFILES$", l_strProfiles);
                m_strListStmtTrn = m_strListStmtTrn.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strListStmtTrn = m_strListStmtTrn.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strListStmtTrn = m_strListStmtTrn.Replace("$UMPROFILES$", l_strProfiles);

                m_strEditionPay = m_strEditionPay.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strEditionPay = m_strEditionPay.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strEditionPay = m_strEditionPay.Replace("$UMPROFILES$", l_strProfiles);
                m_strEditionStmt = m_strEditionStmt.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strEditionStmt = m_strEditionStmt.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strEditionStmt = m_strEditionStmt.Replace("$UMPROFILES$", l_strProfiles);

                // Récupère les infos de lancement.
                m_strRelaunchPay = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("relaunch/pay").Value.ToString()));
                m_strRelaunchPay = m_strRelaunchPay.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strRelaunchPay = m_strRelaunchPay.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strRelaunchPay = m_strRelaunchPay.Replace("$UMPROFILES$", l_strProfiles);
                m_strRelaunchStmt = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("relaunch/stmt").Value.ToString()));
                m_strRelaunchStmt = m_strRelaunchStmt.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strRelaunchStmt = m_strRelaunchStmt.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strRelaunchStmt = m_strRelaunchStmt.Replace("$UMPROFILES$", l_strProfiles);

                // Récupère les infos de données                
                m_strDataService = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("data/service").Value.ToString()));
                m_strDataService = m_strDataService.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strDataService = m_strDataService.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strDataService = m_strDataService.Replace("$UMPROFILES$", l_strProfiles);

                m_strDataEntity = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(l_objNavXMLModel.SelectSingleNode("data/entity").Value.ToString()));
                m_strDataEntity = m_strDataEntity.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strDataEntity = m_strDataEntity.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strDataEntity = m_strDataEntity.Replace("$UMPROFILES$", l_strProfiles);                
            }
            else
            {
                // Mauvais profil
                throw (new Exception("unknown widget model."));
            }
        }

        // Retourne un tableau d'objet service.
        public List<Service> ServiceList(string p_sType, UMAPIUser p_oLoggedUser)
        {
            // List des services.
            List<Service> l_oServiceList = new List<Service>();
            // These family names count as payment families. Matching is exact and case-sensitive
            // against the trimmed value of column 2.
            List<string> fampay = new List<string>(new string[] { "Domestic", "Treasury", "International", "Cheque", "Maturity", "Letter_of_credit", "Commercial_Transfers", "Domestic_direct_debit", "Early_credits", "Client_draft" });

            ADODB.Connection l_objConnection = new ADODB.Connection();
            ADODB.Command l_objCommand = new ADODB.Command();
            ADODB.Recordset l_objRecordset = new ADODB.Recordset();
            try
            {
                // Each call opens a fresh connection from the user's connection string, with empty
                // credentials and -1 for unspecified options.
                l_objConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                l_objCommand.ActiveConnection = l_objConnection;

                l_objCommand.CommandText = m_strDataService;
                object l_oRecordsAffected = new object();
                object l_oParam = Type.Missing;

                // adCmdUnspecified lets the provider interpret the stored text. Columns are read
                // by position: 0 is the name, 1 the description, 2 the family and 3 the visibility
                // flag.
                l_objRecordset = l_objCommand.Execute(out l_oRecordsAffected, ref l_oParam, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                while (!l_objRecordset.EOF)
                {
                    Service l_oService = new Service();

                    // A null or DBNull family becomes "", which is not in the payment list, so
                    // such rows only appear when the type is not "PAY".
                    string l_sFamily = (l_objRecordset[2] == null || l_objRecordset[2] is System.DBNull || l_objRecordset[2].Equals(System.DBNull.Value)) ? "" : l_objRecordset[2].Trim();
                    // Example: a row with family "Cheque" is kept for type "PAY" and skipped for
                    // "STMT". A row with family "Cash" is kept for any type other than "PAY", null
                    // included.
                    if ((p_sType == "PAY" && fampay.FindIndex(fam => fam == l_sFamily) != -1) ||
                        (p_sType != "PAY" && fampay.FindIndex(fam => fam == l_sFamily) == -1))
                    {
                        // Crée le service et l'ajoute à la lite.
                        l_oService.name = (l_objRecordset[0] == null || l_objRecordset[0] is System.DBNull || l_objRecordset[0].Equals(System.DBNull.Value)) ? "" : l_objRecordset[0].Trim();
                        l_oService.description = (l_objRecordset[1] == null || l_objRecordset[1] is System.DBNull || l_objRecordset[1].Equals(System.DBNull.Value)) ? "" : l_objRecordset[1].Trim();
                        // Any non-zero value in column 3 makes the service visible.
                        l_oService.rightvisu = (l_objRecordset[3] != 0) ? true : false;
                        l_oServiceList.Add(l_oService);
                    }
                    // The cursor advances for every row, kept or skipped, so the loop reaches EOF.
                    l_objRecordset.MoveNext();
                }

                l_objCommand = null;
                // The connection is closed here only on the success path.
                l_objConnection.Close();
                l_objConnection = null;
            }
            catch (Exception l_oException)
            {
                // On failure the connection is closed only if it is still open. The exception is
                // then rethrown, so the caller gets no partial list.
                if (l_objConnection != null && l_objConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    l_objConnection.Close();

                throw (l_oException);
            }

            // Retourne la liste.
            return l_oServiceList;
        }
    }
}
