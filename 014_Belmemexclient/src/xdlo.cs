/*
 * Declares two plain request classes that hold the same nine settable string properties and
 * contain no logic; nothing here validates or fills them.
 */
using System.Dynamic;
using System.Runtime.ExceptionServices;
using System.Timers;
using System.CodeDom.Compiler;
using Microsoft.Win32;
using System.Diagnostics.Contracts;
using System.Net.Mail;
using System.ComponentModel.Design;
using System.Security.Cryptography;
namespace Belmemex.client
{
    /// <summary>
    /// Each property is an auto-property that starts as null, so a caller must set every value it
    /// needs before the object is used.
    /// </summary>
    public class NTAccountGetIsNTGroupReq
    {
        public string dlgroupsguid { get; set; }

        public string dlgroupguid { get; set; }

        public string ntaccountsguid { get; set; }

        public string ntaccountguid { get; set; }

        public string dlinksguid { get; set; }

        public string dlinkguid { get; set; }

        public string dbaccountsguid { get; set; }

        public string dbaccountguid { get; set; }

        public string referencesguid { get; set; }

    }
    /// <summary>
    /// Has the same properties as the class above but is a separate type with no shared base, so
    /// values must be copied one by one between them.
    /// </summary>
    public class NTAccountGetParentNtGroupReq
    {
        public string dlgroupsguid { get; set; }

        public string dlgroupguid { get; set; }

        public string ntaccountsguid { get; set; }

        public string ntaccountguid { get; set; }

        public string dlinksguid { get; set; }

        public string dlinkguid { get; set; }

        public string dbaccountsguid { get; set; }

        public string dbaccountguid { get; set; }

        public string referencesguid { get; set; }

    }
}
