/*
 * Reports the outcome of an asynchronous formatting job stored in the DTS_JOB table, and reads or
 * writes product setup values kept under machine-wide registry keys, returning any failure inside
 * the reply's Erreur object instead of throwing. Private helpers walk list handles from a CFFmtRun
 * engine (get-first, then get-next while it returns 1, then close) to resolve families, formats,
 * works and project counts. The dictionary builders and the project counter keep their results in
 * shared caches keyed by the logged user's workgroup, optionally with product and project, and
 * guard each cache access with the shared mutex m_mutexHnd.
 */
using CFFMTMODLib;
using DevTrends.WCFDataAnnotations;
using Microsoft.Win32;
using Belmemex.client;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web;
using UMAPILib;
using static UMAPILib.UmapiEnums;
using XRTLogin;

namespace TorsaTo
{
	public partial class DTS : IDTS
	{
		/// <summary>
		/// Maps the job row found for p_oReq.idreq to a reply: WKSTATUS 2 gives status 2 with
		/// RESPONSE as the file, 3 gives status 3 plus error number 3 carrying the ERROR text, and
		/// any other value gives status 0 ("In progress"). An unknown id gives error number 1, and
		/// a thrown exception gives its HResult and message.
		/// </summary>
		[SwaggerWcfTag("DTS - APIFMT")]
		public ApifmtFollowWorkRep ApifmtFollowWork(ApifmtFollowWorkReq p_oReq)
		{
			if (Debug)
			{
				Console.WriteLine("ApifmtFollowWork method has been called");
			}
			ApifmtFollowWorkRep apifmtFollowWorkRep = new ApifmtFollowWorkRep();
			apifmtFollowWorkRep.error = new Erreur();
			ADODB.Connection connection = new ADODB.Connection();
			ADODB.Command command = new ADODB.Command();
			ADODB.Recordset recordset = new ADODB.Recordset();
			try
			{
				// The right is checked before any connection is opened, and a denial reports the
				// right's own code as the error number.
				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_WORKS_GETASYNCRESULT_))
				{
					apifmtFollowWorkRep.error.number = _RIGHT_FORMATS_WORKS_GETASYNCRESULT_;
					apifmtFollowWorkRep.error.description = _PERMISSION_ERROR_MSG_;
					return apifmtFollowWorkRep;
				}
				connection.Open(m_oLoggedUser.ActiveConnection);
				command.ActiveConnection = connection;
				command.CommandText = "SELECT RESPONSE,WKSTATUS,ERROR,TRACE FROM DTS_JOB WHERE IDJOB = ?";
				// The parameter size is the id length but never below 1, so a null or empty idreq
				// still builds a valid parameter; null is sent as DBNull, which no row matches
				// under SQL equality, so it ends in the unknown-id reply.
				command.Parameters.Append(command.CreateParameter("IDJOB", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, Math.Max(1, (p_oReq.idreq ?? "").Length), (object)p_oReq.idreq ?? DBNull.Value));
				object parameters;
				recordset = command.Execute(out parameters, Type.Missing);
				if (!recordset.EOF)
				{
					// WKSTATUS is cast directly, so a NULL status throws and the catch block fills
					// the error instead.
					int num = (int)recordset.Fields["WKSTATUS"].Value;
					if (num == 2)
					{
						apifmtFollowWorkRep.status = 2;
						apifmtFollowWorkRep.message = "Terminated with success";
						apifmtFollowWorkRep.file = (string)recordset.Fields["RESPONSE"].Value;
					}
					else if (num == 3)
					{
						apifmtFollowWorkRep.error.number = 3;
						apifmtFollowWorkRep.error.description = (((object)recordset.Fields["ERROR"].Value == DBNull.Value) ? "" : ((string)recordset.Fields["ERROR"].Value));
						apifmtFollowWorkRep.status = 3;
						apifmtFollowWorkRep.message = "Terminated with error";
					}
					else
					{
						apifmtFollowWorkRep.status = 0;
						apifmtFollowWorkRep.message = "In progress";
					}
					// TRACE is returned for every job that exists, whatever its status, with NULL
					// turned into an empty string.
					apifmtFollowWorkRep.trace = (((object)recordset.Fields["TRACE"].Value == DBNull.Value) ? "" : ((string)recordset.Fields["TRACE"].Value));
				}
				else
				{
					apifmtFollowWorkRep.error.number = 1;
					apifmtFollowWorkRep.error.description = "The id request [" + p_oReq.idreq + "] is unknown.";
				}
				command = null;
				connection.Close();
				connection = null;
				return apifmtFollowWorkRep;
			}
			catch (Exception ex)
			{
				apifmtFollowWorkRep.error.number = ex.HResult;
				apifmtFollowWorkRep.error.description = ex.Message;
				if (Debug)
				{
					Console.WriteLine("ApifmtFollowWork error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
				}
				// State 1 is ADO's open state; the exception may come before Open succeeded, so
				// the connection is closed only when it is open.
				if (connection != null && connection.State == 1)
				{
					connection.Close();
				}
				return apifmtFollowWorkRep;
			}
		}

