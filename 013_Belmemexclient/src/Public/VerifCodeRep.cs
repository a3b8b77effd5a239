namespace Belmemex.client.Public
{
    /// <summary>
    /// Verification code response
    /// </summary>
    public class VerifCodeRep : IVerifCodeRep
    {
        #region IVerifCodeRep
        /// <summary>        
        /// T:"true" F:"false"
        /// </summary>
        public string valid { get; set; }

        #endregion IVerifCodeRep

        #region Constructeur

        #endregion Constructeur

    }
}
