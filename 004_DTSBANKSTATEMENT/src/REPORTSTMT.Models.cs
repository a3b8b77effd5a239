/*
 * Holds the plain data classes used for report definitions, report configuration, lists of
 * generated reports and their paging and filter options, plus one query that returns partner names
 * of a given type. AdditionalList opens its own ADODB connection from the logged user's connection
 * string, reads every row, and closes the connection before returning. No state is shared between
 * calls.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using UMAPILib;
using DORTAREN;
using ADODB;
using Microsoft.CSharp.RuntimeBinder;

namespace DTSBANKSTATEMENT
{
    public partial class REPORTSTMT
    {

        #region DTSSTATEXEC
        /// <summary>
        /// structure used for reports
        /// </summary>
        public class Report
        {
            /// <summary>
            /// Every field is public and has no default beyond the language default, so callers
            /// must fill each one they rely on.
            /// </summary>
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
            public bool active;
            public string lastgendate;
        }
        #endregion

        #region REPORTSTMT CONFIG
        /// <summary>
        /// structure used for report data
        /// </summary>
        public class ReportData
        {
            /// <summary>
            /// Except for the two lists, every setting here is kept as text, including dates, times
            /// and day-of-week flags, so any parsing happens elsewhere.
            /// </summary>
            public string imppertyp;
            public string curimpperval;
            public string fiximpdatefrom;
            public string fiximpdateto;
            public string allaccounts;
            /// <summary>
            /// The accounts and banks lists start as null until a caller assigns them. The code
            /// shown sets no rule linking them to the allaccounts and allbanks strings.
            /// </summary>
            public List<string> accounts;
            public string allbanks;
            public List<string> banks;
            public string group;
            public string subgroup;
            public string sort1;            
            public string sort2;            
            public string sort3;           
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
        #endregion

        
        ///<summary>
        ///AdditionalList
        ///</summary>
        public List<System.String> AdditionalList(UMAPIUser p_oLoggedUser,int p_iType = 1000)
        {
            List<string> oList = new List<string>();
            Connection adoConnection = new Connection();
            Command adoCommand = new Command();

            Recordset adoRecordset = new Recordset();


            try
            {
                adoConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                adoCommand.ActiveConnection = adoConnection;
                // The type is an int, so it is written into the SQL as a plain number; with the
                // default 1000 the filter reads TYPE_PARTENAIRE = 1000. Names come back sorted
                // ascending.
                adoCommand.CommandText = string.Format("SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = {0} ORDER BY VPNAME ASC", p_iType);
                adoRecordset = adoCommand.Execute(out _);
                while (!adoRecordset.EOF)
                {
                    // The query selects only VPNAME, so index 0 and the name refer to the same
                    // column. Null names are skipped, the others are trimmed, and duplicates are
                    // kept.
                    if (!DBNull.Value.Equals(adoRecordset.Fields[0].Value))
                        oList.Add(adoRecordset.Fields["VPNAME"].Value.ToString().Trim());
                    adoRecordset.MoveNext();
                }
               
                adoCommand = null;
                // The connection is closed here only when every row was read without an exception.
                adoConnection.Close();
                adoConnection = null;
            }
            catch (Exception ex)
            {
                // The state is checked because Open itself may have failed, leaving nothing to
                // close.
                if (adoConnection != null && adoConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    adoConnection.Close();
                // The exception is passed on to the caller after cleanup, so no partial list is
                // ever returned.
                throw ex;
            }
            // If no rows match, the result is an empty list rather than null.
            return oList;
        }

        public class RptGenList
        {
            public string rptidjob;
            public string rptori;
            public string rptlabel;
            public string rpttype;
            public string rptsubtype;
            public string rptformat;
            public string rptstatus;
            /// <summary>
            /// The creation, start and end times of the job are held as strings, so they compare as
            /// text, not as dates.
            /// </summary>
            public string rptdatecrea;
            public string rptstartjob;
            public string rptendjob;
            public string rptjoberror;
            
        }
        
        public class RptGenListParams
        {
            public string sortedcolumn;
            public string sortorder;
            /// <summary>
            /// Neither value is range-checked in this class.
            /// </summary>
            public int pagesize;
            public int currentpage;
            public string usercode;
            /// <summary>
            /// The filter stays null unless it is set, so code that reads its fields must check it
            /// first.
            /// </summary>
            public RptGenListFilter filter;
        }
        
        public class RptGenListFilter
        {
            public string rptori;
            public string rptlabel;
            public string rpttype;
            public string rptsubtype;
            public string rptendjobbegin;  //to filter by rptendjob date
            public string rptendjobend;  //to filter by rptendjob date            
        }
    }
}
