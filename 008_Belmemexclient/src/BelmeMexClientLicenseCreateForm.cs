using System;
using System.Windows.Forms;

namespace Belmemex.client
{
	internal partial class BelmeMexClientLicenseCreateForm : Form
	{
		/// <summary>
		/// A combo box item. ToString returns Name, so the list shows Name while Key stays hidden.
		/// </summary>
		private class Format
		{
			public String Name;
			public String Key;

			public override String ToString()
			{
				return Name;
			}
		}
		
		public Boolean LicenseError { get; set; }

		/// <summary>
		/// This is the standard designer disposal.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
