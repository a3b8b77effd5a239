using System;
using System.IO;

namespace MibeVio.Database
{
	/// <summary>	A script file of a model operation. </summary>
	public class Script
	{
		public Script(string path)
		{
			Path = path;
		}

		public string Path { get; private set; }

		public string FileName
		{
			get { return System.IO.Path.GetFileName(Path); }
		}

		/// <summary>	The version a model script brings: the part after the first "_" of PREFIX_1.2.sql. </summary>
		public string Version
		{
			get
			{
				string name = System.IO.Path.GetFileNameWithoutExtension(Path);
				int underscore = name.IndexOf('_');
				return underscore < 0 ? "" : name.Substring(underscore + 1);
			}
		}

		/// <summary>	Set when the audit shows the script ran already, or once it has run. </summary>
		public bool WasExecuted { get; set; }

		public override string ToString()
		{
			return FileName;
		}
	}

	/// <summary>	A step of a model operation run by a product tool (an executable) rather than a SQL script. </summary>
	public class ScriptModelCustomTool : Script
	{
		public ScriptModelCustomTool(string path, string arguments) : base(path)
		{
			Arguments = arguments;
		}

		public string Arguments { get; private set; }
	}
}
