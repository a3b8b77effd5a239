using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("B1E03A90-8A46-48DD-82EB-1865301B2B6A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ILicenseDetailsRep
    {
        [DispId(1610743808)]
        object features
        {
            get; set;
        }

    }
}
