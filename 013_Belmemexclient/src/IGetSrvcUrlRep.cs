using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("CCD9BE77-E96D-4BD4-8344-277152FCAD30")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IGetSrvcUrlRep
    {
        [DispId(1610743808)]
        string url
        {
            get; set;
        }

    }
}
