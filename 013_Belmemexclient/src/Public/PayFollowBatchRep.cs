/*
 * Carries three strings for IPayFollowBatchRep: idjob, filepath and message. The idjob is text
 * rather than a number, and all three start null until assigned.
 */
namespace Belmemex.client.Public
{
    /// <summary>
    /// Batch status response 
    /// </summary>
    public class PayFollowBatchRep : IPayFollowBatchRep
    {
        #region IPayFollowBatchRep
        public string idjob { get; set; }
        public string filepath { get; set; }
        public string message { get; set; }
        #endregion IPayFollowBatchRep

        #region Constructeur

        #endregion Constructeur
    }
}
