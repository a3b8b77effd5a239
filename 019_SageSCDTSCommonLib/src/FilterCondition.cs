/*
 * Turns a list of field/operator/value filter conditions into a SQL WHERE fragment.
 * DbFilterClause.ToString walks the conditions and, for each one, asks a concrete ISXSAFilter to
 * validate it, optionally build a custom clause, and map the field to a SQL type, one or more
 * pipe-separated column names and an optional wrapping template. ISXSAFilter then renders the
 * values as SQL literals and may rewrite the operator on the condition itself (eq to in, date
 * keywords to gte), so the operator is read only after GetSQLValues runs. Every clause starts with
 * AND, and the first AND becomes WHERE when withWhere is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Sage.SCDTSCommonLib
{
    /// <summary>
    /// One filter request: a field name, an operator keyword such as eq, in, contains or isnull,
    /// and its raw string values. GetSQLValues may overwrite op while rendering.
    /// </summary>
    public class FilterCondition
    {
        public string field { get; set; }
        public string op { get; set; }
        public string[] values { get; set; }
    }

    /// <summary>
    /// Base for per-entity filters: subclasses supply validation and field-to-column mapping, while
    /// the value rendering and date handling here are shared.
    /// </summary>
    public abstract class ISXSAFilter
    {
        /// <summary>
        /// When true, DbFilterClause.ToString replaces the leading " AND" of the built fragment
        /// with " WHERE ".
        /// </summary>
        public bool withWhere = false;
        public int m_language = 1033;        // US
        /// <summary>
        /// Chooses the date literal syntax in ToSqlFormattedDate: CONVERT for SQL Server, TO_DATE
        /// for any other value.
        /// </summary>
        public DsnType dsnType = DsnType.SQLSERVER; // by default we are using sql server
        /// <summary>
        /// Called first for every condition in GenerateFilterCondition, before any SQL is built, so
        /// a subclass can reject the condition by throwing.
        /// </summary>
        public abstract void Validate(FilterCondition condition);
        // @return SQL type, DB field name.
        // @throws Exception if field name is not accepted
        public abstract (SqlType, string, string) ToDBColumn(FilterCondition condition);

        /// <summary>
        /// Only consulted when isCustomCondition returns true; an empty result makes
        /// GenerateFilterCondition drop the condition entirely.
        /// </summary>
        public virtual string GenerateCustomCondition(FilterCondition condition, bool firstClause)
        {
            return string.Empty;
        }

        /// <summary>
        /// Renders one raw value as a SQL literal for the given type and returns the operator too,
        /// because date keywords change it. With op "eq" and string O'Brien the result is
        /// 'O''Brien'; with op "startswith" it is O''Brien unquoted, since the LIKE pattern adds
        /// the quotes.
        /// </summary>
        public (string, string) GetSQLValue(string op, string value, SqlType type)
        {
            string ret = null;

            switch (type)
            {
                case SqlType.SQLString:
                    if (op == "eq" || op == "neq" || op == "gt" || op == "gte" || op == "lt" || op == "lte")
                    {
                        // The literal text null stays unquoted so GenerateFilterCondition can turn
                        // eq and neq into IS NULL and IS NOT NULL.
                        if (value != "null")
                            ret = string.Format("'{0}'", value.Replace("'", "''"));
                        else ret=string.Format("{0}",value);
                    }
                    else
                        ret = string.Format("{0}", value.Replace("'", "''"));
                    break;
                case SqlType.SQLNumber:
                    // Single quotes are stripped, then comparison and list operators require an
                    // invariant-culture decimal; "12.5" passes, "12,5" or "abc" throws BadRequest.
                    // Empty text and "null" skip the check.
                    ret = string.Format("{0}", value.Replace("'", ""));
                    if ((op == "eq" || op == "neq" || op == "gt" || op == "gte" || op == "lt" || op == "lte" || op == "in" || op == "notin")
                        && ret != "null" && ret.Length > 0
                        && !decimal.TryParse(ret, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                        throw new Exception("BadRequest");
                    break;
                case SqlType.SQLDate:
                    
                    // For dates, eq never means an exact date: the value must be a relative
                    // keyword, and the operator comes back as gte.
                    if (op == "eq")
                    {
                        ret = GetIncludedDateValue(ref op, value);
                    }
                    else
                    {
                        try
                        {
                            // Keeps the time part. Any exception from the string-to-date
                            // conversion is reported as BadRequest.
                            ret = ToSqlFormattedDate(value.ToDateTime(), false);
                        }
                        catch
                        {
                            // impossible to parse the value entered in a DateTime
                            throw new Exception("BadRequest");
                        }
                    }

                    break;
                case SqlType.SQLBoolean:
                    // Only "1" maps to true; any other text, "true" included, becomes 0.
                    ret = value.Equals("1", StringComparison.InvariantCultureIgnoreCase) ? "1" : "0";                                        
                    break;
                default:
                    break;
            }

            return (op, ret);
        }

        /// <summary>
        /// Literal used when a condition has no values: 0 for numbers and booleans, an empty quoted
        /// string for everything else.
        /// </summary>
        public string GetDefaultValue(SqlType type)
        {
            string ret = string.Empty;
            switch (type)
            {
                case SqlType.SQLNumber:
                    ret = "0";                    
                    break;
                case SqlType.SQLBoolean:
                    ret = "0";                    
                    break;
                default:
                    ret = "''";
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Builds the value part of a clause and writes the final operator back to condition.op.
        /// Several values turn eq into in and neq into notin, so ["a","b"] with eq becomes op in
        /// and ('a','b').
        /// </summary>
        public string GetSQLValues(FilterCondition condition, SqlType type) 
        {
            string ret = string.Empty;
            if (condition.values.Length > 1)
            {
                if (condition.op == "eq")
                {
                    condition.op = "in";
                }
                else if (condition.op == "neq")
                {
                    condition.op = "notin";
                }
            }
            // List values are rendered one by one without quotes (the op is not eq), then joined
            // inside quotes, so numbers also come out as ('1','2'). Date literals are already
            // complete expressions and are joined without quotes.
            if ((condition.op == "in" || condition.op == "notin") && condition.values.Length > 0)
            {
                string[] values = new string[condition.values.Length];
                int i = 0;
                foreach (var val in condition.values)
                {
                    (string _op, string _val) = GetSQLValue(condition.op, val, type);                        
                    values[i++] = _val;
                    // Keeps whatever operator GetSQLValue returned. For in and notin, none of the
                    // type branches changes it.
                    condition.op = _op;
                }
                ret = type == SqlType.SQLDate
                    ? string.Format("({0})", string.Join(",", values))
                    : string.Format("('{0}')", string.Join("','", values));
                return ret;
            }
            if (condition.values.Length == 0)
            {
                ret = GetDefaultValue(type);
            }
            else
            {
                (string _op, string _val) = GetSQLValue(condition.op, condition.values[0], type);
                ret = _val;
                condition.op = _op;
            }
            return ret;
        }

        /// <summary>
        /// Formats a date for the active database. With truncateTime only the day is kept;
        /// otherwise seconds are kept as well, and milliseconds are dropped in both cases.
        /// </summary>
        public string ToSqlFormattedDate(DateTime dt, bool truncateTime = true)
        {
            // depending the the dsn we used a different date format
            string ret = string.Empty;
            if (truncateTime)
            {
                if (dsnType == DsnType.SQLSERVER)
                {
                    // use SQL92 syntax to be compatible with SQLServer 2012
                    ret = "CONVERT(DATETIME,'" + dt.ToString("yyyy-MM-dd") + "', 102)";
                }
                else
                {
                    // it is Oracle
                    ret = "TO_DATE('" + dt.ToString("yyyy-MM-dd") + "','YYYY-MM-DD')";
                }
            }
            else
            {
                if (dsnType == DsnType.SQLSERVER)
                {
                    ret = "CONVERT(DATETIME,'" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "', 102)";
                }
                else
                {
                    ret = "TO_DATE('" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "','YYYY-MM-DD HH24:MI:SS')";
                }
            }
            return ret;
        }

        /// <summary>
        /// Maps a relative keyword to the start of that period, using the local clock, and sets op
        /// to gte so the filter matches from that start onward. Unknown keywords throw BadRequest.
        /// </summary>
        public string GetIncludedDateValue(ref string op, string value)
        {
            DateTime dt = DateTime.Today;
            string ret = string.Empty;

            switch (value)
            {
                case "thishour":
                    dt = DateTime.Now;
                    // Removes minutes and seconds; leftover milliseconds vanish in the
                    // seconds-precision format, so 14:37:52 becomes 14:00:00.
                    dt = dt.AddMinutes(-dt.Minute)
                        .AddSeconds(-dt.Second);
                    ret = ToSqlFormattedDate(dt, false);
                    op = "gte";
                    break;
                case "today":
                    ret = ToSqlFormattedDate(dt, true);
                    op = "gte";
                    break;
                case "yesterday":
                    // Gives the start of yesterday with gte, so rows from today also match.
                    dt = dt.AddDays(-1);
                    ret = ToSqlFormattedDate(dt, true);
                    op = "gte";
                    break;
                case "thisweek":
                    DateTimeFormatInfo dfi = DateTimeFormatInfo.CurrentInfo;
                    int WeekNumber = dfi.Calendar.GetWeekOfYear(dt, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);
                    // Steps back to Monday: the expression parses as (-(6 + DayOfWeek)) % 7, so
                    // Monday gives 0, Wednesday gives -2 and Sunday gives -6.
                    int daysDiff = (-1 * (7 + ((int)dt.DayOfWeek - 1)) % 7);

                    DateTime dtWeekStart = dt.AddDays(daysDiff);
                    ret = ToSqlFormattedDate(dtWeekStart, true);
                    op = "gte";
                    break;
                case "thismonth":
                    DateTime dtMonthStart = dt.AddDays(1 - dt.Day);
                    ret = ToSqlFormattedDate(dtMonthStart, true);
                    op = "gte";
                    break;
                case "thisquarter":
                    // Month 5 gives quarter 2, which starts in month 4.
                    int Quarter = (dt.Month - 1) / 3 + 1;
                    DateTime dtQuarterStart = new DateTime(dt.Year, (Quarter - 1) * 3 + 1, 1);
                    ret = ToSqlFormattedDate(dtQuarterStart, true);
                    op = "gte";
                    break;
                case "thissemester":
                    DateTime dtSemesterStart = dt.Month <= 6 ? new DateTime(dt.Year, 1, 1): new DateTime(dt.Year, 7, 1);
                    ret = ToSqlFormattedDate(dtSemesterStart, true);
                    op = "gte";
                    break;
                case "thisyear":
                    // Subtracting DayOfYear - 1 days lands on the first day of the year.
                    DateTime dtYearStart = dt.AddDays(1 - dt.DayOfYear);
                    ret = ToSqlFormattedDate(dtYearStart, true);
                    op = "gte";
                    break;
                default:
                    throw new Exception("BadRequest");
            }
            return ret;
        }

        /// <summary>
        /// Subclasses return true for fields whose SQL comes entirely from GenerateCustomCondition,
        /// bypassing column mapping.
        /// </summary>
        public virtual bool isCustomCondition(string field)
        {
            return false;
        }
    }

    public static class DbFilterClause
    {
        /// <summary>
        /// Concatenates the clause of each condition; a null list yields an empty string, or
        /// nothing at all when no clause is produced.
        /// </summary>
        public static string ToString(List<FilterCondition> conditions, ISXSAFilter filter)
        {
            string ret = string.Empty;
            if (conditions != null) 
            {
                foreach (FilterCondition condition in conditions)
                {
                    ret += GenerateFilterCondition(condition, filter);
                }
            }
            // Only applies when at least one clause exists; Substring(4) drops the first " AND",
            // which is four characters.
            if (filter.withWhere && ret.Length > 5)
            {
                ret = ret.Substring(4);
                ret = " WHERE " + ret;
            }
            return ret;
        }

        // very important !
        // this function can throw an error if field is not correct
        // this can be a major security breach is Not handled !
        private static string GenerateFilterCondition(FilterCondition condition, ISXSAFilter filter)
        {
            // Validation runs before anything else, so an invalid field never reaches column
            // mapping or SQL generation.
            filter.Validate(condition);
            // sql server type
            SqlType type;
            string colName, template;

            if (filter.isCustomCondition(condition.field))
            {
                string customWhere = filter.GenerateCustomCondition(condition, true);                
                if (!string.IsNullOrEmpty(customWhere))
                {
                    return " AND " + customWhere;
                }
                else
                {                    
                    return string.Empty;
                }
            }

            (type, colName, template) = filter.ToDBColumn(condition);

            // now manage multi-key
            string[] keys = colName.Split('|');

            // Must run before the operator switch below, because it rewrites condition.op (eq to
            // in, date eq to gte). It also runs, and can throw, for ignored columns.
            string values = filter.GetSQLValues(condition, type);

            // test the IgnoreCondition
            if (keys.Length == 1 && keys[0] == "IgnoreThisCondition!")
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            // Several pipe-separated columns are ORed inside parentheses, so the column list a|b
            // with eq 5 gives (a=5 OR b=5).
            bool multikey = keys.Length > 1;
            if (multikey)
            {
                builder.Append("(");
            }
            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0) 
                {
                    builder.Append(" OR ");
                }
                string key = keys[i];
                switch (condition.op)
                {
                    case "eqdate":
                    case "eq":
                        // eqdate shares the eq rendering; the value null becomes IS NULL instead
                        // of an equality.
                        builder.Append(values!="null"?key + "=" + values : key + " IS NULL");
                        break;
                    case "neq":
                        // Inequality also matches NULL rows, since a plain <> comparison never
                        // does in SQL.
                        builder.Append(values != "null" ?("(" + key + "<>" + values +" OR "+ key + " IS NULL)"): key + " IS NOT NULL");
                        break;
                    case "in":
                        builder.Append(key + " IN " + values);
                        break;
                    case "notin":
                        // Like neq, NOT IN is widened to include NULL rows.
                        builder.Append("(" + key + " NOT IN " + values + " OR " + key + " IS NULL)");
                        break;
                    case "startswith":
                        builder.Append(key + " LIKE '" + values + "%'");
                        break;
                    case "endswith":
                        builder.Append(key + " LIKE '%" + values + "'");
                        break;
                    case "nendswith":
                        builder.Append(key + " NOT LIKE '%" + values + "'");
                        break;
                    case "contains":
                        builder.Append(key + " LIKE '%" + values + "%'");
                        break;
                    case "gt":
                        builder.Append(key + ">" + values);
                        break;
                    case "gte":
                        builder.Append(key + ">=" + values);
                        break;
                    case "lt":
                        builder.Append(key + "<" + values);
                        break;
                    case "lte":
                        builder.Append(key + "<=" + values);
                        break;
                    case "null":
                        // The rendered value follows the column name directly, separated by a
                        // space.
                        builder.Append(key + " " + values);
                        break;
                    case "isnull":
                        builder.Append(key + " IS NULL");
                        break;
                    case "isnotnull":
                        builder.Append(key + " IS NOT NULL");
                        break;
                    case "format":
                        // Here the column name is itself the format string, and the rendered value
                        // fills its {0} placeholder.
                        builder.Append(string.Format(key, values));
                        break;                    
                    default:
                        break;
                }
            }
            
            if (multikey)
            {
                builder.Append(")");
            }

            string ret = builder.ToString();

            // check for complex query
            if (!string.IsNullOrEmpty(template))
            {
                // The template wraps the whole clause, multi-key parentheses included, through its
                // {0} placeholder.
                ret = string.Format(template, ret);
            }

            return " AND " + ret;
        }

    }
}
