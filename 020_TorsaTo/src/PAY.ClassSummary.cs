using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace TorsaTo
{
    #region PAY

    ///<summary>
    /// Classe PAY.svc fournissant les services spécifique à DTS PAYMENT.
    /// </summary>
    public partial class PAY : IPAY
    {
        #region Variables globales
        #endregion Variables globales
    }
    #endregion PAY
}
