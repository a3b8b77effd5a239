using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("C16CEA36-33A0-47AC-895D-C1C35ADB899C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IVerifCodeReq
    {
        [DispId(1610743808)]
        string twoauthcode
        {
            get; set;
        }

    }
}
