namespace Belmemex.client.Public
{
    /// <summary>
    /// Public class data in table element
    /// </summary>
    public class StatusTrnRep : IStatusTrnRep
    {
        #region ItransactionRep

        /// <summary>
        /// displayed status
        /// </summary>
        public LocData label { get; set; }

        /// <summary>
        /// date serialized 
        /// </summary>
        public string date { get; set; }

        /// <summary>
        /// BCP id (A1FORMAT)
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// addinfo localized
        /// </summary>
        public LocData addinfo { get; set; }

        #endregion ItransactionRep


        /// <summary>
        /// A parameterless constructor lets the JSON library create the object before setting its
        /// properties.
        /// </summary>
        public StatusTrnRep()
        {

        }
    }
}
