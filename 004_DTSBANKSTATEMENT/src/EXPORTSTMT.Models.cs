/*
 * Plain data holders nested in EXPORTSTMT, with no logic of their own, for accounts, banks,
 * companies, export records, export settings and listings of generated exports. ExportJS wraps a
 * list of ExportSetup, and each setup carries a list of Detail name/type/value entries.
 * ExpGenListParams bundles sorting, paging and user fields with an ExpGenListFilter. Most fields
 * are strings, so any parsing is left to the code that reads them.
 */
using System.Collections.Generic;

namespace DTSBANKSTATEMENT
{
	public partial class EXPORTSTMT
	{
		public class Account
		{
			public string rib;

			public string bank;

			public string company;
		}

		public class Bank
		{
			public string bic;

			public string code;

			public string label;
		}

		public class Company
		{
			public string code;

			public string label;
		}

		public class Export
		{
			public long elmntid;

			public string lastactionuser;

			public string origin;

			public string foruser;

			public string language;

			public string type;

			public string subtype;

			public string name;

			public string title;

			public string format;

			/// <summary>
			/// The only bool in Export, so it is false when not set.
			/// </summary>
			public bool active;

			public string lastgendate;
		}

		public class ExportDuplicate
		{
			public string origin;

			public string name;
		}

		public class ExportData
		{
			public string imppertyp;

			public string curimpperval;

			public string fiximpdatefrom;

			public string fiximpdateto;

			public string curopedateperval;

			public string fixopedatedatefrom;

			public string fixopedatedateto;

			public string onlynotexported;

			public string exppubpriv;

			public string allaccounts;

			/// <summary>
			/// No initializer, so accounts is null until assigned, not an empty list; the same
			/// holds for banks and fields below.
			/// </summary>
			public List<string> accounts;

			public string allbanks;

			public List<string> banks;

			public List<string> fields;

			public string execdatefrom;

			public string execdateto;

			public string execdatetodate;

			public string execdatetonb;

			public string exectime;

			public string periodtype;

			public string periodday;

			public string perioddaynb;

			public string periodweeknb;

			public string periodweekmonday;

			public string periodweektuesday;

			public string periodweekwednesday;

			public string periodweekthursday;

			public string periodweekfriday;

			public string periodweeksaturday;

			public string periodweeksunday;

			public string periodmonth;

			public string periodmonthnumday;

			public string periodmonthnumnb;

			public string periodmonthrankpos;

			public string periodmonthrankday;

			public string periodmonthranknb;
		}

		public class Detail
		{
			/// <summary>
			/// name starts as an empty string, while type and value stay null until set.
			/// </summary>
			public string name { get; set; } = string.Empty;


			public string type
			{
				get;
				set;
			}

			public string value
			{
				get;
				set;
			}
		}

		public class ExportSetup
		{
			/// <summary>
			/// The four string properties start empty rather than null.
			/// </summary>
			public string name { get; set; } = string.Empty;


			public string title { get; set; } = string.Empty;


			public string runforuser { get; set; } = string.Empty;


			public string entity { get; set; } = string.Empty;


			/// <summary>
			/// The int properties type, status, subtype, format and language are 0 when not
			/// assigned.
			/// </summary>
			public int type
			{
				get;
				set;
			}

			public int status
			{
				get;
				set;
			}

			public int subtype
			{
				get;
				set;
			}

			public int format
			{
				get;
				set;
			}

			public int language
			{
				get;
				set;
			}

			/// <summary>
			/// Details has no initializer, so it is null until assigned, unlike the string
			/// properties above.
			/// </summary>
			public List<Detail> Details
			{
				get;
				set;
			}
		}

		public class ExportJS
		{
			/// <summary>
			/// Exports is null until assigned.
			/// </summary>
			public List<ExportSetup> Exports
			{
				get;
				set;
			}
		}

		public class ExpGenList
		{
			public string expidjob;

			public string expori;

			public string explabel;

			public string exptype;

			public string expsubtype;

			public string expformat;

			public string expstatus;

			public string expdatecrea;

			public string expstartjob;

			public string expendjob;

			public string expjoberror;
		}

		public class ExpGenListParams
		{
			public string sortedcolumn;

			public string sortorder;

			/// <summary>
			/// pagesize and currentpage are ints, so they are 0 when not set.
			/// </summary>
			public int pagesize;

			public int currentpage;

			public string usercode;

			public string securitylevel;

			/// <summary>
			/// filter is null unless assigned, so readers must handle a missing filter.
			/// </summary>
			public ExpGenListFilter filter;
		}

		public class ExpGenListFilter
		{
			public string expori;

			public string explabel;

			public string exptype;

			public string expsubtype;

			public string expstatus;

			public string expdatecreabegin;

			public string expdatecreaend;

			public string expstartjobbegin;

			public string expstartjobend;

			public string expendjobbegin;

			public string expendjobend;
		}
	}
}
