using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("512E9B32-A3EB-4C81-9F7C-938077B96137")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IGenerateTokenReq
    {
        [DispId(1610743808)]
        string username
        {
            get; set;
        }

    }
}
