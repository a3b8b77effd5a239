using System.Runtime.Serialization;
using ADODB;
using CFFMTMODLib;
using System.Collections.Generic;
using System;
using UMAPILib;
using Sage.SCDTSCommonLib;
using System.ServiceModel;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
   //------------------ API FMT : Work List__________________________

   public partial class DTS : IDTS
   {
      #region Request & Payload
      //----- Request
      // Left out of the build: the one copy of this class is in DTS.WorkRequests.svc.cs.
#if false
      [DataContract]
      public class ApifmtWorkListReq : IReqHeader
      {
         [DataMember(Name = ReqHeaderMembers.workgroup, IsRequired = false, Order = 1)]
         public string workgroup { get; set; }
         [DataMember( Name = "product", IsRequired = true, Order = 10)]
         public string product { get; set; }
         [DataMember(Name = "project", IsRequired = true, Order = 20)]
         public string project { get; set; }
      }
#endif

      //----- Reponse
      // Left out of the build: the one copy of this class is in DTS.WorkRequests.svc.cs.
#if false
      [DataContract]
      public class ApifmtWorkListRep
      {
         [DataMember(Name = ApifmtWorkListMembers.works, IsRequired = false, Order = 1)]
         public List<WorkList> works { get; set; }
         [DataMember(Name = ErreurMemebers.error, IsRequired = false, Order = 999)]
         public Erreur error { get; set; }
      }
#endif
      #endregion

      /// <summary>
      /// Returns the works of one project in one product. It needs the works-access right.
      /// </summary>
      [SwaggerWcfTag("DTS - APIFMT", false)]
      public ApifmtWorkListRep ApifmtWorkList( ApifmtWorkListReq p_oReq )
      {
         if (Debug)
            System.Console.WriteLine("ApifmtWorkList method has been called");

         //----- Reponse
         ApifmtWorkListRep oRep = new ApifmtWorkListRep();
         oRep.error = new Erreur();

         Connection oCn = new Connection();


         try
         {
            //Test permission access
            if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_WORKS_ACCESS_))
            {
               oRep.error.number = _RIGHT_FORMATS_WORKS_ACCESS_;
               oRep.error.description = _PERMISSION_ERROR_MSG_;

               return oRep;
            }

            CFFmtRun oFmtRun = new CFFmtRun();
            oCn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
            oFmtRun.ActiveConnection = oCn;

            //Connect fmtapi (ADMIN = default database)
            int hDescr = oFmtRun.FMTConnect( m_strFmtApiADMIN );

            Dictionary<string, List<WorkList>> oDicWork = new Dictionary<string, List<WorkList>>();
            // The helper fills the dictionary under a "[product][project]" key; the lookup below
            // must build the same string.
            m_GetApifmtWork( ref oDicWork, hDescr, ref oFmtRun, p_oReq.product, p_oReq.project );

            string strKeyProject = "[" + p_oReq.product + "][" + p_oReq.project + "]";

            // With no works found, works stays null and no error is set.
            if (oDicWork.ContainsKey(strKeyProject))
               oRep.works = oDicWork[strKeyProject];

            oFmtRun.FMTDisconnect( hDescr );
            oCn.Close();
         }
         catch (Exception ex)
         {
            //Fill error object
            oRep.error.number = ex.HResult;
            oRep.error.description = ex.Message;

            if (Debug)
               System.Console.WriteLine("ApifmtWorkList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

            if (oCn != null && oCn.State == 1) //Opened
               oCn.Close();

            return oRep;
         }
         return oRep;
      }
   }
}
