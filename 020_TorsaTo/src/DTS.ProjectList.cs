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
    //------------------ API FMT : Project List__________________________

    public partial class DTS : IDTS
    {
        #region Request & Payload
        //----- Request
        // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
        [DataContract]
        public class ApifmtProjectListReq : IReqHeader
        {
            [DataMember(Name = ReqHeaderMembers.workgroup, IsRequired = false, Order = 1)]
            public string workgroup { get; set; }
            /// <summary>
            /// The product code scopes the project list; a missing value is refused by the
            /// serializer because it is required.
            /// </summary>
            [DataMember(Name = "product", IsRequired = true, Order = 10)]
            public string product { get; set; }
        }
#endif

        //----- List
        // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
        [DataContract]
        public class ProjectList
        {
            [DataMember(Name = "code", IsRequired = false, Order = 1)]
            public string code { get; set; }
            [DataMember(Name = "name", IsRequired = false, Order = 2)]
            public string name { get; set; }
            [DataMember(Name = "family", IsRequired = false, Order = 3)]
            public ApifmtFamily family { get; set; }
            [DataMember(Name = "format", IsRequired = false, Order = 4)]
            public ApifmtFormat format { get; set; }
            [DataMember(Name = "licence", IsRequired = false, Order = 5)]
            public string licence { get; set; }
            [DataMember(Name = "type", IsRequired = false, Order = 6)]
            public List<ApifmtProjectType> types { get; set; }
            [DataMember(Name = "productid", IsRequired = false, Order = 7)]
            public int productid { get; set; }
            [DataMember(Name = "nbrwork", IsRequired = false, Order = 8)]
            public int nbrwork { get; set; }
            /// <summary>
            /// The wire name of this list is shared with the work list response, so both return
            /// works under the same key.
            /// </summary>
            [DataMember(Name = ApifmtWorkListMembers.works, IsRequired = false, Order = 9)]
            public List<WorkList> works { get; set; }
        }
#endif

        //----- Component : Project Types List
        // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
        [DataContract]
        public class ApifmtProjectType
        {
            [DataMember(Name = "code", IsRequired = false, Order = 1)]
            public int code { get; set; }
            [DataMember(Name = "name", IsRequired = false, Order = 2)]
            public string name { get; set; }
        }
#endif

        //----- Reponse
        // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
        [DataContract]
        public class ApifmtProjectListRep
        {
            [DataMember(Name = "projects", IsRequired = false, Order = 1)]
            public List<ProjectList> projects { get; set; }
            [DataMember(Name = ErreurMemebers.error, IsRequired = false, Order = 999)]
            public Erreur error { get; set; }
        }
#endif


        #endregion

        /// <summary>
        /// Lists the projects of one product with their family, format, types and works resolved.
        /// It needs the project-access right, not the product one.
        /// </summary>
        [SwaggerWcfTag("DTS - APIFMT", false)]
        public ApifmtProjectListRep ApifmtProjectList(ApifmtProjectListReq p_oReq)
        {
            if (Debug)
                System.Console.WriteLine("ApifmtProjectList method has been called");

            //----- Reponse
            ApifmtProjectListRep oRep = new ApifmtProjectListRep();
            oRep.error = new Erreur();

            Connection oCn = new Connection();


            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_PROJECTS_ACCESS_))
                {
                    oRep.error.number = _RIGHT_FORMATS_PROJECTS_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;

                    return oRep;
                }

                CFFmtRun oFmtRun = new CFFmtRun();
                oCn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                oFmtRun.ActiveConnection = oCn;

                //Connect fmtapi (ADMIN = default database)
                int hDescr = oFmtRun.FMTConnect(m_strFmtApiADMIN);



                Dictionary<int, ApifmtFormat> oDicFormat = new Dictionary<int, ApifmtFormat>();
                Dictionary<int, ApifmtFamily> oDicFamily = new Dictionary<int, ApifmtFamily>();
                Dictionary<string, List<WorkList>> oDicWork = new Dictionary<string, List<WorkList>>();




                ProjectDescr oProjDesct = new ProjectDescr();

                oRep.projects = new List<ProjectList>();



                long nReturn;

                // It starts at zero so that, if the first call fails with the ignored code, the
                // loop below is skipped and an empty list is returned.
                int hList = 0;
                try
                {
                    // The "*" argument is passed as the project filter, so every project of the
                    // product is asked for.
                    hList = oFmtRun.FMTProjectGetFirst(hDescr, oProjDesct, "*", p_oReq.product);
                }
                catch (Exception ex)
                {
                    // This one HResult is swallowed so the call returns an empty project list
                    // instead of an error. Any other failure goes on to the outer catch.
                    if (ex.HResult == unchecked((int)0xC0000007))
                    {
                        //Ignore could be a query timeout because a to long request in case of argument mal formated
                    }
                    else//Re-thow the error so is send in the catch clause of whole method
                        throw ex;
                }

                // Families and formats are loaded only when at least one project exists, and only
                // once for the whole list.
                if (hList > 0)
                {
                    // Famille
                    m_GetApifmtFamily(ref oDicFamily, hDescr, ref oFmtRun);

                    // format
                    m_GetApifmtFormat(ref oDicFormat, hDescr, ref oFmtRun);



                    do
                    {
                        // This is called once per project to fill the work dictionary under that
                        // project's key.
                        m_GetApifmtWork(ref oDicWork, hDescr, ref oFmtRun, p_oReq.product, oProjDesct.Name);

                        // The key has to be built the same way as in the work helper,
                        // "[product][project]", or the lookup below never matches.
                        string strKeyReference = "[" + p_oReq.product + "][" + oProjDesct.Name + "]";

                        ProjectList oDesc = new ProjectList();

                        List<ApifmtProjectType> oTypes = new List<ApifmtProjectType>();

                        oDesc.code = oProjDesct.Name;
                        oDesc.name = oProjDesct.Comment;
                        oDesc.licence = oProjDesct.Licence;
                        m_GetApifmtProjectType(ref oTypes, oProjDesct.Type);
                        oDesc.types = oTypes;
                        // A project whose family or format id is not in the dictionary is returned
                        // with that field left null rather than failing.
                        if (oDicFamily.ContainsKey(oProjDesct.FamilyID))
                            oDesc.family = oDicFamily[oProjDesct.FamilyID];

                        if (oDicFormat.ContainsKey(oProjDesct.FormatID))
                            oDesc.format = oDicFormat[oProjDesct.FormatID];


                        oDesc.productid = oProjDesct.ProductID;

                        // With no works found, nbrwork stays 0 and works stays null.
                        if (oDicWork.ContainsKey(strKeyReference))
                        {
                            oDesc.nbrwork = oDicWork[strKeyReference].Count;
                            oDesc.works = oDicWork[strKeyReference];
                        }


                        oRep.projects.Add(oDesc);


                        nReturn = oFmtRun.FMTListGetNext(hList, oProjDesct);
                    }
                    while (nReturn == 1);
                    oFmtRun.FMTListClose(hList);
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
                    System.Console.WriteLine("ApifmtProjectList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

                if (oCn != null && oCn.State == 1) //Opened
                    oCn.Close();
                // This early return makes the reply the same as the one after the try; the error
                // fields are already filled.
                return oRep;
            }

            return oRep;
        }
    }
}
