using System;
using System.Runtime.InteropServices;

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
		public void JsonFile(String p_strFilePath)
		{
		}

		public Boolean JsonRead()
		{
			return false;
		}

		public String JsonTokenType()
		{
			return null;
		}

		public String JsonValue()
		{
			return null;
		}

		public void JsonClose()
		{
		}
	}
}
