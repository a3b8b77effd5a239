/*
 * Holds an enddate string for ILicenseCreateRep; it is text rather than a date type, so callers
 * parse it.
 */
namespace Belmemex.client.Public
{
    /// <summary>
    /// License creation response 
    /// </summary>
    public class LicenseCreateRep : ILicenseCreateRep
    {
        #region ILicenseCreateRep
        public string enddate { get; set; }
        #endregion ILicenseCreateRep

        #region Constructeur

        #endregion Constructeur

    }
}
