using System.Runtime.InteropServices;

namespace Belmemex.client
{
    /// <summary>
    /// COM identity as declared in the second copy (008 fcs_client.cs).
    /// </summary>
    [Guid("48F6133C-704B-492A-AF7A-64329FAE0364")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IWorkgroupListNtReq
    {
        [DispId(1610743808)]
        string user
        {
            get; set;
        }

    }
}
