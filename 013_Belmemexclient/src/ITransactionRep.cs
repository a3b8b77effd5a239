/*
 * Exposes a transaction reply to COM callers, combining two strings, a decimal amount, a nested
 * StatusTrnRep value and a LocData value.
 */
using Belmemex.client.Public;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("AD9428E8-C772-4FC4-8966-68E5137241AD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITransactionRep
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
        decimal amounttrn
        {
            get; set;
        }
        /// <summary>
        /// Typed as the StatusTrnRep class rather than an interface, so any value assigned must be
        /// that class or a subclass.
        /// </summary>
        [DispId(1610743814)]
        StatusTrnRep statustrn
        {
            get; set;
        }
        [DispId(1610743816)]
        LocData afstate
        {
            get; set;
        }

    }
}
