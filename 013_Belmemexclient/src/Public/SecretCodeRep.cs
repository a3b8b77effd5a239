/*
 * Holds two strings for ISecretCodeRep, secretcode and secretqrcode; this class applies no
 * encoding or checks to either one.
 */
namespace Belmemex.client.Public
{
    /// <summary>
    /// Secret code response 
    /// </summary>
    public class SecretCodeRep : ISecretCodeRep
    {
        #region ISecretCodeRep
        public string secretcode { get; set; }
        public string secretqrcode { get; set; }
        #endregion ISecretCodeRep

        #region Constructeur

        #endregion Constructeur

    }
}
