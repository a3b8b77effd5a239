/*
 * Converts a logged-in user's profile codes into a comma-separated list of SQL Server Unicode
 * string literals, and maps transport protocol names to numeric codes and back through two
 * overloads that hold the same twenty pairs, so a listed code or name survives a round trip.
 */
using System;
using DORTAREN;
using UMAPILib;

namespace LORDENEX
{
  public class TRSPRTCOMMON
  {
    /// <summary>
    /// Profiles with codes A and O'B give "N'A',N'O''B'"; doubling each quote keeps a code from
    /// ending its literal early.
    /// </summary>
    public static string GetProfilesList(UMAPIUser p_oLoggedUser)
    {
      string result = "";
      int iCount = ((UMAPIProfiles)p_oLoggedUser.Profiles).Count;

      for (int i = 0; i < iCount; i++)
      {
        if (i != 0) result += ",";

        // A null code becomes an empty literal N''.
        result += "N'" + (((UMAPIProfile)((UMAPIProfiles)p_oLoggedUser.Profiles)[i]).Code ?? "").Replace("'", "''") + "'";
      }

      // With no profiles the result is N'' rather than an empty string, so the list always holds
      // at least one literal.
      return (iCount == 0) ? "N''" : result;
    }

    /// <summary>
    /// The code must match a case exactly, so a value with several bits set gives "" unless it is
    /// listed; 0x03000000 gives swiftnet, not swiftpnp2 plus alliancelite2.
    /// </summary>
    public static string GetProtocolLib(long protocol)
    {
      switch (protocol)
      {
        case 0x00000020: return "etebac3";	// 32
        case 0x00000080: return "ftp";	// 128
        case 0x40000000: return "sftp";	// 1073741824
        case 0x20000000: return "padef";	// 536870912
        case 0x01000000: return "swiftpnp2";	// 16777216
        case 0x02000000: return "alliancelite2";	// 33554432
        case 0x03000000: return "swiftnet";	// 50331648
        case 0x00001000: return "http"; // 4096
        case 0x00000100: return "ascii";	// 256
        case 0x00000200: return "xyzmodem";	// 512
        case 0x00000400: return "kermit";	// 1024
        case 0x00002000: return "ebics";	// 8192
        case 0x00008000: return "file"; // 32768
        case 0x00010000: return "ext";	// 65536
        case 0x00020000: return "fdw";	// 131072
        case 0x00000002: return "pesitd";	// 2
        case 0x00000004: return "pesite";	// 4
        case 0x00040000: return "x400";	// 262144
        case 0x00080000: return "mail"; // 524288
        case 0x00100000: return "ubs";	// 1048576
        default: return "";
      }
    }

    /// <summary>
    /// The match is case-sensitive; an unknown name, or null, falls to the default and gives 0.
    /// </summary>
    public static long GetProtocolLib(string protocol)
    {
      switch (protocol)
      {
        case "etebac3": return (long)0x00000020; //32
        case "ftp": return (long)0x00000080; //128
        case "sftp": return (long)0x40000000; //1073741824
        case "padef": return (long)0x20000000; //536870912
        case "swiftpnp2": return (long)0x01000000; //16777216
        case "alliancelite2": return (long)0x02000000; //33554432
        case "swiftnet": return (long)0x03000000; //50331648
        case "http": return (long)0x00001000; //4096
        case "ascii": return (long)0x00000100; //256
        case "xyzmodem": return (long)0x00000200; //512
        case "kermit": return (long)0x00000400; //1024
        case "ebics": return (long)0x00002000; //8192
        case "file": return (long)0x00008000; //32768
        case "ext": return (long)0x00010000; //65536
        case "fdw": return (long)0x00020000; //131072
        case "pesitd": return (long)0x00000002; //2
        case "pesite": return (long)0x00000004; //4
        case "x400": return (long)0x00040000; //262144
        case "mail": return (long)0x00080000; //524288
        case "ubs": return (long)0x00100000; //1048576
        default: return 0;
      }
    }
  }
}
