using System;


namespace Belmemex.client
{
    // FCS Log
    public class CsFileLog
    {
        /// <summary>
        /// A flat record of one script run's log: timing, files, parameters and counts. It has no
        /// behaviour of its own.
        /// </summary>
        public String LogFileAddress { get; set; }
        public DateTime TimeStampStart { get; set; }
        public String ProcessName { get; set; }
        public String ScriptName { get; set; }
        public String ProcessVersion { get; set; }
        public String FileIn { get; set; }
        public String FileOut { get; set; }
        public String ScriptParameters { get; set; }
        public Boolean Done { get; set; }
        public Int64 NbofStatements { get; set; }
        public Int64 NbofEntries { get; set; }
        /// <summary>
        /// ElapsedTime is stored separately and is not computed from the start and end timestamps.
        /// </summary>
        public TimeSpan ElapsedTime { get; set; }
        public DateTime TimeStampEnd { get; set; }
    }

    // FCS Log Error
    public class CsFileLogError
    {
        /// <summary>
        /// Error details that go with a run log.
        /// </summary>
        public String ErrorCode { get; set; }
        public String ErrorString { get; set; }
        public String ErrorMessage { get; set; }
    }
}
