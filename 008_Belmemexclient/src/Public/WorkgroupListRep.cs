/*
 * Pairs the selectedworkgroup string with an object-typed workgroups collection;
 * WorkgroupListNtRep has the same shape.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class WorkgroupListRep : IWorkgroupListRep
    {
        public string selectedworkgroup { get; set; }
        public object workgroups { get; set; }
    }
}
