/*
 * PayFollowTrnInXrtSolutions serializes this object whole. transactions is typed object, so any
 * serializable shape passes through.
 */
#nullable enable

namespace Belmemex.client
{
    public class PayFollowTrnInXrtSolutionsReq : IPayFollowTrnInXrtSolutionsReq {
        public string? idjob { get; set; }
        public object? transactions { get; set; }
        public string? origin { get; set; }
    }
}
