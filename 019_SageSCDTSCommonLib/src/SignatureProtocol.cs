/*
 * Lists protocols as a flags enum for data-contract serialization, each under a string equal to
 * its member name. Each protocol owns one bit, so a set of protocols is their bitwise OR, with
 * None as the empty set and All as every bit.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Sage.SCDTSCommonLib
{
    /// <summary>
    /// Combinations are valid values: Ftp | Sftp is 0x80 | 0x10000000 = 0x10000080. Bits such as
    /// 0x1, 0x10 and 0x40 have no member.
    /// </summary>
    [Flags]
    [DataContract]
    public enum SignatureProtocol
    {
        /// <summary>
        /// Because None is zero, HasFlag(None) is true for every value.
        /// </summary>
        [EnumMember(Value = "None")]
        None = 0,
        [EnumMember(Value = "Pesitd")]
        Pesitd = 0x2,
        [EnumMember(Value = "Pesite")]
        Pesite = 0x4,
        [EnumMember(Value = "Pesitesec")]
        Pesitesec = 0x8,
        [EnumMember(Value = "Etebac3")]
        Etebac3 = 0x20,
        [EnumMember(Value = "Ftp")]
        Ftp = 0x80,
        [EnumMember(Value = "Ascii")]
        Ascii = 0x100,
        [EnumMember(Value = "Xyzmodem")]
        Xyzmodem = 0x200,
        [EnumMember(Value = "Kermit")]
        Kermit = 0x400,
        [EnumMember(Value = "Http")]
        Http = 0x1000,
        [EnumMember(Value = "Alliancelite2")]
        Alliancelite2 = 0x2000,
        [EnumMember(Value = "File")]
        File = 0x8000,
        [EnumMember(Value = "Ext")]
        Ext = 0x10000,
        [EnumMember(Value = "Fdw")]
        Fdw = 0x20000,
        [EnumMember(Value = "X400")]
        X400 = 0x40000,
        [EnumMember(Value = "Email")]
        Email = 0x80000,
        [EnumMember(Value = "Mom")]
        Mom = 0x100000,
        [EnumMember(Value = "Oftp")]
        Oftp = 0x200000,
        [EnumMember(Value = "Ubs")]
        Ubs = 0x400000,
        [EnumMember(Value = "Soap")]
        Soap = 0x800000,
        [EnumMember(Value = "Bolero")]
        Bolero = 0x1000000,
        [EnumMember(Value = "Swift")]
        Swift = 0x2000000,
        [EnumMember(Value = "As2")]
        As2 = 0x4000000,
        [EnumMember(Value = "Ebics")]
        Ebics = 0x8000000,
        [EnumMember(Value = "Sftp")]
        Sftp = 0x10000000,
        [EnumMember(Value = "Padef")]
        Padef = 0x20000000,
        [EnumMember(Value = "Swiftpnp2")]
        Swiftpnp2 = 0x40000000,
        /// <summary>
        /// The underlying type is int, so bit 31 (0x80000000) must be written as int.MinValue.
        /// </summary>
        [EnumMember(Value = "Autack")]
        Autack = -2147483648,
        /// <summary>
        /// -1 sets all 32 bits, including bits that no member names.
        /// </summary>
        [EnumMember(Value = "All")]
        All = -1
    }
}
