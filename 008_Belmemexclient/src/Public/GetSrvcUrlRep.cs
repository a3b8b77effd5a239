namespace Belmemex.client.Public
{
    // Enregistrement de type GetSrvcUrlRep
    public class GetSrvcUrlRep : IGetSrvcUrlRep
    {
        /// <summary>
        /// Class implementing IGetSrvcUrlRep, whose interface is not in this file. It holds the
        /// service URL returned by the server.
        /// </summary>
        public string? url { get; set; }
    }
}
