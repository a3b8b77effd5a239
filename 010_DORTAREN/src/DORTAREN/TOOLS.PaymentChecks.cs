/*
 * Payment helpers on the partial TOOLS class. They format report dates, decide from a control mode
 * and the current clock whether a BIC is required, tell whether a payment is domestic from a rules
 * string, map transfer types to an invoice type code and sign, compute the mod-97 check key of an
 * ICS, and check or derive BICs from IBANs through ADODB queries. The three database methods share
 * one path: they read the bank identifier position and length for the country from IBANSTRUCTINFO,
 * cut that slice out of the IBAN, and query the BIC table with it. Each of them either reuses a
 * command the caller passes by ref or opens its own connection from the DSN. It closes and nulls
 * only what it opened itself, so a caller can pass one command across many calls. Apart from the
 * lazily created currency and country objects, these methods keep no state between calls.
 */
using System;

namespace DORTAREN
{
    public partial class TOOLS
    {
    # region "--- DataMembers ---" 

    #endregion
    #region "--- Method ---" 
        #region "CommonPay"
        /// <summary>
        /// Formats a date for reports: the en_US locale gets month-first order, every other locale
        /// value gets day-first, and p_blnTime appends a 24-hour time. In .NET custom formats "/"
        /// and ":" stand for the current culture's date and time separators, so the output follows
        /// the thread culture rather than always using a literal slash or colon. Example: 5 March
        /// at 14:07:09 with en_US and time gives "03/05/… 14:07:09"; any other locale gives
        /// "05/03/… 14:07:09".
        /// </summary>
        public string GetDateForRpt(System.DateTime p_dtDate, int p_iLocale, bool p_blnTime = false)
        {
            string functionReturnValue;
            if (p_blnTime)
            {
                if (p_iLocale == (int)DORTAREN.LOCALES.DTS_en_US)
                {
                    functionReturnValue = p_dtDate.ToString("MM/dd/yyyy HH:mm:ss");
                }
                else
                {
                    functionReturnValue = p_dtDate.ToString("dd/MM/yyyy HH:mm:ss");
                }
            }
            else if (p_iLocale == (int)DORTAREN.LOCALES.DTS_en_US)
            {
                functionReturnValue = p_dtDate.ToString("MM/dd/yyyy");
            }
            else
            {
                functionReturnValue = p_dtDate.ToString("dd/MM/yyyy");
            }

            return functionReturnValue;
        }


        /// <summary>
        /// Conditions nécessaires pour imposer un code BIC :
        /// ACMT007/XXX = true
        /// ACMT007/XXX != "YES" && RD=INT || ACMT007/XXX != "YES" && RD=INI
        /// ACMT007/XXX != "YES" && RC=INT || ACMT007/XXX != "YES" && RC=INI
        /// </summary>
        public bool IsBicMandatory(int p_iValBicCtrl, string p_strInter)
        {
            // Is Bic mandatory
            bool functionReturnValue = false;
            // The answer depends on the local clock as well as the arguments: each dated control
            // mode stops requiring a BIC once the present date passes its cutoff, so the same
            // inputs can give a different result later. The default false is what
            // NON_REQUIRED_BIC_VAL, an unknown p_strInter, or a control value that does not belong
            // to the chosen side all end with.
            System.DateTime dtOrnow = System.DateTime.Now;

            // No iban control, as Bic already controled by CPAY, bic is mandatory
            if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.MANDATORY_BIC_VAL)
            {
                // MANDATORY_BIC_VAL requires a BIC whatever p_strInter is and whatever the date.
                functionReturnValue = true;
            }
            // iban control on, as iban and bic are controled by CPAY, bic is not mandatory
            // for each EEE -->  "AT","BE","CY","EE","FI","FR","DE","GR","IE","IT","LV","LT",
            // "LU","MT","MC","NL","PT","SM","SK","SI","ES","GI","VA"
            else if (p_iValBicCtrl != (int)DORTAREN.VALBICCTRL.NON_REQUIRED_BIC_VAL)
            {
                // Auth Ctrl iban on the last DB and CR Agent
                if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_CR_AGT || p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_CR_AGT_2017)
                {
                    // The combined debtor-and-creditor modes ignore p_strInter entirely; each
                    // dated variant returns false once its cutoff has passed and falls through to
                    // true before it.
                    if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_CR_AGT)
                    {
                        // && binds tighter than ||, so this reads: a year after the cutoff year,
                        // or, within the cutoff year, month 2 from day 2 on or any day of a later
                        // month. Example: in the cutoff year, day 1 of month 2 still counts as
                        // before the cutoff and keeps the BIC required, while day 2 of month 2
                        // returns false.
                        if (dtOrnow.Year > 2014 || (dtOrnow.Month == 2 && dtOrnow.Day > 1 || dtOrnow.Day > 0 && dtOrnow.Month > 2) && dtOrnow.Year == 2014)
                        {
                            functionReturnValue = false;
                            return functionReturnValue;
                        }
                    }

                    // The _2017 mode runs the same month and day test against its own later cutoff
                    // year.
                    if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_CR_AGT_2017)
                    {
                        if (dtOrnow.Year > 2016 || (dtOrnow.Month == 2 && dtOrnow.Day > 1 || dtOrnow.Day > 0 && dtOrnow.Month > 2) && dtOrnow.Year == 2016)
                        {
                            functionReturnValue = false;
                            return functionReturnValue;
                        }
                    }