		/// <summary>
		/// Reads the setup values without any rights check. The two trace flags are stored as
		/// "y"/"n" and returned as "1" only for "y" in any case, so any other stored text becomes
		/// "0". Any exception, including one from ToLower on a result it cannot handle, is reported
		/// through the error fields with the fields read so far kept.
		/// </summary>
		[SwaggerWcfTag("DTS - APIFMT")]
		public ApifmtproductsetupLoadRep ApifmtproductsetupLoad()
		{
			if (Debug)
			{
				Console.WriteLine("ApifmtproductsetupLoad method has been called");
			}
			ApifmtproductsetupLoadRep apifmtproductsetupLoadRep = new ApifmtproductsetupLoadRep();
			apifmtproductsetupLoadRep.error = new Erreur();
			try
			{
				apifmtproductsetupLoadRep.script_product = m_GetRegistryString("Software\\XRT\\Clint\\setting", "SCRIPT_PRODUCT");
				apifmtproductsetupLoadRep.script_path = m_GetRegistryString("Software\\XRT\\Clint\\setting", "SCRIPT_PATH");
				apifmtproductsetupLoadRep.extensions = m_GetRegistryString("Software\\XRT\\Common\\apifmt", "DisabledExtensions");
				apifmtproductsetupLoadRep.traceapifmt = ((m_GetRegistryString("Software\\XRT\\Common\\apifmt", "Debug").ToLower() == "y") ? "1" : "0");
				apifmtproductsetupLoadRep.traceclint = ((m_GetRegistryString("Software\\XRT\\Common\\apifmt", "DebugClint").ToLower() == "y") ? "1" : "0");
				apifmtproductsetupLoadRep.separator = m_GetRegistryString("SOFTWARE\\Microsoft\\Office\\16.0\\Access Connectivity Engine\\Engines\\Text", "Format");
			}
			catch (Exception ex)
			{
				apifmtproductsetupLoadRep.error.number = ex.HResult;
				apifmtproductsetupLoadRep.error.description = ex.Message;
			}
			return apifmtproductsetupLoadRep;
		}

