namespace Belmemex.client.Public
{
	/// <summary>
	/// This method returns the value of the encryption key
	/// </summary>
	public class CryptKeyGetRep : ICryptKeyGetRep
	{
		/// <summary>
		/// The value of the encryption key.<br />
		/// <b> When executed on a cluster, this method will not return any value, the use of the static PublicCryptKey property is recommended in this situation.</b>
		/// </summary>
		public string cryptkey { get; set; }

		/// <summary>
		/// This method returns the value of the encryption key<br />
		/// </summary>
		public CryptKeyGetRep()
		{
		}
	}
}
