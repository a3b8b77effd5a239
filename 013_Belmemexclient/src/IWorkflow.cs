/*
 * Describes a workflow element to late-bound COM clients as seven read-write strings: elmntid,
 * description, format, ctrlaf, and three suite values.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [Guid("9CB1BE7F-2906-4412-8F61-306EB8656DFA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IWorkflow
    {
        [DispId(1610743808)]
        string elmntid
        {
            get; set;
        }
        [DispId(1610743810)]
        string description
        {
            get; set;
        }
        [DispId(1610743812)]
        string format
        {
            get; set;
        }
        [DispId(1610743814)]
        string ctrlaf
        {
            get; set;
        }
        /// <summary>
        /// suite, suitesession and suiteconnexion are independent properties; nothing here requires
        /// one to be set along with the others.
        /// </summary>
        [DispId(1610743816)]
        string suite
        {
            get; set;
        }
        [DispId(1610743818)]
        string suitesession
        {
            get; set;
        }
        [DispId(1610743820)]
        string suiteconnexion
        {
            get; set;
        }

    }
}
