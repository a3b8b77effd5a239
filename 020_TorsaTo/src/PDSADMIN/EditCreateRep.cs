using static TorsaTo.SIGN;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: EditCreateRep</para>
    /// <para>Description: Response implementation for the web method 'EditCreate'.</para>
    /// </summary>
    public class EditCreateRep : ErrorRep
    {
        /// <summary>
        /// Handle of the created edition, later passed back in the guid of EditGetReq.
        /// </summary>
        public string guid { get; set; }
        public string refreshtime { get; set; }
    }
}
