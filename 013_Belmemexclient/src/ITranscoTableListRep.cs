using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("6F6CB954-7E00-4EAB-A8A5-24E72B9A4000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITranscoTableListRep
    {
        [DispId(1610743808)]
        object tables
        {
            get; set;
        }

    }
}
