namespace GardeDor {
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourcePAY {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourcePAY() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GardeDor.ResourcePAY", typeof(ResourcePAY).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Action_code {
            get {
                return ResourceManager.GetString("Action_code", resourceCulture);
            }
        }
        
        internal static string Branchcode_LZB {
            get {
                return ResourceManager.GetString("Branchcode_LZB", resourceCulture);
            }
        }
        
        internal static string Buyingside_code {
            get {
                return ResourceManager.GetString("Buyingside_code", resourceCulture);
            }
        }
        
        internal static string Buyingside_text {
            get {
                return ResourceManager.GetString("Buyingside_text", resourceCulture);
            }
        }
        
        internal static string DNB_goods_transit_code1 {
            get {
                return ResourceManager.GetString("DNB_goods_transit_code1", resourceCulture);
            }
        }
        
        internal static string DNB_goods_transit_code2 {
            get {
                return ResourceManager.GetString("DNB_goods_transit_code2", resourceCulture);
            }
        }
        
        internal static string DNB_record_number_code1 {
            get {
                return ResourceManager.GetString("DNB_record_number_code1", resourceCulture);
            }
        }
        
        internal static string DNB_record_number_code2 {
            get {
                return ResourceManager.GetString("DNB_record_number_code2", resourceCulture);
            }
        }
        
        internal static string DNB_trading_transit_code1 {
            get {
                return ResourceManager.GetString("DNB_trading_transit_code1", resourceCulture);
            }
        }
        
        internal static string DNB_trading_transit_code2 {
            get {
                return ResourceManager.GetString("DNB_trading_transit_code2", resourceCulture);
            }
        }
        
        internal static string IDS_ACHAT_DE_DE {
            get {
                return ResourceManager.GetString("IDS_ACHAT_DE_DE", resourceCulture);
            }
        }
        
