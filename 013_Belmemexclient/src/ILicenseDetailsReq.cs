using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("CE554A30-AF75-43FF-80C5-CA7A156DD6DD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ILicenseDetailsReq
    {
        [DispId(1610743808)]
        string product
        {
            get; set;
        }

    }
}
