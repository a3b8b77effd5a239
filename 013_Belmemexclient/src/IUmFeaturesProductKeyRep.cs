using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("4FBC6B28-05FA-4DCA-916A-4A51A4395C4F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IUmFeaturesProductKeyRep
    {
        [DispId(1610743808)]
        string featuresproductkey
        {
            get; set;
        }

    }
}
