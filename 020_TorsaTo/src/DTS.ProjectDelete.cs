using System.Runtime.Serialization;
using ADODB;
using CFFMTMODLib;
using System.Collections.Generic;
using System;
using Sage.SCDTSCommonLib;
using System.ServiceModel;
using UMAPILib;
using SwaggerWcf.Attributes;


namespace TorsaTo
{
   //------------------ API FMT : Project Delete__________________________

   public partial class DTS : IDTS
   {
      #region Request & Payload
      //----- Request
      // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
      [DataContract]
      public class ApifmtProjectDelReq : IReqHeader
      {
         [DataMember(Name = ReqHeaderMembers.workgroup, IsRequired = false, Order = 1)]
         public string workgroup { get; set; }
         [DataMember( Name = "product", IsRequired = true, Order = 10)]
         public string product { get; set; }
         [DataMember(Name = "project", IsRequired = true, Order = 20)]
         public string[] projectlist { get; set; }
      }
#endif

      //----- Reponse
      // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
      [DataContract]
      public class ApifmtProjectDelRep
      {
         /// <summary>
         /// Set only when a delete fails, naming the project that was being processed.
         /// </summary>
         [DataMember(Name = "project", IsRequired = false, Order = 1)]
         public string projectinerror { get; set; }
         [DataMember(Name = "projectdeletedlist", IsRequired = false, Order = 2)]
         public List<string> projectdeletedlist { get; set; }
         [DataMember(Name = "projectnotdeletedlist", IsRequired = false, Order = 3)]
         public List<string> projectnotdeletedlist { get; set; }
         [DataMember(Name = ErreurMemebers.error, IsRequired = false, Order = 999)]
         public Erreur error { get; set; }
      }
#endif
      #endregion

      /// <summary>
      /// Deletes a list of projects one by one, stopping at the first failure. The deleted and
      /// not-deleted lists show how far it got.
      /// </summary>
      [SwaggerWcfTag("DTS - APIFMT", false)]
      public ApifmtProjectDelRep ApifmtProjectDel( ApifmtProjectDelReq p_oReq )
      {
         if (Debug)
            System.Console.WriteLine("ApifmtProjectDel method has been called");

         //----- Reponse
         ApifmtProjectDelRep oRep = new ApifmtProjectDelRep();
         oRep.error = new Erreur();

         // An empty or missing list returns at once with no error, no audit entry and null result
         // lists.
         if (p_oReq.projectlist == null || p_oReq.projectlist.Length == 0)
            return oRep;

         // Until the loop starts, the audit text names the first project, so a refused call is
         // logged against it.
         String strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Apifmt.DeleteProject", m_iAuditLang), p_oReq.projectlist[0], p_oReq.product);

         //Test permission access
         if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_PROJECTS_DELETE_))
         {
            m_oLoggedUser.SystemAudit.AddSystemErrorLog(System.String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));

            oRep.error.number = _RIGHT_FORMATS_PROJECTS_DELETE_;
            oRep.error.description = _PERMISSION_ERROR_MSG_;

            return oRep;
         }

            //Register current project list for don't delete
            oRep.projectnotdeletedlist = new List<string>(p_oReq.projectlist);
         oRep.projectdeletedlist = new List<string>();




         Connection oCn = new Connection();
         string strProjectInError = "";
         try
         {
            //----- Reset cache countprojet apifmt
            string strKeyWork = "[" + m_oLoggedUser.Workgroup + "][" + p_oReq.product + "]";
            if (m_oHashCacheCountProject.ContainsKey(strKeyWork))
               m_oHashCacheCountProject.Remove(strKeyWork);



            CFFmtRun oFmtRun = new CFFmtRun();
            oCn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
            oFmtRun.ActiveConnection = oCn;

            //Connect fmtapi (ADMIN = default database)
            int hDescr = oFmtRun.FMTConnect( m_strFmtApiADMIN );

            ProductDescr oProdDesc = new ProductDescr();
            oFmtRun.FMTGetProductDescr( hDescr, p_oReq.product, oProdDesc );

            for (int nIndex = 0; nIndex < p_oReq.projectlist.Length; nIndex++)
            {
               // The audit text is rebuilt per project, so the error entry in the catch names the
               // project that failed.
               strAudit = string.Format(UMAPIException.resourceManager.GetString("Audit.Apifmt.DeleteProject", m_iAuditLang), p_oReq.projectlist[nIndex], p_oReq.product);
               strProjectInError = p_oReq.projectlist[nIndex];

               ProjectDescr oPrjDesc = new ProjectDescr();
               // Each code is resolved inside the given product before deleting. A lookup failure
               // throws, which ends the loop.
               oFmtRun.FMTGetProjectDescrEx( hDescr, oProdDesc, p_oReq.projectlist[nIndex], oPrjDesc );
               oFmtRun.FMTDelProject( hDescr, oPrjDesc );

               //----- Reset cache work apifmt
               strKeyWork = "[" + m_oLoggedUser.Workgroup + "][" + p_oReq.product + "][" + p_oReq.projectlist[nIndex] + "]";
               if (m_oHashCacheWork.ContainsKey(strKeyWork))
                  m_oHashCacheWork.Remove(strKeyWork);

               //Keep in memory the project proceced and remove it from project not deleted list
               oRep.projectdeletedlist.Add(p_oReq.projectlist[nIndex]);
               // List.Remove takes out only the first match, so a code sent twice stays once in
               // the not-deleted list.
               oRep.projectnotdeletedlist.Remove(p_oReq.projectlist[nIndex]);
               // This is cleared after a success, so a failure after the loop (the disconnect)
               // reports no project in error.
               strProjectInError = "";

               m_oLoggedUser.SystemAudit.AddSystemInfoLog(strAudit);
            }

            oFmtRun.FMTDisconnect( hDescr );
            oCn.Close();
         }
         catch (Exception ex)
         {
            m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));

            //Fill project in error use by client
            if (!String.IsNullOrWhiteSpace(strProjectInError))
               oRep.projectinerror = strProjectInError;

            //Fill error object
            oRep.error.number = ex.HResult;
            oRep.error.description = ex.Message;

            if (Debug)
               System.Console.WriteLine("ApifmtProjectDel error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

            if (oCn != null && oCn.State == 1) //Opened
               oCn.Close();

            return oRep;
         }

         return oRep;
      }
   }
}
