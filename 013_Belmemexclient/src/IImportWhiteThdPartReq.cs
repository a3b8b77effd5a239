using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("4C2DFDF4-0C07-4077-8E41-FF16B31D48C2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IImportWhiteThdPartReq
    {
        [DispId(1610743808)]
        string filepath
        {
            get; set;
        }

    }
}
