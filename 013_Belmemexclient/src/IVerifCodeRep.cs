using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("2B1BE9ED-67EF-48E1-812C-E6ED7845FE28")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IVerifCodeRep
    {
        [DispId(1610743808)]
        string valid
        {
            get; set;
        }

    }
}
