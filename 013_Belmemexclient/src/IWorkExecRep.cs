using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("2E97436F-E19C-4CF8-867A-4BCE4891E4FE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IWorkExecRep
    {
        [DispId(1610743808)]
        string trace
        {
            get; set;
        }

    }
}
