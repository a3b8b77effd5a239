/*
 * Holds an optional Erreur error and a nullable list of ApifmtFormat entries.
 */
using Belmemex.client.Public;
using System.Collections.Generic;

namespace Belmemex.client.Internal
{
    internal class ApifmtFormatListRep
    {
        public Erreur? error { get; set; }
        public List<ApifmtFormat>? formats { get; set; }
    }
}
