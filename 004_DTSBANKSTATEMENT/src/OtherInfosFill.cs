using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using DORTAREN.SERVEROBRLib;

namespace DTSBANKSTATEMENT
{
    /// <summary>
    /// Copies the extra payment information of one transaction or detail row into an OtherInfos
    /// object (statement, intraday or notification kind). Each map entry is "field=COLUMN" or
    /// "field=COLUMN:CURRENCYCOLUMN" for an amount shown with the decimals of its currency. Only
    /// the columns the list query selects are read; a NULL column leaves the field null. Dates
    /// use the culture short date, text is trimmed. INTEREST and CHRGS hold one row per child,
    /// rows separated by 'µ' and fields by '~', in the declaration order of the item class.
    /// </summary>
    internal static class OtherInfosFill
    {
        internal const string _NULL_ = "#NULL#";

        // Columns shared by statement and intraday lists (ACCTSTMT, INTRASTMT).
        internal static readonly string[] s_aAccountMap = {
            "msgident=MESSAGEIDENTIFICATION", "etoeid=ENDTOENDID", "instrid=INSTRUCTIONID", "trnid=TRANSACTIONID", "chknum=CHECKNUMBER", "mdtid=MANDATEID",
            "btcode=BANKTRANSACTIONCODE", "btfamcod=BANKTRANSACTIONFAMILYCODE", "btsubfamcod=BANKTRANSACTIONSUBFAMILYCODE", "btloccod=BANKTRANSACTIONLOCALCODE",
            "btloccodiss=BANKTRANSACTIONLOCALCODEISSUER", "payinfoid=PAYMENTINFORMATIONID", "accsrvref=ACCOUNTSERVICERREFERENCE",
            "instramount=INSTRUCTEDAMOUNT:INSTRUCTEDAMOUNTCURRENCY", "instramountcurr=INSTRUCTEDAMOUNTCURRENCY", "instramountsrccurr=INSTRUCTEDAMOUNTSOURCECURRENCY",
            "instramounttgtcurr=INSTRUCTEDAMOUNTTARGETCURRENCY", "instramountunicurr=INSTRUCTEDAMOUNTUNITCURRENCY", "instramountexchrate=INSTRUCTEDAMOUNTEXCHANGERATE",
            "instramountexchcont=INSTRUCTEDAMOUNTEXCHANGECONTRA", "instramountquotdate=INSTRUCTEDAMOUNTQUOTATIONDATE",
            "trnamount=TRANSACTIONAMOUNT:TRANSACTIONAMOUNTCURRENCY", "trnamountcurr=TRANSACTIONAMOUNTCURRENCY", "trnamountsrccurr=TRANSACTIONAMOUNTSOURCECURRENC",
            "trnamounttgtcurr=TRANSACTIONAMOUNTTARGETCURRENC", "trnamountunicurr=TRANSACTIONAMOUNTUNITCURRENCY", "trnamountexchrate=TRANSACTIONAMOUNTEXCHANGERATE",
            "trnamountexchcont=TRANSACTIONAMOUNTEXCHANGECONT", "trnamountquotdate=TRANSACTIONAMOUNTQUOTATIONDATE",
            "contamount=COUNTERVALUEAMOUNT:COUNTERVALUEAMOUNTCURRENCY", "contamountcurr=COUNTERVALUEAMOUNTCURRENCY", "contamountsrccurr=COUNTERVALUEAMOUNTSOURCECURREN",
            "contamounttgtcurr=COUNTERVALUEAMOUNTTARGETCURREN", "contamountunicurr=COUNTERVALUEAMOUNTUNITCURRENC", "contamountexchrate=COUNTERVALUEAMOUNTEXCHANGERATE",
            "contamountexchcont=COUNTERVALUEAMOUNTEXCHANGECON", "contamountquotdate=COUNTERVALUEAMOUNTQUOTATIONDAT",
            "netofch=NETOFCHARGES", "availdate=AVAILABILITYDATE", "availnbdays=AVAILABILITYNBOFDAYS",
            "debname=DEBTORNAME", "debaddr=DEBTORADDRESS", "debid=DEBTORID", "debcode=DEBTORCODE", "debacc=DEBTORACCOUNT", "debaccid=DEBTORACCOUNTID",
            "ultdebname=ULTIMATEDEBTORNAME", "ultdebaddr=ULTIMATEDEBTORADDRESS", "ultdebid=ULTIMATEDEBTORID", "ultdebcode=ULTIMATEDEBTORCODE",
            "credname=CREDITORNAME", "credaddr=CREDITORADDRESS", "credid=CREDITORID", "credcode=CREDITORCODE", "credacc=CREDITORACCOUNT", "credaccid=CREDITORACCOUNTID",
            "ultcredname=ULTIMATECREDITORNAME", "ultcredaddr=ULTIMATECREDITORADDRESS", "ultcredbic=ULTIMATECREDITORANYBIC", "ultcredid=ULTIMATECREDITORID", "ultcredcode=ULTIMATECREDITORCODE",
            "purpcode=PURPOSECODE", "reminfo=REMITTANCEINFORMATION", "reminforef=REMITTANCEINFORMATIONREF", "remid=REMITTANCEID", "intbksettdate=INTERBANKSETTLEMENTDATE",
            "xbamount=TAXBASEAMOUNT:TAXBASECURRENCY", "xbamountcurr=TAXBASECURRENCY", "xtamount=TAXTOTALAMOUNT:TAXTOTALCURRENCY", "xtamountcurr=TAXTOTALCURRENCY",
            "rinfocode=RETURNINFORMATIONCODE", "rinfobic=RETURNINFORMATIONANYBIC", "rinforcode=RETURNINFORMATIONREASONCODE", "nature=NATUREOFTHEPAYMENT",
            "decimxchgrate=DECIMALEXCHANGERATE", "xchgrate=EXCHANGERATE", "seqrep=SEQUENCEOFPRESENTATION", "charges=CHRGS", "inters=INTEREST" };

