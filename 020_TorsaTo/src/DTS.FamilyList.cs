using System.Runtime.Serialization;
using ADODB;
using CFFMTMODLib;
using System.Collections.Generic;
using System;
using Sage.SCDTSCommonLib;
using System.ServiceModel;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    //------------------ API FMT : Family List__________________________

    public partial class DTS : IDTS
    {
        //----- List
        // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
        [DataContract]
        public class ApifmtFamily
        {
            [DataMember(Name = "id", IsRequired = false, Order = 1)]
            public int id { get; set; }
            [DataMember(Name = "code", IsRequired = false, Order = 2)]
            public string code { get; set; }
            [DataMember(Name = "name", IsRequired = false, Order = 3)]
            public string name { get; set; }
            [DataMember(Name = "mnemo", IsRequired = false, Order = 4)]
            public string mnemonique { get; set; }
        }
#endif

        /// <summary>
        /// Lists all families from the admin database. The same product-access right as the product
        /// list guards it.
        /// </summary>
        [SwaggerWcfTag("DTS - APIFMT", false)]
        public ApifmtFamilyListRep ApifmtFamilyList()
        {
            if (Debug)
                System.Console.WriteLine("ApifmtFamilyList method has been called");

            ApifmtFamilyListRep oRep = new ApifmtFamilyListRep();
            oRep.error = new Erreur();

            Connection oCn = new Connection();


            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_PRODUCTS_ACCESS_))
                {
                    oRep.error.number = _RIGHT_FORMATS_PRODUCTS_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;

                    return oRep;
                }

                CFFmtRun oFmtRun = new CFFmtRun();
                oCn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                oFmtRun.ActiveConnection = oCn;

                //Connect fmtapi (ADMIN = default database)
                int hDescr = oFmtRun.FMTConnect(m_strFmtApiADMIN);
                

               
                // Keyed by family id, so the helper's dictionary holds each id only once.
                Dictionary<int, ApifmtFamily> oDicFamily = new Dictionary<int, ApifmtFamily>();

                m_GetApifmtFamily(ref oDicFamily, hDescr, ref oFmtRun);

                  
                oRep.families = new List<ApifmtFamily>();
                // The response order is the dictionary's enumeration order, not a sort by id or
                // code.
                foreach (KeyValuePair<int, ApifmtFamily> x in oDicFamily)
                {
                    oRep.families.Add(x.Value);
                }

               

                oFmtRun.FMTDisconnect(hDescr);
                oCn.Close();
            }
            catch (Exception ex)
            {
                //Fill error object
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    System.Console.WriteLine("ApifmtFamilyList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

                // The connection is closed only if it reached the open state before the failure.
                if (oCn != null && oCn.State == 1) //Opened
                    oCn.Close();
            }

            return oRep;
        }
    }
}
