/*
 * Public-field token holder with no logic, including a jwt string.
 */
namespace DORTAREN.BANKAPISTRUCTURE
{
	public class NATIXIS_TOKEN
	{
		public string access_token;
		public string token_type;
		public int expires_in;
		public string scope;
		public string jwt;
	}

}