        // Entry-level columns only a transaction row carries (not a detail row).
        internal static readonly string[] s_aAccountTransactionMap = { "otherdesc=ADDITIONALTRANSACTIONINFORMAT", "revindic=RESERVALINDICATOR", "subtofee=SUBJECTTOFEES" };

        // Columns of the notification lists (OPESTMT).
        internal static readonly string[] s_aOperationMap = {
            "valuedat=VALUEDATETIME", "msgident=MESSAGEIDENTIFICATION", "etoeid=ENDTOENDID", "instrid=INSTRUCTIONID", "trnid=TRANSACTIONID", "chknum=CHECKNUMBER", "mdtid=MANDATEID",
            "portfolentdat=PORTFOLIOENTRYDATE", "ntrycod=ENTRYCODE", "accept=ACCEPTATION", "drwerref=DRAWERREFERENCE", "drweeref=DRAWEEREFERENCE", "creadat=CREATIONDATE",
            "duedat=DUEDATE", "shlabdom=SHORTLABELDOMICILIATION",
            "btcode=BANKTRANSACTIONCODE", "btfamcod=BANKTRANSACTIONFAMILYCODE", "btsubfamcod=BANKTRANSACTIONSUBFAMILYCODE", "btloccod=BANKTRANSACTIONLOCALCODE",
            "btloccodiss=BANKTRANSACTIONLOCALCODEISSUER", "payinfoid=PAYMENTINFORMATIONID", "accsrvref=ACCOUNTSERVICERREFERENCE",
            "instramount=INSTRUCTEDAMOUNT:INSTRUCTEDAMOUNTCURRENCY", "instramountcurr=INSTRUCTEDAMOUNTCURRENCY", "instramountsrccurr=INSTRUCTEDAMOUNTSOURCECURRENCY",
            "instramounttgtcurr=INSTRUCTEDAMOUNTTARGETCURRENCY", "instramountunicurr=INSTRUCTEDAMOUNTUNITCURRENCY", "instramountexchrate=INSTRUCTEDAMOUNTEXCHANGERATE",
            "instramountexchcont=INSTRUCTEDAMOUNTEXCHANGECONTRA", "instramountquotdate=INSTRUCTEDAMOUNTQUOTATIONDATE",
            "trnamount=TRANSACTIONAMOUNT:TRANSACTIONAMOUNTCURRENCY", "trnamountcurr=TRANSACTIONAMOUNTCURRENCY", "trnamountsrccurr=TRANSACTIONAMOUNTSOURCECURRENC",
            "trnamounttgtcurr=TRANSACTIONAMOUNTTARGETCURRENC", "trnamountunicurr=TRANSACTIONAMOUNTUNITCURRENCY", "trnamountexchrate=TRANSACTIONAMOUNTEXCHANGERATE",
            "trnamountexchcont=TRANSACTIONAMOUNTEXCHANGECONT", "trnamountquotdate=TRANSACTIONAMOUNTQUOTATIONDATE",
            "contamount=COUNTERVALUEAMOUNT:COUNTERVALUEAMOUNTCURRENCY", "contamountcurr=COUNTERVALUEAMOUNTCURRENCY", "contamountsrccurr=COUNTERVALUEAMOUNTSOURCECURREN",
            "contamounttgtcurr=COUNTERVALUEAMOUNTTARGETCURREN", "contamountunicurr=COUNTERVALUEAMOUNTUNITCURRENC", "contamountexchrate=COUNTERVALUEAMOUNTEXCHANGERATE",
            "contamountexchcont=COUNTERVALUEAMOUNTEXCHANGECON", "contamountquotdate=COUNTERVALUEAMOUNTQUOTATIONDAT",
            "availdate=AVAILABILITYDATE", "availnbdays=AVAILABILITYNBOFDAYS",
            "debname=DEBTORNAME", "debaddr=DEBTORADDRESS", "debid=DEBTORID", "debacc=DEBTORACCOUNT", "ultdebname=ULTIMATEDEBTORNAME", "ultdebaddr=ULTIMATEDEBTORADDRESS",
            "ultdebid=ULTIMATEDEBTORID", "credname=CREDITORNAME", "credaddr=CREDITORADDRESS", "credid=CREDITORID", "credacc=CREDITORACCOUNT",
            "ultcredname=ULTIMATECREDITORNAME", "ultcredaddr=ULTIMATECREDITORADDRESS", "ultcredid=ULTIMATECREDITORID",
            "purpcode=PURPOSECODE", "reminfo=REMITTANCEINFORMATION", "reminforef=REMITTANCEINFORMATIONREF", "remid=REMITTANCEID", "intbksettdate=INTERBANKSETTLEMENTDATE",
            "xbamount=TAXBASEAMOUNT:TAXBASECURRENCY", "xbamountcurr=TAXBASECURRENCY", "xtamount=TAXTOTALAMOUNT:TAXTOTALCURRENCY", "xtamountcurr=TAXTOTALCURRENCY",
            "rinforcode=RETURNINFORMATIONREASONCODE", "rinfororignam=RETURNINFORMATIONORIGINATORNAM", "rinfororigid=RETURNINFORMATIONORIGINATORID",
            "rinforcode2=RETURNINFORMATIONREASONCODE2", "rinforaddinfo=RETURNINFORMATIONADDITIONALINF", "rinfortransinitdat=RETURNINFORMATIONTRANSINITDATE",
            "nextremdat=NEXTREMITTANCEDATE", "nbrem=NBREMITTANCES", "initpartnam=INITIATINGPARTYNAME", "initpartaddr=INITIATINGPARTYADDRESS",
            "initpartcntry=INITIATINGPARTYCOUNTRY", "initpartid=INITIATINGPARTYID", "debcntry=DEBTORCOUNTRY", "debacccurr=DEBTORACCOUNTCURRENCY",
            "ultdebcntry=ULTIMATEDEBTORCOUNTRY", "credcntry=CREDITORCOUNTRY", "credacccurr=CREDITORACCOUNTCURRENCY", "ultcredcntry=ULTIMATECREDITORCOUNTRY",
            "debagbic=DEBTORAGENTBIC", "credagbic=CREDITORAGENTBIC", "strreminfocod=STRUCTUREDREMITTANCEINFOCODE", "addtrninfo=ADDITIONALTRANSACTIONINFORMATI",
            "cmc7z3=CMC7Z3", "cmc7z2=CMC7Z2", "telregvaldat=TELEREGLEMENTVALIDATIONDATE", "telregcpop=TELEREGLEMENTCPOP", "telregadh=TELEREGLEMENTADHESION",
            "telregindbalpaie=TELEREGLEMENTINDBALPAIEMENTS", "telregbkcent=TELEREGLEMENTBANKCENTER", "corrdebacc=CORRECTEDDEBTORACCOUNT",
            "shcrednam=SHORTCREDITORNAME", "corrcredacc=CORRECTEDCREDITORACCOUNT", "refrejic=REFREJIC", "charges=CHRGS", "inters=INTEREST" };

