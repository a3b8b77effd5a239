/*
 * Pairs the selectedworkgroup string with a workgroups collection typed as object;
 * WorkgroupListRep has the same shape.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class WorkgroupListNtRep : IWorkgroupListNtRep
    {
        public string selectedworkgroup { get; set; }
        public object workgroups { get; set; }
    }
}
