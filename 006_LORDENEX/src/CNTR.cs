namespace LORDENEX
{
	using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Data;
    using System.Data.SqlClient;
    using System.Xml.XPath;
    using UMAPILib;

    using System.Diagnostics;
    using System.Runtime.CompilerServices;

	/// <summary>
	/// Classe de paramètres et d'onglet.
	/// </summary>
 	public partial class CNTR
	{
	    // classe de parametres (domain : CNTR)

        // **********************************************************************
        // nom du fichier source des paramètres
        public string DsnFi;
        public bool Debug = false;
        // **********************************************************************
        // requêtes SQL fonctionnelles suite chargement XML
        private string m_strBankCntrList = "";
        private string m_strClientList = "";
        private string m_strPartnerList = "";
        private string m_strServiceList = "";
        private string m_strFileFormatList = "";
        private string m_strBnkCntrCreaCommon = "";
        private string m_strBnkCntrCreaEbics = "";
        private string m_strBnkCntrCreaSrvctype = "";
        private string m_strBnkCntrCreaSignUser = "";
        private string m_strBnkCntrCreaSignIdEbics = "";
        private string m_strBnkCntrUpdateGetdataCommon = "";
        private string m_strBnkCntrUpdateGetdataEbics = "";
        private string m_strBnkCntrUpdateGetdataSignEbics = "";
        private string m_strBnkCntrValidate = "";
        private string m_strBnkCntrDelete = "";
        private string m_strBnkCntrUpdateCommon = "";
        private string m_strBnkCntrUpdateEbics = "";
        private string m_strBnkCntrUpdateSrvctype = "";
        private string m_strBnkCntrUpdateSignUser = "";
        private string m_strBnkCntrUpdateSignIdEbics = "";
        // dictionnaire de types de service
        private Dictionary<String, String> m_dicServiceType = new Dictionary<String, String>();

		public CNTR(
			XPathNavigator p_objNavXmlWidget  // XML document
			, string p_strWidgetProfile       // profil chargé
            , string p_strWidgetInitCatalog   // base de données DatWeb
            , string p_strWidgetInitCatalogPDS // base de données PDS
            , UMAPILib.UMAPIUser p_oLoggedUser    // current logged user
		)
        {
            if (Debug) Console.WriteLine("Widgets TRSPRTCNTR is working with " + p_strWidgetProfile + " profile.");

            XPathNavigator nItem;
            string xPathQuery;

            // The profile is placed inside single quotes in the XPath predicate and must equal the
            // model's m attribute exactly, including case. Only the first matching model is used.
            xPathQuery = @"/widgets/widget[@n = 'TRSPRTCNTR']/model[@m = '" + p_strWidgetProfile + @"']"; // only Widgets with model is found
            nItem = p_objNavXmlWidget.SelectSingleNode(xPathQuery);
            // Every template below is required once a model is found. A missing node makes
            // SelectSingleNode return null, so reading Value throws NullReferenceException. Text
            // that is not valid Base64 makes Convert.FromBase64String throw FormatException.
            // Either error leaves the object unbuilt.
            if (nItem != null)
            {
                // requêtes (model) dépendant de la base de données connectée
                string strModelConn = p_oLoggedUser.IsOracleConnection() ? "ora" : "sql";
                // onglet TABLE
                m_strBankCntrList = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("list/bankcntr/" + strModelConn).Value.ToString())));
                // String.Replace is ordinal and case-sensitive and replaces every occurrence. A
                // placeholder written in another case stays in the SQL text. $INITCATALOG$ is not
                // a substring of $INITCATALOGPDS$, because the closing dollar comes right after
                // INITCATALOG, so the order of these replacements does not matter.
                m_strBankCntrList = m_strBankCntrList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                // The logged user's code is written into the query text, not passed as a
                // parameter.
                m_strBankCntrList = m_strBankCntrList.Replace("$UMUSER$", p_oLoggedUser.Code);
                // GetProfilesList is called again for every template that needs it, so each
                // template gets the result computed at that moment.
                m_strBankCntrList = m_strBankCntrList.Replace("$UMPROFILES$", TRSPRTCOMMON.GetProfilesList(p_oLoggedUser));
                // Among the list templates, only the bank contract list is also bound to the PDS
                // database.
                m_strBankCntrList = m_strBankCntrList.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
                // onglet Client
                m_strClientList = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("data/client").Value.ToString())));
                m_strClientList = m_strClientList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strClientList = m_strClientList.Replace("$UMUSER$", p_oLoggedUser.Code);
                m_strClientList = m_strClientList.Replace("$UMPROFILES$", TRSPRTCOMMON.GetProfilesList(p_oLoggedUser));
                // onglet Partenaire
                m_strPartnerList = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("data/partner").Value.ToString())));
                // Partner, service and file format lists only need the DatWeb catalog. No user or
                // profile filtering is applied here.
                m_strPartnerList = m_strPartnerList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                // onglet Service
                m_strServiceList = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("data/service").Value.ToString())));
                m_strServiceList = m_strServiceList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                // onglet Format de fichier
                m_strFileFormatList = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("data/fileformat").Value.ToString())));
                m_strFileFormatList = m_strFileFormatList.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                // requêtes FICHE
                m_strBnkCntrCreaCommon = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/crea/common/" + strModelConn).Value.ToString())));
                m_strBnkCntrCreaCommon = m_strBnkCntrCreaCommon.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                // EBICS creation touches both catalogs, so both placeholders are replaced.
                m_strBnkCntrCreaEbics = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/crea/ebics/" + strModelConn).Value.ToString())));
                m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strBnkCntrCreaEbics = m_strBnkCntrCreaEbics.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
                // The service type template gets no placeholder replacement. Any $...$ token in it
                // stays as it is.
                m_strBnkCntrCreaSrvctype = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/crea/srvctype/" + strModelConn).Value.ToString())));
                // The signature templates (user and EBICS id) only reference the PDS database, so
                // only $INITCATALOGPDS$ is replaced.
                m_strBnkCntrCreaSignUser = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/crea/sign/user/" + strModelConn).Value.ToString())));
                m_strBnkCntrCreaSignUser = m_strBnkCntrCreaSignUser.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
                m_strBnkCntrCreaSignIdEbics = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/crea/sign/ebics/idebics/" + strModelConn).Value.ToString())));
                m_strBnkCntrCreaSignIdEbics = m_strBnkCntrCreaSignIdEbics.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
                // The getdata templates read an existing contract before an update. They mirror
                // the crea split into common, ebics and sign parts.
                m_strBnkCntrUpdateGetdataCommon = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/update/getdata/common/" + strModelConn).Value.ToString())));
                m_strBnkCntrUpdateGetdataCommon = m_strBnkCntrUpdateGetdataCommon.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strBnkCntrUpdateGetdataEbics = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/update/getdata/ebics/" + strModelConn).Value.ToString())));
                m_strBnkCntrUpdateGetdataEbics = m_strBnkCntrUpdateGetdataEbics.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strBnkCntrUpdateGetdataEbics = m_strBnkCntrUpdateGetdataEbics.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
                // There is no getdata template for the user signature. Only the EBICS signature is
                // read back.
                m_strBnkCntrUpdateGetdataSignEbics = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/update/getdata/sign/ebics/" + strModelConn).Value.ToString())));
                m_strBnkCntrUpdateGetdataSignEbics = m_strBnkCntrUpdateGetdataSignEbics.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
                // The validate template only needs the DatWeb catalog.
                m_strBnkCntrValidate = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/validate/" + strModelConn).Value.ToString())));
                m_strBnkCntrValidate = m_strBnkCntrValidate.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                // The delete template is bound to both catalogs, so one statement text can reach
                // rows in each database.
                m_strBnkCntrDelete = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/delete/" + strModelConn).Value.ToString())));
                m_strBnkCntrDelete = m_strBnkCntrDelete.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strBnkCntrDelete = m_strBnkCntrDelete.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
                // The setdata templates match the crea set one for one: common, ebics, srvctype,
                // sign/user and sign/ebics/idebics. They get the same placeholder replacements as
                // their crea counterparts.
                m_strBnkCntrUpdateCommon = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/update/setdata/common/" + strModelConn).Value.ToString())));
                m_strBnkCntrUpdateCommon = m_strBnkCntrUpdateCommon.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strBnkCntrUpdateEbics = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/update/setdata/ebics/" + strModelConn).Value.ToString())));
                m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                m_strBnkCntrUpdateEbics = m_strBnkCntrUpdateEbics.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
                // Like its crea counterpart, the service type update template is used without any
                // replacement.
                m_strBnkCntrUpdateSrvctype = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/update/setdata/srvctype/" + strModelConn).Value.ToString())));
                m_strBnkCntrUpdateSignUser = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/update/setdata/sign/user/" + strModelConn).Value.ToString())));
                m_strBnkCntrUpdateSignUser = m_strBnkCntrUpdateSignUser.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
                m_strBnkCntrUpdateSignIdEbics = (Encoding.UTF8.GetString(Convert.FromBase64String(nItem.SelectSingleNode("bankcntr/update/setdata/sign/ebics/idebics/" + strModelConn).Value.ToString())));
                m_strBnkCntrUpdateSignIdEbics = m_strBnkCntrUpdateSignIdEbics.Replace("$INITCATALOGPDS$", p_strWidgetInitCatalogPDS);
            }
            else
            {
                // This is raised when no TRSPRTCNTR widget has a model for the given profile. The
                // service type table below is then never filled.
                throw new System.Exception("unknown widget model.");
            }

            // Pour Service AEB19, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service AEB32, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service AEB58, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CBI_IB, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CBI_IR, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CBI_PC, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CBI_PE, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service F400, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service PRE_160, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service PS2, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service PSC, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service SIMT500VIR, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service AEBRCF, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service ALPHA, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service ALPHABOR, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service BAI2, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service CC_LCA, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CIRI128, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CLIOP_PRE, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CODA, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service CONF_BAN, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_BBVA, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_BKT, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_CJM, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_LCA, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_POP, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_SAN, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_SAN_53, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_SAN_XML, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_SBD, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service CONF_STD_AEF, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service DEBMUL, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service DIRDEB_CRG, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service DTA826, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service DTA827, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service DTA830, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service DTA836, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service DTAUS, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service DTAZV, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service E_OIR240, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service E_REL120, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service E_RLC240, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service EBICS_requests, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service GAMMA, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service I_RELANT, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service IDOC, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service JUZGADOS, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service LCR_160, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service MT210, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service MT300, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service OPAE, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service PAY912VC, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service PAY912VD, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service PAY912VI, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service PAY96A, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service PAYMUL_CRG, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service PTK, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service RFT, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service RRE_240, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service SCT, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service SDD, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service SIT, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service TINBBVA, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service TLMC, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service UMAPI, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // Pour Service VCOM_XML_SEPA, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service VCPAYMUL, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service VIR_160, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service VIR_320, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service XML, aucune donnée supplémentaire à intégrer, autre que le Type = 'WRITING'.
            // Pour Service XMLB2C, aucune donnée supplémentaire à intégrer, autre que le Type = 'READING'.
            // On reprend le code présent dans le fichier comlist.run la table pdscom.
            m_dicServiceType.Add("ACA560", "READING"); // Code : ACA560 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            // Each code maps to READING or WRITING only. In the comments at the end of these
            // lines, the Type activité part does not affect the stored value.
            m_dicServiceType.Add("ACMT010", "READING"); // Code : ACMT010 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            // Dictionary.Add throws ArgumentException on a duplicate key. Adding a code that is
            // already listed, for example a second "MT940", makes every construction fail, not
            // just lookups of that code.
            m_dicServiceType.Add("ACMT011", "READING"); // Code : ACMT011 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            // Keys use the default ordinal, case-sensitive comparer. A lookup must use exactly the
            // spelling stored here.
            m_dicServiceType.Add("ACMT014", "READING"); // Code : ACMT014 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("ACMT017", "READING"); // Code : ACMT017 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("ACMT022", "READING"); // Code : ACMT022 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            // The two SEPAMAIL codes go in opposite directions. ACMT023SEPAMAIL is WRITING and
            // ACMT024SEPAMAIL is READING.
            m_dicServiceType.Add("ACMT023SEPAMAIL", "WRITING"); // Code : ACMT023SEPAMAIL ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("ACMT024SEPAMAIL", "READING"); // Code : ACMT024SEPAMAIL ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("AEB19", "WRITING"); // Code : AEB19 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            // The _DEV variants carry the same direction as their base codes (AEB19, AEB32,
            // AEB58).
            m_dicServiceType.Add("AEB19_DEV", "WRITING"); // Code : AEB19_DEV ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB32", "WRITING"); // Code : AEB32 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB32_DEV", "WRITING"); // Code : AEB32_DEV ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB34", "WRITING"); // Code : AEB34 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB34_1", "WRITING"); // Code : AEB34_1 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB34_12", "WRITING"); // Code : AEB34_12 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            // AEB43 and AEB63 are READING even though the nearby AEB codes are WRITING. Direction
            // is set code by code, not by family.
            m_dicServiceType.Add("AEB43", "READING"); // Code : AEB43 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB57", "WRITING"); // Code : AEB57 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB58", "WRITING"); // Code : AEB58 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB58_DEV", "WRITING"); // Code : AEB58_DEV ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB63", "READING"); // Code : AEB63 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB67", "WRITING"); // Code : AEB67 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEB68", "WRITING"); // Code : AEB68 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AEBRCF", "READING"); // Code : AEBRCF ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("ALPHA", "WRITING"); // Code : ALPHA ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("ALPHABOR", "WRITING"); // Code : ALPHABOR ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("ALPHALCR", "WRITING"); // Code : ALPHALCR ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AMB120", "READING"); // Code : AMB120 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("AOI160", "READING"); // Code : AOI160 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("APERAK", "READING"); // Code : APERAK ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("BAI2", "READING"); // Code : BAI2 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("BANSTA", "READING"); // Code : BANSTA ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("BANSTA_CRG", "READING"); // Code : BANSTA_CRG ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            // BDF_912d ends with a lowercase d. Looking up "BDF_912D" will not find this entry.
            m_dicServiceType.Add("BDF_912d", "WRITING"); // Code : BDF_912d ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("BDF_93AI", "WRITING"); // Code : BDF_93AI ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("BINARY", "READING"); // Code : BINARY ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("CBI_CAMT053", "READING"); // Code : CBI_CAMT053 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("CBI_IB", "WRITING"); // Code : CBI_IB ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("CBI_IR", "WRITING"); // Code : CBI_IR ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("CBI_PC", "WRITING"); // Code : CBI_PC ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("CBI_PE", "WRITING"); // Code : CBI_PE ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("CBI_RH", "READING"); // Code : CBI_RH ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("CC_LCA", "WRITING"); // Code : CC_LCA ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CIRI128", "WRITING"); // Code : CIRI128 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CLIEOP3", "WRITING"); // Code : CLIEOP3 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("CLIOP_PRE", "WRITING"); // Code : CLIOP_PRE ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CODA", "READING"); // Code : CODA ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_BAN", "WRITING"); // Code : CONF_BAN ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_BBVA", "WRITING"); // Code : CONF_BBVA ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_BBVA_INT", "WRITING"); // Code : CONF_BBVA_INT ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_BKT", "WRITING"); // Code : CONF_BKT ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_CJM", "WRITING"); // Code : CONF_CJM ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_LCA", "WRITING"); // Code : CONF_LCA ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_POP", "WRITING"); // Code : CONF_POP ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_SAN", "WRITING"); // Code : CONF_SAN ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_SAN_53", "WRITING"); // Code : CONF_SAN_53 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_SAN_XML", "WRITING"); // Code : CONF_SAN_XML ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_SBD", "WRITING"); // Code : CONF_SBD ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONF_STD_AEF", "WRITING"); // Code : CONF_STD_AEF ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONTRL", "READING"); // Code : CONTRL ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CONTROL_CRG", "READING"); // Code : CONTROL_CRG ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CREMUL", "READING"); // Code : CREMUL ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("CVE120", "READING"); // Code : CVE120 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("DEBMUL", "READING"); // Code : DEBMUL ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("DIRDEB_CRG", "WRITING"); // Code : DIRDEB_CRG ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("DN_SWIFT", "READING"); // Code : DN_SWIFT ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("DN_XML_V2", "READING"); // Code : DN_XML_V2 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("DR_XML_V2", "READING"); // Code : DR_XML_V2 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("DTA826", "WRITING"); // Code : DTA826 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("DTA827", "WRITING"); // Code : DTA827 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("DTA830", "WRITING"); // Code : DTA830 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("DTA836", "WRITING"); // Code : DTA836 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("DTAUS", "WRITING"); // Code : DTAUS ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("DTAZV", "WRITING"); // Code : DTAZV ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("E_OIR240", "READING"); // Code : E_OIR240 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("E_REL120", "READING"); // Code : E_REL120 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("E_RLC240", "READING"); // Code : E_RLC240 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            // EBICS_requests uses mixed case and is READING, which matches the list of services
            // written above.
            m_dicServiceType.Add("EBICS_requests", "READING"); // Code : EBICS_requests ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("EDITIONS", "READING"); // Code : EDITIONS ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("F400", "WRITING"); // Code : F400 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("FINSTA_96A", "READING"); // Code : FINSTA_96A ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("FINSTA_CRG", "READING"); // Code : FINSTA_CRG ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("FINSTA_IDAY", "READING"); // Code : FINSTA_IDAY ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("FLUX5", "READING"); // Code : FLUX5 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            // GAMMA and HAC are the only codes whose activity note starts with NULL instead of
            // LISTCONNECTED. The stored direction is set just the same.
            m_dicServiceType.Add("GAMMA", "WRITING"); // Code : GAMMA ; Type activité : NULL,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("HAC", "READING"); // Code : HAC ; Type activité : NULL,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("I_RELANT", "READING"); // Code : I_RELANT ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("IDOC", "WRITING"); // Code : IDOC ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("JUZGADOS", "WRITING"); // Code : JUZGADOS ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("LCR_160", "WRITING"); // Code : LCR_160 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT100", "WRITING"); // Code : MT100 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("MT100_HSBC", "WRITING"); // Code : MT100_HSBC ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("MT101", "WRITING"); // Code : MT101 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("MT101_CAI", "WRITING"); // Code : MT101_CAI ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("MT103", "WRITING"); // Code : MT103 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("MT199", "READING"); // Code : MT199 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT199_GPI", "READING"); // Code : MT199_GPI ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT210", "WRITING"); // Code : MT210 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT299", "READING"); // Code : MT299 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT300", "WRITING"); // Code : MT300 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT700_707_CAI", "WRITING"); // Code : MT700_707_CAI ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            // MT700_707AR_CAI is READING while MT700_707_CAI is WRITING. The two keys differ only
            // by "AR".
            m_dicServiceType.Add("MT700_707AR_CAI", "READING"); // Code : MT700_707AR_CAI ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("MT900", "READING"); // Code : MT900 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT910", "READING"); // Code : MT910 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT940", "READING"); // Code : MT940 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT940_CAI", "READING"); // Code : MT940_CAI ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("MT941", "READING"); // Code : MT941 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT942", "READING"); // Code : MT942 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("MT950", "READING"); // Code : MT950 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            // The entries without a trailing note (OPAE through TLMC) are the ones described one
            // by one in the block of comments above. Their directions must stay in step with that
            // block.
            m_dicServiceType.Add("OPAE", "WRITING");
            m_dicServiceType.Add("PAY912VC", "WRITING");
            m_dicServiceType.Add("PAY912VD", "WRITING");
            m_dicServiceType.Add("PAY912VI", "WRITING");
            m_dicServiceType.Add("PAY96A", "WRITING"); // Code : PAY96A ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("PAYMUL_CRG", "WRITING");
            m_dicServiceType.Add("PM96A_ISA", "WRITING"); // Code : PM96A_ISA ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("PRE_160", "WRITING");
            m_dicServiceType.Add("PS2", "WRITING");
            m_dicServiceType.Add("PSC", "WRITING");
            // PTK is READING, unlike most of the surrounding codes without a note.
            m_dicServiceType.Add("PTK", "READING");
            m_dicServiceType.Add("RCP120", "READING"); // Code : RCP120 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("RCP240", "READING"); // Code : RCP240 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("RDC_EDITION", "READING"); // Code : RDC_EDITION ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("RFT", "WRITING");
            m_dicServiceType.Add("RRE_240", "WRITING");
            m_dicServiceType.Add("SB_STATUS", "READING"); // Code : SB_STATUS ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("SCT", "WRITING");
            m_dicServiceType.Add("SDD", "WRITING");
            m_dicServiceType.Add("SG_QUAND", "READING"); // Code : SG_QUAND ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("SG_QUOI", "READING"); // Code : SG_QUOI ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("SIMT_IMP160", "READING"); // Code : SIMT_IMP160 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("SIMT500VIR", "WRITING");
            m_dicServiceType.Add("SIT", "WRITING");
            m_dicServiceType.Add("SIT_RELEVES", "READING"); // Code : SIT_RELEVES ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("TEXT_80", "READING"); // Code : TEXT_80 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("TINBBVA", "WRITING");
            m_dicServiceType.Add("TLMC", "WRITING");
            // UMAPI is a service code here, and it is READING.
            m_dicServiceType.Add("UMAPI", "READING"); // Code : UMAPI ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("VCOM_XML_SEPA", "WRITING"); // Code : VCOM_XML_SEPA ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("VCPAYMUL", "WRITING"); // Code : VCPAYMUL ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("VIR_160", "WRITING"); // Code : VIR_160 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("VIR_320", "WRITING"); // Code : VIR_320 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER
            m_dicServiceType.Add("VIR_320VF", "WRITING"); // Code : VIR_320VF ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            // The code "XML" by itself is WRITING, while the XML_CAMT codes below are READING.
            m_dicServiceType.Add("XML", "WRITING"); // Code : XML ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("XML_CAMT053", "READING"); // Code : XML_CAMT053 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("XML_CAMT054", "READING"); // Code : XML_CAMT054 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            m_dicServiceType.Add("XML_CAMT086", "READING"); // Code : XML_CAMT086 ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
            // This is the last entry. Any code not listed has no key, so an indexer lookup throws
            // KeyNotFoundException and TryGetValue returns false.
            m_dicServiceType.Add("XMLB2C", "READING"); // Code : XMLB2C ; Type activité : LISTCONNECTED,LISTAVAILABLE,AVAILABLEPROVIDER / PRESTATAIRE DISPONIBLE
        }

	} // public partial class CNTR

} // namespace LORDENEX
