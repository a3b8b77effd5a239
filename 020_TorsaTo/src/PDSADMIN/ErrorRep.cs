namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: ErrorRep</para>
    /// <para>Description: Base response carrying the error information.</para>
    /// </summary>
    public class ErrorRep
    {
        /// <summary>
        /// Error details shared by every response type that derives from this class.
        /// </summary>
        public SIGN.Erreur error { get; set; }
    }
}
