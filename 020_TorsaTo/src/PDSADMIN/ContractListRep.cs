using static TorsaTo.SIGN;
using System.Collections.Generic;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: ContractListRep</para>
    /// <para>Description: Response holding the list of contracts.</para>
    /// </summary>
    public class ContractListRep : ErrorRep
    {
        /// <summary>
        /// Contracts returned on success; error carries failure details.
        /// </summary>
        public List<ContractItem> list { get; set; }
    }
}
