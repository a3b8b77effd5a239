/*
 * Holds one connectionstring value for IConnectionStringRep; the class neither validates nor
 * parses it, and it starts null.
 */
namespace Belmemex.client.Public
{
    /// <summary>
    /// Connection string response 
    /// </summary>
    public class ConnectionStringRep : IConnectionStringRep
    {
        #region IConnectionStringRep
        public string connectionstring { get; set; }
        #endregion IConnectionStringRep

        #region Constructeur

        #endregion Constructeur

    }
}
