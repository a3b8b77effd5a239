using System;
using ADODB;

namespace LORDENEX{
  // Gestion de la lecture des informations des hst de type transport à partie des tables dat (ROTDAT.bd7)
	
	public partial class HST
	{
	// Lecture de l'édition d'un HST en IHM avec les filtres passés en paramètres
		public Edition HstEdition(string p_sRef, string p_sType)
		{
			
			ADODB.Connection l_objCnx    	     = new Connection();	// Une connexion sur la base est nécessaire
			ADODB.Command    l_objCmd	    	 = new Command();		// La requête sql pour lire le HST en IHM y sera passée
			ADODB.Recordset  objRet	    		 = new Recordset();		// Qui contiendra le resultat de la requête
			string				 l_sEditionSqlCmd;							// Variable interne qui dépend du type de HST (PAY,STMT)

			l_sEditionSqlCmd = ((p_sType == "PAY") ? this.m_strEditionPay : this.m_strEditionStmt);			// Construction de la fonction en fonction du type de HST

			Edition ret = new Edition();

			try
			{
				l_objCnx.Open(this.DsnFi,"","",-1);

				l_objCmd.ActiveConnection = l_objCnx ;

				l_objCmd.CommandText = l_sEditionSqlCmd.Replace("$REF$", p_sRef.Replace("'", "''")); // Construction de la requête en fonction des paramètres
				object l_objParams       = System.Type.Missing;
				objRet    			     = l_objCmd.Execute(out _, ref l_objParams, -1) ;

				if (!objRet.EOF)
				{
					ret.project = objRet["CLINT_PROJET"].Trim();
					ret.work = objRet["CLINT_VISU"].Trim();
					ret.filecontent = (!DBNull.Value.Equals(objRet["FILECONTENT"])) ? (byte[])objRet["FILECONTENT"] : null;
				}
				l_objCmd = null;

				l_objCnx.Close() ;
				l_objCnx  = null ;

			}
			catch (Exception e)
			{
				if (Debug) Console.WriteLine("HstEdition error : HResult = [" + e.HResult +"] ,Message = ["+e.Message+"], StackTrace = [" + e.StackTrace + "]");
				if (l_objCnx != null)
				{
					if (l_objCnx.State == 1) l_objCnx.Close();
				}
				throw new System.Exception(e.Message);
			}
			return ret;
		}
		// Relance du un ou plusieurs HST source pour le module LP/dat
		public void HstRelaunch(string p_lstRef, string p_sType)
		{
			ADODB.Connection l_objCnx = new Connection();
			ADODB.Command l_objCmd = new Command();
			object l_objResult = System.Reflection.Missing.Value;
			string l_sRelaunchSqlCmd;

			l_sRelaunchSqlCmd = ((p_sType == "PAY") ? this.m_strRelaunchPay : this.m_strRelaunchStmt);

			try
			{
				l_objCnx.Open(this.DsnFi, "", "", -1);

				l_objCmd.ActiveConnection = l_objCnx;

				l_objCmd.CommandText = l_sRelaunchSqlCmd.Replace("$LISTREF$", p_lstRef);
				object l_objParams = System.Type.Missing;
				l_objCmd.Execute(out l_objResult, ref l_objParams, 128);  // on ne controle pas le nb d' enregistrements changés

				l_objCmd = null;

				l_objCnx.Close();
				l_objCnx = null;

			}
			catch (Exception e)
			{
				if (Debug) Console.WriteLine("HstRelaunch error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
				if (l_objCnx != null)
				{
					if (l_objCnx.State == 1) l_objCnx.Close();
				}
				throw new System.Exception(e.Message);
			}
		}
		public class Service
		{
			public string name        = null ;
			public string description = null ;
			public bool   rightvisu   = false;
		}

		public class Entity
		{
			public string name        = null ;
			public string description = null ;
		}
	//Classes imbriquées qui sont définies à l'intérieure de la classe pour être visibles aussi bien de de la dll que de l'extérieur de la dll

		public class sqlfilterhst
		{
			public string searchservice        = null ;
			public string searchentity	       = null ;
			public string searchbankname       = null ;
			public string searchaccount        = null ;
			public string searchstatus         = null ;
			public string searchdatestatusfrom = null ;
			public string searchdatestatusto   = null ;
			public string searchdateexecfrom   = null ;
			public string searchdateexecto     = null ;
			public string searchamount1type    = null ;
			public string searchamount1        = null ;
			public string searchamount2type    = null ;
			public string searchamount2        = null ;
			public string searchrefext         = null ;

		}

		public class sqlfilterhstrem
		{
			public string searchfileid        = null ;
			public string searchreference     = null ;
			public string searchaccount       = null ;
			public string searchdateexecfrom  = null ;
			public string searchdateexecto    = null ;
		}

		public class sqlfilterhsttrn
		{
			public string searchfileid        = null ;
			public string searchhpnum         = null ;
			public string searchreference     = null ;
			public string searchamount1type   = null ;
			public string searchamount1       = null ;
			public string searchamount2type   = null ;
			public string searchamount2       = null ;
			public string searchdateexecfrom  = null ;
			public string searchdateexecto    = null ;
		}

		public class sqlparamshst
		{
			public string sortedColumn   ;
			public string sortOrder      ;
			public int    pageSize       ;
			public int    currentPage    ;
			public sqlfilterhst   filter ;
			public bool   bGetCount      ;
		}

		public class sqlparamshstrem
		{
			public string sortedColumn   ;
			public string sortOrder      ;
			public int    pageSize		 ;
			public int    currentPage	 ;
			public sqlfilterhstrem filter;
			public bool   bGetCount      ;
		}

		public class sqlparamshsttrn
		{
			public string sortedColumn   ;
			public string sortOrder      ;
			public int    pageSize		 ;
			public int    currentPage	 ;
			public sqlfilterhsttrn filter;
			public bool   bGetCount      ;
		}


		public class Status
		{
			public String date ;
			public String code ;
		}

		public class Amount
		{
			public String amount   ;
			public String currency ;
		}

		public class Hst
		{
			public string     		 service 		    ;
			public string     		 partner 		    ;
			public string     		 client  		    ;
			public System.Collections.Generic.List<string> accountlist    ;
			public System.Collections.Generic.List<string> dateexeclist   ;
			public System.Collections.Generic.List<Status> statuslist     ;
			public System.Collections.Generic.List<Amount> amountlist     ;
			public string     		 nbrem   		    ;
			public string     		 nbtrn   		    ;
			public string     		 nbtrnvisible       ;
			public string     		 fileid  		    ;
			public string     		 reference		    ;
			public string     		 protocol		    ;
      public string         refext             ;
			public string     		 bfstatus 		    ;
			public string     		 bfcontent		    ;
			public string     		 bffmtfamtype       ;
			public string     		 statuserror	    ;
		}

		public class HstRem // stocke les information de remises
		{
			public string    fileid		;
			public string		 hpnum			;
			public string    reference;
			public System.Collections.Generic.List<string> accountlist     ;
			public System.Collections.Generic.List<string> dateexeclist    ;
			public System.Collections.Generic.List<Amount> amountlist;
			public string	   nbtrn      ;
		}

		public class HstTrn  // stocke les informations des payments
		{
			public string fileid		;
			public string hpnum			;
			public string hpref			;
			public string position  ;
			public string account		;
			public string otheraccount;
			public string amount		;
			public string currency	;
			public string reference	;
			public string urgent		;
			public string dateexec	;
		}

		public class Edition
		{
			public string project;
			public string work;
			public byte[] filecontent;
		}
	}
}
