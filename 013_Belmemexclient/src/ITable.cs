/*
 * Exposes a table record to COM through IDispatch: numeric id, input and output alongside name,
 * description and lastactionuser strings.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("146B4B3F-3EF6-47EB-B2C1-A14291BC94A4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ITable
    {
        /// <summary>
        /// The int properties are 32-bit integers, so COM callers must pass whole numbers within
        /// that range.
        /// </summary>
        [DispId(1610743808)]
        int id
        {
            get; set;
        }
        [DispId(1610743810)]
        string name
        {
            get; set;
        }
        [DispId(1610743812)]
        string description
        {
            get; set;
        }
        [DispId(1610743814)]
        int input
        {
            get; set;
        }
        [DispId(1610743816)]
        int output
        {
            get; set;
        }
        [DispId(1610743818)]
        string lastactionuser
        {
            get; set;
        }

    }
}
