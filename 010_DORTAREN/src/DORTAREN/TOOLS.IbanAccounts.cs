/*
 * Checks IBAN accounts and computes their keys by handing the work to an Account object in
 * m_objAccount, which both IBAN methods share and create on first use, so neither must be called
 * first. Before handing off, each IBAN method replaces any of nine listed country codes with "FR"
 * and passes other codes unchanged. IsInvoiceType stands apart and only tests a code against a
 * fixed list.
 */
using Microsoft.VisualBasic;

namespace DORTAREN
{
	public partial class TOOLS
	{
		public bool IsValidIBANAccount(string p_strAccount, string p_strCountry, string p_strBIC, string p_strKey)
		{
			// The object is created on first use and then reused by later calls of either IBAN
			// method.
			if (m_objAccount is null)
			{
				m_objAccount = new DORTAREN.SERVEROBRLib.Account();
			}

			bool IsValidIBANAccountRet;

			// string.Compare is case-sensitive, so "gp" is not mapped and is passed through
			// unchanged; a null country matches none and is passed on as null.
			if (string.Compare("GF", p_strCountry) == 0 || string.Compare("GP", p_strCountry) == 0 || string.Compare("MQ", p_strCountry) == 0 || string.Compare("RE", p_strCountry) == 0 || string.Compare("YT", p_strCountry) == 0 || string.Compare("PM", p_strCountry) == 0 || string.Compare("NC", p_strCountry) == 0 || string.Compare("WF", p_strCountry) == 0 || string.Compare("PF", p_strCountry) == 0)
			{
				IsValidIBANAccountRet = m_objAccount.IsValidIBANAccount(p_strAccount, "FR", p_strBIC, p_strKey);
			}
			else
			{
				IsValidIBANAccountRet = m_objAccount.IsValidIBANAccount(p_strAccount, p_strCountry, p_strBIC, p_strKey);
			}

			return IsValidIBANAccountRet;
		}


		public string GetIBANKeyAccount(string p_strAccount, string p_strCountry, string p_strBIC)
		{
			if (m_objAccount is null)
			{
				m_objAccount = new DORTAREN.SERVEROBRLib.Account();
			}

			string GetIBANKeyAccountRet;

			// Same nine-code mapping as IsValidIBANAccount, so a change to the list belongs in
			// both places.
			if (string.Compare("GF", p_strCountry) == 0 || string.Compare("GP", p_strCountry) == 0 || string.Compare("MQ", p_strCountry) == 0 || string.Compare("RE", p_strCountry) == 0 || string.Compare("YT", p_strCountry) == 0 || string.Compare("PM", p_strCountry) == 0 || string.Compare("NC", p_strCountry) == 0 || string.Compare("WF", p_strCountry) == 0 || string.Compare("PF", p_strCountry) == 0)
			{
				GetIBANKeyAccountRet = m_objAccount.GetIBANKeyAccount(p_strAccount, "FR", p_strBIC);
			}
			else
			{
				GetIBANKeyAccountRet = m_objAccount.GetIBANKeyAccount(p_strAccount, p_strCountry, p_strBIC);
			}

			return GetIBANKeyAccountRet;
		}

		public bool IsInvoiceType(string p_strInvoiceType)
		{
			bool result = true;

			// Null is treated as empty, which reaches default and returns false.
			switch (p_strInvoiceType ?? "")
			{
				case "9":
				case "105":
					break;

				case "220":
				case "221":
				case "222":
				case "223":
				case "224":
				case "225":
				case "226":
				case "227":
				case "228":
				case "229":
				case "230":
				case "231":
				case "232":
				case "233":
				case "270":
				case "310":
				case "315":
				case "320":
				case "325":
				case "326":
				case "350":
				case "351":
				case "380":
				case "381":
				case "382":
				case "383":
				case "384":
				case "385":
				case "386":
				case "387":
					{
						break;
					}

				case "388":
				case "389":
				case "390":
				case "393":
				case "394":
				case "395":
				case "447":
				case "575":
				case "623":
				case "780":
				case "870":
					{
						break;
					}

				// Any code not listed above, such as "391", returns false, while "380" returns
				// true.
				default:
					{
						result = false;
						break;
					}
			}

			return result;
		}
	}
}
