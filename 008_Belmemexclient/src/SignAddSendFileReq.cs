/*
 * Public and internal bodies for SignAddSendFile. The caller fills the six public fields, and
 * SignAddSendFile copies them into SignAddSendFileReqInt. The four extra fields are always filled
 * there: both flags false and both data strings empty.
 */
#nullable enable

namespace Belmemex.client
{
    public class SignAddSendFileReq : ISignAddSendFileReq {
        public string? sessioncode { get; set; }
        public string? connectioncode { get; set; }
        public string? reference { get; set; }
        public string? application { get; set; }
        public bool useinternalworkflow { get; set; }
        public string? filename { get; set; }
    }
    /// <summary>
    /// What is actually serialized. Its property names are the JSON keys, so renaming one changes
    /// what the server receives.
    /// </summary>
    internal class SignAddSendFileReqInt {
        public string? sessioncode { get; set; }
        public string? connectioncode { get; set; }
        public string? reference { get; set; }
        public string? application { get; set; }
        public bool useinternalworkflow { get; set; }
        public bool useprepauto { get; set; }
        public bool authdupfile { get; set; }
        public string? filename { get; set; }
        public string? filedatacompression { get; set; }
        public string? filedata { get; set; }
    }
}
