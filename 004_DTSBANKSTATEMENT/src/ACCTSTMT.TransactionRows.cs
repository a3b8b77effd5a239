using ADODB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;
using DORTAREN;
using System.Xml.Serialization;
using Newtonsoft.Json;
using DORTAREN.SERVEROBRLib;
#if CLOUDAPI
#endif



namespace DTSBANKSTATEMENT
{
    public partial class ACCTSTMT
    {
        private static void m_FillAccountTransaction(AccountTransaction p_oAccountTransaction, ADODB.Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            p_oAccountTransaction.afanoid = (int)p_oRs["AFANOID"];
            p_oAccountTransaction.afanodesc = DBNull.Value.Equals(p_oRs["AFANODESC"]) ? "" : p_oRs["AFANODESC"];
            p_oAccountTransaction.intra = (int)p_oRs["INTRA"];
            p_oAccountTransaction.account = p_oRs["LOCALACCOUNTID"].Trim();
            p_oAccountTransaction.accountcurr = DBNull.Value.Equals(p_oRs["ACCOUNTCURRENCY"]) ? "EUR" : p_oRs["ACCOUNTCURRENCY"];
            p_oAccountTransaction.origin = p_oRs["ORIGIN"];
            p_oAccountTransaction.entity = p_oRs["ENTITY"];
            p_oAccountTransaction.bank = p_oRs["LIBBANK"];
            p_oAccountTransaction.closingdate = ((DateTime)p_oRs["CLOSINGDATE"]).ToString("d", culture);
            p_oAccountTransaction.identry = (int)p_oRs["IDENTRY"];
            p_oAccountTransaction.type = DBNull.Value.Equals(p_oRs["TYPE"]) ? null : p_oRs["TYPE"];
            p_oAccountTransaction.reference = DBNull.Value.Equals(p_oRs["REFERENCE"]) ? null : p_oRs["REFERENCE"];
            p_oAccountTransaction.description = DBNull.Value.Equals(p_oRs["DESCRIPTION"]) ? null : p_oRs["DESCRIPTION"];
            p_oAccountTransaction.currency = p_oRs["CURRENCY"];
            short l_nCcyDecimals = m_GetCurrencynbDec(l_lstCcy, p_oAccountTransaction.currency);
            p_oAccountTransaction.amount = ((decimal)p_oRs["AMOUNT"]).ToString(string.Format("N{0}", l_nCcyDecimals), culture);
            p_oAccountTransaction.bookingdate = DBNull.Value.Equals(p_oRs["BOOKINGDATETIME"]) ? null : ((DateTime)p_oRs["BOOKINGDATETIME"]).ToString("d", culture);
            p_oAccountTransaction.valuedate = DBNull.Value.Equals(p_oRs["VALUEDATETIME"]) ? null : ((DateTime)p_oRs["VALUEDATETIME"]).ToString("d", culture);
            p_oAccountTransaction.nbdetails = (int)p_oRs["NBDETAILS"];
            m_FillAccountOtherInfos(ref p_oAccountTransaction.otherinfos, p_oRs, culture, l_lstCcy, true);
        }
    }
}
