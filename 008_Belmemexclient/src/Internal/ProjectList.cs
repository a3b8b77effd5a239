/*
 * Describes one project: code, name, works, types, licence, family, format, nbrwork count and
 * productid.
 */
using Belmemex.client.Public;
using System.Collections.Generic;

namespace Belmemex.client.Internal
{
    internal class ProjectList
    {
        public string? code { get; set; }
        public string? name { get; set; }
        /// <summary>
        /// Qualified as Public.WorkList because a bare WorkList here would bind to this namespace's
        /// own WorkList class.
        /// </summary>
        public List<Public.WorkList>? works;
        public List<ApifmtProjectType>? types { get; set; }
        public int licence { get; set; }
        public ApifmtFamily? family { get; set; }
        public ApifmtFormat? format { get; set; }
        public int nbrwork { get; set; }
        public int productid { get; set; }
    }
}
