namespace Belmemex.client.Public
{
    /// <summary>
    /// Public class data in table element
    /// </summary>
    public class TransactionRep : ITransactionRep
    {
        #region ItransactionRep

        /// <summary>
        /// reference trn
        /// </summary>
        public string reftrn { get; set; }

        /// <summary>
        /// cpte trn
        /// </summary>
        public string cptetrn { get; set; }

        /// <summary>
        /// amount trn
        /// </summary>
        public decimal amounttrn { get; set; }

        /// <summary>
        /// status trn
        /// </summary>
        public StatusTrnRep statustrn { get; set; }

        /// <summary>
        /// afstate localized
        /// </summary>
        public LocData afstate { get; set; }

        #endregion ItransactionRep


        /// <summary>
        /// A parameterless constructor lets the JSON library create the object before setting its
        /// properties.
        /// </summary>
        public TransactionRep()
        {

        }
    }
}