        internal static readonly string[] s_aOperationTransactionMap = { "otherdesc=ADDITIONALTRANSACTIONINFORMAT", "revindic=REVERSALINDICATOR" };

        internal static T Fill<T>(ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy, params string[][] p_aMaps) where T : new()
        {
            T l_oInfos = new T();
            HashSet<string> l_hsColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (ADODB.Field l_oField in p_oRs.Fields)
                l_hsColumns.Add(l_oField.Name);

            foreach (string[] l_aMap in p_aMaps)
            {
                foreach (string l_strEntry in l_aMap)
                {
                    string[] l_aParts = l_strEntry.Split('=', ':');
                    FieldInfo l_oField = typeof(T).GetField(l_aParts[0]);
                    if (l_oField == null || !l_hsColumns.Contains(l_aParts[1]))
                        continue;
                    object l_oValue = p_oRs[l_aParts[1]];
                    if (l_oValue == null || DBNull.Value.Equals(l_oValue))
                        continue;

                    if (typeof(IList).IsAssignableFrom(l_oField.FieldType))
                        l_oField.SetValue(l_oInfos, m_SplitList(l_oField.FieldType, Convert.ToString(l_oValue, CultureInfo.InvariantCulture)));
                    else if (l_aParts.Length > 2)
                    {
                        object l_oCcy = l_hsColumns.Contains(l_aParts[2]) ? p_oRs[l_aParts[2]] : null;
                        string l_strCcy = l_oCcy == null || DBNull.Value.Equals(l_oCcy) ? "" : Convert.ToString(l_oCcy).Trim();
                        Ccy l_oFound = l_lstCcy == null ? null : l_lstCcy.Find(c => c.Code == l_strCcy);
                        l_oField.SetValue(l_oInfos, Convert.ToDecimal(l_oValue).ToString("N" + (l_oFound != null ? l_oFound.NbDec : (short)2), culture));
                    }
                    else if (l_oValue is DateTime)
                        l_oField.SetValue(l_oInfos, ((DateTime)l_oValue).ToString("d", culture));
                    else if (l_oValue is string)
                        l_oField.SetValue(l_oInfos, ((string)l_oValue).Trim());
                    else
                        l_oField.SetValue(l_oInfos, Convert.ToString(l_oValue, culture));
                }
            }
            return l_oInfos;
        }

