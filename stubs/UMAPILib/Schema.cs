// Stand-in for the schema helpers of the UMAPILib COM library: table/column names of the UM tables
// the callers name, and SQLDate, the date literal for a workgroup's database.
using System;

namespace UMAPILib
{
    public class Schema
    {
        public class TBL_UMAPI_USERS
        {
            public const string Name = "UM_USERS";
            public const string COL_USER_CODE = "USER_CODE";

            public class COL_LANG_VALUES
            {
                public const string LANG_UNDEFINED = "";
            }
        }

        public class TBL_XL_CONFIGURATION
        {
            public const string Name = "XL_CONFIGURATION";
        }

        /// <summary>
        /// Date literal for SQL run on the workgroup's database: the ODBC escape {ts '...'} on
        /// SQL Server style databases, TO_DATE on Oracle ones.
        /// </summary>
        public static string SQLDate(DateTime p_dDate, string p_strWorkgroup)
        {
            string l_strDate = p_dDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            if (BaseObject.IsOracle(UmDb.WorkgroupConnection(p_strWorkgroup)))
                return string.Format("TO_DATE('{0}', 'YYYY-MM-DD HH24:MI:SS')", l_strDate);
            return string.Format("{{ts '{0}'}}", l_strDate);
        }
    }
}
