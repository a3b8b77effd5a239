/*
 * A COM-visible client facade: the Guid, ClassInterfaceType.None and ProgId attributes expose it
 * to COM callers through the IBelmeMexClient interface, and the public request classes below it
 * are what those callers build and pass in. Each method takes a loosely typed Object request,
 * casts it to one concrete request class, and forwards it to one shared
 * BelmeMexClientRequestBuilder. Most methods also pass a server URL from Tools, picked from the
 * SCAS, SCPS or SCDTS getter. The public Token property is the shared session state: DoLogin,
 * DoLoginService, DoLoginServiceExt or the login form fill it, and most other methods copy it into
 * the builder first, so a login must come before them. LicenseList does more than forward a call:
 * it merges the actual and default license lists product by product.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Belmemex.client{
    //Classe du client
    [Guid("D63670F4-50EA-4890-9DF7-F14644A8B81B"), ClassInterface(ClassInterfaceType.None), ProgId("FCSAPI.CLIENT")]
    public class BelmeMexClient : IBelmeMexClient{
        /// <summary>
        /// The one Token instance this client owns. DoLogin overwrites its fields and publishes
        /// this same object through Token, so a caller keeping a reference from an earlier login
        /// sees the fields change on the next DoLogin.
        /// </summary>
        private Token m_oToken = new Token();
        private Tools m_oTools = new Tools();
        /// <summary>
        /// One builder serves every call. Its Token is overwritten just before most calls and never
        /// reset, so a method that skips the copy runs with whatever token an earlier call left
        /// there.
        /// </summary>
        private BelmeMexClientRequestBuilder m_oBelmeMexClientRequestBuilder = new BelmeMexClientRequestBuilder();

        /// <summary>
        /// COM activation through the ProgId needs a public parameterless constructor. The fields
        /// above are already initialised by the time it runs.
        /// </summary>
        public BelmeMexClient()
        {
        }
        /// <summary>
        /// Typed Object so it can cross the COM boundary. After a login it holds a Token, and after
        /// a cancelled login form it is null. Each "(Token)Token" cast below yields null when it is
        /// null, and throws InvalidCastException if any other type was assigned.
        /// </summary>
        public Object Token{get;set;}


        //Ouvrir le formulaire de connexion
        public void DoLoginForm(LoginProductID product, string version, string component, LanguageID language)
        {
            // The form receives this client instance, so whatever it does runs against this
            // object's state rather than a new client. TopMost keeps it above the host
            // application's windows.
            BelmeMexClientLoginForm l_frmLogin = new BelmeMexClientLoginForm(product, null, version, component, this){TopMost = true};

            // Only a Cancel result clears Token. Any other result leaves Token as the form or an
            // earlier login left it.
            if (l_frmLogin.ShowDialog() == DialogResult.Cancel)
                Token = null;
        }

        //Etablir la connexion
        public void DoLogin(Object p_oReq)
        {
            // The login request goes to the SCAS server. p_oReq must be a LoginReq, otherwise the
            // cast throws before any request is sent.
            Public.LoginRep l_oLoginRep = m_oBelmeMexClientRequestBuilder.DoLogin(m_oTools.getSCASServer_URL(),(LoginReq)p_oReq);
            // string.Compare returns non-zero for any value other than "0", including null, so a
            // missing twofactorauth value also throws. Because this check runs before the
            // assignments below, a failed check leaves Token and m_oToken as they were.
            if (string.Compare(l_oLoginRep.twofactorauth, "0") != 0) throw new Exception("You cannot use user with two factor authentication in this method.");
            //Stocker les paramètres de connexion + jeton
            m_oToken.SageAuth = l_oLoginRep.authorization;
            // In WINNT_AUTH mode the user name comes back from the server as fcsuser. In every
            // other mode the name typed into the request is stored.
            m_oToken.SageUsr = ((LoginReq)p_oReq).mode == LoginMode.WINNT_AUTH ? l_oLoginRep.fcsuser : ((LoginReq)p_oReq).user;
            m_oToken.SageWkGrp = ((LoginReq)p_oReq).workgroup;
            // Token is published only after all three fields are set, so readers never see a
            // half-filled token from this method.
            Token = m_oToken;
        }
      
        //Modifier le mot de passe via le formulaire de connexion
        public void PasswordUpdatingByActionForm()
        {
            // Same pattern as most methods: copy the session into the builder, then call it. This
            // call passes no server URL.
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            m_oBelmeMexClientRequestBuilder.PasswordUpdatingByActionForm();
        }
       
        //Modifier le mot de passe
        public void PasswordUpdatingByAction(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            m_oBelmeMexClientRequestBuilder.PasswordUpdatingByAction((PasswordReqByAction)p_oReq);
        }

        //Liste des dossiers 
        public object WorkgroupList()
        {
            // No token is copied here, so the workgroup list can be fetched before any login.
            return m_oBelmeMexClientRequestBuilder.WorkGroupList(m_oTools.getSCASServer_URL());
        }

        //Liste des dossiers Nt
        public object WorkgroupListNt(Object p_oReq)
        {
            // Like WorkgroupList, this does not touch the builder's token. It needs a
            // WorkgroupListNtReq.
            return m_oBelmeMexClientRequestBuilder.WorkGroupListNt(m_oTools.getSCASServer_URL(),(WorkgroupListNtReq)p_oReq);
        }

        //Jeton de sécurité
        public void RefreshToken()
        {
            // The refresh is sent to the SCAS server with the current session.
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            m_oBelmeMexClientRequestBuilder.RefreshToken(m_oTools.getSCASServer_URL());
        }
      
        //Etablir la connexion via service
        public void DoLoginService(Object p_oReq)
        { 
            //Stocker les paramètres de connexion
            m_oBelmeMexClientRequestBuilder.DoLoginService(m_oTools.getSCASServer_URL(),(DoLoginServiceReq)p_oReq);  
            // Service login works the other way round: the builder produces the token and the
            // client adopts it. Token then refers to the builder's object instead of m_oToken,
            // until a later DoLogin sets it back to m_oToken.
            Token = m_oBelmeMexClientRequestBuilder.Token;
        }

        //Etablir la connexion via service (version étendue)
        public void DoLoginServiceExt(Object p_oReq)
        {
            //Stocker les paramètres de connexion
            m_oBelmeMexClientRequestBuilder.DoLoginServiceExt(m_oTools.getSCASServer_URL(),(DoLoginServiceExtReq)p_oReq);
            // Same adoption as DoLoginService. The only difference is the request type, which adds
            // an apikey.
            Token = m_oBelmeMexClientRequestBuilder.Token;
        }

        //Vérifier validité session en cours
        public void CheckSession()
        {
            // Sends the current session to the SCAS server for checking. This method returns
            // nothing, so any outcome can only surface through the builder's behaviour.
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            m_oBelmeMexClientRequestBuilder.CheckSession(m_oTools.getSCASServer_URL());
        }

        //Vérifier validité session utilisateur
        public void CheckUser(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Works on the session set above plus the user name and password in the CheckUserReq.
            m_oBelmeMexClientRequestBuilder.CheckUser(m_oTools.getSCASServer_URL(),(CheckUserReq)p_oReq);
        }
       
        //Fermer la connexion
        public void Disconnect()
        {
            // The Token property is not cleared here, so after disconnecting it still holds the
            // old session object until a new login replaces it.
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            m_oBelmeMexClientRequestBuilder.Disconnect(m_oTools.getSCASServer_URL());
        }
       
        //Chaîne de connexion à la base de données
        public object ConnectionString(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Connection string requests go to the SCPS server, not SCAS. The result is returned
            // as a plain object.
            return m_oBelmeMexClientRequestBuilder.ConnectionString(m_oTools.getSCPSServer_URL(),(ConnectionStringReqPub)p_oReq);
        }

        //Version des données
        public object UmDataVersion()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.UmDataVersion(m_oTools.getSCPSServer_URL());
        }

        //Informations produit client
        public object UmFeaturesProductKey(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.UmFeaturesProductKey(m_oTools.getSCPSServer_URL(),(UmFeaturesProductKeyReqPub)p_oReq);
        }

        //Info droits
        public object ProductRights(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Unlike the other rights and parameter reads around it, product rights are requested
            // from the SCAS server, the same server as FunctionRights.
            return m_oBelmeMexClientRequestBuilder.ProductRights(m_oTools.getSCASServer_URL(),(ProductRightsReq)p_oReq) ;
        }

        //Paramètres des indicateurs installation client
        public object ParamsInfosForClint()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.ParamsInfosForClint(m_oTools.getSCPSServer_URL());
        }

        //Importer un relevé de compte
        public void ImpStmt(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Statement imports go to the SCDTS server. The builder receives the public
            // ImportStmtReq as it is.
            m_oBelmeMexClientRequestBuilder.ImpStmt(m_oTools.getSCDTSServer_URL(),(ImportStmtReq)p_oReq);
        }

        //Importer un relevé de compte groupé
        public void GrpImportBatchStmt(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Batch imports also go to SCDTS and use a GroupImportBatchReq.
            m_oBelmeMexClientRequestBuilder.GrpImportBatchStmt(m_oTools.getSCDTSServer_URL(),(GroupImportBatchReq)p_oReq);
        }

        //Get data to be displayed in the control
        public void OpeGetDataToCtrl(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            m_oBelmeMexClientRequestBuilder.OpeGetDataToCtrl(m_oTools.getSCDTSServer_URL(),(OpeGetDataToCtrlReq)p_oReq);
        }

        //Informations utilisateurs
        public object UserList(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // User, profile, transcoding and password data are read from the SCPS server.
            return m_oBelmeMexClientRequestBuilder.UserList(m_oTools.getSCPSServer_URL(),(UserListReq)p_oReq);
        }
        
        //Données de l'utilisateur
        public object UserInfos(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.UserInfos(m_oTools.getSCPSServer_URL(),(DataUserInfosReq)p_oReq); 
        }

        //Liste des transcodeurs
        public object TranscoTableList()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.TranscoTableList(m_oTools.getSCPSServer_URL());
        }

        //Liste des profils
        public object ProfileList()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.ProfileList(m_oTools.getSCPSServer_URL()); 
        }

        //Paramètres des mots de passe
        public object PwdInfos()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.PwdInfos(m_oTools.getSCPSServer_URL()); 
        }

        //Paramètres de sécurité élémentaires
        public object ParamInfosElmntSec()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.ParamInfosElmntSec(m_oTools.getSCPSServer_URL()); 
        }

        //Liste des licences
        public object LicenseList()
        {           
            // The session must be copied before both license calls below, because both use it.
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            bool bHasLicense = false;

            // The default list is fetched first. Its response object is the one returned at the
            // end, with its licenses possibly replaced.
            Public.LicenseListRep  l_oLicenseListRepDef= m_oBelmeMexClientRequestBuilder.DefaultLicenseList(m_oTools.getSCPSServer_URL());
            // The licenses array is viewed as IList and cast element by element. A null array
            // makes Cast throw ArgumentNullException, and a non-License element throws
            // InvalidCastException when ToArray enumerates it.
            Public.License[] l_licensereturnced = ((IList)m_oBelmeMexClientRequestBuilder.LicenseList(m_oTools.getSCPSServer_URL()).licenses).Cast<Public.License>().ToArray();
            Public.License[] l_licensereturncedDef = ((IList)l_oLicenseListRepDef.licenses).Cast<Public.License>().ToArray();
            // The products of the default response drive the merge. A license for a product
            // missing from this list is dropped.
            Public.Product[] l_licproduct = ((IList)l_oLicenseListRepDef.products).Cast<Public.Product>().ToArray();
         
            List<Public.License> l_LicenseList = new List<Public.License>();


            // Example: products A, B and C; actual licenses for A only; defaults for A and B. The
            // result is the actual A, then the default B. C has neither, so it gets no entry, and
            // the result follows product order.
            for (int i = 0; i < l_licproduct.Length; i++)
            {
                // The flag is reset for each product, so a match for one product does not hide a
                // missing license for the next.
                bHasLicense=false;
                Public.Product l_product = l_licproduct[i];
                for (int y = 0; y < l_licensereturnced.Length; y++)
                {
                    Public.License l_licenseRes = l_licensereturnced[y];
                    // Products are matched by comparing their ToString values. The break keeps
                    // only the first match, so duplicate licenses for one product are ignored.
                    if (l_licenseRes.product.ToString() == l_product.product.ToString())
                    {
                        l_LicenseList.Add(l_licenseRes);
                        bHasLicense = true;
                        break;
                    }
                }

                // The default license is used only when no actual license matched this product.
                if (!bHasLicense)
                {
                    for (int z = 0; z < l_licensereturncedDef.Length; z++)
                    {
                        Public.License l_licenseResDef = l_licensereturncedDef[z];
                        if (l_licenseResDef.product.ToString() == l_product.product.ToString())
                        {
                            l_LicenseList.Add(l_licenseResDef);
                            break;
                        }
                    }
                }
            }
        
            // When nothing matched, the default response keeps its original licenses array
            // untouched rather than getting an empty one.
            if (l_LicenseList.Count > 0)
            {   
                // The merged list is copied into an object[] and stored back as the licenses
                // value.
                Object[] l_arr = new object[l_LicenseList.Count];
                l_LicenseList.ToArray().CopyTo(l_arr, 0);
                l_oLicenseListRepDef.licenses = l_arr;
            }

            return l_oLicenseListRepDef;
        }

        //Détail licence
        public object LicenseDetails(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Details are read from the SCPS server for the product named in the
            // LicenseDetailsReq.
            Public.LicenseDetailsRep l_oLicenseDetails = m_oBelmeMexClientRequestBuilder.LicenseDetails(m_oTools.getSCPSServer_URL(),(LicenseDetailsReq)p_oReq); ;

            // Only a null features value triggers the fallback. An empty features array is
            // returned as it is.
            if (l_oLicenseDetails.features == null)
            {
                // The fallback reuses the same request, so the default details are for the same
                // product.
                l_oLicenseDetails = m_oBelmeMexClientRequestBuilder.DefaultLicenseDetails(m_oTools.getSCPSServer_URL(), (LicenseDetailsReq)p_oReq);
            }
            return l_oLicenseDetails;
        }
      
        //Créer une licence
        public void LicenseCreateForm()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // No server URL is passed here.
            m_oBelmeMexClientRequestBuilder.LicenseCreateForm();
        }

        //Migrer une licence
        public void LicenseMigrate(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Needs a LisenceMigrateReq, spelled as the class is.
            m_oBelmeMexClientRequestBuilder.LicenseMigrate(m_oTools.getSCPSServer_URL(),(LisenceMigrateReq)p_oReq);
        }

        //Liste des projets
        public object ProjectList(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Project and work lists come from the SCDTS server.
            return m_oBelmeMexClientRequestBuilder.ProjectList(m_oTools.getSCDTSServer_URL(), (ProjectListReq)p_oReq); 
        }
       
        //Liste des travaux
        public object WorkList(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.WorkList(m_oTools.getSCDTSServer_URL(), (WorkListReq)p_oReq); 
        }

        //Liste des formats
        public object FormatList()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.FormatList(m_oTools.getSCDTSServer_URL()); 
        }
         
        //Liste des familles
        public object FamilyList()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.FamilyList(m_oTools.getSCDTSServer_URL());  
        }

        //Liste des produits
        public object ProductList()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.ProductList(m_oTools.getSCDTSServer_URL());  
        }

        //Droits fonction
        public object FunctionRights(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Function rights go to the SCAS server with a FunctionRightsReq, which carries a
            // level, a code and the function names.
            return m_oBelmeMexClientRequestBuilder.FunctionRights(m_oTools.getSCASServer_URL(),(FunctionRightsReq)p_oReq);
        }

        //Exécution d'un travail
        public object WorkExec(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Work execution goes to the SCDTS server. The reply is returned as a plain object.
            return m_oBelmeMexClientRequestBuilder.WorkExec(m_oTools.getSCDTSServer_URL(), (WorkExecReq)p_oReq); 
        }

        //Exécution d'un travail Générique
        public object GenericWorkExec(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.GenericWorkExec(m_oTools.getSCDTSServer_URL(),(GenericWorkExecReq)p_oReq); 
        }

        //Séparateur de champs
        public object OdbcTextSeparator()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.OdbcTextSeparator(m_oTools.getSCDTSServer_URL());
        }

        //Modifier le fichier de configuration
        public void SetConfigFile(Object p_oReq)
        {
            // The Token is not copied and no URL is passed, so this call does not depend on any
            // login.
            m_oBelmeMexClientRequestBuilder.SetConfigFile((ConfigFileReq) p_oReq);
        }

        //Importer un paiement
        public object PayPostTrn(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Payment posting and follow-up calls go to the SCDTS server with the current session.
            return m_oBelmeMexClientRequestBuilder.PayPostTrn(m_oTools.getSCDTSServer_URL(), (PayPostTrnReq)p_oReq); 
        }

        //Suivi d'un import lot
        public object PayFollowBatch(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.PayFollowBatch(m_oTools.getSCDTSServer_URL(), (PayFollowBatchReq)p_oReq); 
        
        }

        //Suivi d'un paiement
        public object PayFollowTrnInXrtSolutions(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.PayFollowTrnInXrtSolutions(m_oTools.getSCDTSServer_URL(), (PayFollowTrnInXrtSolutionsReq)p_oReq); 
        }

        //Informations de session FRP
        public object GetFrpSessionConnInfo(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.GetFrpSessionConnInfo(m_oTools.getSCDTSServer_URL(), (FrpSessionConnInfoReq)p_oReq); 
        }
        public object GetSxaCodetrnIssuingagentbic(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Same pattern as its neighbours: copy the session, cast to
            // SxaCodetrnIssuingagentbicReq, query the SCDTS server.
            return m_oBelmeMexClientRequestBuilder.GetSxaCodetrnIssuingagentbic(m_oTools.getSCDTSServer_URL(), (SxaCodetrnIssuingagentbicReq)p_oReq); 
        }

        //Traduction transco
        public object TranscoTranslate(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Transcoding calls go to the SCPS server.
            return m_oBelmeMexClientRequestBuilder.TranscoTranslate(m_oTools.getSCPSServer_URL(),(TranscoTranslateReq)p_oReq); 
        }

        //Suppression transco
        public void TranscoDel(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            m_oBelmeMexClientRequestBuilder.TranscoDel(m_oTools.getSCPSServer_URL(), (TranscoDelReq)p_oReq);
        }

        //Création transco
        public void TranscoAdd(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            m_oBelmeMexClientRequestBuilder.TranscoAdd(m_oTools.getSCPSServer_URL(), (TranscoAddReq)p_oReq); 
        }

        //Générer un jeton
        public object GenerateToken(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // The generated token is only returned. This method does not change the Token property
            // or the builder's session.
            return m_oBelmeMexClientRequestBuilder.GenerateToken(m_oTools.getSCASServer_URL(), (GenerateTokenReq)p_oReq); 
        }

        //Récupérer Url service
        public object GetSrvcUrl(Object p_oReq)
        {
            // No server URL and no session are passed; the request alone drives the lookup.
            return m_oBelmeMexClientRequestBuilder.GetSrvcUrl((GetSrvcUrlReq)p_oReq);
        }

        //Liste des devises
        public object CurrencyList()
        {
            // No token copy here, so the builder uses whatever session an earlier call left in it,
            // or none.
            return m_oBelmeMexClientRequestBuilder.CurrencyList(m_oTools.getSCDTSServer_URL());
        }

        //Ajout d'un fichier
        public object PayManageFileAddFile(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // File add and check calls use the SCDTS server with the current session.
            return m_oBelmeMexClientRequestBuilder.PayManageFileAddFile(m_oTools.getSCDTSServer_URL(), (PayManageFileAddFileReq)p_oReq);
        }

        public object PayManageFileCheckAf(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.PayManageFileCheckAf(m_oTools.getSCDTSServer_URL(), (PayManageFileCheckAfReq)p_oReq);
        }

        //Liste des workflow
        public object WorkflowList()
        {
            // Like CurrencyList, this relies on whatever token the builder already holds.
            return m_oBelmeMexClientRequestBuilder.WorkflowList(m_oTools.getSCDTSServer_URL());
        }

        //Prévision de trésorerie
        public object PrevisionFlowBudget()
        {
            // Same as WorkflowList: SCDTS server, no token copy.
            return m_oBelmeMexClientRequestBuilder.PrevisionFlowBudget(m_oTools.getSCDTSServer_URL());
        }

        //Configurer clef de chiffrement
        public void CryptKeySet(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Setting and reading the key both go to the SCPS server with the current session.
            m_oBelmeMexClientRequestBuilder.CryptKeySet(m_oTools.getSCPSServer_URL(), (CryptKeySetReq)p_oReq);
        }
        //Obtenir clef de chiffrement
        public object CryptKeyGet()
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.CryptKeyGet(m_oTools.getSCPSServer_URL());
        }

        //Importer données tiers référentiel
        public object ImportWhiteThdPart(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // Needs an ImportWhiteThdPartReq. The reply is returned as a plain object.
            return m_oBelmeMexClientRequestBuilder.ImportWhiteThdPart(m_oTools.getSCDTSServer_URL(), (ImportWhiteThdPartReq)p_oReq);
        }

        public object SignAddSendFile(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            // The signature send and follow calls use the SCDTS server with the current session.
            return m_oBelmeMexClientRequestBuilder.SignAddSendFile(m_oTools.getSCDTSServer_URL(), (SignAddSendFileReq)p_oReq);
        }

        public object SignAddFollowFile(Object p_oReq)
        {
            m_oBelmeMexClientRequestBuilder.Token = (Token)Token;
            return m_oBelmeMexClientRequestBuilder.SignAddFollowFile(m_oTools.getSCDTSServer_URL(), (SignAddFollowFileReq)p_oReq);
        }      
    }

    /// <summary>
    /// Internal counterpart of LoginReq in which every field is a string, mode included. It adds
    /// pwdcryptype, which LoginReq does not have.
    /// </summary>
    internal class LoginReqInt
    {
        public string mode { get; set; }
        public string workgroup { get; set; }
        public string user { get; set; }
        public string password { get; set; }
        public string pwdcryptype { get; set; }
        public string certificatebase64 { get; set; }
        public string challengerawbase64 { get; set; }
        public string challengesignedhex { get; set; }
    }
    /// <summary>
    /// Internal shape holding only a workgroup and a user, with no password or certificate fields.
    /// </summary>
    internal class LoginTrustedReqInt
    {
        public string workgroup { get; set; }
        public string user { get; set; }
    }
    /// <summary>
    /// DoLogin casts its argument to this class and reads mode, user and workgroup from it. A COM
    /// caller must create this class, not an arbitrary object.
    /// </summary>
    public class LoginReq : ILoginReq
    {
        public LoginMode mode { get; set; }
        public string workgroup { get; set; }
        public string user { get; set; }
        public string password { get; set; }
        public string certificatebase64 { get; set; }
        public string challengerawbase64 { get; set; }
        public string challengesignedhex { get; set; }
    }
    /// <summary>
    /// Two flags choosing whether the user list should include profile and site lists.
    /// </summary>
    public class UserListReq : IUserListReq
    {
        public bool bGetProfileList { get; set; }
        public bool bGetSiteList { get; set; }
    }
    public class LicenseCreateReq : ILicenseCreateReq
    {
        public string product { get; set; }
        public string customer { get; set; }
        public string key { get; set; }
    }
    /// <summary>
    /// bGetWorkList asks for the work lists together with the projects.
    /// </summary>
    public class ProjectListReq : IProjectListReq
    {
        public string product { get; set; }
        public bool bGetWorkList { get; set; }
    }
    public class WorkListReq : IWorkListReq
    {
        public string product { get; set; }
        public string project { get; set; }
    }
    public class VerifCodeReq : IVerifCodeReq
    {
        public string twoauthcode { get; set; }
    }
    /// <summary>
    /// Internal function-rights shapes: this one carries only function names, and the next two add
    /// a user or a profile name.
    /// </summary>
    internal class FunctionRightsReqInt
    {
        public string[] functions { get; set; }
    }
    internal class FunctionRightsByUserReqInt
    {
        public string user { get; set; }
        public string[] functions { get; set; }
    }
    internal class FunctionRightsByProfileReqInt
    {
        public string profile { get; set; }
        public string[] functions { get; set; }
    }
    /// <summary>
    /// Public function-rights request. The level enum and the code together name the target of the
    /// rights query.
    /// </summary>
    public class FunctionRightsReq : IFunctionRightsReq
    {
        public FunctionRightsLevel level { get; set; }
        public string code{ get; set; }
        public string[] functions { get; set; }
    }
    public class PasswordReq : IPasswordReq
    {
        public string workgroup { get; set; }
        public string user { get; set; }
        public string old_password { get; set; }
        public string new_password { get; set; }
    }
    public class PasswordReqByAction : IPasswordReqByAction
    {
        public string old_password { get; set; }
        public string new_password { get; set; }
    }
    /// <summary>
    /// Internal form of ConnectionStringReqPub: the product and type enums become strings, and a
    /// pubkey field is added.
    /// </summary>
    internal class ConnectionStringReq
    {
        public string product { get; set; }
        public string type { get; set; }
        public string pubkey { get; set; }
    }
    public class ConnectionStringReqPub : IConnectionStringReqPub
    {
        public DatabaseProductID product { get; set; }
        public DatabaseOwner type { get; set; }
    }
    /// <summary>
    /// Internal request in which every field is a string. Only visuprepa has an initializer, so all
    /// other fields start as null.
    /// </summary>
    internal class ApifmtPostWorkReq
    {
        public string product { get; set; }
        public string project { get; set; }
        public string work { get; set; }
        public string file { get; set; }
        public string errfile { get; set; }
        public string rptversion { get; set; }
        public string rptreference { get; set; }
        public string cliversion { get; set; }
        public string filec00 { get; set; }
        public string filec01 { get; set; }
        public string fileb00 { get; set; }
        public string filetot { get; set; }
        public string fileb01 { get; set; }
        public string fileh00 { get; set; }
        public string args { get; set; }
        public string bankimport_queue { get; set; }
        public string bankimport_bank { get; set; }
        public string ebics_partner { get; set; }
        public string rulebook_bic { get; set; }
        public string rptfile { get; set; }
        public string rptparam { get; set; }
        public string rptsqlreq { get; set; }
        public string rptlang { get; set; }
        public string sbeservice { get; set; }
        public string finality { get; set; }
        public string transactioncode { get; set; }
        public string rank { get; set; }
        public string updatefile_interlocutor { get; set; }
        public string updatefile_protocolo { get; set; }
        public string updatefile_servicio { get; set; }
        public string updatefile_cliente { get; set; }
        /// <summary>
        /// Defaults to an empty string, not null, so it has a value even when a caller never sets
        /// it.
        /// </summary>
        public string visuprepa { get; set; } = "";
    }
    internal class ApifmtFollowWorkReq
    {
        public string idreq { get; set; }
    }
    public class LicenseDetailsReq : ILicenseDetailsReq
    {
        public string product { get; set; }
    }
    public class DataUserInfosReq : IDataUserInfosReq
    {  
        public string username { get; set; }
        public bool bGetRules { get; set; }
        public bool bGetProfilsAndSites { get; set; }
    }
    /// <summary>
    /// Internal shape holding a signed token with its hash algorithm and serial number.
    /// </summary>
    internal class RefreshTokenReq
    { 
        public string signedtoken { get; set; }
        public string hashalgo { get; set; }
        public string serialnumber { get; set; }
    }
    /// <summary>
    /// Public request read by CheckUser. ctrlpwd is a plain bool, so it is false unless the caller
    /// sets it.
    /// </summary>
    public class CheckUserReq : ICheckUserReq
    {
        public string user { get; set; }
        public string password { get; set; }
        public bool ctrlpwd { get; set; }
    }
    internal class CheckUserReqInt
    {
        public string user { get; set; }
        public string password { get; set; }
        public bool ctrlpwd { get; set; }
        /// <summary>
        /// Starts as "B64", while the public CheckUserReq has no such field at all.
        /// </summary>
        public string pwdcryptype { get; set; } = "B64";
    }
    public class DoLoginServiceReq : IDoLoginServiceReq
    {
        public ServiceName servicename { get; set; }
        public string workgroup { get; set; }
    } 
    /// <summary>
    /// Internal form of DoLoginServiceReq: servicename becomes a string, and it adds a signed
    /// service name, a hash algorithm and a serial number.
    /// </summary>
    internal class DoLoginServiceReqInt
    {
        public string servicename { get; set; }
        public string workgroup { get; set; }
        public string signedservicename { get; set; }
        public string hashalgo { get; set; }
        public string serialnumber { get; set; }
    }
    /// <summary>
    /// Same as DoLoginServiceReq plus an apikey. DoLoginServiceExt casts its argument to this
    /// class.
    /// </summary>
    public class DoLoginServiceExtReq : IDoLoginServiceExtReq
    {
        public ServiceName servicename { get; set; }
        public string workgroup { get; set; }
        public string apikey { get; set; }
    }
    /// <summary>
    /// concatdata is a bool and defaults to false when not set.
    /// </summary>
    public class WorkExecReq : IWorkExecReq
    {
        public ApifmtProductID product { get; set; }
        public string project { get; set; }
        public string work { get; set; }
        public string parameters { get; set; }
        public bool concatdata { get; set; }
    }
    /// <summary>
    /// Like WorkExecReq but with input and output files and command arguments in place of
    /// parameters.
    /// </summary>
    public class GenericWorkExecReq : IGenericWorkExecReq
    {
        public ApifmtProductID product { get; set; }
        public string project { get; set; }
        public string work { get; set; }
        public string infile { get; set; }
        public string outfile { get; set; }
        public string cmdargs { get; set; }
        public bool concatdata { get; set; }
    }
    public class WorkExecRep : IWorkExecRep
    {
        public string trace { get; set; }
    }
    public class GenericWorkExecRep : IGenericWorkExecRep
    {
        public string trace { get; set; }
    }
    internal class ApifmtWorkDataReq
    {
        public string product { get; set; }
        public string project { get; set; }
        public string work { get; set; }
    }
    /// <summary>
    /// Every setting is a string, including the numeric-looking timeout values. Each of the three
    /// servers has both an http and an https host entry.
    /// </summary>
    public class ConfigFileReq : IConfigFileReq
    {
        public string securitylevel { get; set; }
        public string http_servicehost_SCASServer { get; set; }
        public string https_servicehost_SCASServer { get; set; } 
        public string http_servicehost_SCDTSServer { get; set; } 
        public string https_servicehost_SCDTSServer { get; set; } 
        public string http_servicehost_SCPSServer { get; set; } 
        public string https_servicehost_SCPSServer { get; set; }
        public string autogeneratecertificate { get; set; } 
        public string serialnumber { get; set; } 
        public string apifmtresponsetimeout { get; set; } 
        public string apifmtbasetimetry { get; set; } 
        public string apifmtpdfviewer { get; set; } 
        public string apifmtprinter { get; set; } 
    }
    /// <summary>
    /// Product is a LicenseProductID enum. The customer name and short serial number are free
    /// strings.
    /// </summary>
    public class LisenceMigrateReq : ILisenceMigrateReq
    {
        public LicenseProductID product { get; set; }
        public string customername { get; set; }
        public string shortserialnumber { get; set; }
    }
    /// <summary>
    /// The internal PostImpStmtReq below has the same fields, except that filepath is named file
    /// and there is no rptfilepath.
    /// </summary>
    public class ImportStmtReq : IImportStmtReq
    {
        public string filepath { get; set; }
        public string origin { get; set; }
        public string mode { get; set; }
        public string format { get; set; }
        public string type { get; set; }
        public string ctrlconti { get; set; }
        public string ctrlinte { get; set; }
        public string ctrlantilaundering { get; set; }
        public string ctrlmandate { get; set; }
        public string rptfilepath { get; set; }
    }
    internal class PostImpStmtReq
    {
        public string file { get; set; }
        public string origin { get; set; }
        public string mode { get; set; }
        public string format { get; set; }
        public string type { get; set; }
        public string ctrlconti { get; set; }
        public string ctrlinte { get; set; }
        public string ctrlantilaundering { get; set; }
        public string ctrlmandate { get; set; }
    }
    /// <summary>
    /// Internal shape holding a job id and an origin.
    /// </summary>
    internal class FollowImpStmtReq
    {
        public string idjob { get; set; }
        public string origin { get; set; }
    }
    /// <summary>
    /// Public form with a SchemaProductID enum. The internal UmFeaturesProductKeyReq holds the same
    /// key as a string.
    /// </summary>
    public class UmFeaturesProductKeyReqPub : IUmFeaturesProductKeyReqPub
    {
        public SchemaProductID productkey { get; set; }
    }
    internal class UmFeaturesProductKeyReq
    {
        public string productkey { get; set; }
    }
    /// <summary>
    /// Level and code select the target, and productrightsid selects which rights are queried.
    /// </summary>
    public class ProductRightsReq : IProductRightsReq
    {
        public ProductRightsLevel level { get; set; }
        public string code { get; set; }
        public ProductRights productrightsid { get; set; }
    }
    internal class ProductRightsReqInt
    {
        public string productrightsid { get; set; }
    }
    internal class ProductRightsByUserReqInt
    {
        public string user { get; set; }
        public string productrightsid { get; set; }
    }
    /// <summary>
    /// The public request names an import file and a report file. The internal
    /// GroupImportBatchReqInt keeps only a single file.
    /// </summary>
    public class GroupImportBatchReq : IGroupImportBatchReq
    {
        public string impfile { get; set; }
        public string rptfile { get; set; }
    }
    internal class GroupImportBatchReqInt
    {
        public string file { get; set; }
    }
    /// <summary>
    /// nbroftrn is a string, not a number, so any conversion to a count happens outside this class.
    /// </summary>
    public class PayPostTrnReq : IPayPostTrnReq
    {
        public string filepath { get; set; }
        public string origin { get; set; }
        public string nbroftrn { get; set; }
        public string mode { get; set; }
        public string enrichment { get; set; }
    }
}
