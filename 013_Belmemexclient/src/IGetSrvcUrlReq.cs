using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("E28C670C-0CCA-4243-A124-29A7A38A6EEE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IGetSrvcUrlReq
    {
        [DispId(1610743808)]
        string type
        {
            get; set;
        }

    }
}
