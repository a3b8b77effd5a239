using System;
using System.Diagnostics;

namespace MibeVio.Database
{
	/// <summary>	Runs a script of a model operation against the database with an account. </summary>
	public abstract class ScriptInterpreter
	{
		public abstract void Execute(Script script, DatabaseProperties databaseProperties, DBAccount dbAccount);

		/// <summary>	Runs the program and fails with its output when it exits with an error. </summary>
		protected static void Run(string program, string arguments, string shownArguments)
		{
			BLEDatabase.history.InfoFormat("Run {0} {1}", program, shownArguments);
			ProcessStartInfo startInfo = new ProcessStartInfo(program, arguments);
			startInfo.UseShellExecute			= false;
			startInfo.RedirectStandardOutput	= true;
			startInfo.RedirectStandardError		= true;
			startInfo.CreateNoWindow			= true;
			using (Process process = Process.Start(startInfo))
			{
				string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				process.WaitForExit();
				BLEDatabase.history.Debug(output);
				if (process.ExitCode != 0)
					throw new BLEDatabaseException(__BLEDatabaseExceptions._ScriptFailed, new object[] { System.IO.Path.GetFileName(program), process.ExitCode }, output);
			}
		}

		protected static string Quote(string value)
		{
			return "\"" + (value ?? "").Replace("\"", "\\\"") + "\"";
		}
	}

	/// <summary>	SQL Server scripts run by sqlcmd, stopping at the first error. </summary>
	public class ScriptInterpreterSqlCmd : ScriptInterpreter
	{
		public override void Execute(Script script, DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			string target = string.Format("-S {0} -d {1} -b -I -i {2}", Quote(databaseProperties.Datasource), Quote(databaseProperties.InitialCatalog), Quote(script.Path));
			if (dbAccount.LoginSecure)
				Run("sqlcmd", target + " -E", target + " -E");
			else
				Run("sqlcmd", target + " -U " + Quote(dbAccount.Name) + " -P " + Quote(dbAccount.Password), target + " -U " + dbAccount.Name);
		}
	}

	/// <summary>	Oracle scripts run by sqlplus, stopping at the first error. </summary>
	public class ScriptInterpreterSqlPlus : ScriptInterpreter
	{
		public override void Execute(Script script, DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			string logon = dbAccount.LoginSecure ? "/" : dbAccount.Name + "/" + dbAccount.Password;
			Run("sqlplus", "-L -S " + Quote(logon + "@" + databaseProperties.Datasource) + " @" + Quote(script.Path), dbAccount.Name + "@" + databaseProperties.Datasource + " @" + script.FileName);
		}
	}

	/// <summary>	A product tool run with the server, database and account as arguments after its own. </summary>
	public class ScriptInterpreterCustomTool : ScriptInterpreter
	{
		public override void Execute(Script script, DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			ScriptModelCustomTool tool = script as ScriptModelCustomTool;
			string arguments = (tool != null ? tool.Arguments + " " : "") + Quote(databaseProperties.Datasource) + " " + Quote(databaseProperties.InitialCatalog) + " " + Quote(dbAccount.Name);
			Run(script.Path, arguments + " " + Quote(dbAccount.Password), arguments);
		}
	}
}
