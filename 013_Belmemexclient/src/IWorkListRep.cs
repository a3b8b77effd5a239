using System.Runtime.InteropServices;

namespace Belmemex.client
{
    /// <summary>
    /// COM identity as declared in the second copy (008 fcs_client.cs).
    /// </summary>
    [Guid("16EE820B-A468-473E-86C3-9EBAFE0CA08E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IWorkListRep
    {
        [DispId(1610743808)]
        object works
        {
            get; set;
        }

    }
}
