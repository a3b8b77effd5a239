/*
 * Describes a status entry to COM callers: two properties typed LocData, plus date and id strings.
 */
using Belmemex.client.Public;
using System;
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("C99448F5-4F61-4010-812E-EFDDB4CE53FF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IStatusTrnRep
    {
        [DispId(1610743808)]
        LocData label
        {
            get; set;
        }
        /// <summary>
        /// The date is a plain string, so no date parsing or format check happens at this boundary.
        /// </summary>
        [DispId(1610743810)]
        string date
        {
            get; set;
        }
        [DispId(1610743812)]
        string id
        {
            get; set;
        }
        [DispId(1610743814)]
        LocData addinfo
        {
            get; set;
        }

    }
}
