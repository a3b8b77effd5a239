using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("41216A07-2A14-4473-A03D-5C94C4F6FAE5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IProjectListRep
    {
        [DispId(1610743808)]
        object projects
        {
            get; set;
        }

    }
}
