using System.Collections.Generic;

namespace CYVOVO
{
    /// <summary>
    /// Reply of the SG token endpoint (client_credentials grant). Field names are the JSON names.
    /// </summary>
    class SG_TOKEN
    {
        public string access_token;
    }

    /// <summary>
    /// Error document returned by the SG API on a non-2xx status.
    /// </summary>
    class SG_ERROR
    {
        public string title;
        public int status;
        public string detail;
    }

    /// <summary>
    /// Reply of the intraday report search: the ids of the reports in the time window.
    /// </summary>
    class SG_REPORTS
    {
        public List<SG_REPORT> reports;
    }

    class SG_REPORT
    {
        public string reportId;
    }
}
