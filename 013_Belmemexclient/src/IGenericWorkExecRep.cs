using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("8270D89C-16EA-4239-8B1A-EAE3FB28A3F1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IGenericWorkExecRep
    {
        [DispId(1610743808)]
        string trace
        {
            get; set;
        }

    }
}
