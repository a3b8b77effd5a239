using System.Collections;

namespace DTSBANKSTATEMENT
{
	/// <summary>
	/// Assure l'implémentation d'une transaction en ADODB
	/// </summary>
	public class DBATransaction
	{
		private int nburgentcy;
		private bool bHasRows;
		public string sinstruction;
		public ADODB.Connection oConnection;
		public ADODB.Recordset oRs;
        public ArrayList sError;

		/// <summary>
		/// Constructeur-Parametre(ADODB.connection)
		/// </summary>
		/// <param name="p_oConnection">ADODB.Connection</param>
		public DBATransaction(ADODB.Connection p_oConnection)
		{
			oConnection = p_oConnection;
			nburgentcy = 0;
            // Slots 0 and 1 hold the status labels; the three empty slots keep the list at five
            // entries so later indexes stay in range.
            sError = new ArrayList() {"Success","Error","","",""};  
		}

		/// <summary>
		/// Destructeur
		/// </summary>
		~DBATransaction()
		{
            if (oRs != null)
            {
                // Closing a recordset whose State is 0 (closed) raises an error, so only an open
                // one is closed.
                if (oRs.State != 0)
                    oRs.Close();

                oRs = null;
            }

			// Only the reference is dropped; the connection belongs to the caller and is never
			// closed here.
			if (oConnection != null)
				oConnection = null;
		}

		#region Propriétés

		/// <summary>
		/// lecture seule: indique si le dernier select a ramené au moins une ligne
		/// </summary>
		public bool HasRows
		{
			get{return bHasRows;}
		}

		#endregion

		#region Méthodes

		/// <summary>
		/// récupère l'objet ADODB.Connection En Cours
		/// </summary>
		/// <returns>ADODB.Connection</returns>
		public ADODB.Connection getConnection()
		{
			return oConnection;
		}

        #endregion
    }
}
