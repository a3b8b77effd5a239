/*
 * Public-field data holders with no logic. BBVAES_REQUEST and BBVAES_RESPONSE each pair the same
 * BBVAES_RESULT type (an integer code, an info text and an internal code string) with a data
 * object of their own.
 */
namespace DORTAREN.BANKAPISTRUCTURE
{
	public class BBVAES_TOKEN
	{
		public string access_token;
		public string token_type;
		public string refresh_token;
		public int expires_in;
		public string scope;
		public int refresh_expires_in;
	}

	public class BBVAES_RESULT
	{
		public int code;
		public string info;
		public string internal_code;
	}


	public class BBVAES_REQUEST_DATA
	{
		public string ticket;
		public string token;
		public string otp_url;
	}

	public class BBVAES_REQUEST
	{
		public BBVAES_RESULT result;
		public BBVAES_REQUEST_DATA data;
	}

	public class BBVAES_RESPONSE_DATA
	{
		public string id;
		public string operationType;
		public bool sepa;
	}

	public class BBVAES_RESPONSE
	{
		public BBVAES_RESULT result;
		public BBVAES_RESPONSE_DATA data;
	}
}