		/// <summary>
		/// Each request field that is null is skipped and its stored value left as it is. The
		/// caller needs at least one of the two setup rights to get past the first check; after
		/// that, changing script_product or script_path needs the CLINT right, and changing the
		/// extensions, either trace flag or the separator needs the FORMATS right. A value equal to
		/// the stored one passes without that right and is simply written back. Fields are written
		/// in order, so a denial returns after earlier fields were already saved.
		/// </summary>
		[SwaggerWcfTag("DTS - APIFMT")]
		public ApifmtproductsetupSaveRep ApifmtproductsetupSave(ApifmtproductsetupSaveReq p_oReq)
		{
			if (Debug)
			{
				Console.WriteLine("ApifmtproductsetupSave method has been called");
			}
			ApifmtproductsetupSaveRep apifmtproductsetupSaveRep = new ApifmtproductsetupSaveRep();
			apifmtproductsetupSaveRep.error = new Erreur();
			try
			{
				if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_SETUP_CLINT_) && !m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_SETUP_FORMATS_))
				{
					apifmtproductsetupSaveRep.error.number = _RIGHT_FORMATS_SETUP_CLINT_;
					apifmtproductsetupSaveRep.error.description = _PERMISSION_ERROR_MSG_;
					return apifmtproductsetupSaveRep;
				}
				// Keys are opened under HKEY_LOCAL_MACHINE for writing; when a key is missing its
				// whole group of fields is skipped without an error.
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("Software\\XRT\\Clint\\setting", writable: true);
				if (registryKey != null)
				{
					if (p_oReq.script_product != null)
					{
						if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_SETUP_CLINT_) && (string)registryKey.GetValue("SCRIPT_PRODUCT") != p_oReq.script_product)
						{
							apifmtproductsetupSaveRep.error.number = _RIGHT_FORMATS_SETUP_CLINT_;
							apifmtproductsetupSaveRep.error.description = _PERMISSION_ERROR_MSG_;
							return apifmtproductsetupSaveRep;
						}
						registryKey.SetValue("SCRIPT_PRODUCT", p_oReq.script_product);
					}
					if (p_oReq.script_path != null)
					{
						if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_SETUP_CLINT_) && (string)registryKey.GetValue("SCRIPT_PATH") != p_oReq.script_path)
						{
							apifmtproductsetupSaveRep.error.number = _RIGHT_FORMATS_SETUP_CLINT_;
							apifmtproductsetupSaveRep.error.description = _PERMISSION_ERROR_MSG_;
							return apifmtproductsetupSaveRep;
						}
						registryKey.SetValue("SCRIPT_PATH", p_oReq.script_path);
					}
					registryKey.Close();
				}
				registryKey = Registry.LocalMachine.OpenSubKey("Software\\XRT\\Common\\apifmt", writable: true);
				if (registryKey != null)
				{
					if (p_oReq.extensions != null)
					{
						if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_SETUP_FORMATS_) && (string)registryKey.GetValue("DisabledExtensions") != p_oReq.extensions)
						{
							apifmtproductsetupSaveRep.error.number = _RIGHT_FORMATS_SETUP_FORMATS_;
							apifmtproductsetupSaveRep.error.description = _PERMISSION_ERROR_MSG_;
							return apifmtproductsetupSaveRep;
						}
						registryKey.SetValue("DisabledExtensions", p_oReq.extensions);
					}
					if (p_oReq.traceapifmt != null)
					{
						// The comparison uses the converted form: "1" becomes "y" and any other
						// non-null text becomes "n", so sending "0" while "n" is stored needs no
						// FORMATS right.
						if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_SETUP_FORMATS_) && (string)registryKey.GetValue("Debug") != ((p_oReq.traceapifmt == "1") ? "y" : "n"))
						{
							apifmtproductsetupSaveRep.error.number = _RIGHT_FORMATS_SETUP_FORMATS_;
							apifmtproductsetupSaveRep.error.description = _PERMISSION_ERROR_MSG_;
							return apifmtproductsetupSaveRep;
						}
						registryKey.SetValue("Debug", (p_oReq.traceapifmt == "1") ? "y" : "n");
					}
					if (p_oReq.traceclint != null)
					{
						if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_SETUP_FORMATS_) && (string)registryKey.GetValue("DebugClint") != ((p_oReq.traceclint == "1") ? "y" : "n"))
						{
							apifmtproductsetupSaveRep.error.number = _RIGHT_FORMATS_SETUP_FORMATS_;
							apifmtproductsetupSaveRep.error.description = _PERMISSION_ERROR_MSG_;
							return apifmtproductsetupSaveRep;
						}
						registryKey.SetValue("DebugClint", (p_oReq.traceclint == "1") ? "y" : "n");
					}
					registryKey.Close();
				}
				registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office\\16.0\\Access Connectivity Engine\\Engines\\Text", writable: true);
				if (registryKey != null)
				{
					if (p_oReq.separator != null)
					{
						if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_SETUP_FORMATS_) && (string)registryKey.GetValue("Format") != p_oReq.separator)
						{
							apifmtproductsetupSaveRep.error.number = _RIGHT_FORMATS_SETUP_FORMATS_;
							apifmtproductsetupSaveRep.error.description = _PERMISSION_ERROR_MSG_;
							return apifmtproductsetupSaveRep;
						}
						registryKey.SetValue("Format", p_oReq.separator);
					}
					registryKey.Close();
				}
				return apifmtproductsetupSaveRep;
			}
			catch (Exception ex)
			{
				apifmtproductsetupSaveRep.error.number = ex.HResult;
				apifmtproductsetupSaveRep.error.description = ex.Message;
				return apifmtproductsetupSaveRep;
			}
		}

		/// <summary>
		/// Returns the ID of the first origin record, or 0 when the engine returns no positive list
		/// handle; the list is closed only when it was opened.
		/// </summary>
		private int m_GetApifmtDefaultOrigin(int p_hFmtConnect, ref CFFmtRun p_IFmtRun)
		{
			int num = 0;
			OriginDescr p_pAttribRecord = new OriginDescr();
			int num2 = p_IFmtRun.FMTOriginGetFirst(p_hFmtConnect, p_pAttribRecord);
			if (num2 > 0)
			{
				num = p_pAttribRecord.ID;
				p_IFmtRun.FMTListClose(num2);
			}
			return num;
		}

		/// <summary>
		/// Scans the family list until an ID equals p_iFamilyID and copies its id, name and comment
		/// into p_oApifmtFamily; with no match the object is left untouched. The list is closed
		/// after both a match and the end of the list, but not when the first call returns a handle
		/// of 0 or less.
		/// </summary>
		private void m_GetApifmtFamily(ref ApifmtFamily p_oApifmtFamily, int p_iFamilyID, int p_hFmtConnect, ref CFFmtRun p_IFmtRun)
		{
			Family p_pAttribRecord = new Family();
			int num = p_IFmtRun.FMTFamilyGetFirst(p_hFmtConnect, p_pAttribRecord);
			if (num <= 0)
			{
				return;
			}
			long num2;
			do
			{
				if (p_pAttribRecord.ID == p_iFamilyID)
				{
					p_oApifmtFamily.id = p_pAttribRecord.ID;
					p_oApifmtFamily.name = p_pAttribRecord.Name;
					p_oApifmtFamily.desc = p_pAttribRecord.Comment;
					break;
				}
				num2 = p_IFmtRun.FMTListGetNext(num, p_pAttribRecord);
			}
			while (num2 == 1);
			p_IFmtRun.FMTListClose(num);
		}

		/// <summary>
		/// Fills the caller's dictionary with every family, or on a cache hit replaces the caller's
		/// reference with the cached dictionary itself, so callers share and can alter one instance
		/// per workgroup. Add throws on a duplicate ID, including one already in the caller's
		/// dictionary, and the error is rethrown with "ApifmtFamily Error" around its message. A
		/// result is cached only when the list handle was positive, so an empty list is queried
		/// again on the next call.
		/// </summary>
		private void m_GetApifmtFamily(ref Dictionary<int, ApifmtFamily> p_dicApifmtFamily, int p_hFmtConnect, ref CFFmtRun p_IFmtRun)
		{
			bool flag = false;
			string key = "[" + m_oLoggedUser.Workgroup + "]";
			try
			{
				// flag is true only once WaitOne returned, so finally releases the mutex only when
				// this thread holds it.
				flag = m_mutexHnd.WaitOne();
				if (m_oHashCacheFamily.ContainsKey(key))
				{
					p_dicApifmtFamily = (Dictionary<int, ApifmtFamily>)m_oHashCacheFamily[key];
				}
				else
				{
					Family family = new Family();
					int num = p_IFmtRun.FMTFamilyGetFirst(p_hFmtConnect, family);
					if (num > 0)
					{
						long num2;
						do
						{
							ApifmtFamily value = new ApifmtFamily
							{
								id = family.ID,
								name = family.Name,
								desc = family.Comment
							};
							p_dicApifmtFamily.Add(family.ID, value);
							num2 = p_IFmtRun.FMTListGetNext(num, family);
						}
						while (num2 == 1);
						p_IFmtRun.FMTListClose(num);
						m_oHashCacheFamily.Add(key, p_dicApifmtFamily);
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("ApifmtFamily Error [" + ex.Message + "]");
			}
			finally
			{
				if (flag)
				{
					m_mutexHnd.ReleaseMutex();
				}
			}
		}

		/// <summary>
		/// Works like the family lookup by ID, except that a record named m_strFmtApiADMIN is never
		/// matched even when its ID equals p_iFormatID.
		/// </summary>
		private void m_GetApifmtFormat(ref ApifmtFormat p_oApifmtFormat, int p_iFormatID, int p_hFmtConnect, ref CFFmtRun p_IFmtRun)
		{
			FormatDescr p_pAttribRecord = new FormatDescr();
			int num = p_IFmtRun.FMTListGetFirstFormat(p_hFmtConnect, p_pAttribRecord);
			if (num <= 0)
			{
				return;
			}
			long num2;
			do
			{
				if (m_strFmtApiADMIN != p_pAttribRecord.Name && p_pAttribRecord.ID == p_iFormatID)
				{
					p_oApifmtFormat.id = p_pAttribRecord.ID;
					p_oApifmtFormat.name = p_pAttribRecord.Name;
					p_oApifmtFormat.desc = p_pAttribRecord.Description;
					p_oApifmtFormat.licence = p_pAttribRecord.Licence;
					break;
				}
				num2 = p_IFmtRun.FMTListGetNext(num, p_pAttribRecord);
			}
			while (num2 == 1);
			p_IFmtRun.FMTListClose(num);
		}

		/// <summary>
		/// Same caching and filling as the family dictionary, keyed "[workgroup]", with records
		/// named m_strFmtApiADMIN left out of the dictionary.
		/// </summary>
		private void m_GetApifmtFormat(ref Dictionary<int, ApifmtFormat> p_dicApifmtFormat, int p_hFmtConnect, ref CFFmtRun p_IFmtRun)
		{
			bool flag = false;
			string key = "[" + m_oLoggedUser.Workgroup + "]";
			try
			{
				flag = m_mutexHnd.WaitOne();
				if (m_oHashCacheFormat.ContainsKey(key))
				{
					p_dicApifmtFormat = (Dictionary<int, ApifmtFormat>)m_oHashCacheFormat[key];
				}
				else
				{
					FormatDescr formatDescr = new FormatDescr();
					int num = p_IFmtRun.FMTListGetFirstFormat(p_hFmtConnect, formatDescr);
					if (num > 0)
					{
						long num2;
						do
						{
							if (m_strFmtApiADMIN != formatDescr.Name)
							{
								ApifmtFormat value = new ApifmtFormat
								{
									id = formatDescr.ID,
									name = formatDescr.Name,
									desc = formatDescr.Description,
									licence = formatDescr.Licence
								};
								p_dicApifmtFormat.Add(formatDescr.ID, value);
							}
							num2 = p_IFmtRun.FMTListGetNext(num, formatDescr);
						}
						while (num2 == 1);
						p_IFmtRun.FMTListClose(num);
						m_oHashCacheFormat.Add(key, p_dicApifmtFormat);
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("ApifmtFormat Error [" + ex.Message + "]");
			}
			finally
			{
				if (flag)
				{
					m_mutexHnd.ReleaseMutex();
				}
			}
		}

		/// <summary>
		/// Resolves the product and then the project by name, and lists the works of that project
		/// ID. For workgroup A, product P and project X, the work list is stored in the caller's
		/// dictionary under "[P][X]", replacing any earlier list, and the whole dictionary is then
		/// cached under "[A][P][X]". A cache hit replaces the caller's dictionary with the cached
		/// one, so entries the caller held for other projects are dropped from its view.
		/// </summary>
		private void m_GetApifmtWork(ref Dictionary<string, List<WorkList>> p_dicApifmtWork, int p_hFmtConnect, ref CFFmtRun p_IFmtRun, string p_strProductName, string p_strProjectName)
		{
			bool flag = false;
			string key = "[" + m_oLoggedUser.Workgroup + "][" + p_strProductName + "][" + p_strProjectName + "]";
			try
			{
				flag = m_mutexHnd.WaitOne();
				if (m_oHashCacheWork.ContainsKey(key))
				{
					p_dicApifmtWork = (Dictionary<string, List<WorkList>>)m_oHashCacheWork[key];
				}
				else
				{
					ProductDescr p_pProductDescr = new ProductDescr();
					p_IFmtRun.FMTGetProductDescr(p_hFmtConnect, p_strProductName, p_pProductDescr);
					ProjectDescr p_pProjectDescr = new ProjectDescr();
					p_IFmtRun.FMTGetProjectDescrEx(p_hFmtConnect, p_pProductDescr, p_strProjectName, p_pProjectDescr);
					WorkDescr p_pWorkRecord = new WorkDescr();
					int num = p_IFmtRun.FMTListGetFirstWork(p_hFmtConnect, p_pProjectDescr.ID, p_pWorkRecord);
					if (num > 0)
					{
						List<WorkList> list = new List<WorkList>();
						long num2;
						do
						{
							WorkList workList = new WorkList();
							List<ApifmtWorkType> apifmtWorkTypes = new List<ApifmtWorkType>();
							workList.tasks = new List<Task>();
							workList.code = p_pWorkRecord.Name;
							workList.name = p_pWorkRecord.Comment;
							workList.version = p_pWorkRecord.Version;
							// The work's types are filled by m_GetApifmtWorkType from the record's
							// WorkType value.
							m_GetApifmtWorkType(ref apifmtWorkTypes, p_pWorkRecord.WorkType);
							workList.types = apifmtWorkTypes;
							// Reads one task per index from 0 up to p_pWorkRecord.Projects minus
							// one, keeping only its parameters; for example Projects = 3 calls
							// GetTask with 0, 1 and 2, and 0 yields an empty task list.
							short num3 = 0;
							while (true)
							{
								TaskDescr p_pTaskRecord = new TaskDescr();
								Task item = new Task();
								if (num3 >= p_pWorkRecord.Projects)
								{
									break;
								}
								p_pWorkRecord.GetTask(num3, p_pTaskRecord);
								item.param = p_pTaskRecord.parameters;
								workList.tasks.Add(item);
								num3 = (short)(num3 + 1);
							}
							list.Add(workList);
							num2 = p_IFmtRun.FMTListGetNext(num, p_pWorkRecord);
						}
						while (num2 == 1);
						p_IFmtRun.FMTListClose(num);
						// The entry is overwritten when present because Add would throw on an
						// existing key.
						if (p_dicApifmtWork.ContainsKey("[" + p_strProductName + "][" + p_strProjectName + "]"))
						{
							p_dicApifmtWork["[" + p_strProductName + "][" + p_strProjectName + "]"] = list;
						}
						else
						{
							p_dicApifmtWork.Add("[" + p_strProductName + "][" + p_strProjectName + "]", list);
						}
						if (m_oHashCacheWork.ContainsKey(key))
						{
							m_oHashCacheWork[key] = p_dicApifmtWork;
						}
						else
						{
							m_oHashCacheWork.Add(key, p_dicApifmtWork);
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("ApifmtWork Error [" + ex.Message + "]");
			}
			finally
			{
				if (flag)
				{
					m_mutexHnd.ReleaseMutex();
				}
			}
		}

		/// <summary>
		/// Counts the projects of a product by walking the list opened with filter "*", caching the
		/// count per "[workgroup][product]". Here WaitOne is called before the try block, and
		/// exceptions other than the one tolerated below propagate without being wrapped.
		/// </summary>
		private int m_CountApifmtProject(string p_strProductName, int p_hFmtConnect, ref CFFmtRun p_IFmtRun)
		{
			bool flag = false;
			int result = 0;
			string key = "[" + m_oLoggedUser.Workgroup + "][" + p_strProductName + "]";
			flag = m_mutexHnd.WaitOne();
			try
			{
				if (m_oHashCacheCountProject.ContainsKey(key))
				{
					result = (int)m_oHashCacheCountProject[key];
				}
				else
				{
					ProjectDescr p_pAttribRecord = new ProjectDescr();
					int num = 0;
					try
					{
						num = p_IFmtRun.FMTProjectGetFirst(p_hFmtConnect, p_pAttribRecord, "*", p_strProductName);
					}
					catch (Exception ex)
					{
						// Only this one HResult is tolerated; the handle then stays 0 and the
						// method returns a count of 0.
						if (ex.HResult != -1073741817)
						{
							throw ex;
						}
					}
					if (num > 0)
					{
						long num2;
						do
						{
							result++;
							num2 = p_IFmtRun.FMTListGetNext(num, p_pAttribRecord);
						}
						while (num2 == 1);
						p_IFmtRun.FMTListClose(num);
						// Only counts from a positive list handle are cached, so a product with no
						// list is queried again on every call.
						m_oHashCacheCountProject.Add(key, result);
					}
				}
			}
			finally
			{
				if (flag)
				{
					m_mutexHnd.ReleaseMutex();
				}
			}
			return result;
		}
	}
}
