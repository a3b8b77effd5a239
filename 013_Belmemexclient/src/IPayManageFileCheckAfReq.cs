using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("12DC27A2-79A4-43AD-84C0-9406EB1347C8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPayManageFileCheckAfReq
    {
        [DispId(1610743808)]
        string fileid
        {
            get; set;
        }

    }
}
