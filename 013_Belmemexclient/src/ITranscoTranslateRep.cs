using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("82FC77EB-C853-4920-8270-FDD7F59A1012")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITranscoTranslateRep
    {
        [DispId(1610743808)]
        string outvalue
        {
            get; set;
        }

    }
}
