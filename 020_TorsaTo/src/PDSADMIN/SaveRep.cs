using static TorsaTo.SIGN;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: SaveRep</para>
    /// <para>Description: Basic response implementation for all the save web methods.</para>
    /// </summary>
    public class SaveRep : ErrorRep
    {
    }
}
