using System.Runtime.Serialization;
using System.Collections.Generic;
using ADODB;
using CFFMTMODLib;
using System;
using Sage.SCDTSCommonLib;
using System.ServiceModel;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    //------------------ API FMT : Product List__________________________

    public partial class DTS : IDTS
    {
        //----- List
        // Left out of the build: the one copy of this class is in ApifmtServices.svc.cs (the one its helpers and the client library use).
#if false
        [DataContract]
        public class ProductList
        {
            [DataMember(Name = "code", IsRequired = false, Order = 1)]
            public string code { get; set; }
            [DataMember(Name = "id", IsRequired = false, Order = 2)]
            public int id { get; set; }
            [DataMember(Name = "name", IsRequired = false, Order = 3)]
            public string name { get; set; }
            [DataMember(Name = "nbrproject", IsRequired = false, Order = 4)]
            public int nbrproject { get; set; }
        }
#endif

        /// <summary>
        /// Lists every product in the format library except the admin database itself, each with
        /// its project count. An error response carries the cause in error, and products is then
        /// null or partly filled.
        /// </summary>
        [SwaggerWcfTag("DTS - APIFMT", false)]
        public ApifmtProductListRep ApifmtProductList()
        {
            if (Debug)
                System.Console.WriteLine("ApifmtProductList method has been called");

            //----- Reponse
            ApifmtProductListRep oRep = new ApifmtProductListRep();
            // The error object is always set, so a client can read error.number even on success,
            // where it keeps its default.
            oRep.error = new Erreur();

            Connection oCn = new Connection();


            try
            {
                // The rights check runs before any connection is opened, so a refused call costs
                // no database work.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_FORMATS_PRODUCTS_ACCESS_))
                {
                    oRep.error.number = _RIGHT_FORMATS_PRODUCTS_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;

                    return oRep;
                }

                CFFmtRun oFmtRun = new CFFmtRun();
                // The connection string comes from the logged user, so each call reads the
                // database of that user's session.
                oCn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                oFmtRun.ActiveConnection = oCn;

                //Connect fmtapi (ADMIN = default database)
                int hDescr = oFmtRun.FMTConnect(m_strFmtApiADMIN);

                ProductDescr oProdDesc = new ProductDescr();

                oRep.products = new List<ProductList>();


                long nReturn;
                // A handle of zero or less means no product list was opened, so the loop and
                // FMTListClose are both skipped.
                int hList = oFmtRun.FMTProductGetFirst(hDescr, oProdDesc);
                if (hList > 0)
                {
                    do
                    {
                        // The admin database is the connection target, not a product to show, so
                        // its entry is left out.
                        if (m_strFmtApiADMIN != oProdDesc.Name)
                        {
                            ProductList oDesc = new ProductList();

                            // liste des code product valide
                            oDesc.code = oProdDesc.Name;
                            // liste les id des product
                            oDesc.id = oProdDesc.ID;
                            //liste les name des product
                            oDesc.name = oProdDesc.Comment;
                            //liste les nbr de project dans les differents 
                            oDesc.nbrproject = m_CountApifmtProject(oProdDesc.Name, hDescr, ref oFmtRun);

                            oRep.products.Add(oDesc);
                        }

                        // The same descriptor object is refilled by each call; a return of 1 means
                        // another product was read.
                        nReturn = oFmtRun.FMTListGetNext(hList, oProdDesc);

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
                    System.Console.WriteLine("ApifmtProductList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

                // State 1 is the opened state in ADODB; closing only then avoids an error on a
                // connection that never opened.
                if (oCn != null && oCn.State == 1) //Opened
                    oCn.Close();
            }

            return oRep;
        }
    }
}
