/*
 * OpeGetDataToCtrl turns the public request into the internal one. datelastrun becomes the
 * culture-formatted lastrun string, type is copied, and filepath is not sent.
 */
#nullable enable
using System;

namespace Belmemex.client
{
    public class OpeGetDataToCtrlReq : IOpeGetDataToCtrlReq {
        public DateTime datelastrun { get; set; }
        public string? type { get; set; }
        public string? filepath { get; set; }
    }
    internal class OpeGetDataToCtrlReqInt {
        public string? lastrun { get; set; }
        public string? type { get; set; }
    }
}
