using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("0F81360F-51A4-45AE-8A3A-747ECDF9E4F1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ICryptKeySetReq
    {
        [DispId(1610743808)]
        string cryptkey
        {
            get; set;
        }

    }
}
