using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("31AF205B-CA88-47F8-89D0-73B480F61CED")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IProfileListRep
    {
        [DispId(1610743808)]
        object profiles
        {
            get; set;
        }

    }
}
