/*
 * Reads one page of client contracts from the database reached through DsnFi and appends them to
 * the caller's list. The method builds an ORDER BY from the chosen column and direction and a
 * WHERE from the filter fields that are not null. It then wraps the m_strBankCntrList query in a
 * ROW_NUMBER query and keeps only the rows of the requested page. Each row becomes a BankCntr
 * whose status, service and signer lists come from splitting text columns on "$list_sep$". The
 * connection is closed both on success and on failure.
 */
using System.Collections.Generic;
using System;

namespace LORDENEX
{
	public partial class CNTR
	{
		// *************************************************************************************
		// BankCntrList()
		// List all Client Contract  
		// *************************************************************************************
		//

		public void BankCntrList(ref List<BankCntr> p_oListBankCntr, BankCntrParams p_oBankCntrParams)
		{
			ADODB.Connection objConnection = new ADODB.Connection();
			ADODB.Command objCommand = new ADODB.Command();
			ADODB.Recordset objRs = new ADODB.Recordset();
			string strFilter = "";
			string strOrderBy = "";
			// Any value other than "DESC" in any letter case, including null or blank, gives
			// ascending order, so only these two words ever reach the SQL.
			string strSortOrder = string.Equals((p_oBankCntrParams.sortOrder ?? "").Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

			try
			{
				objConnection.Open(DsnFi, "", "", -1);
				objCommand.ActiveConnection = objConnection;

				// A null or unknown sortedColumn falls to the else branch. Each choice ends with
				// client, partner and protocol so that tied rows get a fixed order, which keeps
				// row numbers, and so pages, consistent between calls.
				if (p_oBankCntrParams.sortedColumn == "CLIENT")
				{
					strOrderBy = "T.CODCLIENT " + strSortOrder + ", T.CODPARTNER " + strSortOrder + ", T.CODPROTOCOLE " + strSortOrder;
				}
				else if (p_oBankCntrParams.sortedColumn == "BANK")
				{
					strOrderBy = "T.CODPARTNER " + strSortOrder + ", T.CODCLIENT " + strSortOrder + ", T.CODPROTOCOLE " + strSortOrder;
				}
				else if (p_oBankCntrParams.sortedColumn == "LABEL")
				{
					strOrderBy = "T.CNTLABEL " + strSortOrder + ",T.CODCLIENT " + strSortOrder + ", T.CODPARTNER " + strSortOrder + ", T.CODPROTOCOLE " + strSortOrder;
				}
				else if (p_oBankCntrParams.sortedColumn == "REF")
				{
					strOrderBy = "T.CNTREF " + strSortOrder + ",T.CODCLIENT " + strSortOrder + ", T.CODPARTNER " + strSortOrder + ", T.CODPROTOCOLE " + strSortOrder;
				}
				else if (p_oBankCntrParams.sortedColumn == "STATUS")
				{
					strOrderBy = "T.OPPOSITION " + strSortOrder + ",T.CODCLIENT " + strSortOrder + ", T.CODPARTNER " + strSortOrder + ", T.CODPROTOCOLE " + strSortOrder;
				}
				else
				{
					strOrderBy = "T.CODCLIENT " + strSortOrder + ", T.CODPARTNER " + strSortOrder + ", T.CODPROTOCOLE " + strSortOrder;
				}

				if (p_oBankCntrParams.filter != null)
				{
					// Each condition gets a leading " AND" only when strFilter already holds one,
					// and single quotes are doubled so the value stays inside its SQL literal. For
					// example, client O'NEIL with status A gives " T.CODCLIENT = 'O''NEIL' AND
					// T.OPPOSITION = 'A'".
					if (p_oBankCntrParams.filter.searchclient != null) strFilter += ((strFilter == "") ? "" : " AND") + $" T.CODCLIENT = '{p_oBankCntrParams.filter.searchclient.Replace("'", "''")}'";
					if (p_oBankCntrParams.filter.searchpartner != null) strFilter += ((strFilter == "") ? "" : " AND") + $" T.CODPARTNER = '{p_oBankCntrParams.filter.searchpartner.Replace("'", "''")}'";
					// Unlike the text filters, the protocol is written unquoted, as whatever
					// GetProtocolLib returns for the searched value.
					if (p_oBankCntrParams.filter.searchprotocol != null) strFilter += ((strFilter == "") ? "" : " AND") + $" T.CODPROTOCOLE = {TRSPRTCOMMON.GetProtocolLib(p_oBankCntrParams.filter.searchprotocol)}";
					if (p_oBankCntrParams.filter.searchstatus != null) strFilter += ((strFilter == "") ? "" : " AND") + $" T.OPPOSITION = '{p_oBankCntrParams.filter.searchstatus.Replace("'", "''")}'";
					// Label and reference match anywhere in the field, through LIKE with % on both
					// sides.
					if (p_oBankCntrParams.filter.searchlabel != null) strFilter += ((strFilter == "") ? "" : " AND") + $" T.CNTLABEL LIKE '%{p_oBankCntrParams.filter.searchlabel.Replace("'", "''")}%'";
					if (p_oBankCntrParams.filter.searchref != null) strFilter += ((strFilter == "") ? "" : " AND") + $" T.CNTREF LIKE '%{p_oBankCntrParams.filter.searchref.Replace("'", "''")}%'";
				}
				// Rows are numbered after filtering, so pages count only matching rows. Bounds are
				// 1-based: currentPage 3 with pageSize 20 keeps SQLROWNUM 41 to 60.
				objCommand.CommandText = "SELECT * FROM " +
					"(SELECT ROW_NUMBER() OVER(ORDER BY " + strOrderBy + ") SQLROWNUM, T.* from (" +
					m_strBankCntrList + ") T " +
					((strFilter == "") ? "" : " WHERE " + strFilter) +
					") TAB " +
					" WHERE TAB.SQLROWNUM BETWEEN " + ((p_oBankCntrParams.currentPage - 1) * p_oBankCntrParams.pageSize + 1).ToString() + " AND " + (p_oBankCntrParams.currentPage * p_oBankCntrParams.pageSize).ToString();
				objRs = (ADODB.Recordset)objCommand.Execute();
				
				while (!objRs.EOF)
				{
					BankCntr oBankCntr = new BankCntr
					{
						client = ((string)objRs.Fields["CODCLIENT"].Value).TrimEnd(),
						partner = ((string)objRs.Fields["CODPARTNER"].Value).TrimEnd(),
						protocol = TRSPRTCOMMON.GetProtocolLib((long)objRs.Fields["CODPROTOCOLE"].Value)
					};

					// filter list status
					oBankCntr.liststatus = new List<string>();
					// CNTROPPO holds "flag / status" entries separated by "$list_sep$", and only
					// statuses whose flag is "1" are kept, so "1 / A$list_sep$0 / B" yields just
					// A. A null column leaves the list empty.
					if (!DBNull.Value.Equals(objRs["CNTROPPO"]))
					{
						string[] strListStatus;
						strListStatus = ((string)objRs["CNTROPPO"]).Split(new string[] { "$list_sep$" }, StringSplitOptions.None);				
						for (int i = 0; i < strListStatus.Length; i++)
						{
							string[] strStatus;
							strStatus = strListStatus[i].Split(new string[] { " / " }, StringSplitOptions.None);

							// keep status if its flag is set
							if (strStatus[0] == "1") oBankCntr.liststatus.Add(strStatus[1]);
						}
					}

					// A null label or reference becomes an empty string, while client and partner
					// are cast directly and only right-trimmed.
					oBankCntr.cntlabel = DBNull.Value.Equals(objRs.Fields["CNTLABEL"].Value) ? "" :(string) objRs.Fields["CNTLABEL"].Value;
					oBankCntr.cntref = DBNull.Value.Equals(objRs.Fields["CNTREF"].Value) ? "" : (string)objRs.Fields["CNTREF"].Value;

					// filter list services
					oBankCntr.listsrvc = new List<string>();
					// Services and signers are split the same way, but every piece is kept, empty
					// ones included.
					if (!DBNull.Value.Equals(objRs["SRVCLIST"]))
					{
						string[] strListService;
						strListService = ((string)objRs["SRVCLIST"]).Split(new string[] { "$list_sep$" }, StringSplitOptions.None);
						for (int i = 0; i < strListService.Length; i++)
						{
							oBankCntr.listsrvc.Add(strListService[i]);
						}
					}

					// filter list signers
					oBankCntr.listsign = new List<string>();
					if (!DBNull.Value.Equals(objRs["SIGNLIST"]))
					{
						string[] strListSigners;
						strListSigners = ((string)objRs["SIGNLIST"]).Split(new string[] { "$list_sep$" }, StringSplitOptions.None);
						for (int i = 0; i < strListSigners.Length; i++)
						{
							oBankCntr.listsign.Add(strListSigners[i]);
						}
					}

					// ADD to list
					p_oListBankCntr.Add(oBankCntr);

					objRs.MoveNext();
				}
				objRs.Close();
				objRs = null;
				objCommand = null;
				objConnection.Close();
				objConnection = null;
			}
			catch (Exception e)
			{
				// The connection is closed only if it actually opened, then the exception goes
				// back to the caller. Rows already added to p_oListBankCntr stay in the list.
				if (objConnection != null && objConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
					objConnection.Close();
				throw e;
			}
		}
	}
}
