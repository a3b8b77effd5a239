// Stand-in for the BENEFICIARY object of DTSPAYMENT, the outside payment engine (COM library):
// the third parties (beneficiaries) kept by the engine, which the third-party service (THDPART)
// and the anti-fraud black and white lists (AF) drive.
using System;
using System.Collections.Generic;
using System.Text;

namespace DTSPAYMENT
{
    public class BENEFICIARY : EngineObject
    {
        public string LstBenef(string p_strCurrentPage, string p_strPageSize, string p_strWhere, string p_strOrder) { throw NotHere("the beneficiary list"); }
        public string AllInfoBenef(string p_strCode) { throw NotHere("the beneficiary details"); }
        public void CreateBenef(string p_strXml, ref int p_iWithoutErr, ref int p_iNbOfCrea, ref int p_iNbOfMod, bool p_bFourEyes) { throw NotHere("creating beneficiaries"); }
        public void UpdateBenef(string p_strXml, ref int p_iWithoutErr, ref int p_iNbOfCrea, ref int p_iNbOfMod, bool p_bFourEyes) { throw NotHere("updating beneficiaries"); }
        public void MoveListBenef(string p_strXml, string p_strList, bool p_bFourEyes) { throw NotHere("moving beneficiaries between lists"); }
        public void DeleteBenef(string p_strXml, bool p_bFourEyes) { throw NotHere("deleting beneficiaries"); }
        public void ImportBenef(ref int p_iNbOfCrea, ref int p_iNbOfMod, ref int p_iWithoutErr, string p_strFile, bool p_bFourEyes) { throw NotHere("importing beneficiaries"); }
    }
}
