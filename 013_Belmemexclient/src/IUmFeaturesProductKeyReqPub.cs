using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("2C560FBF-9EC3-4C7B-ABE1-C251D7F7DB16")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IUmFeaturesProductKeyReqPub
    {
        [DispId(1610743808)]
        SchemaProductID productkey
        {
            get; set;
        }

    }
}
