/*
 * Implements a WCF service for logins and workgroup lookups by Windows (NT) users. Both methods
 * first require the request user to be in "DOMAIN\name" form and to match the caller's Windows
 * identity from the WCF security context. Login then signs the user in through UMAPI and stamps
 * Auth.UserSession. Workgroups walks the remote data link groups and returns the groups whose DB
 * accounts reference the user or one of the user's network profiles. Login writes
 * Auth.CacheInfos.selectedworkgroup, and Workgroups returns it. Failures raised inside either
 * method's try block come back in the response's error field.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection.Emit;
using System.Security.Policy;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Sage.SCASServer {
	/// <summary>
	/// Checks the data annotations on the request classes below, such as Required and StringLength,
	/// before a service method runs.
	/// </summary>
	[ValidateDataAnnotationsBehavior]
	[SwaggerWcfAttribute("/AuthNT")]
	public class AuthNT : IAuthNT
	{

                /// <summary>
                /// Captured once per service instance from the creating thread, then used to
                /// localize Login's access-denied message.
                /// </summary>
                private System.Globalization.CultureInfo m_currentculture = Thread.CurrentThread.CurrentUICulture;


		[SwaggerWcfTagAttribute("AuthNT")]
		public LoginResp Login(LoginReq p_oReq) 
		{
			if(Auth.Debug)
				Console.WriteLine("Login (NT) method has been called");


			LoginResp r1 = new LoginResp();
			r1.error = new Auth.Erreur();
			try	
			{
				// Any exception from this check is caught below and turns into an error response,
				// so no user lookup happens.
				Auth.TestCSVersion(p_oReq.workgroup);
				
				// Service accounts listed in Auth.ListSrvcUser are refused outright, even though
				// they may be valid NT users.
				if(Auth.ListSrvcUser.Contains(p_oReq.user)) 
				{ 					
					if(Auth.Debug) 
						Console.WriteLine("You cannot connect with service user :[{0}]",p_oReq.user);

					System.Diagnostics.Trace.TraceInformation("You cannot connect with service user :[{0}]", p_oReq.user);

					throw new Exception("You cannot connect with service user"); 
				} 
				

				UMAPILib.UMAPIUser oUmapiUser = new UMAPILib.UMAPIUser();
				oUmapiUser.Workgroup = p_oReq.workgroup;
				// Set before the login succeeds, so a failed attempt still changes the workgroup
				// that Workgroups later reports as selected.
				Auth.CacheInfos.selectedworkgroup = p_oReq.workgroup;
		
				string currentWinIdName = Thread.CurrentPrincipal.Identity.Name;
				string strUserName = "";
					
				// The user must contain a backslash: "DOMAIN\jdoe" gives i = 6 and goes on, while
				// "jdoe" gives -1 and is rejected. Both sides are upper-cased, so "domain\JDoe"
				// matches a Windows identity of "DOMAIN\jdoe".
				int i = p_oReq.user.IndexOf("\\");
				if (-1 != i) 
				{
					//NT People
					if(ServiceSecurityContext.Current!=null && ServiceSecurityContext.Current.WindowsIdentity.Name.ToUpper() == p_oReq.user.ToUpper())
					{
						strUserName = p_oReq.user;
					}
					else
					{
						throw new Exception("Secutity error: authentication user was different from json user.");
					}

						
				}
				else	//Not NT People
				{

					throw new Exception("Nt user was not well formed ["+p_oReq.user+"].");
							     
				}
				

				// The name is upper-cased with the invariant culture, so "domain\jdoe" is sent as
				// "DOMAIN\JDOE" whatever the server culture.
				oUmapiUser.LoginWebTrusted(strUserName.ToUpperInvariant(),"CS","FCS Web");

				r1.description	 = oUmapiUser.Description;
                r1.twofactorauth = oUmapiUser.m_TwoFactorAuth;
				r1.authorization = oUmapiUser.m_WebSession;

                // UrlEncode writes spaces as '+', and the Replace turns them into %20, e.g. "FCS
                // USER" becomes "FCS%20USER".
                r1.fcsuser = System.Net.WebUtility.UrlEncode(oUmapiUser.Code).Replace("+", "%20");
		

				// Keyed by the UMAPI user code, not the NT name; a repeat login only refreshes the
				// timestamp.
				if(!Auth.UserSession.ContainsKey(oUmapiUser.Code))
				{
					Auth.UserSession.Add(oUmapiUser.Code,DateTime.Now);
				}
				else
				{
					Auth.UserSession[oUmapiUser.Code]=DateTime.Now;
				}


				return r1;
			}
			catch (Exception e) 
			{ 
				if(Auth.Debug)
					Console.WriteLine("Login (NT) error : HResult = [" + e.HResult+"] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace+ "]");

				System.Diagnostics.Trace.TraceError("Login (NT) error : HResult = [" + e.HResult+"] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace+ "]");

				// Every Login failure gets number 3. The real message is exposed only when
				// ShowFriendlyMessage is set; otherwise the caller sees the localized generic
				// access-denied text.
				r1.error.number = 3;
		                r1.error.hresult = e.HResult;
			    r1.error.description = Auth.ShowFriendlyMessage ? e.Message : UMAPILib.UMAPIException.resourceManager.GetString("MSG_ACCESS_DENIED", m_currentculture);

				return r1;
			}
		}

		[SwaggerWcfTagAttribute("AuthNT")]
		public WorkgroupsRep Workgroups(WorkgroupsReq p_oReq) 
		{
			if(Auth.Debug)
				Console.WriteLine("Workgroups (NT) method has been called");

			WorkgroupsRep r1 = new WorkgroupsRep();
			// One connection and command are shared by all groups in the loop; each group opens
			// and closes the connection again.
			ADODB.Connection	oConnection		= new ADODB.Connection();
			ADODB.Command		oCommand		= new ADODB.Command(); 
			Object				oRecordsAffected= Type.Missing;
			ADODB.Recordset		oRecordset		= null;
			r1.error = new Auth.Erreur();

			try
			{		
				string currentWinIdName = Thread.CurrentPrincipal.Identity.Name;
				string strUserName = "";
					
				// Same NT-format and identity check as Login; a mismatch ends the call with the
				// error response.
				int i = p_oReq.user.IndexOf("\\");
				if (-1 != i) 
				{
					//NT People
					if(ServiceSecurityContext.Current!=null && ServiceSecurityContext.Current.WindowsIdentity.Name.ToUpper() == p_oReq.user.ToUpper())
					{
						strUserName = p_oReq.user;
					}
					else
					{
						throw new Exception("Workgroups (NT) : Secutity error: authentication user was different from json user.");
					}

						
				}
				else	//Not NT People
				{

					throw new Exception("Workgroups (NT) : Nt user was not well formed ["+p_oReq.user+"].");
							     
				}


				remoteclient.IXDLOCOM oXdlCom = new remoteclient.CDComXDLO().GetRemoteXDLO();
				


				// The remote collections are indexed from 1, hence every j+1, x+1 and y+1 below.
				remoteclient.IDataLinksGroups oDLGrps = oXdlCom.GetDLGroups();

				int oDLGrpsCount = oDLGrps.Count;
				if ( oDLGrpsCount > 0 ) 
				{
					// Sized for every group; slots for groups the user cannot reach stay null at
					// the end. With zero groups, workgroups stays null.
					r1.workgroups = new string[oDLGrpsCount];
				}

				int numberwg = 0;
				for ( int j = 0; j < oDLGrpsCount; j++ ) 
				{

					bool isUserPresent = false;

					if(Auth.Debug)
						Console.WriteLine("WorkGroup [" + oDLGrps[j+1].Name + "]");
					remoteclient.IDataLinks	oDatalinks;
							
					List<string> p_netwprofilecodes = new List<string>();
					//First Get NetWork Profile Code
					try 
					{
						UMAPILib.UMAPIUser	oAdminUmapiUser		= new UMAPILib.UMAPIUser();
						oAdminUmapiUser.Workgroup =  oDLGrps[j+1].Name;
						
						// Uses the service user's code on this group so that ActiveConnection
						// yields a connection string for the group's database.
						oAdminUmapiUser.Code = Auth.SrvcUser;
					
						oConnection.Open(oAdminUmapiUser.ActiveConnection,"","", -1);

						oCommand.ActiveConnection = oConnection;
						// Collects the user's profiles whose type is 1 or 2; apostrophes are
						// doubled so a name like "DOM\o'neil" stays inside the SQL literal.
						oCommand.CommandText = "SELECT PROFILE_CODE FROM UM_USER_PROFILES WHERE PROFILE_CODE IN "+
							"(SELECT PROFILE_CODE FROM UM_PROFILES WHERE profile_type in (1, 2)) "+
							"AND USER_CODE = '"+ p_oReq.user.Replace("'", "''") + "'";

						
                                                oRecordset = oCommand.Execute( out oRecordsAffected );

                        
                                                while (oRecordset.EOF == false)
                                                {
                                                        if(Auth.Debug)
                        				{
								Console.WriteLine("WorkGroup - NetWorkProfile for user ["+p_oReq.user+"] :  ["+oDLGrps[j+1].Name+"] - [" + (string)oRecordset.Fields["PROFILE_CODE"].Value +"]");
							}
                                                        p_netwprofilecodes.Add( (string)oRecordset.Fields["PROFILE_CODE"].Value );
                                                        oRecordset.MoveNext();
                                                }
               
                                                oRecordset.Close();
               
                                                oRecordset  = null;

                						oConnection.Close();
					}
					catch(Exception ex) 
					{
						if(Auth.Debug)
							Console.WriteLine("Workgroups (NT) error : HResult = [" + ex.HResult+"] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace+ "]");

						System.Diagnostics.Trace.TraceError("Workgroups (NT) error : HResult = [" + ex.HResult+"] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace+ "]");

						if (oRecordset != null && oRecordset.State != (int)ADODB.ObjectStateEnum.adStateClosed)
							oRecordset.Close();
						oRecordset = null;
						if (oConnection.State != (int)ADODB.ObjectStateEnum.adStateClosed)
							oConnection.Close();

						
					}
					

					if(Auth.Debug)
						Console.WriteLine("WorkGroup : "+oDLGrps[j+1].Name);
					// Each data link's DB accounts are searched until the first one that
					// references the user.
					oDatalinks = oDLGrps[j+1].GetDataLinks();
					for (int x=0;x<oDatalinks.Count;x++) 
					{
						remoteclient.IDBAccounts oDBAccts = oDatalinks[x+1].GetDBAccounts();
						for (int y=0;y<oDBAccts.Count;y++) 
						{
			                                if(Auth.Debug)
								Console.WriteLine("DB Acct : "+oDBAccts[y+1].Name);

							//If user login is NT
							//We have to test with the username only, not the machinename\username.
							if(p_oReq.user.Substring(0,p_oReq.user.IndexOf("\\"))==System.Environment.MachineName)
							{
								if(Auth.Debug)
									Console.WriteLine("IsRefPresent ["+p_oReq.user.Substring(p_oReq.user.IndexOf("\\")+1)+"] : "+oDBAccts[y+1].IsRefPresent(p_oReq.user.Substring(p_oReq.user.IndexOf("\\")+1)).ToString());
								isUserPresent = oDBAccts[y+1].IsRefPresent(p_oReq.user.Substring(p_oReq.user.IndexOf("\\")+1) );
							}
							else
							{
								if(Auth.Debug)
									Console.WriteLine("IsRefPresent ["+p_oReq.user+"] : "+oDBAccts[y+1].IsRefPresent(p_oReq.user).ToString());
								isUserPresent = oDBAccts[y+1].IsRefPresent(p_oReq.user);

								
							}

							// A direct match on this account ends the search; otherwise each
							// network profile is tried on the same account.
							if (isUserPresent) 
							{
								break;
							}
							else if (p_netwprofilecodes.Count>0)
							{
							    //Test according to NetworkProfile
							    for (int k=0;k<p_netwprofilecodes.Count;k++) 
							    {
								if(Auth.Debug)
									Console.WriteLine("IsRefPresent ["+p_netwprofilecodes[k]+"] : "+oDBAccts[y+1].IsRefPresent(p_netwprofilecodes[k]).ToString());
					        	try 
								{
									isUserPresent = oDBAccts[y+1].IsRefPresent(p_netwprofilecodes[k]);			    	  
									if (isUserPresent) 
									{
										break;
									} 
								} 
								catch (Exception ex)
								{
									//if the network profile is not present in the table
									//we got an exception
									isUserPresent = false;
									if(Auth.Debug)
									{
										Console.WriteLine("Workgroups Exception (NT) error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
									}
								}
							    }
							    if (isUserPresent) 
							    {
								break;
							    }
							}
						}
						// Propagates the match out of the data link loop, so the rest of this
						// group is not scanned.
						if (isUserPresent) 
						{
							break;
						}
					}
					if (isUserPresent) 
					{
						// Matching groups are packed at the front of the array in discovery order;
						// numberwg counts them.
						r1.workgroups[numberwg] = oDLGrps[j+1].Name;
						numberwg = numberwg + 1;
					}
				}

				//Return the latest SelectedWorkgroup in cache
				r1.selectedworkgroup = Auth.CacheInfos.selectedworkgroup;
				
				oXdlCom.CloseSession();
			}
			catch (Exception e) 
			{
				if(Auth.Debug)
					Console.WriteLine("Workgroups (NT) error : HResult = [" + e.HResult+"] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace+ "]");

				// Unlike Login, the exception's HResult becomes the error number and the raw
				// message is returned.
				r1.error.number = e.HResult;
				r1.error.description = e.Message;
				return r1;
			}

			return r1;
		}


		/// <summary>
		/// Login reply: authorization carries the UMAPI web session, twofactorauth its two-factor
		/// setting, and fcsuser the URL-encoded user code.
		/// </summary>
		public class LoginResp
		{
			public Auth.Erreur		error;
			public string				authorization;
			public string				description;

                        public string                           twofactorauth;

                        public string                           fcsuser;
		}

		/// <summary>
		/// Workgroup is required and at most 50 characters; user is at most 50 characters and must
		/// be in "DOMAIN\name" form for Login to proceed.
		/// </summary>
		public class LoginReq 
		{
			[DataMember]
			[Required]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]			
			[SwaggerWcfProperty(Example = "FCS WORKGROUP", Required = true)]
			public string workgroup { get; set; }

			[DataMember]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "FCS USER", Required = false)]
			public string user { get; set; }
		}


		/// <summary>
		/// Only the NT user name is sent; the workgroups are discovered on the server.
		/// </summary>
		public class WorkgroupsReq 
		{
			[DataMember]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "FCS USER", Required = false)]
			public string user { get; set; }
		}


		/// <summary>
		/// selectedworkgroup echoes the last workgroup cached by Login, which may be null if no
		/// login has happened.
		/// </summary>
		public class WorkgroupsRep 
		{
			public Auth.Erreur	error;
			public string			selectedworkgroup;
			public string			[]workgroups;
		}
	}
}
