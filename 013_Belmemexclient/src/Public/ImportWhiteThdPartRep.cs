namespace Belmemex.client.Public
{
	/// <summary>
	/// This method launches an import of a third party file.<br/>
	/// This method is available in version 5.3.000, but this method is deprecated in version 6.5.0. The notion of site is not suppored in this version, the method ImportWhiteThdPart must be used in version 6.5.0 and above.
	/// </summary>
	public class ImportWhiteThdPartRep : IImportWhiteThdPartRep
	{
		/// <summary>
		/// The number of third parties created<br />
		/// </summary>
		public int nbofcrea { get; set; }

		/// <summary>
		/// The number of third parties modified<br />
		/// </summary>
		public int nbofmod { get; set; }

		/// <summary>
		/// This method launches an import of a third party file.<br/>
		/// This method is available in version 5.3.000, but this method is deprecated in version 6.5.0. The notion of site is not suppored in this version, the method ImportWhiteThdPart must be used in version 6.5.0 and above.<br />
		/// </summary>
		public ImportWhiteThdPartRep()
		{
		}
	}
}
