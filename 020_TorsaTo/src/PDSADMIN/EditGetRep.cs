using static TorsaTo.SIGN;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: EditGetRep</para>
    /// <para>Description: Response implementation for the web method 'EditGet'.</para>
    /// </summary>
    public class EditGetRep : ErrorRep
    {
        /// <summary>
        /// Content of the edition identified by the request guid.
        /// </summary>
        public string filecontent { get; set; }
    }    
}
