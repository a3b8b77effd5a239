using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("7C3265E0-1812-40E6-95E3-AB8750268ACB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPayPostTrnRep
    {
        [DispId(1610743808)]
        string idjob
        {
            get; set;
        }

    }
}
