/*
 * Exposes a transaction request to late-bound COM clients as three read-write strings plus a
 * decimal amount.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("8AA43577-94E0-4AC0-A70B-28027E46CC0D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITransactionReq
    {
        [DispId(1610743808)]
        string reftrn
        {
            get; set;
        }
        [DispId(1610743810)]
        string cptetrn
        {
            get; set;
        }
        [DispId(1610743812)]
        string typetrn
        {
            get; set;
        }
        /// <summary>
        /// The amount is decimal rather than floating point, so values keep exact base-ten digits.
        /// </summary>
        [DispId(1610743814)]
        decimal amounttrn
        {
            get; set;
        }

    }
}
