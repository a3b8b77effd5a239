/*
 * Holds three strings, location, code and guid, with no logic.
 */
namespace DORTAREN.BANKAPISTRUCTURE
{
	public class NATIXIS_VALIDMESS
	{
		public string location;
		public string code;
		public string guid;
	}

}
