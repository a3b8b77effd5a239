/*
 * Public-field containers for a paged list query and its result rows, with no logic of their own.
 * ParentFileParams carries the sort column, sort order, page size and current page, plus a
 * ParentFileFilter. That filter nests a FilterTransaction holding criteria on individual
 * transactions. ParentFile describes one returned row.
 */
using System.Xml.Xsl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Net.Security;
using Microsoft.VisualBasic.CompilerServices;
using ADODB;

namespace DORTAREN.MANAGEFILE
{
	public class FilterTransaction
	{
		public string searchtrnamount1type;
		public string searchtrnamount1;
		public string searchtrnamount2type;
		public string searchtrnamount2;
		public string searchdebbic;
		public string searchtrnid;
		public string searchtrnamountcurr;
		public string searchurgent;
		public string searchmotif;
		public string searchmotifeco;
	}

	public class ParentFileFilter
	{
		public string searchpayoraccount;
		public string searchexecdatefrom;
		public string searchexecdateto;
		/// <summary>
		/// Amount criteria come as pairs of a type string and a value string, both kept as text;
		/// nothing here parses them.
		/// </summary>
		public string searchamount1type;
		public string searchamount1;
		public string searchamount2type;
		public string searchamount2;
		public string searchdescription;
		public string searchpayor;
		public string searchstatus;
		public string searchfileano;
		public string searchpayeaccount;
		public string searchpaye;
		public FilterTransaction filterTransaction;
		/// <summary>
		/// Next to the individual search fields, the filter also carries where and whereCP as plain
		/// strings.
		/// </summary>
		public string where;
		public string whereCP;
	}

	public class ParentFileParams
	{
		public string sortedColumn;
		public string sortOrder;
		public int pageSize;
		public int currentPage;
		public ParentFileFilter filter;
	}

	/// <summary>
	/// One listed row. Counts are longs, and each lst field holds collected values, such as payors,
	/// accounts, execution dates or amounts, as strings.
	/// </summary>
	public class ParentFile
	{
		public string fileid;
		public string datecrea;
		public int status;
		public string status_cause;
		public string label;
		public int ctrlaf;
		public long nbrano;
		public long payorcount;
		public long cptepayorcount;
		public List<string> payorlst;
		public List<string> cptepayorlst;
		public long payecount;
		public long cptepayecount;
		public List<string> payelst;
		public List<string> cptepayelst;
		public List<string> execdatelst;
		public List<string> amountlst;
		public long nbrtrn;
		public string format;
		public string oriext;
		public string refext;
	}
}
