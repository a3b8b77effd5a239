using System;
using System.Runtime.InteropServices;
using Belmemex.client.Public;

namespace Belmemex.client
{
    /// <summary>
    /// Main scriptable entry point. Callers bind by DispId, so existing ids must never be reused or
    /// renumbered.
    /// </summary>
    [ComVisible(true), Guid("B728DAA3-4277-4E3F-874B-5C06E58E0435"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IBelmeMexClient
	{		
        /// <summary>
        /// The token can be stored and assigned back later to skip another login.
        /// </summary>
        [DispId(1610743808)] // Current token, can be saved and reused later without calling DoLogin() again
		Object Token { set; get; }

        [DispId(1610743810)]	// $WGPLSTREP$ Response
		Object WorkgroupList();		// => N/A
        /// <summary>
        /// The Nt variant takes a request object, unlike WorkgroupList.
        /// </summary>
        [DispId(1610743848)]  // $WGPLSTREP$ Response
        Object WorkgroupListNt(Object p_oReq);    // => $WGPLSTREQ$

        /// <summary>
        /// Most other calls need a session opened by one of the login methods.
        /// </summary>
        [DispId(1610743811)]
        void DoLogin(Object p_oReq);            // => $LOGINREQ$

        [DispId(1610743812)]
        void CheckSession();                    // => N/A
        [DispId(1610743813)]
        void CheckUser(Object p_oReq);          // => $CHKUSRREQ$

        [DispId(1610743814)]
        void Disconnect();						// => N/A

        /// <summary>
        /// Takes typed arguments rather than a request object.
        /// </summary>
        [DispId(1610743815)]
        void DoLoginForm(LoginProductID product, string version, string component, LanguageID language);

        [DispId(1610743816)]
        void DoLoginService(Object p_oReq);     // => $SRVLOGINREQ$

        /// <summary>
        /// Extended service login with its own request type.
        /// </summary>
        [DispId(1610743869)]
        void DoLoginServiceExt(Object p_oReq);     // => $SRVLOGINEXTREQ$

        [DispId(1610743817)]
        void PasswordUpdatingByActionForm();    // => N/A
        [DispId(1610743818)]
        void PasswordUpdatingByAction(Object p_oReq);   // => $PASSWORDREQBYACTION$

        [DispId(1610743819)]		// $PRJLSTREP$ response
		Object ProjectList(Object p_oReq);	// => $PRJLSTREQ$

		[DispId(1610743820)]		// $WRKLSTREP$ response
		Object WorkList(Object p_oReq);		// => $WRKLSTREQ$

		[DispId(1610743821)]		// $USRLSTREP$ response
		Object UserList(Object p_oReq);	// => $USRLSTREQ$

		[DispId(1610743822)]		// $USRINFOREP$ response
		Object UserInfos(Object p_oReq);	// => $USRINFOREQ$

        /// <summary>
        /// Refreshes the current token in place.
        /// </summary>
        [DispId(1610743823)]		// The Token is refreshed
        void RefreshToken();

        [DispId(1610743824)]		// $RTRANSCOLSTREP$
		Object TranscoTableList();	// => N/A

		[DispId(1610743825)]		// $PROFILELSTREP$
		Object ProfileList();	// => N/A

		[DispId(1610743826)]		// $FORMATLSTREP$
		Object FormatList();	// => N/A

		[DispId(1610743827)]		// $FAMILYLSTREP$
		Object FamilyList();	// => N/A

		[DispId(1610743828)]		// $PRODUCTLSTREP$
		Object ProductList();	// => N/A

		[DispId(1610743829)]   // $FUNCRIGHTSREP$, Array of $FUNCRIGHTSROW$
		Object FunctionRights(Object p_oReq);

		[DispId(1610743830)]			// $PWDINFOSREP$
		Object PwdInfos();		// => N/A
       /// <summary>
       /// Licence calls take consecutive DispIds here.
       /// </summary>
       [DispId(1610743831)]    // $LC_DTL_REP$
       Object LicenseDetails(Object p_oReq);        // => $LC_DTL_REQ$
   		[DispId(1610743832)]		 // $LC_LST_REP$
		Object LicenseList();		           // => N/A
   		[DispId(1610743833)]	 // $LC_CREATE_FORM$
		void LicenseCreateForm();           // => N/A
   		[DispId(1610743834)]	     // none
		void LicenseMigrate(Object p_oReq); //=> $LC_MGR_REQ$

        [DispId(1610743835)]    // $CNXSTRREP$
        Object ConnectionString(Object p_oReq);        // => $CNXSTRREQ$

        [DispId(1610743836)]    // $RUMDATAVERSIONREP$
        Object UmDataVersion();        // => N/A

        /// <summary>
        /// DispIds are not sequential in declaration order. Pick a new id above the current
        /// highest.
        /// </summary>
        [DispId(1610743842)]
        Object UmFeaturesProductKey(Object p_oReq);    // $UMFEATURESPRODUCTKEYREP$ => $UMFEATURESPRODUCTKEYREQ$

        [DispId(1610743843)]		// $PRODUCTRIGHTS$ response
        Object ProductRights(Object p_oReq);	// => $PRODUCTRIGHTSREQ$

        [DispId(1610743844)]    // $PARAMSINFOSFORCLINTREP$
        Object ParamsInfosForClint();        // => N/A

        [DispId(1610743850)]    // $FRPSESSIONCONNINFOREP$
        Object GetFrpSessionConnInfo(Object p_oReq); // => $FRPSESSIONCONNINFOREQ

        [DispId(1610743851)]    // $SXACODETRNISSUINGAGENTBICREP$
        Object GetSxaCodetrnIssuingagentbic(Object p_oReq); // => $SXACODETRNISSUINGAGENTBICREQ

        [DispId(1610743865)]
        Object ParamInfosElmntSec();// => N/A

   		/// <summary>
   		/// Returns nothing, despite the response tag in the comment.
   		/// </summary>
   		[DispId(1610743837)]			 // $IMPSTMTREP$ response
		void ImpStmt(Object p_oReq);		// => $IMPSTMTREQ$

		[DispId(1610743845)]			 // $GRPIMPRTBATCHSTMTREP$ response
		void GrpImportBatchStmt(Object p_oReq);		// => $GRPIMPRTBATCHSTMTREQ$

   		/// <summary>
   		/// Declared void, so no result reaches the caller through this call.
   		/// </summary>
   		[DispId(1610743849)]			 // link to an API serveur url for specific party issue
		void OpeGetDataToCtrl(Object p_oReq);		// => $OPEGETDATATOCTRLREQ$

   		[DispId(1610743838)]	 // $WRKEXECREP$
		Object WorkExec(Object p_oReq);	// $WRKEXECREQ$

   		[DispId(1610743839)]	// $GNRWRKEXECREP$
		Object GenericWorkExec(Object p_oReq);	// $GNRWRKEXECREQ$

        [DispId(1610743840)]			    
		Object OdbcTextSeparator(); // => N/A

        [DispId(1610743841)]
        void SetConfigFile(Object p_oReq);   // => SETCONFIGFILEREQ

        /// <summary>
        /// The return value holds a response only when nbroftrn is "SINGLE".
        /// </summary>
        [DispId(1610743846)]                 // Post transaction(s) : un fic de TRNs delocalises dans Fcs
        Object PayPostTrn(Object p_oReq);				// => $PAYPOSTTRNREQ$, return $PAYPOSTTRNREP$ ( only if p_xReq.nbroftrn = "SINGLE"!)
        /// <summary>
        /// Returns the lines of the acceptance report for an import file.
        /// </summary>
        [DispId(1610743847)]			    // Retourne la liste des lignes du rapport d'acceptance d'un fic d'import de TRNs.
        Object PayFollowBatch(Object p_oReq); // $OUTXP_PAYBATCH$ output => $INXP_PAYBATCH$

        // Workflow Webui & paiement  
        [DispId(1610743864)]	
        Object PayFollowTrnInXrtSolutions(Object p_oReq);	// $PAYFOLLOW_TRN_IN_XRT_SOLUTIONS_REQ$ input,  $PAYFOLLOW_TRN_IN_XRT_SOLUTIONS_REP$ output
        
        // $PAYMANAGEFILE$ chain call
        [DispId(1610743858)]	    // $PAYMANAGEFILEADDFILE_REP$,  $PAYMANAGEFILEADDFILE_REQ$
		Object PayManageFileAddFile(Object p_oReq);		

		// $PAYMANAGE_FILE_CALLS_MANDATORY$ chain exec
		[DispId(1610743859)]		// N/A
		Object PayManageFileCheckAf(Object p_oReq);	

        // Transco API
        [DispId(1610743852)]	    // $TRNSLTTRNSCOREQ$input,  $TRNSLTTRNSCOREP$output
		Object TranscoTranslate(Object p_oReq);	
		/// <summary>
		/// Delete and add return nothing, so translate is the only way to read the table back.
		/// </summary>
		[DispId(1610743853)]		        // $TRNSCODELREQ$input
		void TranscoDel(Object p_oReq);
		[DispId(1610743854)]             // $TRNSCOADDREQ$input
        void TranscoAdd(Object p_oReq);				

		[DispId(1610743855)]		    // $GNRTKNREP$response, $GNRTKNREQ$input
        Object GenerateToken(Object p_oReq);

        [DispId(1610743856)]		        // $GSRCRLSREP$response, $GSRCRLSREQ$input
        Object GetSrvcUrl(Object p_oReq);

        [DispId(1610743857)]			// $CURLST$response
		Object CurrencyList();

		[DispId(1610743860)]			// $WKFLSTREP$response
		Object WorkflowList();

        /// <summary>
        /// Set and get are a pair. Get takes no input.
        /// </summary>
        [DispId(1610743861)]            // CRYPTKEYSETREQ input
        void CryptKeySet(Object p_oReq);

        [DispId(1610743862)]            // CRYPTKEYGETREP Output
		Object CryptKeyGet();

        /// <summary>
        /// No input. It returns both flows and budgets.
        /// </summary>
        [DispId(1610743863)]		// output => $PREFLW_BGT_REP$
        Object PrevisionFlowBudget();

        [DispId(1610743866)]		    // input => $IMPRTWTHDPARTREQ$, output => $OUTPUTEMPTY$
		Object ImportWhiteThdPart(Object p_oReq);	

        [DispId(1610743867)]		// input => $SIGNADDSENDFILEREQ$, output => $SIGNADDSENDFILEREP$ 
		Object SignAddSendFile(Object p_oReq);	

        /// <summary>
        /// Follows a file previously sent with SignAddSendFile.
        /// </summary>
        [DispId(1610743868)]
        Object SignAddFollowFile(Object p_oReq);// $SIGNADDFOLLOWFILEREQ$ input => $SIGNADDFOLLOWFILEREP$ output
	}
}
