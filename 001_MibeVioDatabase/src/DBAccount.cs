using System;
using remoteclient;

namespace MibeVio.Database
{
	/// <summary>	A database login: name, password and how it signs in (Windows or DBMS). </summary>
	public class DBAccount
	{
		public DBAccount(string name, string password, enAuthorizationType authorizationType)
		{
			Name				= name;
			Password			= password;
			AuthorizationType	= authorizationType;
		}

		public string Name { get; set; }

		public string Password { get; set; }

		public enAuthorizationType AuthorizationType { get; set; }

		/// <summary>	Windows accounts sign in with integrated security. </summary>
		public bool LoginSecure
		{
			get { return enAuthorizationType.enAuthtypeWindows == AuthorizationType; }
		}

		/// <summary>	Set for the account the properties hold as DBA (server administration). </summary>
		public bool IsDBA { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