        // "type~amount~currencyµtype~amount~currency" gives two items, their fields set in order.
        private static IList m_SplitList(Type p_oListType, string p_strValue)
        {
            IList l_oList = (IList)Activator.CreateInstance(p_oListType);
            Type l_oItemType = p_oListType.GetGenericArguments()[0];
            FieldInfo[] l_aFields = l_oItemType.GetFields();
            foreach (string l_strRow in p_strValue.Split(new[] { 'µ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                object l_oItem = Activator.CreateInstance(l_oItemType);
                string[] l_aValues = l_strRow.Split('~');
                for (int i = 0; i < l_aValues.Length && i < l_aFields.Length; i++)
                    l_aFields[i].SetValue(l_oItem, l_aValues[i] == _NULL_ ? null : l_aValues[i]);
                l_oList.Add(l_oItem);
            }
            return l_oList;
        }
    }

    public partial class ACCTSTMT
    {
        /// <summary>
        /// A transaction row (p_bTransaction) also carries the entry-level description, reversal
        /// flag and subject-to-fees columns.
        /// </summary>
        private static void m_FillAccountOtherInfos(ref OtherInfos p_otherinfos, ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy, bool p_bTransaction)
        {
            p_otherinfos = OtherInfosFill.Fill<OtherInfos>(p_oRs, culture, l_lstCcy, OtherInfosFill.s_aAccountMap, p_bTransaction ? OtherInfosFill.s_aAccountTransactionMap : new string[0]);
        }
    }

    public partial class INTRASTMT
    {
        private static void m_FillAccountOtherInfos(ref OtherInfos p_otherinfos, ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy, bool p_bTransaction)
        {
            p_otherinfos = OtherInfosFill.Fill<OtherInfos>(p_oRs, culture, l_lstCcy, OtherInfosFill.s_aAccountMap, p_bTransaction ? OtherInfosFill.s_aAccountTransactionMap : new string[0]);
        }
    }

    public partial class OPESTMT
    {
        private static void m_FillOtherInfos(ref OtherInfos p_otherinfos, ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy, bool p_bTransaction = false)
        {
            p_otherinfos = OtherInfosFill.Fill<OtherInfos>(p_oRs, culture, l_lstCcy, OtherInfosFill.s_aOperationMap, p_bTransaction ? OtherInfosFill.s_aOperationTransactionMap : new string[0]);
        }
    }
}
