using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace Belmemex.client
{
	/// <summary>
	/// Json file reader
	/// </summary>
	[Guid("8EBE027B-1910-42A3-95B7-D6AE3DA266B3")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FCSAPI.JSONREADER")]
	public class FcsJsonReader: IDalroTorReader
	{
		private JsonTextReader m_oReader;

		public void JsonFile(String p_strFilePath)
		{
			JsonClose();
			m_oReader = new JsonTextReader(new StreamReader(p_strFilePath));
		}

		public Boolean JsonRead()
		{
			return m_oReader != null && m_oReader.Read();
		}

		public String JsonTokenType()
		{
			return m_oReader?.TokenType.ToString();
		}

		public String JsonValue()
		{
			return Convert.ToString(m_oReader?.Value, CultureInfo.InvariantCulture);
		}

		public void JsonClose()
		{
			m_oReader?.Close();
			m_oReader = null;
		}
	}
}
