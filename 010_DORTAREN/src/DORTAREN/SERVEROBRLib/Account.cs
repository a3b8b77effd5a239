/*
 * Computes the two IBAN check digits for an account number with the ISO 13616 mod-97 method, and
 * checks a supplied key against them. Both public methods call the private m_IBANKeyGet. It strips
 * spaces, dashes and dots from the account, takes the country from the argument or the BIC, and
 * for a fixed list of countries puts the BIC's first four characters in front. It then reduces the
 * digit string modulo 97 in chunks. An empty string comes back whenever the account or the country
 * cannot be found, and the class keeps no state between calls.
 */
using System;

namespace DORTAREN.SERVEROBRLib
{
    public class Account
    {
        public Account()
        {
        }
        /// <summary>
        /// Returns true only when a non-blank key can be computed and it equals p_strKey ignoring
        /// case: a computed "68" matches "68", while an empty computed key is always false.
        /// </summary>
        public bool IsValidIBANAccount(string p_strAccount, string p_strCountry,
                                        string p_strBIC, string p_strKey)
        {
            bool bReturn;
            bReturn = false;
            string strKeyTemp;
            strKeyTemp = "";
            strKeyTemp = this.m_IBANKeyGet(p_strAccount, p_strCountry, p_strBIC);
            if (!String.IsNullOrWhiteSpace(strKeyTemp))
            {
                if (String.Compare(strKeyTemp, p_strKey, true) == 0)
                {
                    bReturn = true;
                }
            }
            return bReturn;
        }
        public string GetIBANKeyAccount(string p_strAccount, string p_strCountry, string p_strBIC)
        {
            return this.m_IBANKeyGet(p_strAccount, p_strCountry, p_strBIC);
        }
        private string m_IBANKeyGet(string p_strAccount, string p_strCountry,
                                            string p_strBIC)
        {
            string strKey;
            string strFormatAccount;
            string strIBAN;
            string strBankCode;
            string strCountry;
            string strAccount;
            string strCalculAccount;
            string strModulo;
            int iReste;
            strFormatAccount = "";
            strIBAN = "";
            strKey = "";
            strBankCode = "";
            strCountry = "";
            strAccount = "";
            strCalculAccount = "";
            strModulo = "";
            iReste = 0;

            // A blank account gives the empty string, which IsValidIBANAccount treats as invalid.
            if (String.IsNullOrWhiteSpace(p_strAccount))
            {
                strKey = strFormatAccount;
                return strKey;
            }
            // Valeur d'entrée
            strAccount = p_strAccount.Trim().Replace(" ", "").Replace("-", "").Replace(".", "");
            if (p_strBIC.Length >= 4) strBankCode = p_strBIC.Substring(0, 4);
            // The country argument wins; otherwise characters five and six of the BIC, the ISO
            // 9362 country position, are used, and with neither the result is empty.
            if (!String.IsNullOrWhiteSpace(p_strCountry))
            {
                strCountry = p_strCountry.Trim();
            }
            else if (p_strBIC.Length >= 6)
            {
                strCountry = p_strBIC.Substring(4, 2);
            }
            else
            {
                strKey = strFormatAccount;
                return strKey;
            }

            // For these countries the first four BIC characters are placed before the account
            // number, and without them no key is computed; other countries use the account alone.
            if ((String.Compare(strCountry, "BG", true) == 0) ||
                 (String.Compare(strCountry, "GI", true) == 0) ||
                 (String.Compare(strCountry, "IE", true) == 0) ||
                 (String.Compare(strCountry, "NL", true) == 0) ||
                 (String.Compare(strCountry, "RO", true) == 0) ||
                 (String.Compare(strCountry, "GB", true) == 0) ||
                 (String.Compare(strCountry, "MT", true) == 0) ||
                 (String.Compare(strCountry, "LV", true) == 0))
            {
                if (strBankCode.Length == 0)
                {
                    strKey = strFormatAccount;
                    return strKey;
                }
                else
                {
                    strIBAN = strBankCode;
                }
            }
            else if (strCountry.Length == 0)
            {
                strKey = strFormatAccount;
                return strKey;
            }
            // Builds the order the check needs: bank code and account, then the country code, then
            // the placeholder digits 00.
            strIBAN = strIBAN + strAccount;
            strIBAN = strIBAN + strCountry;
            strIBAN = strIBAN + "00";
            strIBAN = strIBAN.ToUpper();
            // Letters become two-digit numbers, A=10 to Z=35; each replacement inserts only
            // digits, so later replacements never change earlier output.
            strIBAN = strIBAN.Replace("A", "10");
            strIBAN = strIBAN.Replace("B", "11");
            strIBAN = strIBAN.Replace("C", "12");
            strIBAN = strIBAN.Replace("D", "13");
            strIBAN = strIBAN.Replace("E", "14");
            strIBAN = strIBAN.Replace("F", "15");
            strIBAN = strIBAN.Replace("G", "16");
            strIBAN = strIBAN.Replace("H", "17");
            strIBAN = strIBAN.Replace("I", "18");
            strIBAN = strIBAN.Replace("J", "19");
            strIBAN = strIBAN.Replace("K", "20");
            strIBAN = strIBAN.Replace("L", "21");
            strIBAN = strIBAN.Replace("M", "22");
            strIBAN = strIBAN.Replace("N", "23");
            strIBAN = strIBAN.Replace("O", "24");
            strIBAN = strIBAN.Replace("P", "25");
            strIBAN = strIBAN.Replace("Q", "26");
            strIBAN = strIBAN.Replace("R", "27");
            strIBAN = strIBAN.Replace("S", "28");
            strIBAN = strIBAN.Replace("T", "29");
            strIBAN = strIBAN.Replace("U", "30");
            strIBAN = strIBAN.Replace("V", "31");
            strIBAN = strIBAN.Replace("W", "32");
            strIBAN = strIBAN.Replace("X", "33");
            strIBAN = strIBAN.Replace("Y", "34");
            strIBAN = strIBAN.Replace("Z", "35");
            int i = 0;
            int j = 9;
            int k;
            // The digit string is too long for an int, so it is reduced in pieces: each pass puts
            // the previous remainder in front of the next digits, so that no piece exceeds nine
            // digits and it fits in Int32. If the first chunk leaves remainder 42, j becomes 7 and
            // the next piece is 42 followed by seven digits.
            while (i < strIBAN.Length)
            {
                if ((i + j) > strIBAN.Length)
                {
                    strCalculAccount = strModulo + strIBAN.Substring(i);
                }
                else
                {
                    strCalculAccount = strModulo + strIBAN.Substring(i, j);
                }
                k = Convert.ToInt32(strCalculAccount);
                // Remainder by floor division, so k=1000 gives 1000-97*10=30.
                iReste = (k - (97 * Convert.ToInt32(Math.Floor((k / 97.00)))));
                if (i == 1)
                {
                    i = i + 9;
                }
                else
                {
                    i = i + 9 - strModulo.Length;
                }
                strModulo = iReste.ToString();
                j = 9 - strModulo.Length;
            }
            // The check digits are 98 minus the final remainder, padded to two digits: remainder
            // 30 gives 68, and remainder 90 gives 8, returned as "08".
            k = 98 - iReste;
            if (k < 10)
            {
                strCalculAccount = "0" + k.ToString();
            }
            else
            {
                strCalculAccount = k.ToString();
            }
            strKey = strCalculAccount;

            return strKey;
        }
    }
}
