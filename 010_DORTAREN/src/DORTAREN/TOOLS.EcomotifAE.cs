/*
 * Decides whether a motif code is accepted: when the open-reason flag is exactly "YES", any
 * three-character code passes; otherwise the code must match one entry of a fixed list.
 */
namespace DORTAREN
{
	public partial class TOOLS
	{
		public bool IsEcomotifAE(string p_strEcoMotif, string p_strOpenEcoReason)
		{
			bool result;
			// string.Compare here is case-sensitive and culture-aware, so "yes" or " YES" take the
			// list branch, and a null flag compares unequal and takes it too.
			if (string.Compare(p_strOpenEcoReason, "YES") == 0)
			{
				// Only length is checked, so "ZZ9" gives true and "ABCD" gives false; a null motif
				// throws on Length here.
				result = p_strEcoMotif.Length == 3;
			}
			else
			{
				string text = p_strEcoMotif;
				// Matching is exact and case-sensitive: "ACM" gives true, "acm" or "ACM " gives
				// false, and a null motif falls to default.
				switch (text)
				{
					case "ACM":
					case "AES":
					case "AFA":
					case "AFL":
					case "ALW":
					case "ATS":
					case "BON":
					case "CCP":
					case "CEA":
					case "CEL":
					case "CHC":
					case "CIN":
					case "COM":
					case "COP":
					case "CRP":
					case "DCP":
					case "DIF":
					case "DIL":
					case "DIV":
					case "DLA":
					case "DLL":
					case "DOE":
					case "DSA":
					case "DSL":
					case "EDU":
					case "EMI":
					case "EOS":
					case "FAM":
					case "FDA":
					case "FDL":
					case "FIA":
					case "FIL":
					case "FIS":
					case "FSA":
					case "FSL":
					case "GDS":
					case "GMS":
					case "GOS":
					case "GRI":
					case "IFS":
					case "IGD":
					case "IGT":
					case "IID":
					case "INS":
					case "IOD":
					case "IOL":
					case "IPC":
					case "IPO":
					case "IRP":
					case "IRW":
					case "ISH":
					case "ISL":
					case "ISS":
					case "ITS":
					case "LAS":
					case "LEA":
					case "LEL":
					case "LIP":
					case "LLA":
					case "LLL":
					case "LNC":
					case "LND":
					case "MCR":
					case "MWI":
					case "MWO":
					case "MWP":
					case "OAT":
					case "OTS":
					case "OVT":
					case "PEN":
					case "PIN":
					case "PIP":
					case "PMS":
					case "POR":
					case "POS":
					case "PPA":
					case "PPL":
					case "PRP":
					case "PRR":
					case "PRS":
					case "PRW":
					case "RDS":
					case "RFS":
					case "RLS":
					case "RNT":
					case "SAA":
					case "SAL":
					case "SCO":
					case "SLA":
					case "SLL":
					case "STR":
					case "STS":
					case "SVI":
					case "SVO":
					case "SVP":
					case "TCP":
					case "TCR":
					case "TCS":
					case "TKT":
					case "TOF":
					case "TTS":
					case "UTL":
						result = true;
						break;
					default:
						result = false;
						break;
				}
			}
			return result;
		}
	}
}
