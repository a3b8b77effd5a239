using System;
using System.Collections.Generic;


namespace Belmemex.client.Public
{
	/// <summary>
	/// This method provides the currencies list.
	/// </summary>
	public class CurrencyListRep : ICurrencyListRep
	{
		/// <summary>
		/// List of currencies<br/>
		/// Type: Belmemex.client.Public.Currency[]
		/// </summary>
		public object currencies { get; set; } // COM-Visible type is : Belmemex.client.Public.Currency[]
		/// <summary>
		/// This method provides the currencies list.<br/>
		/// </summary>
		public CurrencyListRep()
		{
		}
	}
}