                    // Reached only while the applicable cutoff has not passed, so the BIC is still
                    // required.
                    functionReturnValue = true;
                }
                else if (p_strInter == "DEBTOR")
                {
                    // Control on the debtor agent
                    if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_AGT || p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_AGT_2017 || p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_AGT_EEA)
                    {
                        // Control from 01/02/2014 on the debtor agent
                        if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_AGT_EEA)
                        {
                            // The EEA debtor variant requires a BIC with no date check and returns
                            // at once.
                            functionReturnValue = true;
                            return functionReturnValue;
                        }

                        if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_AGT)
                        {
                            // Same cutoff test as in the combined branch, applied to the plain
                            // debtor mode.
                            if (dtOrnow.Year > 2014 || (dtOrnow.Month == 2 && dtOrnow.Day > 1 || dtOrnow.Day > 0 && dtOrnow.Month > 2) && dtOrnow.Year == 2014)
                            {
                                functionReturnValue = false;
                                return functionReturnValue;
                            }
                        }

                        // Control from 01/02/2016 on the debtor agent
                        if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_DB_AGT_2017)
                        {
                            if (dtOrnow.Year > 2016 || (dtOrnow.Month == 2 && dtOrnow.Day > 1 || dtOrnow.Day > 0 && dtOrnow.Month > 2) && dtOrnow.Year == 2016)
                            {
                                functionReturnValue = false;
                                return functionReturnValue;
                            }
                        }

                        // A debtor mode whose cutoff has not passed ends here with a required BIC;
                        // creditor-only values passed with "DEBTOR" skip this whole block and stay
                        // false.
                        functionReturnValue = true;
                    }
                }
                else if (p_strInter == "ENTITY")
                {
                    // Control on the creditor agent
                    if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_CR_AGT || p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_CR_AGT_2017 || p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_CR_AGT_EEA)
                    {
                        // Control from 01/02/2014 on the creditor agent
                        if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_CR_AGT_EEA)
                        {
                            // The EEA creditor variant requires a BIC with no date check; unlike
                            // the debtor branch it does not return here but reaches the final
                            // return with the same value.
                            functionReturnValue = true;
                        }
                        else
                        {
                            if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_CR_AGT)
                            {
                                if (dtOrnow.Year > 2014 || (dtOrnow.Month == 2 && dtOrnow.Day > 1 || dtOrnow.Day > 0 && dtOrnow.Month > 2) && dtOrnow.Year == 2014)
                                {
                                    functionReturnValue = false;
                                    return functionReturnValue;
                                }
                            }

                            // Control from 01/02/2016 on the creditor agent
                            if (p_iValBicCtrl == (int)DORTAREN.VALBICCTRL.VAL_BIC_BY_CR_AGT_2017)
                            {
                                if (dtOrnow.Year > 2016 || (dtOrnow.Month == 2 && dtOrnow.Day > 1 || dtOrnow.Day > 0 && dtOrnow.Month > 2) && dtOrnow.Year == 2016)
                                {
                                    functionReturnValue = false;
                                    return functionReturnValue;
                                }
                            }

                            // Creditor mode before its cutoff: the BIC stays required.
                            functionReturnValue = true;
                        }
                    }
                }
            }

            // Common exit for paths that did not return early; p_strInter is compared
            // case-sensitively, so anything but exactly "DEBTOR" or "ENTITY" leaves the result
            // false unless an earlier branch set it.
            return functionReturnValue;
        }


        public bool VerifyCpteLen(string p_strType, string p_strCntryCode, string p_strBicCode, string p_strCpte)
        {
            return true;
        }

        /// <summary>
        /// Fonction permettant de déterminer si le paiement doit être un virement domestique ou non
        /// </summary>
        public bool IsDomesticPayment(string p_strDbAcctCountry, string p_strCrAcctCountry, string p_strAcctRules)
        {
            // Looks up the debtor account country in a rules string of "KEY=list;" entries and
            // reports a domestic payment when the creditor account country appears in that key's
            // list. An empty rule string or a key that is not found gives false.
            bool functionReturnValue;
            string str;
            string strSourceCountries;
            int iIdx;
            int iIdxEnd;

            // Init
            str = "";
            functionReturnValue = false;

            // Verification des regles national
            if (string.IsNullOrEmpty(p_strAcctRules) == false)
            {
                // The key is the debtor country followed by "=", and the list is read from three
                // characters past the match, which fits a two-letter code plus "=". Example: rules
                // "FR=FR@MC;DE=DE;" with debtor "FR" find the key at 0, the next ";" at 8, and
                // take the slice from 3 with length 5, "FR@MC".
                strSourceCountries = p_strDbAcctCountry + "=";                              // Format de la recherche : USD=CN;EUR=FR@DE?AT;
                iIdx = p_strAcctRules.IndexOf(strSourceCountries);

                if (iIdx >= 0)
                {
                    // The list stops at the first ";" after the key; when no ";" follows, the rest
                    // of the string is taken.
                    iIdxEnd = p_strAcctRules.IndexOf(";", iIdx);

                    if (iIdxEnd >= 0)
                    {
                        str = p_strAcctRules.Substring(iIdx + 3, iIdxEnd - (iIdx + 3));
                    }
                    else
                    {
                        str = p_strAcctRules.Substring(iIdx + 3); // La fin de la chaine tombe sur le format du pays de l'iban inscrit à la flHw
                    }

                    // Contains is a plain substring test and the separators inside the list are
                    // not parsed, so creditor "MC" matches "FR@MC", any text that occurs inside
                    // the list also matches, and an empty creditor country always matches.
                    functionReturnValue = str.Contains(p_strCrAcctCountry);
                }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Fonction permettant de de changer le type facture en fonction du type de virement
        /// </summary>
        public void DeductFactTypeSign(ref string p_strFactType, ref string p_strFactSign, string p_strVirType, string p_strVxinvoiceType, string p_strVxinvoiceSign, string p_strVxinvoicetypexml, string p_strInvoiceTypeVal, string p_strInvoiceSignVal, string p_strInvoiceTypeXmlVal)
        {
            // Sets the invoice type code and sign through the two ref parameters in two stages.
            // Stage one maps the XML invoice type for "vdom", "vint", "vcom" and "op" when the XML
            // flag is "YES". Stage two runs whenever stage one mapped nothing. Paths that assign
            // nothing leave the caller's values as they were, so callers should set defaults
            // beforehand.
            bool bMatch = false;

            // string.Compare with two arguments is culture-sensitive and case-sensitive, so "VDOM"
            // does not count as "vdom".
            if (string.Compare(p_strVirType, "vdom") == 0 || string.Compare(p_strVirType, "vint") == 0 || string.Compare(p_strVirType, "vcom") == 0 || string.Compare(p_strVirType, "op") == 0)
            {
                if (string.Compare(p_strVxinvoicetypexml, "YES") == 0)
                {
                    switch (p_strInvoiceTypeXmlVal)
                    {
                        // Only "CREN" and "CNFA" give the credit pair "381"/"2"; the other six
                        // listed codes give the default pair "380"/"1".
                        case "CINV":
                            {
                                p_strFactType = "380";
                                p_strFactSign = "1";
                                bMatch = true;
                                break;
                            }

                        case "CREN":
                            {
                                p_strFactType = "381";
                                p_strFactSign = "2";
                                bMatch = true;
                                break;
                            }

                        case "HIRI":
                            {
                                p_strFactType = "380";
                                p_strFactSign = "1";
                                bMatch = true;
                                break;
                            }

                        case "DEBN":
                            {
                                p_strFactType = "380";
                                p_strFactSign = "1";
                                bMatch = true;
                                break;
                            }

                        case "DNFA":
                            {
                                p_strFactType = "380";
                                p_strFactSign = "1";
                                bMatch = true;
                                break;
                            }

                        case "CNFA":
                            {
                                p_strFactType = "381";
                                p_strFactSign = "2";
                                bMatch = true;
                                break;
                            }

                        case "MSIN":
                            {
                                p_strFactType = "380";
                                p_strFactSign = "1";
                                bMatch = true;
                                break;
                            }

                        case "SBIN":
                            {
                                p_strFactType = "380";
                                p_strFactSign = "1";
                                bMatch = true;
                                break;
                            }

                        // An unlisted XML code leaves bMatch false, so stage two decides the
                        // values instead.
                        default:
                            {
                                break;
                            }
                    }
                }
            }

            // bMatch can only become true for the four types above, so "vts" and "chq" always
            // reach here anyway; in effect this stage runs exactly when stage one set nothing.
            if (string.Compare(p_strVirType, "vts") == 0 || string.Compare(p_strVirType, "chq") == 0 || bMatch == false)
            {
                // With the invoice-type flag on, "vts", "vdom", "vint" and "op" are normalised and
                // return at once, "vcom" continues below the switch, and any other type, such as
                // "chq", returns without touching the ref values.
                if (string.Compare(p_strVxinvoiceType, "YES") == 0)
                {
                    switch (p_strVirType)
                    {
                        case "vts":
                        case "vdom":
                        case "vint":
                        case "op":
                            {
                                // Only "381" yields the credit pair; "380", an empty value or any
                                // other code yields "380"/"1".
                                if (p_strInvoiceTypeVal == "380")
                                {
                                    p_strFactType = "380";
                                    p_strFactSign = "1";
                                }
                                else if (p_strInvoiceTypeVal == "381")
                                {
                                    p_strFactType = "381";
                                    p_strFactSign = "2";
                                }
                                else
                                {
                                    p_strFactType = "380";
                                    p_strFactSign = "1";
                                }

                                return;
                            }

                        case "vcom":
                            {
                                break;
                            }

                        default:
                            {
                                return;
                            }
                    }

                    // Reached only for "vcom": the raw type is copied unless it is empty or
                    // "10000", both of which fall back to "380". Example: "383" stays "383", while
                    // "10000" becomes "380".
                    if (string.IsNullOrEmpty(p_strInvoiceTypeVal) || p_strInvoiceTypeVal == "10000")
                    {
                        p_strFactType = "380";
                    }
                    else
                    {
                        p_strFactType = p_strInvoiceTypeVal;
                    }

                    // With the sign flag on, only "1" or "2" are kept and any other value clears
                    // the sign to an empty string; with it off the sign is forced to "1".
                    if (string.Compare(p_strVxinvoiceSign, "YES") == 0)
                    {
                        if (p_strInvoiceSignVal == "1" || p_strInvoiceSignVal == "2")
                        {
                            p_strFactSign = p_strInvoiceSignVal;
                        }
                        else
                        {
                            p_strFactSign = "";
                        }
                    }
                    else
                    {
                        p_strFactSign = "1";
                    }
                }
                else
                {
                    // Invoice-type flag off but sign flag on: only "chq" and "vcom" are handled,
                    // and every other type keeps the caller's values.
                    if (string.Compare(p_strVxinvoiceSign, "YES") == 0)
                    {
                        if (string.Compare(p_strVirType, "chq") == 0)
                        {
                            // For a cheque the sign drives the type: "1" gives "380"/"1", "2"
                            // gives "381"/"2", and any other sign keeps type "380" while the raw
                            // sign passes through unchanged.
                            if (p_strInvoiceSignVal == "1")
                            {
                                p_strFactType = "380";
                                p_strFactSign = "1";
                            }
                            else if (p_strInvoiceSignVal == "2")
                            {
                                p_strFactType = "381";
                                p_strFactSign = "2";
                            }
                            else
                            {
                                p_strFactType = "380";
                                p_strFactSign = p_strInvoiceSignVal;
                            }
                        }
                        else if (string.Compare(p_strVirType, "vcom") == 0)
                        {
                            // "vcom" copies both raw values exactly, with no fallback for empty or
                            // unknown codes.
                            p_strFactType = p_strInvoiceTypeVal;
                            p_strFactSign = p_strInvoiceSignVal;
                        }
                    }
                    else
                    {
                        // With both flags off, every transfer type, known or not, gets the default
                        // "380"/"1".
                        p_strFactType = "380";
                        p_strFactSign = "1";
                    }
                }
            }
        }

        /// <summary>
        /// Fonction permettant de calculer la Clé ICS
        /// </summary>
        public string GetIcsKey(string p_strIcs)
        {
            // Computes the two-digit check key of an ICS with the mod-97 scheme also used for IBAN
            // check digits. The identifier is rearranged, letters become numbers, the remainder
            // modulo 97 is taken chunk by chunk, and the key is 98 minus that remainder. The
            // result always lies between "02" and "98".
            var functionReturnValue = "";
            string sTemp;
            int k;
            string strKey;
            var cRegex = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9]");
            // The body is everything from index 7 onward; an input shorter than seven characters
            // makes Substring throw.
            string s1 = p_strIcs.Substring(7, p_strIcs.Length - 7);
            k = 0;
            functionReturnValue = "";

            // Non-alphanumerics such as spaces or hyphens are removed from the body only. The
            // first two characters are then appended with "00" in place of the check digits, which
            // is the usual mod-97 rearrangement.
            s1 = cRegex.Replace(s1, "");
            s1 = s1 + p_strIcs.Substring(0, 2) + "00";
            // Each uppercase letter becomes its two-digit value, A=10 up to Z=35, so "FR" turns
            // into "1527". Every replacement lengthens the string by one, so the chunk positions
            // below count digits of the expanded string. Only uppercase letters appear in this
            // mapping.
            s1 = s1.Replace("A", "10");
            s1 = s1.Replace("B", "11");
            s1 = s1.Replace("C", "12");
            s1 = s1.Replace("D", "13");
            s1 = s1.Replace("E", "14");
            s1 = s1.Replace("F", "15");
            s1 = s1.Replace("G", "16");
            s1 = s1.Replace("H", "17");
            s1 = s1.Replace("I", "18");
            s1 = s1.Replace("J", "19");
            s1 = s1.Replace("K", "20");
            s1 = s1.Replace("L", "21");
            s1 = s1.Replace("M", "22");
            s1 = s1.Replace("N", "23");
            s1 = s1.Replace("O", "24");
            s1 = s1.Replace("P", "25");
            s1 = s1.Replace("Q", "26");
            s1 = s1.Replace("R", "27");
            s1 = s1.Replace("S", "28");
            s1 = s1.Replace("T", "29");
            s1 = s1.Replace("U", "30");
            s1 = s1.Replace("V", "31");
            s1 = s1.Replace("W", "32");
            s1 = s1.Replace("X", "33");
            s1 = s1.Replace("Y", "34");
            s1 = s1.Replace("Z", "35");

            // The first nine digits start the running remainder. Nine digits stay within a
            // double's exact integer range, and the expanded string must have at least nine
            // characters or Substring throws.
            strKey = s1.Substring(0, 9); // Les 9 premiers caractere
            // x minus floor(x/97)*97 is x mod 97 for a non-negative x, and Math.Round turns that
            // exact double into an int between 0 and 96.
            k = (int)Math.Round(Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(strKey) - Math.Floor(Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(strKey) / 97d) * 97d);

            int l = s1.Length;
            // Each round puts the running remainder in front of the next slice: eight new digits
            // after a one-digit remainder, seven after a two-digit one, so every piece stays at
            // most nine digits. Example with 20 digits: at i=9 with k=5, digits 9 to 16 are taken
            // and i becomes 17; then with k=42 only the last three digits 17 to 19 remain, and i
            // becomes 24, ending the loop. When i equals the length, the slice is empty and the
            // remainder is recomputed unchanged.
            for (int i = 9; i <= l;)
            {
                sTemp = k.ToString();

                // la concatenation à partir de 8 fois ou la concatenation à partir de 7 fois
                if (sTemp.Length == 1)
                {
                    // Lorsqu'il manque 8 caractere pour atteindre la fin
                    if (l - (i + 8) >= 0)
                    {
                        sTemp = sTemp + s1.Substring(i, 8);
                    }
                    else
                    {
                        sTemp = sTemp + s1.Substring(i, l - i);
                    }

                    i = i + 8;
                }
                else
                {
                    // Lorsqu'il manque 7 caractere pour atteindre la fin
                    if (l - (i + 7) >= 0)
                    {
                        sTemp = sTemp + s1.Substring(i, 7);
                    }
                    else
                    {
                        sTemp = sTemp + s1.Substring(i, l - i);
                    }

                    i = i + 7;
                }

                k = (int)Math.Round(Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(sTemp) - Math.Floor(Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(sTemp) / 97d) * 97d);
            }

            // A final remainder of 1 gives key 97, and a remainder of 95 gives 3, which is padded
            // below to "03".
            k = 98 - k;
            functionReturnValue = k.ToString();
            if (functionReturnValue.Length == 1)
            {
                functionReturnValue = "0" + functionReturnValue;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Fonction permettant de valider la combinaison code BIC et IBAN suivant
        /// les type d'IBAN dans l'UE
        /// </summary>
        public bool ValCombiBicIban(string p_strDsn, string p_strCountryCode, string p_strCpteIban, string p_strBicCode, [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue(null)] ref ADODB.Command p_oCmd)
        {
            // Checks that an IBAN and a BIC share a parent bank code. The IBAN's bank identifier
            // slice is resolved to a unique identifier in the BIC table, that identifier's parent
            // bank code is read, and the given BIC's own parent bank code is compared with it.
            // Missing input, missing structure data or a missing row gives false.
            var functionReturnValue = false;
            var oConn = new ADODB.Connection();
            // To Bic db
            ADODB.Recordset oRecordset = null;
            var sSql = new System.Text.StringBuilder("", 256);
            string sUniqueIbanNatId = "";
            var bIsValid = false;
            int iLocIdBank;
            int iLenIban;
            string sCountryBankCode = "";
            string sBicBankCode = "";
            bool bJustcreated = false;
            object oRecordsAffected;
            object oParameters = System.Reflection.Missing.Value;
            // All three text inputs must be non-empty; otherwise no database work is done and
            // false is returned.
            if (string.IsNullOrEmpty(p_strCountryCode) == false && string.IsNullOrEmpty(p_strCpteIban) == false && string.IsNullOrEmpty(p_strBicCode) == false)
            {
                // Without a command from the caller, the method opens its own connection with
                // client-side cursors and records that in bJustcreated. Only then does it close
                // the connection and set p_oCmd back to null before returning, so the caller's
                // variable comes back null. A caller-supplied command is used as it is and stays
                // open.
                if (p_oCmd == null)
                {
                    bJustcreated = true;
                    p_oCmd = new ADODB.Command();
                    oConn.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                    oConn.Open(p_strDsn);
                    // When the provider's DBMS name starts with "M", reads run at read-uncommitted
                    // isolation and other databases keep their default level; the name must be
                    // non-empty for Substring to work.
                    if (oConn.Properties["DBMS Name"].Value.ToString().Substring(0, 1) == "M")
                        oConn.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;
                    p_oCmd.ActiveConnection = oConn;
                }

                // Values are written into the SQL text with each single quote doubled, so a quote
                // inside the value stays within the string literal.
                sSql.Append("SELECT BANK_IDENTIFIER_POSITION,IBAN_NATIONAL_ID_LENGTH FROM IBANSTRUCTINFO WHERE IBAN_COUNTRY_CODE = '");
                sSql.Append(p_strCountryCode.Replace("'", "''"));
                sSql.Append("'");
                p_oCmd.CommandText = sSql.ToString();
                // The builder is emptied after each command text is set, so the next query is
                // built from nothing.
                sSql.Remove(0, sSql.Length);
                oRecordset = p_oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                // No IBANSTRUCTINFO row for the country skips all lookups and ends in false.
                if (oRecordset.EOF == false)
                {
                    // Recupere la position de debut du code banque dans l'IBAN
                    if ((object)oRecordset.Fields["BANK_IDENTIFIER_POSITION"].Value != System.DBNull.Value && string.IsNullOrEmpty(oRecordset.Fields["BANK_IDENTIFIER_POSITION"].Value.ToString()) == false)
                        iLocIdBank = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(oRecordset.Fields["BANK_IDENTIFIER_POSITION"].Value);
                    else
                    {
                        // A null or empty bank position aborts with false after releasing the
                        // recordset and, if it was opened here, the connection.
                        oRecordset.Close();
                        oRecordset = null;
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = false;
                        return functionReturnValue;
                    }

                    // Recupere la longueur du code du compte national dans l'IBAN
                    if ((object)oRecordset.Fields["IBAN_NATIONAL_ID_LENGTH"].Value != System.DBNull.Value && string.IsNullOrEmpty(oRecordset.Fields["IBAN_NATIONAL_ID_LENGTH"].Value.ToString()) == false)
                        iLenIban = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(oRecordset.Fields["IBAN_NATIONAL_ID_LENGTH"].Value);
                    else
                    {
                        // Same early exit when the national identifier length is missing.
                        oRecordset.Close();
                        oRecordset = null;
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = false;
                        return functionReturnValue;
                    }

                    oRecordset.Close();
                    oRecordset = null;

                    // Too short an IBAN returns false before any slice is taken, closing the
                    // connection only when it was opened here.
                    if (p_strCpteIban.Length < iLocIdBank - 1 + iLenIban)
                    {
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = false;
                        return functionReturnValue;
                    }

                    // Example: with position 5 and length 4, an IBAN beginning "XX00ABCD" yields
                    // the slice "ABCD", looked up as IBAN_NATIONAL_ID to get its
                    // UNIQUE_IBAN_NATIONAL_ID.
                    sSql.Append("SELECT UNIQUE_IBAN_NATIONAL_ID FROM BIC WHERE IBAN_NATIONAL_ID = '");
                    // The stored position is 1-based, hence the minus one. An IBAN shorter than
                    // position+length was already rejected above.
                    sSql.Append(p_strCpteIban.Substring(iLocIdBank - 1, iLenIban).Replace("'", "''")); // Valeur ou commence le code national dans l'IBAN
                    sSql.Append("'");
                    p_oCmd.CommandText = sSql.ToString();
                    sSql.Remove(0, sSql.Length);
                    oRecordset = p_oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                    // Only the first returned row is read; a null unique identifier ends in false.
                    if (oRecordset.EOF == false)
                    {
                        if ((object)oRecordset.Fields["UNIQUE_IBAN_NATIONAL_ID"].Value != System.DBNull.Value)
                        {
                            sUniqueIbanNatId = oRecordset.Fields["UNIQUE_IBAN_NATIONAL_ID"].Value.ToString();
                            oRecordset.Close();
                            oRecordset = null;
                        }
                        else
                        {
                            oRecordset.Close();
                            oRecordset = null;
                            if (bJustcreated)
                            {
                                p_oCmd = null;
                                oConn.Close();
                                oConn = null;
                            }

                            functionReturnValue = false;
                            return functionReturnValue;
                        }

                        // The IBAN side's parent bank code is found by country plus unique
                        // identifier; with no row it stays empty, which later forces the result to
                        // false.
                        sSql.Append("SELECT PARENT_BANK_CODE FROM BIC WHERE IBAN_COUNTRY_CODE = '");
                        sSql.Append(p_strCountryCode.Replace("'", "''"));
                        sSql.Append("' AND UNIQUE_IBAN_NATIONAL_ID = '");
                        sSql.Append(sUniqueIbanNatId.Replace("'", "''"));
                        sSql.Append("'");
                        p_oCmd.CommandText = sSql.ToString();
                        sSql.Remove(0, sSql.Length);
                        oRecordset = p_oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                        if (oRecordset.EOF == false)
                        {
                            sCountryBankCode = oRecordset.Fields["PARENT_BANK_CODE"].Value.ToString();
                        }

                        oRecordset.Close();
                        oRecordset = null;
                    }
                    else
                    {
                        // No BIC row for the IBAN slice returns false.
                        oRecordset = null;
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = false;
                        return functionReturnValue;
                    }

                    // The BIC side's parent bank code is found by exact BIC match, reading only
                    // the first row.
                    sSql.Append("SELECT PARENT_BANK_CODE FROM BIC WHERE BIC = '");
                    sSql.Append(p_strBicCode.Replace("'", "''"));
                    sSql.Append("'");
                    p_oCmd.CommandText = sSql.ToString();
                    oRecordset = p_oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                    if (oRecordset.EOF == false)
                    {
                        sBicBankCode = oRecordset.Fields["PARENT_BANK_CODE"].Value.ToString();
                    }

                    oRecordset.Close();
                    oRecordset = null;

                    // Comparaison du code pays extrait de l'IBAN par apport au code parent extrait du BIC CR
                    if (string.IsNullOrEmpty(sCountryBankCode) == false && string.IsNullOrEmpty(sBicBankCode) == false && string.Compare(sCountryBankCode, sBicBankCode) == 0)
                    {
                        bIsValid = true;
                    }
                }
                else
                {
                    oRecordset = null;
                }

                // The self-opened connection is closed here on the normal path, including when the
                // structure lookup found no row.
                if (bJustcreated)
                {
                    oConn.Close();
                }
            }

            if (bJustcreated)
            {
                p_oCmd = null;
                oConn = null;
                sSql = null;
            }

            // bIsValid stays false on every path except an equal pair of parent bank codes.
            functionReturnValue = bIsValid;
            return functionReturnValue;
        }

        public bool ValIbanIdBank(string p_strDsn, string p_strCountryCode, string p_strCpteIban, [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue(null)] ref ADODB.Command p_oCmd)
        {
            // Checks that the bank identifier inside an IBAN is known. It extracts the same slice
            // as ValCombiBicIban, resolves it to a unique identifier in the BIC table, and returns
            // true when at least one BIC row exists for the country with that identifier. No BIC
            // input is involved.
            var functionReturnValue = false;
            var oConn = new ADODB.Connection();
            // To Bic db
            ADODB.Recordset oRecordset = null;
            var sSql = new System.Text.StringBuilder("", 256);
            string sUniqueIbanNatId = "";

            var bIsValid = false;
            int iLocIdBank;
            int iLenIban;

            bool bJustcreated = false;
            object oRecordsAffected;
            object oParameters = System.Reflection.Missing.Value;
            // Country and IBAN must both be non-empty; otherwise false is returned without
            // touching the database.
            if (string.IsNullOrEmpty(p_strCountryCode) == false && string.IsNullOrEmpty(p_strCpteIban) == false)
            {
                // Same ownership rule as ValCombiBicIban: only a self-opened connection is closed,
                // and only then is p_oCmd reset to null.
                if (p_oCmd == null)
                {
                    bJustcreated = true;
                    p_oCmd = new ADODB.Command();
                    oConn.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                    oConn.Open(p_strDsn);
                    if (oConn.Properties["DBMS Name"].Value.ToString().Substring(0, 1) == "M")
                        oConn.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;
                    p_oCmd.ActiveConnection = oConn;
                }

                sSql.Append("SELECT BANK_IDENTIFIER_POSITION,IBAN_NATIONAL_ID_LENGTH FROM IBANSTRUCTINFO WHERE IBAN_COUNTRY_CODE = '");
                sSql.Append(p_strCountryCode.Replace("'", "''"));
                sSql.Append("'");
                p_oCmd.CommandText = sSql.ToString();
                sSql.Remove(0, sSql.Length);
                oRecordset = p_oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                if (oRecordset.EOF == false)
                {
                    // Recupere la position de debut du code banque dans l'IBAN
                    if ((object)oRecordset.Fields["BANK_IDENTIFIER_POSITION"].Value != System.DBNull.Value && string.IsNullOrEmpty(oRecordset.Fields["BANK_IDENTIFIER_POSITION"].Value.ToString()) == false)
                        iLocIdBank = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(oRecordset.Fields["BANK_IDENTIFIER_POSITION"].Value);
                    else
                    {
                        oRecordset.Close();
                        oRecordset = null;
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = false;
                        return functionReturnValue;
                    }

                    // Recupere la longueur du code du compte national dans l'IBAN
                    if ((object)oRecordset.Fields["IBAN_NATIONAL_ID_LENGTH"].Value != System.DBNull.Value && string.IsNullOrEmpty(oRecordset.Fields["IBAN_NATIONAL_ID_LENGTH"].Value.ToString()) == false)
                        iLenIban = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(oRecordset.Fields["IBAN_NATIONAL_ID_LENGTH"].Value);
                    else
                    {
                        oRecordset.Close();
                        oRecordset = null;
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = false;
                        return functionReturnValue;
                    }

                    oRecordset.Close();
                    oRecordset = null;

                    // Example: with position 5 and length 4 the IBAN needs at least 8 characters;
                    // a 7-character one returns false before Substring could throw.
                    if (p_strCpteIban.Length < iLocIdBank - 1 + iLenIban)
                    {
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = false;
                        return functionReturnValue;
                    }

                    sSql.Append("SELECT UNIQUE_IBAN_NATIONAL_ID FROM BIC WHERE IBAN_NATIONAL_ID = '");
                    // The raw slice is matched against IBAN_NATIONAL_ID to obtain the table's
                    // unique identifier used by the count below.
                    sSql.Append(p_strCpteIban.Substring(iLocIdBank - 1, iLenIban).Replace("'", "''")); // Valeur ou commence le code national dans l'IBAN
                    sSql.Append("'");
                    p_oCmd.CommandText = sSql.ToString();
                    sSql.Remove(0, sSql.Length);
                    oRecordset = p_oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                    if (oRecordset.EOF == false)
                    {
                        if ((object)oRecordset.Fields["UNIQUE_IBAN_NATIONAL_ID"].Value != System.DBNull.Value)
                        {
                            sUniqueIbanNatId = oRecordset.Fields["UNIQUE_IBAN_NATIONAL_ID"].Value.ToString();
                            oRecordset.Close();
                            oRecordset = null;
                        }
                        else
                        {
                            oRecordset.Close();
                            oRecordset = null;
                            if (bJustcreated)
                            {
                                p_oCmd = null;
                                oConn.Close();
                                oConn = null;
                            }

                            functionReturnValue = false;
                            return functionReturnValue;
                        }

                        // Counts rows for the country and unique identifier instead of reading
                        // codes; any count above zero marks the IBAN's bank as known.
                        sSql.Append("SELECT count(*) As CNT FROM BIC WHERE IBAN_COUNTRY_CODE = '");
                        sSql.Append(p_strCountryCode.Replace("'", "''"));
                        sSql.Append("' AND UNIQUE_IBAN_NATIONAL_ID = '");
                        sSql.Append(sUniqueIbanNatId.Replace("'", "''"));
                        sSql.Append("'");
                        p_oCmd.CommandText = sSql.ToString();
                        oRecordset = p_oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                        // CNT is converted with the Visual Basic ToLong conversion before
                        // comparing with zero.
                        if (Microsoft.VisualBasic.CompilerServices.Conversions.ToLong(oRecordset.Fields["CNT"].Value) > 0L)
                        {
                            bIsValid = true;
                        }

                        oRecordset.Close();
                        oRecordset = null;
                    }
                    else
                    {
                        // No BIC row for the slice returns false.
                        oRecordset = null;
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = false;
                        return functionReturnValue;
                    }
                }
                else
                {
                    oRecordset = null;
                }

                if (bJustcreated)
                {
                    oConn.Close();
                }
            }

            if (bJustcreated)
            {
                p_oCmd = null;
                oConn = null;
                sSql = null;
            }

            functionReturnValue = bIsValid;

            return functionReturnValue;
        }

        public string DeduireBic(string p_strDsn, string p_strCountryCode, string p_strCpteIban, [System.Runtime.InteropServices.Optional] [System.Runtime.InteropServices.DefaultParameterValue(null)] ref ADODB.Command p_oCmd)
        {
            // Derives a BIC from an IBAN. After the same slice extraction, it queries the BIC
            // table by country and by UNIQUE_IBAN_NATIONAL_ID, where the validators match
            // IBAN_NATIONAL_ID instead. It returns the bank code with its branch code appended,
            // trimmed. Missing input, missing structure data or no matching row gives an empty
            // string.
            string functionReturnValue = "";
            var oConn = new ADODB.Connection();
            // To Bic db
            ADODB.Recordset oRecordset = null;
            var sSql = new System.Text.StringBuilder("", 256);
            string sUniqueIbanNatId = "";
            string sBic;
            int iLocIdBank;
            int iLenIban;
            bool bJustcreated = false;
            object oRecordsAffected;
            object oParameters = System.Reflection.Missing.Value;
            // Country and IBAN must both be non-empty; otherwise the empty result is returned
            // without a query.
            if (string.IsNullOrEmpty(p_strCountryCode) == false && string.IsNullOrEmpty(p_strCpteIban) == false)
            {
                if (p_oCmd == null)
                {
                    bJustcreated = true;
                    p_oCmd = new ADODB.Command();
                    oConn.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                    oConn.Open(p_strDsn);
                    if (oConn.Properties["DBMS Name"].Value.ToString().Substring(0, 1) == "M")
                        oConn.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;
                    p_oCmd.ActiveConnection = oConn;
                }

                sSql.Append("SELECT BANK_IDENTIFIER_POSITION,IBAN_NATIONAL_ID_LENGTH FROM IBANSTRUCTINFO WHERE IBAN_COUNTRY_CODE = '");
                sSql.Append(p_strCountryCode.Replace("'", "''"));
                sSql.Append("'");
                p_oCmd.CommandText = sSql.ToString();
                sSql.Remove(0, sSql.Length);
                oRecordset = p_oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                if (oRecordset.EOF == false)
                {
                    // Recupere la position de debut du code banque dans l'IBAN
                    if ((object)oRecordset.Fields["BANK_IDENTIFIER_POSITION"].Value != System.DBNull.Value && string.IsNullOrEmpty(oRecordset.Fields["BANK_IDENTIFIER_POSITION"].Value.ToString()) == false)
                        iLocIdBank = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(oRecordset.Fields["BANK_IDENTIFIER_POSITION"].Value);
                    else
                    {
                        oRecordset.Close();
                        oRecordset = null;
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = "";
                        return functionReturnValue;
                    }

                    // Recupere la longueur du code du compte national dans l'IBAN
                    if ((object)oRecordset.Fields["IBAN_NATIONAL_ID_LENGTH"].Value != System.DBNull.Value && string.IsNullOrEmpty(oRecordset.Fields["IBAN_NATIONAL_ID_LENGTH"].Value.ToString()) == false)
                        iLenIban = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(oRecordset.Fields["IBAN_NATIONAL_ID_LENGTH"].Value);
                    else
                    {
                        oRecordset.Close();
                        oRecordset = null;
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = "";
                        return functionReturnValue;
                    }

                    oRecordset.Close();
                    oRecordset = null;

                    // Too short an IBAN returns an empty string before the slice is taken.
                    if (p_strCpteIban.Length < iLocIdBank - 1 + iLenIban)
                    {
                        if (bJustcreated)
                        {
                            p_oCmd = null;
                            oConn.Close();
                            oConn = null;
                        }

                        functionReturnValue = "";
                        return functionReturnValue;
                    }

                    // Here the slice itself is compared with UNIQUE_IBAN_NATIONAL_ID, with no
                    // intermediate lookup through IBAN_NATIONAL_ID.
                    sSql.Append("SELECT IBAN_BIC_CODE,IBAN_BRANCH_CODE FROM BIC WHERE IBAN_COUNTRY_CODE = '");
                    sSql.Append(p_strCountryCode.Replace("'", "''"));
                    sSql.Append("' AND UNIQUE_IBAN_NATIONAL_ID = '");
                    sSql.Append(p_strCpteIban.Substring(iLocIdBank - 1, iLenIban).Replace("'", "''")); // Valeur ou commence le code national dans l'IBAN
                    sSql.Append("'");
                    p_oCmd.CommandText = sSql.ToString();
                    oRecordset = p_oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                    if (oRecordset.EOF == false)
                    {
                        // Only the first row is used. Example: bank code "ABCDEFGH" with branch
                        // "XXX" gives "ABCDEFGH", and with branch "001" gives "ABCDEFGH001". A
                        // DBNull field becomes an empty string through ToString.
                        sBic = oRecordset.Fields["IBAN_BIC_CODE"].Value.ToString();
                        if (string.Compare(oRecordset.Fields["IBAN_BRANCH_CODE"].Value.ToString(), "XXX") != 0)
                            sBic += oRecordset.Fields["IBAN_BRANCH_CODE"].Value.ToString();

                        // The result is carried in sUniqueIbanNatId, which starts as "", so every
                        // failed path returns an empty string.
                        sUniqueIbanNatId = sBic;
                    }

                    oRecordset.Close();
                    oRecordset = null;
                }
                else
                {
                    oRecordset = null;
                }

                if (bJustcreated)
                {
                    oConn.Close();
                }
            }

            if (bJustcreated)
            {
                p_oCmd = null;
                oConn = null;
                sSql = null;
            }

            // Trim strips leading and trailing white space from the built code before it is
            // returned.
            functionReturnValue = sUniqueIbanNatId.Trim();
            return functionReturnValue;
        }

        public bool IsCurrencyCode(string p_strCurrencyCode)
        {
            // The currency object is created on the first call and reused by later calls on the
            // same instance.
            if (m_objCurrency == null)
            {
                m_objCurrency = new DORTAREN.SERVEROBRLib.Currency();
            }

            // The answer comes straight from ExistIsoCode, with no checks of its own on the
            // argument.
            return m_objCurrency.ExistIsoCode(p_strCurrencyCode);
        }

        public bool IsCountryCode(string p_strCountry)
        {
            if (m_objCountry == null)
            {
                // Same lazy creation for the country object, kept for later calls on this
                // instance.
                m_objCountry = new DORTAREN.SERVEROBRLib.Country();
            }

            // The answer comes straight from the country object's ExistIsoCode.
            return m_objCountry.ExistIsoCode(p_strCountry);
        }

        #endregion

        #endregion
    }
}
