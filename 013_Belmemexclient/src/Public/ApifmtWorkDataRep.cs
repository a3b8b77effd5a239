/*
 * Wraps a single WorkList in the work property; it stays null until set, since nothing here
 * creates it.
 */
namespace Belmemex.client.Public
{
    /// <summary>
    /// Work data response 
    /// </summary>
    public class ApifmtWorkDataRep : IApifmtWorkDataRep
    {
        #region IApifmtWorkDataRep
        public WorkList work { get; set; }
        #endregion IApifmtWorkDataRep

        #region Constructeur

        #endregion Constructeur

    }
}
