using System;
using System.IO;
using System.Text;

namespace MibeVio.Database
{
	/// <summary>
	/// The batch file install.cmd of a package folder, run by hand where the console cannot run the
	/// steps itself; each product adds its lines.
	/// </summary>
	public class InstallBatch
	{
		public const string FileName = "install.cmd";

		private readonly StreamWriter writer;

		/// <summary>	Opens the batch of the folder, adding to it when it exists. </summary>
		public InstallBatch(string packageDirectory)
		{
			string path = packageDirectory + @"\" + FileName;
			bool exists = File.Exists(path);
			writer = new StreamWriter(path, true, Encoding.GetEncoding(1252));
			if (!exists)
			{
				writer.WriteLine("@echo off");
				writer.WriteLine("cd /d \"%~dp0\"");
			}
		}

		public void WriteLine(string line)
		{
			writer.WriteLine(line);
		}

		public void WriteLine(string format, params object[] args)
		{
			writer.WriteLine(format, args);
		}

		public void Close()
		{
			writer.Close();
		}
	}
}
