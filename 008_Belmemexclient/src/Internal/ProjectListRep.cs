/*
 * Holds an optional error and a nullable list of ProjectList entries.
 */
using System.Collections.Generic;

namespace Belmemex.client.Internal
{
    internal class ProjectListRep
    {
        public Erreur? error { get; set; }
        public List<ProjectList>? projects { get; set; }
    }
}
