/*
 * Returns one page of control-procedure executions, each with the status of its tasks, read
 * through ADODB. The method checks the user's right first, then builds a base query whose product
 * scope comes from the widget profile. It applies the request's filter fields on top of that
 * query, optionally counts the matching rows, and then fetches one page ordered by a checked sort
 * column. Each row carries its tasks as one packed string, which is split back into task objects.
 * Failures are reported in the reply's error field rather than thrown.
 */
namespace TorsaTo
{
  using DevTrends.WCFDataAnnotations;
  using Microsoft.CSharp.RuntimeBinder;
  using Newtonsoft.Json;
  using Belmemex.client;
  using Sage.SCDTSCommonLib;
  using SwaggerWcf.Attributes;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;
  using System.Globalization;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.ServiceModel;
  using System.Text.RegularExpressions;
  using XRTLogin;

  public partial class PAY : IPAY
  {
    [SwaggerWcfTag("DTS - PAYMENT")]
    public CtrlprocMonitoringRep CtrlprocMonitoring(CtrlprocMonitoringReq p_oReq)
    {
      object missing;
      object options = Type.Missing;
      if (Debug)
      {
        Console.WriteLine("CtrlprocMonitoring method has been called");
      }
      CtrlprocMonitoringRep monitoringRep = new CtrlprocMonitoringRep();
      monitoringRep.error = new Erreur();
      monitoringRep.ctrlprocs = new List<Ctrlprocmonitoring>();
      ADODB.Connection instance = new ADODB.Connection();
      ADODB.Command command = new ADODB.Command();
      ADODB.Recordset recordset = new ADODB.Recordset();
      try
      {
        // Without the right, the reply carries the right's code as its error number and empty
        // lists, and no connection is opened.
        if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum) _RIGHT_CTRLPROC_MONITORING_))
        {
          monitoringRep.error.number = _RIGHT_CTRLPROC_MONITORING_;
          monitoringRep.error.description = _PERMISSION_ERROR_MSG_;
          return monitoringRep;
        }
        // A "SELFWORKING" profile excludes every product linked to any of the user's profiles; any
        // other profile value restricts the query to the one product of that name.
        string str = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYCTRLPROC"].Profile;
        string str2 = "";
        if (str == "SELFWORKING")
        {
          string str3 = "";
          int num = m_oLoggedUser.Profiles.Count;
          for (int i = 0; i < num; i++)
          {
            if (i != 0)
            {
              str3 = str3 + ",";
            }
            str3 = str3 + "N'" + m_oLoggedUser.Profiles[i].Code.Replace("'", "''") + "'";
          }
          // Profiles A and O'B give N'A',N'O''B'; with no profiles, N'' keeps the IN list valid
          // and excludes nothing real.
          str2 = string.Format(" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({0})) ", (num == 0) ? "N''" : str3);
        }
        else
        {
          str2 = " IN ('" + str + "') ";
        }
        instance.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
        command.ActiveConnection = (object) instance;
        // Correlated subquery giving each execution one string of "tasktype~status" entries joined
        // by µ, in task position order; a task with no history row gets the _NULL_ marker. Oracle
        // uses LISTAGG, while the other branch uses FOR XML PATH and STUFF to drop the leading µ.
        string str4 = m_oLoggedUser.IsOracleConnection() ? ("(SELECT LISTAGG(TO_NCHAR(T.TASKTYPE) || N'~' || CASE WHEN H.STATUS IS NULL THEN N'" + _NULL_ + "' ELSE TO_NCHAR(H.STATUS) END, N'µ') WITHIN GROUP (ORDER BY T.TASKPOS ASC) FROM DTSPAYPROC_TASK T LEFT OUTER JOIN DTSAFPROC_EXEC_HST H ON T.IDPROC = H.IDPROC AND T.IDTASK = H.IDTASK AND H.FILE_ID = E.FILE_ID WHERE T.IDPROC = E.IDPROC)") : ("(SELECT STUFF((SELECT N'µ' + CAST(T.TASKTYPE AS NVARCHAR(5)) + N'~' + CASE WHEN H.STATUS IS NULL THEN N'" + _NULL_ + "' ELSE CAST(H.STATUS AS NVARCHAR(16)) END FROM DTSPAYPROC_TASK T LEFT OUTER JOIN DTSAFPROC_EXEC_HST H ON T.IDPROC = H.IDPROC AND T.IDTASK = H.IDTASK AND H.FILE_ID = E.FILE_ID WHERE T.IDPROC = E.IDPROC ORDER BY T.TASKPOS ASC FOR XML PATH('')), 1, 1, ''))");
        // DATE_BEGIN and DATE_END are the earliest start and latest end over the history rows of
        // the same process and file.
        string str5 = string.Format("SELECT E.IDPROC, P.LABEL AS DESCRIPTION, E.STATUS, (SELECT MIN(DATE_BEGIN) FROM DTSAFPROC_EXEC_HST H WHERE H.IDPROC = E.IDPROC AND H.FILE_ID = E.FILE_ID) AS DATE_BEGIN, (SELECT MAX(DATE_END) FROM DTSAFPROC_EXEC_HST H WHERE H.IDPROC = E.IDPROC AND H.FILE_ID = E.FILE_ID) AS DATE_END, E.FILE_ID AS IDFILE, P.VPNAME AS PRODUCT, {1} AS TASKS FROM DTSAFPROC_EXEC E, DTSPAYPROC P WHERE E.IDPROC = P.IDPROC AND P.VPNAME {0}", str2, str4);
        // The filters refer to the aliases of str5 because they are applied to a derived table
        // wrapped around it. The always-true start lets each filter append its own AND clause.
        string str6 = "IDPROC IS NOT NULL";
        if (p_oReq.filter.searchstatus != null)
        {
          str6 = str6 + string.Format(" AND STATUS = N'{0}'", p_oReq.filter.searchstatus.Replace("'", "''"));
        }
        if (p_oReq.filter.searchdescription != null)
        {
          str6 = str6 + string.Format(" AND DESCRIPTION LIKE N'%{0}%'", p_oReq.filter.searchdescription.Replace("'", "''"));
        }
        if (p_oReq.filter.searchidfile != null)
        {
          str6 = str6 + string.Format(" AND IDFILE LIKE N'%{0}%'", p_oReq.filter.searchidfile.Replace("'", "''"));
        }
        if (p_oReq.filter.searchproduct != null)
        {
          str6 = str6 + string.Format(" AND PRODUCT LIKE N'%{0}%'", p_oReq.filter.searchproduct.Replace("'", "''"));
        }
        if (p_oReq.filter.searchbegindatefrom != null)
        {
          // Filter dates must be yyyy-MM-dd; any other form makes ParseExact throw, and the catch
          // block reports it.
          str6 = str6 + string.Format(" AND DATE_BEGIN >= {0}", UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oReq.filter.searchbegindatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), m_oLoggedUser.Workgroup));
        }
        if (p_oReq.filter.searchbegindateto != null)
        {
          // The upper bound is exclusive and taken at midnight, so executions that begin on that
          // day are left out.
          str6 = str6 + string.Format(" AND DATE_BEGIN < {0}", UMAPILib.Schema.SQLDate(DateTime.ParseExact(p_oReq.filter.searchbegindateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), m_oLoggedUser.Workgroup));
        }
        if (p_oReq.bGetCount)
        {
          // Counting over the same base query and filter keeps totalRecords consistent with the
          // pages; when bGetCount is false, totalRecords is never set.
          command.CommandText = string.Format("SELECT COUNT(*) AS NB FROM ({0}) T WHERE {1}", str5, str6);
          options = Type.Missing;
          recordset = command.Execute(out missing, ref options, -1);
          if (!recordset.EOF)
          {
            monitoringRep.totalRecords = (int) recordset["NB"];
          }
          recordset.Close();
          recordset = null;
        }

        // "begin" and "end" in any case become DATE_BEGIN and DATE_END. A name that is not a plain
        // identifier falls back to IDPROC before it is placed into ORDER BY.
        string strSortColumn = (((p_oReq.sortedColumn.ToUpper() == "BEGIN") || (p_oReq.sortedColumn.ToUpper() == "END")) ? "DATE_" : "") + p_oReq.sortedColumn;
        if (!Regex.IsMatch(strSortColumn, "^[A-Za-z_][A-Za-z0-9_]*$"))
        {
          strSortColumn = "IDPROC";
        }
        // Only "DESC", ignoring case and surrounding spaces, sorts descending; null or any other
        // value sorts ascending.
        string strSortOrder = string.Equals((p_oReq.sortOrder ?? "").Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
        string str7 = string.Format("{0} {1}", strSortColumn, strSortOrder);
        // ROW_NUMBER is 1-based, so currentPage 3 with pageSize 20 selects rows 41 to 60.
        command.CommandText = string.Format("SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {0}) SQLROWNUM, T.* from (", str7) + str5 + ") T WHERE " + str6 + ") TAB  WHERE TAB.SQLROWNUM BETWEEN " + (((p_oReq.currentPage - 1) * p_oReq.pageSize) + 1) + " AND " + (p_oReq.currentPage * p_oReq.pageSize);
        options = Type.Missing;
        recordset = command.Execute(out missing, ref options, -1);
        while (!recordset.EOF)
        {
          Ctrlprocmonitoring item = new Ctrlprocmonitoring();
          item.idproc = recordset["IDPROC"].ToString();
          item.description = recordset["DESCRIPTION"].Trim();
          item.status = recordset["STATUS"].ToString();
          // Dates are formatted with the general pattern of the user's language culture, and a
          // NULL date stays null.
          item.begin = !DBNull.Value.Equals(recordset["DATE_BEGIN"]) ? recordset["DATE_BEGIN"].ToString("G", m_oLoggedUser.GetUserLanguageCulture()) : null;
          item.end = !DBNull.Value.Equals(recordset["DATE_END"]) ? recordset["DATE_END"].ToString("G", m_oLoggedUser.GetUserLanguageCulture()) : null;
          item.idfile = recordset["IDFILE"].Trim();
          item.product = recordset["PRODUCT"].Trim();
          item.ctrltasks = new List<Ctrltask>();
          if (!DBNull.Value.Equals(recordset["TASKS"]))
          {
            foreach (string str8 in ((string) recordset["TASKS"]).Split(new char[] { 'µ' }))
            {
              // The part before ~ is the task type and the part after is its status; the _NULL_
              // marker becomes "0".
              string[] strArray2 = str8.Split(new char[] { '~' });
              Ctrltask task = new Ctrltask {
                type = strArray2[0].Trim(),
                status = (strArray2[1] == _NULL_) ? "0" : strArray2[1].Trim()
              };
              item.ctrltasks.Add(task);
            }
          }
          monitoringRep.ctrlprocs.Add(item);
          recordset.MoveNext();
        }
        // Setting instance to null on success lets the finally block skip a second Close.
        command = null;
        instance.Close();
        instance = null;
      }
      catch (Exception exception2)
      {
        Exception exception = exception2;
        // Every exception is reported under this fixed number with its message. Rows added before
        // the failure stay in ctrlprocs.
        monitoringRep.error.number = 0x2c;
        monitoringRep.error.description = exception.Message;
        if (Debug)
        {
          Console.WriteLine(string.Concat(new object[] { "CtrlprocMonitoring error : HResult = [", exception.HResult, "] ,Message = [", exception.Message, "], StackTrace = [", exception.StackTrace, "]" }));
        }
      }
      finally
      {
        // State 1 is ADODB's open state, so the connection is closed here only when an exception
        // left it open.
        if ((instance != null) && instance.State == 1)
        {
          instance.Close();
        }
      }
      return monitoringRep;
    }
  }
}
