/*
 * Public class, though in the Internal namespace, describing one work: code, name, version, an
 * ApifmtWorkType list and a Task list.
 */
using Belmemex.client.Public;
using System.Collections.Generic;

namespace Belmemex.client.Internal
{
    public class WorkList
    {
        public string? code { get; set; }
        public string? name { get; set; }
        public string? version { get; set; }
        public List<ApifmtWorkType>? types { get; set; }
        public List<Task>? tasks { get; set; }
    }
}
