/*
 * Turns a sort column key and a direction into a sort clause, matching known keys without regard
 * to case.
 */
using System;
using System.Security.Cryptography;

namespace DTSBANKSTATEMENT
{
	public partial class ACCTSTMT
	{

		private static string m_GetTransactionSortedOrder(string p_sSortedColumn, string p_sSortedOrder)
		{
			switch (p_sSortedColumn.ToUpper())
			{
				case "ACCOUNT":
					// Account sorts add IDSTMT DESC and STATEMENTENTRYID ASC, whatever direction
					// was asked for.
					return string.Format("LOCALACCOUNTID {0}, IDSTMT DESC, STATEMENTENTRYID ASC", p_sSortedOrder);
				case "BANK":
					return string.Format("LIBBANK {0}", p_sSortedOrder);
				case "BOOKINGDATE":
					return string.Format("BOOKINGDATETIME {0}", p_sSortedOrder);
				case "VALUEDATE":
					return string.Format("VALUEDATETIME {0}", p_sSortedOrder);
				default:
					// Unknown keys pass through in their original case, so ("Amount", "DESC")
					// gives "Amount DESC".
					return string.Format("{1} {0}", p_sSortedOrder, p_sSortedColumn);
			}

		}
        }
}
