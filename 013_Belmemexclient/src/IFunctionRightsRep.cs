using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("5C15C1D5-AC68-4548-B384-1EB5A29CF22D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IFunctionRightsRep
    {
        [DispId(1610743808)]
        object functions
        {
            get; set;
        }

    }
}
