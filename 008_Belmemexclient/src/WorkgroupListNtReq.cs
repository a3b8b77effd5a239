/*
 * WorkGroupListNt copies user from this object into the body it posts.
 */
#nullable enable

namespace Belmemex.client
{
    public class WorkgroupListNtReq : IWorkgroupListNtReq { public string? user { get; set; } }
}
