using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("D4F4F631-83B6-454F-8E94-A6FACF430A12")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IOdbcTextSeparatorRep
    {
        [DispId(1610743808)]
        string separator
        {
            get; set;
        }

    }
}
