using static TorsaTo.SIGN;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: IsAliasPermittedRep</para>
    /// <para>Description: Response implementation for the web method 'IsAliasAddPermitted'.</para>
    /// </summary>
    public class IsAliasPermittedRep : ErrorRep
    {
        /// <summary>
        /// Whether the alias in toadd may be added for the requested permission type.
        /// </summary>
        public bool allowed { get; set; }
    }
}
