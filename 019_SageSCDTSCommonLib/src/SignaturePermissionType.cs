/*
 * Four kinds of permission on a signature, each serialized by data contract under its member name.
 */
using System.Runtime.Serialization;

namespace Sage.SCDTSCommonLib
{
    [DataContract]
    public enum SignaturePermissionType
    {
        [EnumMember]
        Access,
        [EnumMember]
        Edit,
        [EnumMember]
        Extract,
        [EnumMember]
        Delete
    }
}
