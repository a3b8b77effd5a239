using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("D74B7FD2-D97C-4C6A-BA9A-B72851A68A74")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IParamsInfosForClintRep
    {
        [DispId(1610743808)]
        string infos
        {
            get; set;
        }

    }
}
