/*
 * Pairs an integer code with a desc string for IApifmtWorkType; code reads 0 and desc reads null
 * until they are assigned.
 */
namespace Belmemex.client.Public
{
    /// <summary>
    /// Work type 
    /// </summary>
    public class ApifmtWorkType : IApifmtWorkType
    {
        #region IApifmtWorkType
        public int code { get; set; }
        public string desc { get; set; }
        #endregion IApifmtWorkType

        #region Constructeur

        #endregion Constructeur

    }
}
