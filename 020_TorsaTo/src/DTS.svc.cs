/*
 * Creates, deletes, updates and reads "work" definitions inside a product's project through the
 * CFFmtRun COM component, and runs a work either synchronously or by queuing it. The four
 * definition methods follow the same path: check the caller's right, drop the m_oHashCacheWork
 * entry for the workgroup, product and project, open an ADODB connection from the logged user's
 * connection string, FMTConnect, resolve the product and then the project, act, and finally
 * disconnect and close. Exceptions raised inside each method's try block are returned in the reply
 * as error number (HResult) and description. The create, delete and update methods also write
 * success or failure to the system audit log. The synchronous run delegates to ApiFmtTasks,
 * returns the produced files as a base64 zip and removes its temporary files unless Debug is on.
 * The asynchronous run stores the serialized request in DTS_JOB and signals the workgroup's worker
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.IO;
using System.Web.Script.Serialization;
using SELLATOR;
using DTSBANKSTATEMENT;
using DTSPAYMENT;
using LORDENEX;
using CYVOVO;
using DTSGED;
using DORTAREN;
using UMAPILib;
using ADODB;
using CFFMTMODLib;
using System.Runtime.InteropServices;
using System.Diagnostics;
using static UMAPILib.UmapiEnums;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class DTS : IDTS
    {

        #region implementation methods

        [SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtWorkAddRep ApifmtWorkAdd(ApifmtWorkAddReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ApifmtWorkAdd method has been called");

            // The audit text is built before the try so that both the permission branch and the
            // catch can log it; it is filled with the work code, the project and the product.
            String strAudit = String.Format(UMAPIException.resourceManager.GetString("Audit.Apifmt.AddWork", m_iAuditLang), p_oReq.work.code, p_oReq.project, p_oReq.product);

            ApifmtWorkAddRep oRep = new ApifmtWorkAddRep();
            oRep.error = new Sage.SCDTSCommonLib.Erreur();

            ADODB.Connection cnx = new ADODB.Connection();
            // Starts true; only a COMException from the existence probe below sets it to false.
            bool exist = true;

            try
            {
                // A caller without the create right gets the right's own code as the error number,
                // and the refusal is audited.
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_WORKS_CREATE_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = _RIGHT_FORMATS_WORKS_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }
                // Clear the cache (project contains new work)
                String strAdmCnxKey = "[" + m_oLoggedUser.Workgroup + "][" + p_oReq.product + "][" + p_oReq.project + "]";

                // The key has the form "[workgroup][product][project]", e.g. "[W][P][J]"; dropping
                // it discards any cached work list for the project this call changes.
                if (m_oHashCacheWork.ContainsKey(strAdmCnxKey))
                {
                    m_oHashCacheWork.Remove(strAdmCnxKey);
                }
                // add the work

                CFFmtRun app = new CFFmtRun();
                cnx.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                app.ActiveConnection = cnx;
                // connectId identifies this FMT session; every later call passes it, and
                // FMTDisconnect releases it.
                Int32 connectId = app.FMTConnect(m_strFmtApiADMIN);
                ProductDescr product = new ProductDescr();
                // The product is resolved first because the project lookup takes the product
                // descriptor.
                app.FMTGetProductDescr(connectId, p_oReq.product, product);
                ProjectDescr project = new ProjectDescr();
                app.FMTGetProjectDescrEx(connectId, product, p_oReq.project, project);

                try
                {
                    WorkDescr work = new WorkDescr();
                    // Existence probe: if the lookup returns normally, the code is already taken.
                    app.FMTGetWorkDescrEx(connectId, project, p_oReq.work.code, work);
                    if (Debug)
                        Console.WriteLine("ApifmtWorkAdd : Work Already Exists.");
                }
                catch (COMException ex)
                {
                    if (Debug)
                        Console.WriteLine("ApifmtWorkAdd error : {0} ", ex.Message);
                    // Any COMException from the probe is read as "work not found"; other exception
                    // types skip this catch and go to the outer one.
                    exist = false;
                }

                if (exist)
                {
                    // The session and connection are closed before throwing, so the outer catch
                    // finds State not equal to 1 and does not close again; the caller receives
                    // "Work Already Exists" as the description.
                    app.FMTDisconnect(connectId);
                    cnx.Close();
                    throw new Exception("Work Already Exists");
                }

                WorkDescr oWork = new WorkDescr();
                // The request's code becomes the work Name and its name becomes the Comment.
                oWork.Name = p_oReq.work.code;
                oWork.Comment = p_oReq.work.name;
                oWork.ExeName = "clint.exe";
                // The origin comes from m_GetApifmtDefaultOrigin over the same session; app is
                // passed by ref.
                oWork.OriginID = m_GetApifmtDefaultOrigin(connectId, ref app);
                oWork.WorkType = p_oReq.work.worktype;
                oWork.Version = p_oReq.work.version;
                app.FMTAddWork(connectId, project, oWork);

                WorkDescr oAddedWork = new WorkDescr();
                // The work just added is read back, and tasks are then applied to that stored
                // descriptor.
                app.FMTGetWorkDescrEx(connectId, project, p_oReq.work.code, oAddedWork);

                // A null task list fails the loop condition at once, so the work is saved without
                // tasks.
                for (short i = 0; p_oReq.work.tasks != null && i < p_oReq.work.tasks.Count; i++)
                {
                    // The first task is written into slot 0 with PutWork, and later ones are
                    // appended; e.g. three tasks give PutWork(0), AddWork, AddWork, with one
                    // FMTUpdateWork after each, so three saves.
                    if (i == 0)
                    {
                        oAddedWork.PutWork(i, oAddedWork.Name, p_oReq.work.tasks[i].param, "");
                    }
                    else
                    {
                        oAddedWork.AddWork(oAddedWork.Name, p_oReq.work.tasks[i].param, "");
                    }
                    app.FMTUpdateWork(connectId, oAddedWork);
                }

                app.FMTDisconnect(connectId);
                cnx.Close();

                // The success audit entry is written only after the disconnect and close have
                // succeeded.
                m_oLoggedUser.SystemAudit.AddSystemInfoLog(strAudit);
            }
            catch (Exception ex)
            {
                // Every failure ends here, including the duplicate-code exception, and is audited
                // with its message.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("ApifmtWorkAdd error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                if (cnx != null && cnx.State == 1)
                {
                    cnx.Close();
                }
                return oRep;
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtWorkDelRep ApifmtWorkDel(ApifmtWorkDelReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ApifmtWorkDel method has been called");

            ApifmtWorkDelRep oRep = new ApifmtWorkDelRep();
            oRep.error = new Sage.SCDTSCommonLib.Erreur();

            // A null or empty list returns an empty reply with no error, before the permission
            // check and without any audit entry.
            if (p_oReq.worklist == null || p_oReq.worklist.Length == 0)
                return oRep;

            // For a permission refusal, the audit text names only the first requested work.
            String strAudit = String.Format(UMAPIException.resourceManager.GetString("Audit.Apifmt.DeleteWork", m_iAuditLang), p_oReq.worklist[0], p_oReq.project, p_oReq.product);

            if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_WORKS_DELETE_))
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                oRep.error.number = _RIGHT_FORMATS_WORKS_DELETE_;
                oRep.error.description = _PERMISSION_ERROR_MSG_;
                return oRep;
            }

            // The not-deleted list starts with every requested name, and each success moves one
            // name across; e.g. [A,B,C] with B failing gives deleted [A], not deleted [B,C] and
            // workinerror B.
            oRep.worknotdeletedlist = new List<String>(p_oReq.worklist);
            oRep.workdeletedlist = new List<String>();

            ADODB.Connection cnx = new ADODB.Connection();
            string currWorkName = "";
            try
            {
                // Clear the cache (project contains new work)
                String strAdmCnxKey = "[" + m_oLoggedUser.Workgroup + "][" + p_oReq.product + "][" + p_oReq.project + "]";

                if (m_oHashCacheWork.ContainsKey(strAdmCnxKey))
                {
                    m_oHashCacheWork.Remove(strAdmCnxKey);
                }
                // Delete works

                CFFmtRun app = new CFFmtRun();
                cnx.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                app.ActiveConnection = cnx;
                Int32 connectId = app.FMTConnect(m_strFmtApiADMIN);
                ProductDescr product = new ProductDescr();
                app.FMTGetProductDescr(connectId, p_oReq.product, product);
                ProjectDescr project = new ProjectDescr();
                app.FMTGetProjectDescrEx(connectId, product, p_oReq.project, project);

                // The loop stops at the first failure; works after it are not attempted.
                for (int i = 0; i < p_oReq.worklist.Length; i++)
                {
                    // The audit text is rebuilt for each work so that a success or error entry
                    // names that work.
                    strAudit = String.Format(UMAPIException.resourceManager.GetString("Audit.Apifmt.DeleteWork", m_iAuditLang), p_oReq.worklist[i], p_oReq.project, p_oReq.product);
                    currWorkName = p_oReq.worklist[i];

                    WorkDescr work = new WorkDescr();
                    app.FMTGetWorkDescrEx(connectId, project, currWorkName, work);
                    app.FMTDelWork(connectId, work);
                    oRep.workdeletedlist.Add(currWorkName);
                    // List.Remove drops only the first matching entry when a name is repeated.
                    oRep.worknotdeletedlist.Remove(currWorkName);
                    // Cleared before the audit call, so a later failure (the audit call,
                    // FMTDisconnect or Close) is not reported as workinerror.
                    currWorkName = "";
                    m_oLoggedUser.SystemAudit.AddSystemInfoLog(strAudit);
                }

                app.FMTDisconnect(connectId);
                cnx.Close();
            }
            catch (Exception ex)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));
                // workinerror is set only for a failure between naming a work and clearing it;
                // failures in the product or project lookup leave it unset.
                if (!String.IsNullOrWhiteSpace(currWorkName))
                {
                    oRep.workinerror = currWorkName;
                }
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("ApifmtWorkDel error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                if (cnx != null && cnx.State == 1)
                {
                    cnx.Close();
                }
            }
            // In both the success and error paths, the reply carries the deleted and not-deleted
            // lists as they stood.
            return oRep;
        }

        [SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtWorkUpdateRep ApifmtWorkUpdate(ApifmtWorkUpdateReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ApifmtWorkUpdate method has been called");

            String strAudit = String.Format(UMAPIException.resourceManager.GetString("Audit.Apifmt.UpdateWork", m_iAuditLang), p_oReq.work.code, p_oReq.project, p_oReq.product);

            ApifmtWorkUpdateRep oRep = new ApifmtWorkUpdateRep();
            oRep.error = new Sage.SCDTSCommonLib.Erreur();
            ADODB.Connection cnx = new ADODB.Connection();
            try
            {
                // A caller without the update right gets that right's code as the error number,
                // and the refusal is audited.
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_WORKS_UPDATE_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = _RIGHT_FORMATS_WORKS_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Clear the cache (project contains new work)
                String strAdmCnxKey = "[" + m_oLoggedUser.Workgroup + "][" + p_oReq.product + "][" + p_oReq.project + "]";

                // Same cache key as in ApifmtWorkAdd, dropped because the project's works change.
                if (m_oHashCacheWork.ContainsKey(strAdmCnxKey))
                {
                    m_oHashCacheWork.Remove(strAdmCnxKey);
                }
                // update work

                CFFmtRun app = new CFFmtRun();
                cnx.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                app.ActiveConnection = cnx;
                Int32 connectId = app.FMTConnect(m_strFmtApiADMIN);
                ProductDescr product = new ProductDescr();
                app.FMTGetProductDescr(connectId, p_oReq.product, product);
                ProjectDescr project = new ProjectDescr();
                app.FMTGetProjectDescrEx(connectId, product, p_oReq.project, project);


                WorkDescr work = new WorkDescr();
                // The work must already exist; a failing lookup goes to the catch and nothing is
                // changed.
                app.FMTGetWorkDescrEx(connectId, project, p_oReq.work.code, work);

                // A null name or version, and a worktype of -1, each mean "leave this field as it
                // is".
                if (p_oReq.work.name != null)
                {
                    work.Comment = p_oReq.work.name;
                }
                if (p_oReq.work.worktype != -1)
                {
                    work.WorkType = p_oReq.work.worktype;
                }
                if (p_oReq.work.version != null)
                {
                    work.Version = p_oReq.work.version;
                }


                // A non-null task list replaces all existing tasks; an empty list clears them.
                if (p_oReq.work.tasks != null)
                {
                    // Delete old task
                    short iTask = 0;
                    // This loop always reads and deletes slot 0, and it ends only when slot 0
                    // comes back with a blank or null Name.
                    while (true)
                    {
                        iTask = 0;

                        TaskDescr taskDescr = new TaskDescr();
                        // The removals work on the WorkDescr held here; the FMTUpdateWork calls
                        // below pass it to app.
                        work.GetTask(iTask, taskDescr);
                        if (String.IsNullOrWhiteSpace(taskDescr.Name))
                            break;

                        work.DelWork(iTask);
                    }

                    // Add new task
                    if (p_oReq.work.tasks.Count > 0)
                    {
                        // Each new task is appended and then saved; e.g. two tasks give two
                        // FMTUpdateWork calls.
                        for (short i = 0; i < p_oReq.work.tasks.Count; i++)
                        {

                            work.AddWork(work.Name, p_oReq.work.tasks[i].param, "");
                            app.FMTUpdateWork(connectId, work);
                        }
                    }
                    else
                    {
                        // With an empty list, a single save stores the work with no tasks.
                        app.FMTUpdateWork(connectId, work);
                    }
                }
                else if (p_oReq.work.name != null || p_oReq.work.worktype != -1 || p_oReq.work.version != null)
                {
                    app.FMTUpdateWork(connectId, work);
                }

                app.FMTDisconnect(connectId);
                cnx.Close();

                m_oLoggedUser.SystemAudit.AddSystemInfoLog(strAudit);
            }
            catch (Exception ex)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("ApifmtWorkUpdate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                if (cnx != null && cnx.State == 1)
                {
                    cnx.Close();
                }
                return oRep;
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtWorkDataRep ApifmtWorkData(ApifmtWorkDataReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ApifmtWorkData method has been called");

            ApifmtWorkDataRep oRep = new ApifmtWorkDataRep();
            oRep.error = new Sage.SCDTSCommonLib.Erreur();
            ADODB.Connection cnx = new ADODB.Connection();
            try
            {
                // The permission refusal here and any failure below are returned without an audit
                // entry.
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_WORKS_EDIT_))
                {
                    oRep.error.number = _RIGHT_FORMATS_WORKS_EDIT_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                CFFmtRun app = new CFFmtRun();
                cnx.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                app.ActiveConnection = cnx;
                Int32 connectId = app.FMTConnect(m_strFmtApiADMIN);
                Dictionary<string, List<WorkList>> oHashWork = new Dictionary<string, List<WorkList>>();
                // m_GetApifmtWork fills this local dictionary; m_oHashCacheWork is neither read
                // nor changed here.
                m_GetApifmtWork(ref oHashWork, connectId, ref app, p_oReq.product, p_oReq.project);
                // This key has no workgroup part, e.g. "[P][J]".
                String strAdmCnxKey = "[" + p_oReq.product + "][" + p_oReq.project + "]";
                if (oHashWork.ContainsKey(strAdmCnxKey))
                {
                    // Find gives null when no code matches, so the reply then has a null work and
                    // no error; if the key is missing, work is not assigned at all.
                    oRep.work = oHashWork[strAdmCnxKey].Find(w => w.code == p_oReq.work);
                }

                app.FMTDisconnect(connectId);
                cnx.Close();
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("ApifmtWorkData error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                if (cnx != null && cnx.State == 1)
                {
                    cnx.Close();
                }
                return oRep;
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtPostWorkSyncRep ApifmtPostWorkSync(ApifmtPostWorkSyncReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ApifmtPostWorkSync method has been called");

            ApifmtPostWorkSyncRep oRep = new ApifmtPostWorkSyncRep();
            oRep.error = new Sage.SCDTSCommonLib.Erreur();
            string inputFile = "";
            string zipFile = "";
            // The upper-case GUID names every temporary file of this run; the cleanup below finds
            // those files by this prefix.
            string idMsg = Guid.NewGuid().ToString().ToUpper();
            String directoryOut = "";
            List<string> inputFileList = null;
            String currentStep = "";
            // oTask also provides FileLocation, the folder for the preparation files.
            ApiFmtTasks oTask = new ApiFmtTasks();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_WORKS_SYNCEXEC_))
                {
                    oRep.error.number = _RIGHT_FORMATS_WORKS_SYNCEXEC_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                String oTrace = "";
                String errorMessage = "";
                Boolean oIsAConversion = false;
                // ExecuteWork reports back through its ref parameters: the trace, an error text,
                // the produced path, the step reached and the conversion flag.
                oTask.ExecuteWork(p_oReq, idMsg, m_oLoggedUser.ActiveConnection, m_oLoggedUser.Workgroup, ref oTrace, ref errorMessage, ref inputFile, ref currentStep, ref oIsAConversion);

                // The trace goes into the reply even when an error text follows.
                oRep.trace = oTrace;
                if (String.IsNullOrEmpty(errorMessage))
                {

                    inputFileList = new List<string>();
                    // For the preparation step, the exact-case step name selects files in
                    // FileLocation; e.g. idMsg "ID" gives "ID", "ID.BP", "ID.CP", then "ID.CP2"
                    // only if it exists, and "ID.ERR".
                    if (String.Compare(currentStep, "IsAPrepa") == 0)
                    {
                        inputFileList.Add(oTask.FileLocation + idMsg);
                        inputFileList.Add(oTask.FileLocation + idMsg + ".BP");
                        inputFileList.Add(oTask.FileLocation + idMsg + ".CP");
                        if (System.IO.File.Exists(oTask.FileLocation + idMsg + ".CP2"))
                            inputFileList.Add(oTask.FileLocation + idMsg + ".CP2");
                        inputFileList.Add(oTask.FileLocation + idMsg + ".ERR");

                    }
                    else if (String.Compare(currentStep, "IsAConversion") == 0 && oIsAConversion)
                    {
                        if (System.IO.Directory.Exists(inputFile))
                        {
                            // When the conversion produced a folder, the run's "_file.in." files
                            // in that folder are collected.
                            string[] files = System.IO.Directory.GetFiles(inputFile, idMsg + "_file.in.*", System.IO.SearchOption.TopDirectoryOnly);
                            for (int fileNumber = 0; fileNumber < files.Length; fileNumber++)
                            {
                                inputFileList.Add(files[fileNumber]);
                            }
                        }
                        else
                        {
                            // Otherwise inputFile is a file path, and its folder is the text
                            // before the last directory separator.
                            string oLocation = inputFile.Substring(0, inputFile.LastIndexOf(Path.DirectorySeparatorChar));
                            // When it produced a file, its folder is searched for both output name
                            // patterns, and the .in.ERR file is added only if it exists.
                            string[] files = System.IO.Directory.GetFiles(oLocation, idMsg + "_file.*.out", System.IO.SearchOption.TopDirectoryOnly);
                            for (int fileNumber = 0; fileNumber < files.Length; fileNumber++)
                            {
                                inputFileList.Add(files[fileNumber]);
                            }
                            files = System.IO.Directory.GetFiles(oLocation, idMsg + "_file.out*", System.IO.SearchOption.TopDirectoryOnly);
                            for (int fileNumber = 0; fileNumber < files.Length; fileNumber++)
                            {
                                inputFileList.Add(files[fileNumber]);
                            }
                            if (System.IO.File.Exists(oLocation + "\\" + idMsg + "_file.in.ERR"))
                            {
                                inputFileList.Add(oLocation + "\\" + idMsg + "_file.in.ERR");
                            }
                        }
                    }
                    else
                    {
                        // A folder is remembered in directoryOut for removal, and only its first
                        // file is returned, or an empty path if it holds none.
                        if (System.IO.Directory.Exists(inputFile))
                        {
                            directoryOut = inputFile;
                            string[] files = System.IO.Directory.GetFiles(inputFile);
                            if (files.Length != 0)
                            {
                                inputFile = files[0];
                            }
                            else
                            {
                                inputFile = "";
                            }
                        }
                        else if (inputFile != "" && !System.IO.File.Exists(inputFile))
                        {
                            // A missing output file is created empty so that the zip step has a
                            // file to include.
                            using (File.CreateText(inputFile)) { }
                        }
                        inputFileList.Add(inputFile);
                    }

                    // ZIP the inputFile 
                    zipFile = JsonHelpers.ZipInFile(inputFileList);

                    // encode to base64
                    String base64file = "";
                    // An empty path from ZipInFile leaves the reply's file empty.
                    if (zipFile != "")
                    {
                        base64file = Convert.ToBase64String(System.IO.File.ReadAllBytes(zipFile));
                    }

                    oRep.file = base64file;
                }
                else
                {
                    // A non-empty error text is thrown so that the catch reports it in the same
                    // error fields.
                    throw new Exception(errorMessage);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("ApifmtPostWorkSync error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            finally
            {
                // suppress all files and content into the temporary directory except if Debug is set to true 
                if (!Debug)
                {
                    // The finally runs on every exit, including the permission return, where both
                    // paths are still empty and nothing is removed; with Debug on, all files are
                    // kept.
                    if (zipFile != "" && System.IO.File.Exists(zipFile))
                    {
                        System.IO.File.Delete(zipFile);
                    }
                    if (inputFile != "")
                    {
                        // The folder is the text before the last separator of inputFile, and every
                        // file there matching "idMsg_file.*" is deleted.
                        string[] files = System.IO.Directory.GetFiles(inputFile.Substring(0, inputFile.LastIndexOf(Path.DirectorySeparatorChar)), idMsg + "_file.*", System.IO.SearchOption.TopDirectoryOnly);
                        for (int fileNumber = 0; fileNumber < files.Length; fileNumber++)
                        {
                            if (System.IO.File.Exists(files[fileNumber]))
                            {
                                System.IO.File.Delete(files[fileNumber]);
                            }
                        }
                        // Preparation files lack "_file." in their names, so they are deleted from
                        // inputFileList instead; this happens only when inputFile is not empty.
                        if (String.Compare(currentStep, "IsAPrepa") == 0 && inputFileList != null)
                        {
                            inputFileList.ForEach(f =>
                            {
                                if (System.IO.File.Exists(f))
                                {
                                    System.IO.File.Delete(f);
                                }
                            });
                        }
                    }
                    // The folder returned by ExecuteWork is removed with its contents.
                    if (directoryOut != "" && System.IO.Directory.Exists(directoryOut))
                    {
                        System.IO.Directory.Delete(directoryOut, true);
                    }
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - APIFMT")]
        public ApifmtPostWorkRep ApifmtPostWork(ApifmtPostWorkReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ApifmtPostWork method has been called");

            ApifmtPostWorkRep oRep = new ApifmtPostWorkRep();
            oRep.error = new Sage.SCDTSCommonLib.Erreur();
            ADODB.Connection cnx = new ADODB.Connection();
            ADODB.Command cmd = new ADODB.Command();

            try
            {
                // A caller without the async-run right gets the right's code; nothing is queued.
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_FORMATS_WORKS_ASYNCEXEC_))
                {
                    oRep.error.number = _RIGHT_FORMATS_WORKS_ASYNCEXEC_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }
                object oRowsAffected = System.Type.Missing;
                cnx.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                cmd.ActiveConnection = cnx;
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // This raises the serializer's default length limit, so a large request can still
                // be stored as one JSON string.
                serializer.MaxJsonLength = Int32.MaxValue;
                String strParams = serializer.Serialize(p_oReq);

                // A 36-character upper-case GUID identifies the job; it is both the row key and
                // what the caller gets back.
                oRep.idreq = Guid.NewGuid().ToString().ToUpper();

                // The positional ? marks are bound in Append order: IDJOB first, then REQUEST.
                cmd.CommandText = "INSERT INTO DTS_JOB (IDJOB,WKSTATUS,REQUEST) VALUES (?,0,?)";
                cmd.Parameters.Append(cmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, oRep.idreq));
                cmd.Parameters.Append(cmd.CreateParameter("REQUEST", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, Int32.MaxValue, strParams));
                // adExecuteNoRecords runs the insert without building a recordset.
                cmd.Execute(out oRowsAffected, System.Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                // The command and connection are nulled, so if signalling ShutdownApiFmtEventWork2
                // then throws, the catch's null check skips the close; when no event is registered
                // for the workgroup, nothing is signalled and the stored row remains.
                cmd = null;
                cnx.Close();
                cnx = null;

                // Send event to Working thread
                if (ShutdownApiFmtEventWork2 != null && ShutdownApiFmtEventWork2.ContainsKey(m_oLoggedUser.Workgroup))
                    ShutdownApiFmtEventWork2[m_oLoggedUser.Workgroup].Set();
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                    Console.WriteLine("ApifmtPostWork error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                if (cnx != null && cnx.State == 1)
                {
                    cnx.Close();
                }
                // If the failure came after the GUID was assigned, the reply carries both idreq
                // and the error.
                return oRep;
            }

            return oRep;

        }

        #endregion

    }
}
