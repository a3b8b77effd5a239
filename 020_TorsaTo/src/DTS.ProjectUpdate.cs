using System.Runtime.Serialization;
using ADODB;
using CFFMTMODLib;
using System;
using Sage.SCDTSCommonLib;
using System.ServiceModel;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
   //------------------ API FMT : Project Update__________________________

   public partial class DTS : IDTS
   {
      #region Request & Payload

      //----- Request
      // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
      [DataContract]
      public class ApifmtProjectUpdateReq: IReqHeader
      {
         [DataMember(Name = ReqHeaderMembers.workgroup, IsRequired = false, Order = 1)]
         public string workgroup { get; set; }
         [DataMember( Name = "product", IsRequired = true, Order = 10)]
         public string product { get; set; }
         /// <summary>
         /// The payload uses the add type, ApifmtProjetDescr, so the type below it is not used by
         /// this request.
         /// </summary>
         [DataMember(Name = "project", IsRequired = true, Order = 20)]
         public ApifmtProjetDescr project { get; set; }
      }
#endif

      //----- Payload
      [DataContract]
      public class ApifmtProjectDescrUpdate
      {
         [DataMember(Name = "code", IsRequired = true, Order = 1)]
         public string code { get; set; }
         [DataMember(Name = "name", IsRequired = false, Order = 2)]
         public string name { get; set; }
         [DataMember(Name = "type", IsRequired = false, Order = 3)]
         public int type { get; set; }
         [DataMember(Name = "familyid", IsRequired = false, Order = 4)]
         public int familyid { get; set; }
         [DataMember(Name = "formatid", IsRequired = false, Order = 5)]
         public int formatid { get; set; }
      }

      //----- Reponse
      // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
      [DataContract]
      public class ApifmtProjectUpdateRep
      {
         [DataMember(Name = ErreurMemebers.error, IsRequired = false, Order = 1)]
         public Erreur error { get; set; }
      }
#endif
      #endregion

      /// <summary>
      /// Changes only the fields the client supplies on an existing project. It needs the
      /// project-update right.
      /// </summary>
      [SwaggerWcfTag("DTS - APIFMT", false)]
      public ApifmtProjectUpdateRep ApifmtProjectUpdate( ApifmtProjectUpdateReq p_oReq)
      {
         if (Debug)
            System.Console.WriteLine("ApifmtProjectUpdate method has been called");

         String strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Apifmt.UpdateProject", m_iAuditLang), p_oReq.project.code, p_oReq.product);

         //----- Reponse
         ApifmtProjectUpdateRep oRep = new ApifmtProjectUpdateRep();
         oRep.error = new Erreur();

         Connection oCn = new Connection();

         try
         {
            //Test permission access
            if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_PROJECTS_UPDATE_))
            {
               m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));

               oRep.error.number = _RIGHT_FORMATS_PROJECTS_UPDATE_;
               oRep.error.description = _PERMISSION_ERROR_MSG_;

               return oRep;
            }

            CFFmtRun oFmtRun = new CFFmtRun();

            oCn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
            oFmtRun.ActiveConnection = oCn;

            //Connect fmtapi (ADMIN = default database)
            int hDescr = oFmtRun.FMTConnect( m_strFmtApiADMIN );

            ProductDescr oProdDesc = new ProductDescr();
            oFmtRun.FMTGetProductDescr( hDescr, p_oReq.product, oProdDesc );

            ProjectDescr oPrjDesc = new ProjectDescr();
            // The current project is read first, so any field not overridden keeps its stored
            // value.
            oFmtRun.FMTGetProjectDescrEx( hDescr, oProdDesc, p_oReq.project.code, oPrjDesc );


            // A null name keeps the stored comment. An empty string is not null, so it does
            // replace it.
            if (p_oReq.project.name != null)
               oPrjDesc.Comment = p_oReq.project.name;
            // -1 is the "leave unchanged" marker for numeric fields, and the value an int left
            // out of the JSON keeps.
            if (p_oReq.project.familyid != -1)
               oPrjDesc.FamilyID = p_oReq.project.familyid;
            if (p_oReq.project.formatid != -1)
               oPrjDesc.FormatID = p_oReq.project.formatid;
            if (p_oReq.project.type != -1)
               oPrjDesc.Type = p_oReq.project.type;
            oFmtRun.FMTUpdateProject( hDescr, oPrjDesc );

            oFmtRun.FMTDisconnect( hDescr );
            oCn.Close();

            // A success entry is written only after the update and the disconnect both succeed.
            m_oLoggedUser.SystemAudit.AddSystemInfoLog(strAudit);
         }
         catch (Exception ex)
         {
            m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));

            //Fill error object
            oRep.error.number = ex.HResult;
            oRep.error.description = ex.Message;

            if (Debug)
               System.Console.WriteLine("ApifmtProjectUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

            if (oCn != null && oCn.State == 1) //Opened
               oCn.Close();

            return oRep;
         }
         return oRep;
      }
   }
}
