using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("09605046-BABC-40A6-822F-80C553B9BF84")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITask
    {
        [DispId(1610743808)]
        string param
        {
            get; set;
        }

    }
}
