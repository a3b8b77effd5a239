using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("3CA2DE5A-366E-428C-9D3A-814D3559783D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IGenerateTokenRep
    {
        [DispId(1610743808)]
        Token usertoken
        {
            get; set;
        }

    }
}
