/*
 * Plain data holders with no logic. CsFileLog describes one run of a process or script: its log
 * file location, input and output files, parameters, version, counters, completion flag, and
 * start, end and elapsed times. CsFileLogError holds an error's code, short string and message.
 */
using System;

namespace Belmemex.client
{
    public class CsFileLog
    {
        public string LogFileAddress { get; set; }
        public DateTime TimeStampStart { get; set; }
        public string ProcessName { get; set; }
        public string ScriptName { get; set; }
        public string ProcessVersion { get; set; }
        public string FileIn { get; set; }
        public string FileOut { get; set; }
        public string ScriptParameters { get; set; }
        public bool Done { get; set; }
        public long NbofStatements { get; set; }
        public long NbofEntries { get; set; }
        public TimeSpan ElapsedTime { get; set; }
        public DateTime TimeStampEnd { get; set; }

    }
    public class CsFileLogError
    {
        public string ErrorCode { get; set; }
        public string ErrorString { get; set; }
        public string ErrorMessage { get; set; }

    }
}
