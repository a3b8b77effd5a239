using System.Runtime.Serialization;
using ADODB;
using CFFMTMODLib;
using System;
using System.Resources;
using System.Runtime.Remoting;
using Sage.SCDTSCommonLib;
using System.ServiceModel;
using SwaggerWcf.Attributes;


namespace TorsaTo
{
   //------------------ API FMT : Project Add__________________________

   public partial class DTS : IDTS
   {
      #region Request & Payload
      //----- Request
      // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
      [DataContract]
      public class ApifmtProjectAddReq: IReqHeader
      {
         [DataMember(Name = ReqHeaderMembers.workgroup, IsRequired = false, Order = 1)]
         public string workgroup { get; set; }
         [DataMember( Name = "product", IsRequired = true, Order = 10)]
         public string product { get; set; }
         [DataMember(Name = "project", IsRequired = true, Order = 20)]
         public ApifmtProjetDescr project { get; set; }
      }
#endif

      //----- Payload
      [DataContract]
      public class ApifmtProjetDescr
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
      #endregion

      /// <summary>
      /// Creates one project under a product and records it in the audit log. It needs the
      /// project-create right.
      /// </summary>
      [SwaggerWcfTag("DTS - APIFMT", false)]
      public ApifmtProjectAddRep ApifmtProjectAdd( ApifmtProjectAddReq p_oReq )
      {
         if (Debug)
            System.Console.WriteLine("ApifmtProjectAdd method has been called");

         // The audit text is built before the try, so a null project throws here and reaches no
         // catch or audit entry.
         String strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Apifmt.AddProject", m_iAuditLang),p_oReq.project.code, p_oReq.product);

         //----- Reponse
         ApifmtProjectAddRep oRep = new ApifmtProjectAddRep();
         oRep.error = new Erreur();

         Connection oCn = new Connection();

         try
         {
            //Test permission access
            if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_PROJECTS_CREATE_))
            {
               m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));

               oRep.error.number = _RIGHT_FORMATS_PROJECTS_CREATE_;
               oRep.error.description = _PERMISSION_ERROR_MSG_;

               return oRep;
            }

            //---- Reset cache countprojet apifmt
            string strKeyWork = "[" + m_oLoggedUser.Workgroup + "][" + p_oReq.product + "]";
            if (m_oHashCacheCountProject.ContainsKey(strKeyWork))
               m_oHashCacheCountProject.Remove(strKeyWork);

            //---- Reset cache work apifmt
            strKeyWork = "[" + m_oLoggedUser.Workgroup + "][" + p_oReq.product + "][" + p_oReq.project?.code + "]";
            if (m_oHashCacheWork.ContainsKey(strKeyWork))
               m_oHashCacheWork.Remove(strKeyWork);

            CFFmtRun oFmtRun = new CFFmtRun();
            oCn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
            oFmtRun.ActiveConnection = oCn;

            //Connect fmtapi (ADMIN = default database)
            int hDescr = oFmtRun.FMTConnect( m_strFmtApiADMIN );

            ProductDescr oProdDesc = new ProductDescr();
            // The product is looked up by code, and its descriptor is passed to the add so the
            // project lands under it.
            oFmtRun.FMTGetProductDescr( hDescr, p_oReq.product, oProdDesc );

            ProjectDescr oPrjDesc = new ProjectDescr();
            oPrjDesc.Name = p_oReq.project.code;
            oPrjDesc.Comment = p_oReq.project.name;
            oPrjDesc.Type = p_oReq.project.type;
            oPrjDesc.FamilyID = p_oReq.project.familyid;
            oPrjDesc.FormatID = p_oReq.project.formatid;
            // The origin is not sent by the client; it is always set to the default origin read
            // from the database.
            oPrjDesc.OriginID = m_GetApifmtDefaultOrigin( hDescr, ref oFmtRun );
            oFmtRun.FMTAddProject( hDescr, oProdDesc, oPrjDesc );

            oFmtRun.FMTDisconnect( hDescr );
            oCn.Close();
            // A success entry is written only after the add and the disconnect both succeed.
            m_oLoggedUser.SystemAudit.AddSystemInfoLog(strAudit);
         }
         catch (Exception ex)
         {
            // Any failure, including the connect, is written as an error entry with the exception
            // message.
            m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));

            //Fill error object
            oRep.error.number = ex.HResult;
            oRep.error.description = ex.Message;

            if (Debug)
               System.Console.WriteLine("ApifmtProjectAdd error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

            if (oCn != null && oCn.State == 1) //Opened
               oCn.Close();

            return oRep;
         }

         return oRep;
      }
   }
}
