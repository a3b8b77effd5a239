/*
 * Describes a work list entry to COM callers with code, name and version strings and two
 * properties typed object, types and tasks.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("23250664-DE65-4D9C-A83D-4A45074F02EF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IWorkList
    {
        [DispId(1610743808)]
        string code
        {
            get; set;
        }
        [DispId(1610743810)]
        string name
        {
            get; set;
        }
        [DispId(1610743812)]
        string version
        {
            get; set;
        }
        /// <summary>
        /// types and tasks cross COM as VARIANTs, so readers must know the actual type held.
        /// </summary>
        [DispId(1610743814)]
        object types
        {
            get; set;
        }
        [DispId(1610743816)]
        object tasks
        {
            get; set;
        }

    }
}
