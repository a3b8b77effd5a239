using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("4A761F51-4933-4F52-B688-1430C874CD35")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IProductRightsRep
    {
        [DispId(1610743808)]
        object functions
        {
            get; set;
        }

    }
}
