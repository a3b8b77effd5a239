/*
 * Defines the late-bound COM shape of a request holding five strings and one bool,
 * useinternalworkflow; each member is a plain read-write property, so any logic lives in the
 * implementing class.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("4BD0B611-2765-4640-B496-32B814EDCE9C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ISignAddSendFileReq
    {
        /// <summary>
        /// IDispatch callers identify members by these ids, so each id must stay unique and
        /// unchanged.
        /// </summary>
        [DispId(1610743808)]
        string sessioncode
        {
            get; set;
        }
        [DispId(1610743810)]
        string connectioncode
        {
            get; set;
        }
        [DispId(1610743812)]
        string reference
        {
            get; set;
        }
        [DispId(1610743814)]
        string application
        {
            get; set;
        }
        [DispId(1610743816)]
        bool useinternalworkflow
        {
            get; set;
        }
        [DispId(1610743818)]
        string filename
        {
            get; set;
        }

    }
}
