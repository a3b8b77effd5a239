namespace TorsaTo
{
    /// <summary>
    /// Class defining DT server services.
    /// </summary>
    public partial class TRANSPORT : ITRANSPORT
    {
    }
}
