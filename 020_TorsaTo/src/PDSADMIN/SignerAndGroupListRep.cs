using System.Collections.Generic;
using static TorsaTo.SIGN;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: SignerAndGroupListRep</para>
    /// <para>Description: Response implementation for the web method 'SignerAndGroupList'.</para>
    /// </summary>
    public class SignerAndGroupListRep : ErrorRep
    {
        /// <summary>
        /// Signer aliases; the groups list holds each group with its members.
        /// </summary>
        public List<string> signers { get; set; }
        public List<GroupSignersItem> groups { get; set; }
    }
}
