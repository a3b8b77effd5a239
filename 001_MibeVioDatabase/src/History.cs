using System;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace MibeVio.Database
{
	/// <summary>
	/// The shared history log of the database operations (logger named after this class). Its
	/// entries are also kept by the memory appender "DatabaseAppender" that the console's log view
	/// reads.
	/// </summary>
	public class History
	{
		public const string AppenderName = "DatabaseAppender";

		private readonly ILog log = LogManager.GetLogger(typeof(History));

		public History()
		{
			Logger logger = (Logger)log.Logger;
			if (logger.GetAppender(AppenderName) == null)
			{
				MemoryAppender appender = new MemoryAppender();
				appender.Name = AppenderName;
				appender.Layout = new PatternLayout("%date %-5level %message%newline");
				appender.ActivateOptions();
				logger.AddAppender(appender);
				logger.Repository.Configured = true;
			}
		}

		/// <summary>	The entries kept for the log view. </summary>
		public log4net.Core.LoggingEvent[] Entries
		{
			get { return ((MemoryAppender)((Logger)log.Logger).GetAppender(AppenderName)).GetEvents(); }
		}

		public void Debug(string message)										{ log.Debug(message); }
		public void Info(string message)										{ log.Info(message); }
		public void Error(string message, Exception e)							{ log.Error(message, e); }
		public void DebugFormat(string format, params object[] args)			{ log.DebugFormat(format, args); }
		public void InfoFormat(string format, params object[] args)				{ log.InfoFormat(format, args); }
		public void ErrorFormat(string format, params object[] args)			{ log.ErrorFormat(format, args); }
		public void ErrorFormat(Exception e, string format, params object[] args)	{ log.Error(string.Format(format, args), e); }
	}
}
