/*
 * Writes information and error messages to the Windows Event Log under a log named
 * XRTSolutionServices, with one event source per logger. Four shared static loggers are built when
 * the class is first used, and each write goes through that logger's own EventLog. A failed write
 * is reported to the Application log instead of being raised.
 */
using System;
using System.Diagnostics;

/**
 * <summary>Class intercepting the logs and writing them to the Event Viewer</summary>
 */
namespace TorsaTo
{
    public class XRTSolutionServicesEventLogger
    {

        /****************************************************/
        //             XRTSolutionServicesEventLogger       //
        /****************************************************/
        public XRTSolutionServicesEventLogger(string logSource)
        {
            // The source is registered only when missing, so later loggers with the same name
            // reuse it.
            if (!(EventLog.SourceExists(logSource)))
            {
                EventLog.CreateEventSource(logSource, "XRTSolutionServices");
            }

            // m_eventLog already exists here because field initializers run before the constructor
            // body.
            m_eventLog.Source = logSource;
            m_eventLog.Log = "XRTSolutionServices";
        }

        /****************************************************/
        //                   XRTSolutionServicesEventLogger //
        /****************************************************/
        ~XRTSolutionServicesEventLogger()
        {
            m_eventLog.Dispose();
        }

        /****************************************************/
        //                              WriteLogInfo        //
        /****************************************************/
        public void WriteLogInfo(string message)
        {
            try
            {
                m_eventLog.WriteEntry(message, EventLogEntryType.Information);
            }
            catch (Exception e)
            {
                // The fallback has no catch of its own, so if the Application log write also
                // fails, that exception leaves WriteLogInfo.
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    eventLog.WriteEntry("XRTSolutionServicesEventLogger Error 1 [" + e.Message + "]", EventLogEntryType.Error);
                }
            }
        }

        /****************************************************/
        //                                WriteLogError     //
        /****************************************************/
        public void WriteLogError(string message)
        {
            try
            {
                m_eventLog.WriteEntry(message, EventLogEntryType.Error);
            }
            catch (Exception e)
            {
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    // The "Error 2" tag marks a failed error write, which sets it apart from the
                    // "Error 1" fallback in WriteLogInfo.
                    eventLog.WriteEntry("XRTSolutionServicesEventLogger Error 2 [" + e.Message + "]", EventLogEntryType.Error);
                }
            }
        }

        private EventLog m_eventLog = new EventLog();
        /// <summary>
        /// These run in the order written during type initialization, and each one checks for its
        /// source and may create it.
        /// </summary>
        public static XRTSolutionServicesEventLogger AfLog = new XRTSolutionServicesEventLogger("Sage_Antifraude");
        public static XRTSolutionServicesEventLogger PayLog = new XRTSolutionServicesEventLogger("Sage_Payment");
        public static XRTSolutionServicesEventLogger BkStmtLog = new XRTSolutionServicesEventLogger("Sage_BankStatement");
        public static XRTSolutionServicesEventLogger TrsprtLog = new XRTSolutionServicesEventLogger("Sage_Transport");
    }

}
