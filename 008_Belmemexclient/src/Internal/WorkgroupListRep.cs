/*
 * Two classes of identical shape, each holding an optional error, the selected workgroup name and
 * an array of workgroup names.
 */
namespace Belmemex.client.Internal
{
    internal class WorkgroupListRep
    {
        public Erreur? error { get; set; }
        public string? selectedworkgroup { get; set; }
        public string[]? workgroups { get; set; }
    }
    
    internal class WorkgroupListNtRep
    {
        public Erreur? error { get; set; }
        public string? selectedworkgroup { get; set; }
        public string[]? workgroups { get; set; }
    }
}
