using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("3174BE45-C7D4-4B9D-BD0E-0A48ADF1CC37")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IUmDataVersionRep
    {
        [DispId(1610743808)]
        int dataversion
        {
            get; set;
        }

    }
}