        internal static string IDS_ACHAT_DE_DEV {
            get {
                return ResourceManager.GetString("IDS_ACHAT_DE_DEV", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_PAIEM {
            get {
                return ResourceManager.GetString("IDS_ACTION_PAIEM", resourceCulture);
            }
        }
        
        internal static string IDS_ACTION_PAIEME {
            get {
                return ResourceManager.GetString("IDS_ACTION_PAIEME", resourceCulture);
            }
        }
        
        internal static string IDS_AFSTATE_ANO_SHORT {
            get {
                return ResourceManager.GetString("IDS_AFSTATE_ANO_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_AFSTATE_NOANO_SHORT {
            get {
                return ResourceManager.GetString("IDS_AFSTATE_NOANO_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_AFSTATE_NOCTRL_SHORT {
            get {
                return ResourceManager.GetString("IDS_AFSTATE_NOCTRL_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_AML_ERR1 {
            get {
                return ResourceManager.GetString("IDS_AML_ERR1", resourceCulture);
            }
        }
        
        internal static string IDS_AML_ERR2 {
            get {
                return ResourceManager.GetString("IDS_AML_ERR2", resourceCulture);
            }
        }
        
        internal static string IDS_AML_ERR3 {
            get {
                return ResourceManager.GetString("IDS_AML_ERR3", resourceCulture);
            }
        }
        
        internal static string IDS_AUTRE_IDENTIF {
            get {
                return ResourceManager.GetString("IDS_AUTRE_IDENTIF", resourceCulture);
            }
        }
        
        internal static string IDS_AUTRE_IDENTIFI {
            get {
                return ResourceManager.GetString("IDS_AUTRE_IDENTIFI", resourceCulture);
            }
        }
        
        internal static string IDS_AVERTISSEMEN {
            get {
                return ResourceManager.GetString("IDS_AVERTISSEMEN", resourceCulture);
            }
        }
        
        internal static string IDS_AVERTISSEMENT_ {
            get {
                return ResourceManager.GetString("IDS_AVERTISSEMENT_", resourceCulture);
            }
        }
        
        internal static string IDS_BANQUE_EMET {
            get {
                return ResourceManager.GetString("IDS_BANQUE_EMET", resourceCulture);
            }
        }
        
        internal static string IDS_BANQUE_EMETT {
            get {
                return ResourceManager.GetString("IDS_BANQUE_EMETT", resourceCulture);
            }
        }
        
        internal static string IDS_BENEF_LABEL_LEN {
            get {
                return ResourceManager.GetString("IDS_BENEF_LABEL_LEN", resourceCulture);
            }
        }
        
        internal static string IDS_BENEF_NON_ACTIF {
            get {
                return ResourceManager.GetString("IDS_BENEF_NON_ACTIF", resourceCulture);
            }
        }
        
        internal static string IDS_CATEGORIE_DE_TRA {
            get {
                return ResourceManager.GetString("IDS_CATEGORIE_DE_TRA", resourceCulture);
            }
        }
        
        internal static string IDS_CLE_IBAN_NO {
            get {
                return ResourceManager.GetString("IDS_CLE_IBAN_NO", resourceCulture);
            }
        }
        
        internal static string IDS_CODE_BIC_INEX {
            get {
                return ResourceManager.GetString("IDS_CODE_BIC_INEX", resourceCulture);
            }
        }
        
        internal static string IDS_CODE_BIC1_INC {
            get {
                return ResourceManager.GetString("IDS_CODE_BIC1_INC", resourceCulture);
            }
        }
        
        internal static string IDS_CODE_BIC1_INEX {
            get {
                return ResourceManager.GetString("IDS_CODE_BIC1_INEX", resourceCulture);
            }
        }
        
        internal static string IDS_CODE_DEVISE {
            get {
                return ResourceManager.GetString("IDS_CODE_DEVISE", resourceCulture);
            }
        }
        
        internal static string IDS_CODE_DEVISE_ {
            get {
                return ResourceManager.GetString("IDS_CODE_DEVISE_", resourceCulture);
            }
        }
        
        internal static string IDS_CODE_DEVISE_DE_BONIFICATION {
            get {
                return ResourceManager.GetString("IDS_CODE_DEVISE_DE_BONIFICATION", resourceCulture);
            }
        }
        
        internal static string IDS_CODE_DU_BENE {
            get {
                return ResourceManager.GetString("IDS_CODE_DU_BENE", resourceCulture);
            }
        }
        
        internal static string IDS_CODE_PAYS_D {
            get {
                return ResourceManager.GetString("IDS_CODE_PAYS_D", resourceCulture);
            }
        }
        
        internal static string IDS_CODE_PAYS_DE {
            get {
                return ResourceManager.GetString("IDS_CODE_PAYS_DE", resourceCulture);
            }
        }
        
        internal static string IDS_CODEBIC_AG_CPTE_CRE {
            get {
                return ResourceManager.GetString("IDS_CODEBIC_AG_CPTE_CRE", resourceCulture);
            }
        }
        
        internal static string IDS_CODEBIC_AG_CPTE_DEB {
            get {
                return ResourceManager.GetString("IDS_CODEBIC_AG_CPTE_DEB", resourceCulture);
            }
        }
        
        internal static string IDS_CODEBIC_BK_TIERS {
            get {
                return ResourceManager.GetString("IDS_CODEBIC_BK_TIERS", resourceCulture);
            }
        }
        
        internal static string IDS_COMB_BICIBAN_INVAL {
            get {
                return ResourceManager.GetString("IDS_COMB_BICIBAN_INVAL", resourceCulture);
            }
        }
        
        internal static string IDS_COMPTE_A_CR {
            get {
                return ResourceManager.GetString("IDS_COMPTE_A_CR", resourceCulture);
            }
        }
        
        internal static string IDS_COMPTE_A_DEBIT {
            get {
                return ResourceManager.GetString("IDS_COMPTE_A_DEBIT", resourceCulture);
            }
        }
        
        internal static string IDS_COMPTE_CREDITER_NOT_IN_THE_BANK {
            get {
                return ResourceManager.GetString("IDS_COMPTE_CREDITER_NOT_IN_THE_BANK", resourceCulture);
            }
        }
        
        internal static string IDS_COMPTE_DE_FRAI {
            get {
                return ResourceManager.GetString("IDS_COMPTE_DE_FRAI", resourceCulture);
            }
        }
        
        internal static string IDS_COMPTE_DE_FRAIS {
            get {
                return ResourceManager.GetString("IDS_COMPTE_DE_FRAIS", resourceCulture);
            }
        }
        
        internal static string IDS_COMPTE_DE_FRAIS_A {
            get {
                return ResourceManager.GetString("IDS_COMPTE_DE_FRAIS_A", resourceCulture);
            }
        }
        
        internal static string IDS_COMPTE_DE_FRAIS_M {
            get {
                return ResourceManager.GetString("IDS_COMPTE_DE_FRAIS_M", resourceCulture);
            }
        }
        
        internal static string IDS_COMPTE_DEBITER_NOT_IN_THE_BANK {
            get {
                return ResourceManager.GetString("IDS_COMPTE_DEBITER_NOT_IN_THE_BANK", resourceCulture);
            }
        }
        
        internal static string IDS_CPTCR_TYPE {
            get {
                return ResourceManager.GetString("IDS_CPTCR_TYPE", resourceCulture);
            }
        }
        
        internal static string IDS_CPTCR_TYPE_IBAN {
            get {
                return ResourceManager.GetString("IDS_CPTCR_TYPE_IBAN", resourceCulture);
            }
        }
        
        internal static string IDS_CPTCR_TYPE_SEPA {
            get {
                return ResourceManager.GetString("IDS_CPTCR_TYPE_SEPA", resourceCulture);
            }
        }
        
        internal static string IDS_CPTCR_ZONE_SEPA {
            get {
                return ResourceManager.GetString("IDS_CPTCR_ZONE_SEPA", resourceCulture);
            }
        }
        
        internal static string IDS_CPTDB_DIFF_CPTCR {
            get {
                return ResourceManager.GetString("IDS_CPTDB_DIFF_CPTCR", resourceCulture);
            }
        }
        
        internal static string IDS_CPTDB_TYPE {
            get {
                return ResourceManager.GetString("IDS_CPTDB_TYPE", resourceCulture);
            }
        }
        
        internal static string IDS_CPTDB_TYPE_IBAN {
            get {
                return ResourceManager.GetString("IDS_CPTDB_TYPE_IBAN", resourceCulture);
            }
        }
        
        internal static string IDS_CPTDB_TYPE_SEPA {
            get {
                return ResourceManager.GetString("IDS_CPTDB_TYPE_SEPA", resourceCulture);
            }
        }
        
        internal static string IDS_CPTDB_ZONE_SEPA {
            get {
                return ResourceManager.GetString("IDS_CPTDB_ZONE_SEPA", resourceCulture);
            }
        }
        
        internal static string IDS_CPTE_ACREDIT_IN {
            get {
                return ResourceManager.GetString("IDS_CPTE_ACREDIT_IN", resourceCulture);
            }
        }
        
        internal static string IDS_CPTE_ACREDIT_NR {
            get {
                return ResourceManager.GetString("IDS_CPTE_ACREDIT_NR", resourceCulture);
            }
        }
        
        internal static string IDS_CRTLRM_PROFIL_ERR {
            get {
                return ResourceManager.GetString("IDS_CRTLRM_PROFIL_ERR", resourceCulture);
            }
        }
        
        internal static string IDS_CRTLRM_XXSAME_ERR {
            get {
                return ResourceManager.GetString("IDS_CRTLRM_XXSAME_ERR", resourceCulture);
            }
        }
        
        internal static string IDS_CRTLRM_XXUNIT_ERR {
            get {
                return ResourceManager.GetString("IDS_CRTLRM_XXUNIT_ERR", resourceCulture);
            }
        }
        
        internal static string IDS_CURRENCY_AMOUNT_SEPA {
            get {
                return ResourceManager.GetString("IDS_CURRENCY_AMOUNT_SEPA", resourceCulture);
            }
        }
        
        internal static string IDS_DATE_DEXECUTION {
            get {
                return ResourceManager.GetString("IDS_DATE_DEXECUTION", resourceCulture);
            }
        }
        
        internal static string IDS_DATE_EMISSI {
            get {
                return ResourceManager.GetString("IDS_DATE_EMISSI", resourceCulture);
            }
        }
        
        internal static string IDS_DATE_FACTURE_NON_SAISIE {
            get {
                return ResourceManager.GetString("IDS_DATE_FACTURE_NON_SAISIE", resourceCulture);
            }
        }
        
        internal static string IDS_DECLARATION_ISIN_CTRLERR {
            get {
                return ResourceManager.GetString("IDS_DECLARATION_ISIN_CTRLERR", resourceCulture);
            }
        }
        
        internal static string IDS_DECLARATION_NIF_CTRLERR {
            get {
                return ResourceManager.GetString("IDS_DECLARATION_NIF_CTRLERR", resourceCulture);
            }
        }
        
        internal static string IDS_DECLARATION_NOF_CTRLERR {
            get {
                return ResourceManager.GetString("IDS_DECLARATION_NOF_CTRLERR", resourceCulture);
            }
        }
        
        internal static string IDS_DESCFACNONRENS {
            get {
                return ResourceManager.GetString("IDS_DESCFACNONRENS", resourceCulture);
            }
        }
        
        internal static string IDS_DEST_INEX {
            get {
                return ResourceManager.GetString("IDS_DEST_INEX", resourceCulture);
            }
        }
        
        internal static string IDS_DETA_FACT_NR {
            get {
                return ResourceManager.GetString("IDS_DETA_FACT_NR", resourceCulture);
            }
        }
        
        internal static string IDS_DEVISE_DE_BONIFICATION_INCORRECTE {
            get {
                return ResourceManager.GetString("IDS_DEVISE_DE_BONIFICATION_INCORRECTE", resourceCulture);
            }
        }
        
        internal static string IDS_DEVISE_NON_ {
            get {
                return ResourceManager.GetString("IDS_DEVISE_NON_", resourceCulture);
            }
        }
        
        internal static string IDS_DOCREF_ERR {
            get {
                return ResourceManager.GetString("IDS_DOCREF_ERR", resourceCulture);
            }
        }
        
        internal static string IDS_DONNEUR_DOR {
            get {
                return ResourceManager.GetString("IDS_DONNEUR_DOR", resourceCulture);
            }
        }
        
        internal static string IDS_DONNEUR_DORD {
            get {
                return ResourceManager.GetString("IDS_DONNEUR_DORD", resourceCulture);
            }
        }
        
        internal static string IDS_DUPLICATE_TRN {
            get {
                return ResourceManager.GetString("IDS_DUPLICATE_TRN", resourceCulture);
            }
        }
        
        internal static string IDS_ERREUR_DE_R {
            get {
                return ResourceManager.GetString("IDS_ERREUR_DE_R", resourceCulture);
            }
        }
        
        internal static string IDS_EXPRESSION_D {
            get {
                return ResourceManager.GetString("IDS_EXPRESSION_D", resourceCulture);
            }
        }
        
        internal static string IDS_EXPRESSION_DU {
            get {
                return ResourceManager.GetString("IDS_EXPRESSION_DU", resourceCulture);
            }
        }
        
        internal static string IDS_FIL_ERROR {
            get {
                return ResourceManager.GetString("IDS_FIL_ERROR", resourceCulture);
            }
        }
        
        internal static string IDS_FINALITE_IN {
            get {
                return ResourceManager.GetString("IDS_FINALITE_IN", resourceCulture);
            }
        }
        
        internal static string IDS_FINANCEMENT_ {
            get {
                return ResourceManager.GetString("IDS_FINANCEMENT_", resourceCulture);
            }
        }
        
        internal static string IDS_FIRSTDAYPRESENTATION_MISSING {
            get {
                return ResourceManager.GetString("IDS_FIRSTDAYPRESENTATION_MISSING", resourceCulture);
            }
        }
        
        internal static string IDS_FORMAT_DATE {
            get {
                return ResourceManager.GetString("IDS_FORMAT_DATE", resourceCulture);
            }
        }
        
        internal static string IDS_FORMAT_DATE_ {
            get {
                return ResourceManager.GetString("IDS_FORMAT_DATE_", resourceCulture);
            }
        }
        
        internal static string IDS_FORMAT_DATE_FACTURE_INCORRECT {
            get {
                return ResourceManager.GetString("IDS_FORMAT_DATE_FACTURE_INCORRECT", resourceCulture);
            }
        }
        
        internal static string IDS_FORMAT_MONTANT_ORIGINE_INCORRECT {
            get {
                return ResourceManager.GetString("IDS_FORMAT_MONTANT_ORIGINE_INCORRECT", resourceCulture);
            }
        }
        
        internal static string IDS_FORMAT_MONTANT_PAYE_INCORRECT {
            get {
                return ResourceManager.GetString("IDS_FORMAT_MONTANT_PAYE_INCORRECT", resourceCulture);
            }
        }
        
        internal static string IDS_FORMAT_MONTANT_REMISE_INCORRECT {
            get {
                return ResourceManager.GetString("IDS_FORMAT_MONTANT_REMISE_INCORRECT", resourceCulture);
            }
        }
        
        internal static string IDS_FORMAT_VALDATE {
            get {
                return ResourceManager.GetString("IDS_FORMAT_VALDATE", resourceCulture);
            }
        }
        
        internal static string IDS_GROUPE_DE_BE {
            get {
                return ResourceManager.GetString("IDS_GROUPE_DE_BE", resourceCulture);
            }
        }
        
        internal static string IDS_ID_BANK_INVAL {
            get {
                return ResourceManager.GetString("IDS_ID_BANK_INVAL", resourceCulture);
            }
        }
        
        internal static string IDS_IDENTIFIANT_B {
            get {
                return ResourceManager.GetString("IDS_IDENTIFIANT_B", resourceCulture);
            }
        }
        
        internal static string IDS_IDENTIFIANT_BA {
            get {
                return ResourceManager.GetString("IDS_IDENTIFIANT_BA", resourceCulture);
            }
        }
        
        internal static string IDS_IDENTIFIANT_BAN {
            get {
                return ResourceManager.GetString("IDS_IDENTIFIANT_BAN", resourceCulture);
            }
        }
        
        internal static string IDS_IDENTIFIANT_BANC {
            get {
                return ResourceManager.GetString("IDS_IDENTIFIANT_BANC", resourceCulture);
            }
        }
        
        internal static string IDS_IDENTIFIANT_BANC2 {
            get {
                return ResourceManager.GetString("IDS_IDENTIFIANT_BANC2", resourceCulture);
            }
        }
        
        internal static string IDS_IDENTIFIANT_BANCA {
            get {
                return ResourceManager.GetString("IDS_IDENTIFIANT_BANCA", resourceCulture);
            }
        }
        
        internal static string IDS_IDENTIFIANT_BANCA2 {
            get {
                return ResourceManager.GetString("IDS_IDENTIFIANT_BANCA2", resourceCulture);
            }
        }
        
        internal static string IDS_IMPMANDAT_ERR1 {
            get {
                return ResourceManager.GetString("IDS_IMPMANDAT_ERR1", resourceCulture);
            }
        }
        
        internal static string IDS_IMPMANDAT_ERR2 {
            get {
                return ResourceManager.GetString("IDS_IMPMANDAT_ERR2", resourceCulture);
            }
        }
        
        internal static string IDS_IMPMANDAT_ERR3 {
            get {
                return ResourceManager.GetString("IDS_IMPMANDAT_ERR3", resourceCulture);
            }
        }
        
        internal static string IDS_IMPUTATION_DE {
            get {
                return ResourceManager.GetString("IDS_IMPUTATION_DE", resourceCulture);
            }
        }
        
        internal static string IDS_IMPUTATION_DES {
            get {
                return ResourceManager.GetString("IDS_IMPUTATION_DES", resourceCulture);
            }
        }
        
        internal static string IDS_IMPUTATION_DES_ {
            get {
                return ResourceManager.GetString("IDS_IMPUTATION_DES_", resourceCulture);
            }
        }
        
        internal static string IDS_INDICATEUR_P {
            get {
                return ResourceManager.GetString("IDS_INDICATEUR_P", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_A {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_A", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_A_ {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_A_", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_AV {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_AV", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_D {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_D", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_DE {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_DE", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_E {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_E", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_EX {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_EX", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_EXE {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_EXE", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_EXEC {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_EXEC", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_EXECU {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_EXECU", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_EXECUT {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_EXECUT", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_I {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_I", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_ID {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_ID", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_P {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_P", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_PA {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_PA", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_PAI {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_PAI", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_PAIE {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_PAIE", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_R {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_R", resourceCulture);
            }
        }
        
        internal static string IDS_INSTRUCTION_RE {
            get {
                return ResourceManager.GetString("IDS_INSTRUCTION_RE", resourceCulture);
            }
        }
        
        internal static string IDS_LE_CHAMP_POSTAL_ACCOUNT {
            get {
                return ResourceManager.GetString("IDS_LE_CHAMP_POSTAL_ACCOUNT", resourceCulture);
            }
        }
        
        internal static string IDS_LE_CODE_PRODUIT_INVALIDE {
            get {
                return ResourceManager.GetString("IDS_LE_CODE_PRODUIT_INVALIDE", resourceCulture);
            }
        }
        
        internal static string IDS_LE_MONTANT_T {
            get {
                return ResourceManager.GetString("IDS_LE_MONTANT_T", resourceCulture);
            }
        }
        
        internal static string IDS_LE_NUMERO_DE {
            get {
                return ResourceManager.GetString("IDS_LE_NUMERO_DE", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_AD {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_AD", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_ADDINFO {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_ADDINFO", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_ADR {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_ADR", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_AOA {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_AOA", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_AOCP {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_AOCP", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_AON {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_AON", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_AOV {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_AOV", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_AU {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_AU", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_AUN {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_AUN", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_AVP_REF_SUPERIEUR_A {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_AVP_REF_SUPERIEUR_A", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_CO {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_CO", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_COD {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_COD", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_CODE {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_CODE", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_CODE_BIC1 {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_CODE_BIC1", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_CODEI {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_CODEI", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_CP {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_CP", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_CPR {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_CPR", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_DETAIL_FACTURE {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_DETAIL_FACTURE", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_DO {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_DO", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_EM {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_EM", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_FA {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_FA", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_ID {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_ID", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_IDE {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_IDE", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_IN {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_IN", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_IND {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_IND", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_INS {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_INS", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_LI {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_LI", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_MO {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_MO", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_MONTANT_ORIGINE_SUPERIEUR_A {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_MONTANT_ORIGINE_SUPERIEUR_A", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_MONTANT_PAYE_SUPERIEUR_A {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_MONTANT_PAYE_SUPERIEUR_A", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_MONTANT_REMISE_SUPERIEUR_A {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_MONTANT_REMISE_SUPERIEUR_A", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_MOT {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_MOT", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_NO {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_NO", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_NOM {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_NOM", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_RE {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_RE", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_REF {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_REF", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_REFER {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_REFER", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_REFERENCE_FACTURE {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_REFERENCE_FACTURE", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_SE {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_SE", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_ST {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_ST", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_STA {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_STA", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_TA {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_TA", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_TE {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_TE", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_TEX {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_TEX", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_VI {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_VI", resourceCulture);
            }
        }
        
        internal static string IDS_LONGUEUR_VIL {
            get {
                return ResourceManager.GetString("IDS_LONGUEUR_VIL", resourceCulture);
            }
        }
        
        internal static string IDS_MISDTYPE_CODE_CTRLERR {
            get {
                return ResourceManager.GetString("IDS_MISDTYPE_CODE_CTRLERR", resourceCulture);
            }
        }
        
        internal static string IDS_MISSING_PRESENTATIONBRANCH {
            get {
                return ResourceManager.GetString("IDS_MISSING_PRESENTATIONBRANCH", resourceCulture);
            }
        }
        
        internal static string IDS_MISSING_PRESENTATIONNAME {
            get {
                return ResourceManager.GetString("IDS_MISSING_PRESENTATIONNAME", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_AVERTI {
            get {
                return ResourceManager.GetString("IDS_MODE_AVERTI", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_AVERTIS {
            get {
                return ResourceManager.GetString("IDS_MODE_AVERTIS", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_DAVERT {
            get {
                return ResourceManager.GetString("IDS_MODE_DAVERT", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_DAVERTI {
            get {
                return ResourceManager.GetString("IDS_MODE_DAVERTI", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_DE_REGL {
            get {
                return ResourceManager.GetString("IDS_MODE_DE_REGL", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_DE_REGLE {
            get {
                return ResourceManager.GetString("IDS_MODE_DE_REGLE", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_DE_REGLEM {
            get {
                return ResourceManager.GetString("IDS_MODE_DE_REGLEM", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_DE_REGLEME {
            get {
                return ResourceManager.GetString("IDS_MODE_DE_REGLEME", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_STOCKAGE_INCORRECT {
            get {
                return ResourceManager.GetString("IDS_MODE_STOCKAGE_INCORRECT", resourceCulture);
            }
        }
        
        internal static string IDS_MODE_VENTE_INCORRECT {
            get {
                return ResourceManager.GetString("IDS_MODE_VENTE_INCORRECT", resourceCulture);
            }
        }
        
        internal static string IDS_MONT_TVA_IMP_ERR1 {
            get {
                return ResourceManager.GetString("IDS_MONT_TVA_IMP_ERR1", resourceCulture);
            }
        }
        
        internal static string IDS_MONT_TVA_IMP_ERR2 {
            get {
                return ResourceManager.GetString("IDS_MONT_TVA_IMP_ERR2", resourceCulture);
            }
        }
        
        internal static string IDS_MONT_TVA_IMP_ERR3 {
            get {
                return ResourceManager.GetString("IDS_MONT_TVA_IMP_ERR3", resourceCulture);
            }
        }
        
        internal static string IDS_MONTANT_DE_ {
            get {
                return ResourceManager.GetString("IDS_MONTANT_DE_", resourceCulture);
            }
        }
        
        internal static string IDS_MONTANT_DE_T {
            get {
                return ResourceManager.GetString("IDS_MONTANT_DE_T", resourceCulture);
            }
        }
        
        internal static string IDS_MONTANT_PAYE_ {
            get {
                return ResourceManager.GetString("IDS_MONTANT_PAYE_", resourceCulture);
            }
        }
        
        internal static string IDS_MONTANT_PAYE_I {
            get {
                return ResourceManager.GetString("IDS_MONTANT_PAYE_I", resourceCulture);
            }
        }
        
        internal static string IDS_MOTIF_ECONOM {
            get {
                return ResourceManager.GetString("IDS_MOTIF_ECONOM", resourceCulture);
            }
        }
        
        internal static string IDS_MOTIF_ECONOMI {
            get {
                return ResourceManager.GetString("IDS_MOTIF_ECONOMI", resourceCulture);
            }
        }
        
        internal static string IDS_MOTIF_OBLIG {
            get {
                return ResourceManager.GetString("IDS_MOTIF_OBLIG", resourceCulture);
            }
        }
        
        internal static string IDS_NOM_DU_BENE {
            get {
                return ResourceManager.GetString("IDS_NOM_DU_BENE", resourceCulture);
            }
        }
        
        internal static string IDS_NOMBRE_DE_FAC {
            get {
                return ResourceManager.GetString("IDS_NOMBRE_DE_FAC", resourceCulture);
            }
        }
        
        internal static string IDS_NOMBRE_DE_FACT {
            get {
                return ResourceManager.GetString("IDS_NOMBRE_DE_FACT", resourceCulture);
            }
        }
        
        internal static string IDS_NOMBRE_DE_FACTU {
            get {
                return ResourceManager.GetString("IDS_NOMBRE_DE_FACTU", resourceCulture);
            }
        }
        
        internal static string IDS_NOT_ACCT_TRANSI {
            get {
                return ResourceManager.GetString("IDS_NOT_ACCT_TRANSI", resourceCulture);
            }
        }
        
        internal static string IDS_NOTEXIST_PRESENTATIONBRANCH {
            get {
                return ResourceManager.GetString("IDS_NOTEXIST_PRESENTATIONBRANCH", resourceCulture);
            }
        }
        
        internal static string IDS_NOTEXIST_PRESENTATIONNAME {
            get {
                return ResourceManager.GetString("IDS_NOTEXIST_PRESENTATIONNAME", resourceCulture);
            }
        }
        
        internal static string IDS_NUMERO_DAVE {
            get {
                return ResourceManager.GetString("IDS_NUMERO_DAVE", resourceCulture);
            }
        }
        
        internal static string IDS_NUMERO_DAVER {
            get {
                return ResourceManager.GetString("IDS_NUMERO_DAVER", resourceCulture);
            }
        }
        
        internal static string IDS_NUMERO_DAVERT {
            get {
                return ResourceManager.GetString("IDS_NUMERO_DAVERT", resourceCulture);
            }
        }
        
        internal static string IDS_NUMERO_DAVERTI {
            get {
                return ResourceManager.GetString("IDS_NUMERO_DAVERTI", resourceCulture);
            }
        }
        
        internal static string IDS_OPDATE_INF_DATE_J {
            get {
                return ResourceManager.GetString("IDS_OPDATE_INF_DATE_J", resourceCulture);
            }
        }
        
        internal static string IDS_PAS_DE_PROF {
            get {
                return ResourceManager.GetString("IDS_PAS_DE_PROF", resourceCulture);
            }
        }
        
        internal static string IDS_PAY_BENEF_INEXIST {
            get {
                return ResourceManager.GetString("IDS_PAY_BENEF_INEXIST", resourceCulture);
            }
        }
        
        internal static string IDS_PAY_CARACTERE_DOMESTIQUE_NON_RESPECTE {
            get {
                return ResourceManager.GetString("IDS_PAY_CARACTERE_DOMESTIQUE_NON_RESPECTE", resourceCulture);
            }
        }
        
        internal static string IDS_PAY_DATE_DECHEANCE {
            get {
                return ResourceManager.GetString("IDS_PAY_DATE_DECHEANCE", resourceCulture);
            }
        }
        
        internal static string IDS_PAY_MONT_SUP {
            get {
                return ResourceManager.GetString("IDS_PAY_MONT_SUP", resourceCulture);
            }
        }
        
        internal static string IDS_PAY_MONT_SUP_PAYS {
            get {
                return ResourceManager.GetString("IDS_PAY_MONT_SUP_PAYS", resourceCulture);
            }
        }
        
        internal static string IDS_PAY_TIERS_INEXISTANT {
            get {
                return ResourceManager.GetString("IDS_PAY_TIERS_INEXISTANT", resourceCulture);
            }
        }
        
        internal static string IDS_PAY_TYPE_TIERS_IN {
            get {
                return ResourceManager.GetString("IDS_PAY_TYPE_TIERS_IN", resourceCulture);
            }
        }
        
        internal static string IDS_PAYE_INEXIS {
            get {
                return ResourceManager.GetString("IDS_PAYE_INEXIS", resourceCulture);
            }
        }
        
        internal static string IDS_PAYE_NON_ACTIF {
            get {
                return ResourceManager.GetString("IDS_PAYE_NON_ACTIF", resourceCulture);
            }
        }
        
        internal static string IDS_PAYE_NON_RE {
            get {
                return ResourceManager.GetString("IDS_PAYE_NON_RE", resourceCulture);
            }
        }
        
        internal static string IDS_PAYEUR_INEX {
            get {
                return ResourceManager.GetString("IDS_PAYEUR_INEX", resourceCulture);
            }
        }
        
        internal static string IDS_PAYEUR_NOT_DONORDRE {
            get {
                return ResourceManager.GetString("IDS_PAYEUR_NOT_DONORDRE", resourceCulture);
            }
        }
        
        internal static string IDS_PAYMENT_CCC_CTRLERR {
            get {
                return ResourceManager.GetString("IDS_PAYMENT_CCC_CTRLERR", resourceCulture);
            }
        }
        
        internal static string IDS_PAYMENT_NUMBER_CTRLERR {
            get {
                return ResourceManager.GetString("IDS_PAYMENT_NUMBER_CTRLERR", resourceCulture);
            }
        }
        
        internal static string IDS_PAYS_DECLAR {
            get {
                return ResourceManager.GetString("IDS_PAYS_DECLAR", resourceCulture);
            }
        }
        
        internal static string IDS_PAYS_DECLARA {
            get {
                return ResourceManager.GetString("IDS_PAYS_DECLARA", resourceCulture);
            }
        }
        
        internal static string IDS_PRELEV_ECO_MOT_INC {
            get {
                return ResourceManager.GetString("IDS_PRELEV_ECO_MOT_INC", resourceCulture);
            }
        }
        
        internal static string IDS_PRELEV_ECO_MOT_NON {
            get {
                return ResourceManager.GetString("IDS_PRELEV_ECO_MOT_NON", resourceCulture);
            }
        }
        
        internal static string IDS_PRELEV_TYPE_INCORRECT {
            get {
                return ResourceManager.GetString("IDS_PRELEV_TYPE_INCORRECT", resourceCulture);
            }
        }
        
        internal static string IDS_REFBENEFFACNONRENS {
            get {
                return ResourceManager.GetString("IDS_REFBENEFFACNONRENS", resourceCulture);
            }
        }
        
        internal static string IDS_REFERENCE_BENEF_CTRLERR {
            get {
                return ResourceManager.GetString("IDS_REFERENCE_BENEF_CTRLERR", resourceCulture);
            }
        }
        
        internal static string IDS_REFERENCE_CON {
            get {
                return ResourceManager.GetString("IDS_REFERENCE_CON", resourceCulture);
            }
        }
        
        internal static string IDS_REFERENCE_N {
            get {
                return ResourceManager.GetString("IDS_REFERENCE_N", resourceCulture);
            }
        }
        
        internal static string IDS_REFFACNONRENS {
            get {
                return ResourceManager.GetString("IDS_REFFACNONRENS", resourceCulture);
            }
        }
        
        internal static string IDS_SIGNE_FACTU {
            get {
                return ResourceManager.GetString("IDS_SIGNE_FACTU", resourceCulture);
            }
        }
        
        internal static string IDS_SIGNE_FACTUR {
            get {
                return ResourceManager.GetString("IDS_SIGNE_FACTUR", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_COMERROR_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_COMERROR_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_COMINPROGRESS_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_COMINPROGRESS_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_COMOK_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_COMOK_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PARAPHAUTOCANCEL_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PARAPHAUTOCANCEL_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PARAPHCTRLAFERROR_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PARAPHCTRLAFERROR_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PARAPHDEPO_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PARAPHDEPO_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PARAPHINPROGRESS {
            get {
                return ResourceManager.GetString("IDS_STATUS_PARAPHINPROGRESS", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PARAPHMANUABORT_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PARAPHMANUABORT_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PAYCTRLERROR_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PAYCTRLERROR_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PAYDEPO_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PAYDEPO_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PAYGEN_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PAYGEN_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PAYINPROGRESS_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PAYINPROGRESS_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PAYPOSTGENERROR_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PAYPOSTGENERROR_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PAYPOSTGENSUCCESS_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PAYPOSTGENSUCCESS_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PDSINPROGRESS_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PDSINPROGRESS_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PDSREJECTED_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PDSREJECTED_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PDSRETURNTOPARAPH_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PDSRETURNTOPARAPH_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PDSSIGN1_1_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PDSSIGN1_1_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PDSSIGN1_2_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PDSSIGN1_2_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PDSSIGN2_2_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PDSSIGN2_2_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PDSSTOP_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PDSSTOP_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PDSTOBESIGN_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PDSTOBESIGN_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_PDSTRANSMITTEDTOCOM_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_PDSTRANSMITTEDTOCOM_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_TKERROR_LONG {
            get {
                return ResourceManager.GetString("IDS_STATUS_TKERROR_LONG", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_TKERROR_SHORT {
            get {
                return ResourceManager.GetString("IDS_STATUS_TKERROR_SHORT", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_TVA_IMP_ERR1 {
            get {
                return ResourceManager.GetString("IDS_STATUS_TVA_IMP_ERR1", resourceCulture);
            }
        }
        
        internal static string IDS_STATUS_TVA_IMP_ERR2 {
            get {
                return ResourceManager.GetString("IDS_STATUS_TVA_IMP_ERR2", resourceCulture);
            }
        }
        
        internal static string IDS_SUBMISSION_CODE_CTRLERR {
            get {
                return ResourceManager.GetString("IDS_SUBMISSION_CODE_CTRLERR", resourceCulture);
            }
        }
        
        internal static string IDS_TAUX_DE_CHANG {
            get {
                return ResourceManager.GetString("IDS_TAUX_DE_CHANG", resourceCulture);
            }
        }
        
        internal static string IDS_TAUX_DE_CHANGE {
            get {
                return ResourceManager.GetString("IDS_TAUX_DE_CHANGE", resourceCulture);
            }
        }
        
        internal static string IDS_TYPE_ACTION_INCORRECT {
            get {
                return ResourceManager.GetString("IDS_TYPE_ACTION_INCORRECT", resourceCulture);
            }
        }
        
        internal static string IDS_TYPE_AUTRE_I {
            get {
                return ResourceManager.GetString("IDS_TYPE_AUTRE_I", resourceCulture);
            }
        }
        
        internal static string IDS_TYPE_AUTRE_ID {
            get {
                return ResourceManager.GetString("IDS_TYPE_AUTRE_ID", resourceCulture);
            }
        }
        
        internal static string IDS_TYPE_DE_TRANSA {
            get {
                return ResourceManager.GetString("IDS_TYPE_DE_TRANSA", resourceCulture);
            }
        }
        
        internal static string IDS_TYPE_DE_TRANSAC {
            get {
                return ResourceManager.GetString("IDS_TYPE_DE_TRANSAC", resourceCulture);
            }
        }
        
        internal static string IDS_TYPE_RIB_IN {
            get {
                return ResourceManager.GetString("IDS_TYPE_RIB_IN", resourceCulture);
            }
        }
        
        internal static string IDS_TYPECPT_INC {
            get {
                return ResourceManager.GetString("IDS_TYPECPT_INC", resourceCulture);
            }
        }
        
        internal static string IDS_VALEUR_ACCOUNTOWNER {
            get {
                return ResourceManager.GetString("IDS_VALEUR_ACCOUNTOWNER", resourceCulture);
            }
        }
        
        internal static string IDS_VALEUR_DECLARANT_DIRECT_INCORRECTE {
            get {
                return ResourceManager.GetString("IDS_VALEUR_DECLARANT_DIRECT_INCORRECTE", resourceCulture);
            }
        }
        
        internal static string IDS_VALEUR_NONR {
            get {
                return ResourceManager.GetString("IDS_VALEUR_NONR", resourceCulture);
            }
        }
        
        internal static string IDS_VCOM_IMP_ERR1 {
            get {
                return ResourceManager.GetString("IDS_VCOM_IMP_ERR1", resourceCulture);
            }
        }
        
        internal static string IDS_VCOM_IMP_ERR2 {
            get {
                return ResourceManager.GetString("IDS_VCOM_IMP_ERR2", resourceCulture);
            }
        }
        
        internal static string IDS_VCOM_IMP_ERR3 {
            get {
                return ResourceManager.GetString("IDS_VCOM_IMP_ERR3", resourceCulture);
            }
        }
        
        internal static string IDS_VCOM_IMP_ERR4 {
            get {
                return ResourceManager.GetString("IDS_VCOM_IMP_ERR4", resourceCulture);
            }
        }
        
        internal static string IDS_XMLTYPE {
            get {
                return ResourceManager.GetString("IDS_XMLTYPE", resourceCulture);
            }
        }
        
        internal static string IDS_XMLTYPE_INVALID {
            get {
                return ResourceManager.GetString("IDS_XMLTYPE_INVALID", resourceCulture);
            }
        }
        
        internal static string IDS_XMLTYPEPAYEE {
            get {
                return ResourceManager.GetString("IDS_XMLTYPEPAYEE", resourceCulture);
            }
        }
        
        internal static string IDS_XMLTYPEPAYEE_INVALID {
            get {
                return ResourceManager.GetString("IDS_XMLTYPEPAYEE_INVALID", resourceCulture);
            }
        }
        
        internal static string LZB_number {
            get {
                return ResourceManager.GetString("LZB_number", resourceCulture);
            }
        }
        
        internal static string Payor_LZBnumber {
            get {
                return ResourceManager.GetString("Payor_LZBnumber", resourceCulture);
            }
        }
        
        internal static string Sellingside_amount {
            get {
                return ResourceManager.GetString("Sellingside_amount", resourceCulture);
            }
        }
        
        internal static string Sellingside_code {
            get {
                return ResourceManager.GetString("Sellingside_code", resourceCulture);
            }
        }
        
        internal static string Sellingside_text {
            get {
                return ResourceManager.GetString("Sellingside_text", resourceCulture);
            }
        }
    }
}
