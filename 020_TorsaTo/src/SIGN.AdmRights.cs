using System;
using System.Collections;
using System.ServiceModel;
using System.Threading;
using System.Xml.XPath;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using System.Net;
using XRTLIBLib;
using System.Linq;
using SwaggerWcf.Attributes;
using DevTrends.WCFDataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using TorsaTo.PDSADMIN;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {
        #region Interface ISIGN
        /// <summary>
        /// Message text shared by permission errors in this class.
        /// </summary>
        private static string _PERMISSION_ERROR_MSG_ = "Permission error";

		/// <summary>
		/// Every operation below follows the same shape. The reply is built with an empty error
		/// record first, so the permission check and the catch block both have a record to write
		/// into. The call is then forwarded to the signing service as JSON under the "/PDSADMIN/"
		/// path. On success the whole reply is replaced by the service's answer.
		/// </summary>
		[SwaggerWcfTag("DTS - SIGN")]
		public PDSADMIN.ProductLogFileRep SignAdmProductLogFile(PDSADMIN.ProductLogFileReq p_oReq)
		{
			if (Debug) Console.WriteLine("SignAdmProductLogFile method has been called");
			// The error record has to exist before the try block. IsAllowedTo fills it when access
			// is refused, and the catch block writes into it.
			PDSADMIN.ProductLogFileRep rep = new PDSADMIN.ProductLogFileRep();
			rep.error = new Erreur();

			try
			{
				// The rights check sits inside the try so an exception it throws is still returned
				// as an error record. When access is refused, the reply goes back with only the
				// error set and the service is never contacted.
				if (!IsAllowedTo(rep.error, "SIGNADMLOG", _RIGHT_SIGNATURE_ADM_LOG_FILES_))
					return rep;

				// The request is sent exactly as received, serialized to JSON. No field is checked
				// or changed here.
				string wdgreq = m_oJsonSerializer.Serialize(p_oReq);
				string wdgrep = SendSignRequest("admprodlogfile", wdgreq, "/PDSADMIN/");
				// This replaces the local reply entirely. From here on, the error fields come from
				// the signing service, not from this method.
				rep = m_oJsonSerializer.Deserialize<PDSADMIN.ProductLogFileRep>(wdgrep);

			}
			catch (Exception e)
			{
				// Only the HResult and message reach the caller. The stack trace is written to the
				// console only when Debug is on.
				rep.error.number = e.HResult;
				rep.error.description = e.Message;

				if (Debug)
					Console.WriteLine("SignAdmProductLogFile error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
			}

			// The caller always gets a reply object. Failures are reported in error.number and
			// error.description rather than thrown.
			return rep;
		}

		[SwaggerWcfTag("DTS - SIGN")]
		public PDSADMIN.ErrorRep SignAdmProductLogFileDelete(PDSADMIN.ProductLogFileDeleteReq p_oReq)
		{
			if (Debug) Console.WriteLine("SignAdmProductLogFileDelete method has been called");
			PDSADMIN.ErrorRep rep = new PDSADMIN.ErrorRep();
			rep.error = new Erreur();

			try
			{
				// Deleting log files is guarded by the same right as reading them, 6964.
				if (!IsAllowedTo(rep.error, "SIGNADMLOG", _RIGHT_SIGNATURE_ADM_LOG_FILES_))
					return rep;

				string wdgreq = m_oJsonSerializer.Serialize(p_oReq);
				string wdgrep = SendSignRequest("admprodlogfiledel", wdgreq, "/PDSADMIN/");
				rep = m_oJsonSerializer.Deserialize<PDSADMIN.ErrorRep>(wdgrep);

			}
			catch (Exception e)
			{
				rep.error.number = e.HResult;
				rep.error.description = e.Message;

				if (Debug)
					Console.WriteLine("SignAdmProductLogFileDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
			}

			return rep;
		}

		[SwaggerWcfTag("DTS - SIGN")]
		public PDSADMIN.ErrorRep SignAdmProductLogInfoSave(PDSADMIN.ProductLogInfoSaveReq p_oReq)
		{
			if (Debug) Console.WriteLine("SignAdmProductLogInfoSave method has been called");
			PDSADMIN.ErrorRep rep = new PDSADMIN.ErrorRep();
			rep.error = new Erreur();

			try
			{
				// Saving log settings is also guarded by right 6964, like reading and deleting log
				// files.
				if (!IsAllowedTo(rep.error, "SIGNADMLOG", _RIGHT_SIGNATURE_ADM_LOG_FILES_))
					return rep;

				string wdgreq = m_oJsonSerializer.Serialize(p_oReq);
				string wdgrep = SendSignRequest("admprodlogsave", wdgreq, "/PDSADMIN/");
				rep = m_oJsonSerializer.Deserialize<PDSADMIN.ErrorRep>(wdgrep);

			}
			catch (Exception e)
			{
				rep.error.number = e.HResult;
				rep.error.description = e.Message;

				if (Debug)
					Console.WriteLine("SignAdmProductLogInfoSave error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
			}

			return rep;
		}

		[SwaggerWcfTag("DTS - SIGN")]
		public PDSADMIN.SSStateRep SignAdmGetSSStatus()
		{
			if (Debug) Console.WriteLine("SignAdmGetSSStatus method has been called");
			PDSADMIN.SSStateRep rep = new PDSADMIN.SSStateRep();
			rep.error = new Erreur();

			try
			{
				// Reading the service status needs right 6975. Starting and stopping it need right
				// 6976.
				if (!IsAllowedTo(rep.error, "SIGNADMCONF", _RIGHT_SIGNATURE_ADM_CONF_ACCESS_MONITOR_))
					return rep;

				// This command takes no parameters, so an empty body is sent.
				string wdgrep = SendSignRequest("getssstatus", "", "/PDSADMIN/");
				rep = m_oJsonSerializer.Deserialize<PDSADMIN.SSStateRep>(wdgrep);

			}
			catch (Exception e)
			{
				rep.error.number = e.HResult;
				rep.error.description = e.Message;

				if (Debug)
					Console.WriteLine("SignAdmGetSSStatus error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
			}

			return rep;
		}

		[SwaggerWcfTag("DTS - SIGN")]
		public PDSADMIN.ErrorRep SignAdmStartSS()
		{
			if (Debug) Console.WriteLine("SignAdmStartSS method has been called");
			PDSADMIN.ErrorRep rep = new PDSADMIN.ErrorRep();
			rep.error = new Erreur();

			try
			{
				// Starting the service needs the update right 6976, not the access right 6975 used
				// to read its status.
				if (!IsAllowedTo(rep.error, "SIGNADMCONF", _RIGHT_SIGNATURE_ADM_CONF_UPDATE_MONITOR_))
					return rep;

				string wdgrep = SendSignRequest("startss", "", "/PDSADMIN/");
				rep = m_oJsonSerializer.Deserialize<PDSADMIN.ErrorRep>(wdgrep);

			}
			catch (Exception e)
			{
				rep.error.number = e.HResult;
				rep.error.description = e.Message;

				if (Debug)
					Console.WriteLine("SignAdmStartSS error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
			}

			return rep;
		}

		[SwaggerWcfTag("DTS - SIGN")]
		public PDSADMIN.ErrorRep SignAdmStopSS()
		{
			if (Debug) Console.WriteLine("SignAdmStopSS method has been called");
			PDSADMIN.ErrorRep rep = new PDSADMIN.ErrorRep();
			rep.error = new Erreur();

			try
			{
				// Stopping the service needs the same update right 6976 as starting it.
				if (!IsAllowedTo(rep.error, "SIGNADMCONF", _RIGHT_SIGNATURE_ADM_CONF_UPDATE_MONITOR_))
					return rep;

				string wdgrep = SendSignRequest("stopss", "", "/PDSADMIN/");
				rep = m_oJsonSerializer.Deserialize<PDSADMIN.ErrorRep>(wdgrep);

			}
			catch (Exception e)
			{
				rep.error.number = e.HResult;
				rep.error.description = e.Message;

				if (Debug)
					Console.WriteLine("SignAdmStopSS error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
			}

			return rep;
		}

		[SwaggerWcfTag("DTS - SIGN")]
		public PDSADMIN.PasswordPolicyRep SignAdmGetPasswordPolicy()
		{
			if (Debug) Console.WriteLine("SignAdmGetPasswordPolicy method has been called");
			PDSADMIN.PasswordPolicyRep rep = new PDSADMIN.PasswordPolicyRep();
			rep.error = new Erreur();

			try
			{
				// Reading the password policy needs signatory access right 6901. Saving it needs
				// the update right 6904.
				if (!IsAllowedTo(rep.error, "SIGNADMSIGNATORY", _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_ACCESS_))
					return rep;

				string wdgrep = SendSignRequest("getpwdpolicy", "", "/PDSADMIN/");
				rep = m_oJsonSerializer.Deserialize<PDSADMIN.PasswordPolicyRep>(wdgrep);

			}
			catch (Exception e)
			{
				rep.error.number = e.HResult;
				rep.error.description = e.Message;

				if (Debug)
					Console.WriteLine("SignAdmGetPasswordPolicy error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
			}

			return rep;
		}

		[SwaggerWcfTag("DTS - SIGN")]
		public PDSADMIN.SaveRep SignAdmSavePasswordPolicy(PDSADMIN.SavePasswordPolicyReq p_oReq)
		{
			if (Debug) Console.WriteLine("SignAdmSavePasswordPolicy method has been called");
			PDSADMIN.SaveRep rep = new PDSADMIN.SaveRep();
			rep.error = new Erreur();

			try
			{
				// Saving needs the update right 6904, a different right from the 6901 used when
				// reading the policy.
				if (!IsAllowedTo(rep.error, "SIGNADMSIGNATORY", _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_UPDATE_))
					return rep;

				string wdgreq = m_oJsonSerializer.Serialize(p_oReq);
				string wdgrep = SendSignRequest("savepwdpolicy", wdgreq, "/PDSADMIN/");
				rep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(wdgrep);

			}
			catch (Exception e)
			{
				rep.error.number = e.HResult;
				rep.error.description = e.Message;

				if (Debug)
					Console.WriteLine("SignAdmSavePasswordPolicy error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
			}

			return rep;
		}

		public PDSADMIN.AdmRSSPListRep SignAdmRSSPList()
        {
            if (Debug) Console.WriteLine("SignAdmRSSPList method has been called");
            PDSADMIN.AdmRSSPListRep rep = new AdmRSSPListRep();
            rep.error = new Erreur();

            try
            {
                // Listing remote signing providers uses the signatory widget and right 6901.
                if (!IsAllowedTo(rep.error, "SIGNADMSIGNATORY", _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_ACCESS_))
                    return rep;
                

                string wdgrep = SendSignRequest("admrssplist", "", "/PDSADMIN/");
               rep = m_oJsonSerializer.Deserialize<PDSADMIN.AdmRSSPListRep>(wdgrep);

            }
            catch (Exception e)
            {
                rep.error.number = e.HResult;
                rep.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("SignAdmRSSPList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return rep;
        }

        public PDSADMIN.SaveRep SignAdmSaveRSSP(PDSADMIN.SaveAdmRSSPReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmSaveRSSP method has been called");
            PDSADMIN.SaveRep rep = new PDSADMIN.SaveRep();
            rep.error = new Erreur();

            try
            {
                // This operation is guarded by signatory update right 6904.
                if (!IsAllowedTo(rep.error, "SIGNADMSIGNATORY", _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_UPDATE_))
                    return rep;

                string wdgreq = m_oJsonSerializer.Serialize(p_oReq);
                string wdgrep = SendSignRequest("admsaverssp", wdgreq, "/PDSADMIN/");
                rep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(wdgrep);

            }
            catch (Exception e)
            {
                rep.error.number = e.HResult;
                rep.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("SignAdmSaveRSSP error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return rep;
        }

        public PDSADMIN.SaveRep SignAdmDeleteRSSPList(PDSADMIN.DeleteAdmRSSPListReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmDeleteRSSPList method has been called");
            PDSADMIN.SaveRep rep = new PDSADMIN.SaveRep();
            rep.error = new Erreur();

            try
            {
                // This operation is guarded by signatory update right 6904.
                if (!IsAllowedTo(rep.error, "SIGNADMSIGNATORY", _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_UPDATE_))
                    return rep;

                string wdgreq = m_oJsonSerializer.Serialize(p_oReq);
                // The reply is read as a SaveRep, the same shape as the save operation returns.
                string wdgrep = SendSignRequest("admdelrssp", wdgreq, "/PDSADMIN/");
                rep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(wdgrep);

            }
            catch (Exception e)
            {
                rep.error.number = e.HResult;
                rep.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("SignAdmDeleteRSSPList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return rep;
        }
        #endregion

        #region Rights
        /* Signature sub-functionnality access rights */
        static int _RIGHT_SIGNATURE_PWD_ = 6801;    /* Sign with username/Password */
        /// <summary>
        /// These numbers are right identifiers checked by IsAllowedTo. Changing a value makes every
        /// operation that uses it check a different right. The numbers are grouped by feature, not
        /// kept in numeric order.
        /// </summary>
        static int _RIGHT_SIGNATURE_CERT_MAN_ACCESS_ = 6804;    /* Access to manage certificates tab */
        static int _RIGHT_SIGNATURE_CERT_EBICS_ACCESS_ = 6808;    /* Access to certificates managed via EBICS */
        static int _RIGHT_SIGNATURE_CERT_EBICS_INIT_ = 6809;    /* Certificate initialisation via EBICS */
        static int _RIGHT_SIGNATURE_CERT_EBICS_UPDATE_ = 6810;    /* Certificate update via EBICS */
        static int _RIGHT_SIGNATURE_CERT_EBICS_REVOKE_ = 6811;    /* Certificate revocation via EBICS */
        static int _RIGHT_SIGNATURE_CERT_EBICS_TICKET_ = 6812;    /* EBICS Ticket display */
        
        /* Sig tosign right details */
        static int _RIGHT_SIGNATURE_FILE_TOSIGN_ACCESS_ = 6823;    /* Access to visualisation of the list of files to sign */
        static int _RIGHT_SIGNATURE_FILE_TOSIGN_DETAILS_ = 6824;    /* Details of a file to sign */
        static int _RIGHT_SIGNATURE_FILE_TOSIGN_EDIT_ = 6825;    /* Editing of a file to sign */
        static int _RIGHT_SIGNATURE_FILE_TOSIGN_SIGN_ = 6826;    /* Sign a file */
        static int _RIGHT_SIGNATURE_FILE_TOSIGN_REFUSE_ = 6827;    /* Reject a file */
        static int _RIGHT_SIGNATURE_FILE_TOSIGN_ARCHIVE_ = 6828;    /* Archiving a file to sign */
        static int _RIGHT_SIGNATURE_FILE_TOSIGN_UNLOCK_ = 6829;    /* Unlocking a file to sign */
        /* Signed right details */
        static int _RIGHT_SIGNATURE_FILE_SIGNED_ACCESS_ = 6831;    /* Display the list of signed files */
        static int _RIGHT_SIGNATURE_FILE_SIGNED_DETAILS_ = 6832;    /* Details of a signed file */
        static int _RIGHT_SIGNATURE_FILE_SIGNED_EDIT_ = 6833;    /* Signed file editing */
        static int _RIGHT_SIGNATURE_FILE_SIGNED_TICKET_RESUME_ = 6834;    /* Display a signed file ticket summary */
        static int _RIGHT_SIGNATURE_FILE_SIGNED_TICKET_DETAILED_ = 6835;    /* Display a detailed ticket for a signed file */
        static int _RIGHT_SIGNATURE_FILE_SIGNED_SEND_ = 6836;    /* Send a signed file */
        static int _RIGHT_SIGNATURE_FILE_SIGNED_ARCHIVE_ = 6837;    /* Archiving a signed file */
        static int _RIGHT_SIGNATURE_FILE_SIGNED_UNLOCK_ = 6838;    /* Unlocking a signed file */
        /* Arch right details */
        static int _RIGHT_SIGNATURE_FILE_ARCHIVED_ACCESS_ = 6861;    /* Display the list of archived files */
        static int _RIGHT_SIGNATURE_FILE_ARCHIVED_DETAILS_ = 6862;    /* Details of an archived file */
        static int _RIGHT_SIGNATURE_FILE_ARCHIVED_EDIT_ = 6863;    /* Editing an archived file */
        static int _RIGHT_SIGNATURE_FILE_ARCHIVED_PURGE_ = 6864;    /* Deleting an archived file */
        static int _RIGHT_SIGNATURE_FILE_ARCHIVED_TICKET_RESUME_ = 6865;    /* Display a signed file ticket summary */
        static int _RIGHT_SIGNATURE_FILE_ARCHIVED_TICKET_DETAILED_ = 6866;    /* Display a detailed ticket for a signed file */
        static int _RIGHT_SIGNATURE_FILE_ARCHIVED_UNLOCK_ = 6867;    /* Unlocking an archived file */
        /* Right to signature filters */
        static int _RIGHT_SIGNATURE_FILTER_ACCESS_ = 7142;    /* Accessing the list of filters */
        static int _RIGHT_SIGNATURE_FILTER_CREATE_ = 7143;    /* Filter creation */
        static int _RIGHT_SIGNATURE_FILTER_UPDATE_ = 7144;    /* Filter modification */
        static int _RIGHT_SIGNATURE_FILTER_DELETE_ = 7145;    /* Deleting a filter */
        /* Right to signature view */
        static int _RIGHT_SIGNATURE_VIEW_ACCESS_ = 7147;    /* Accessing the list of views */
        static int _RIGHT_SIGNATURE_VIEW_CREATE_ = 7148;    /* Creating a view */
        static int _RIGHT_SIGNATURE_VIEW_UPDATE_ = 7149;    /* Modifying a view */
        static int _RIGHT_SIGNATURE_VIEW_DELETE_ = 7150;    /* Deleting a view */
        /* Right to signature monitor */
        static int _RIGHT_SIGNATURE_MONITOR_ACCESS_ = 6872;    /* Access to status display */
        static int _RIGHT_SIGNATURE_MONITOR_EDIT_ = 6876;    /* Manage status by file */
        static int _RIGHT_SIGNATURE_MONITOR_HSTSTATUS_ = 6873;    /* Toggle state in history */
        static int _RIGHT_SIGNATURE_MONITOR_LOG_ = 6875;    /* Toggle state in log file */
        static int _RIGHT_SIGNATURE_MONITOR_OPTIONS_ = 6874;    /* Access to the display of monitor options */
        /* Right to Adding */
        static int _RIGHT_SIGNATURE_ADDING_ADDFILE_ = 6891;    /* Adding a file to the internal SIGN monitor */
        static int _RIGHT_SIGNATURE_ADDING_FOLLOWFILE_ = 6892;    /* Follow a monitored file */
        /* Right to board */
        static int _RIGHT_SIGNATURE_BOARD_DISPLAY_ = 6840;    /* Displaying the electronic signature dashboard */
        static int _RIGHT_SIGNATURE_BOARD_SETUP_ACCESS_ = 6846;    /* Accessing the electronic signature dashboard configuration */
        static int _RIGHT_SIGNATURE_BOARD_SETUP_DETAILS_ = 6847;    /* Details of the dashboard configuration */
        static int _RIGHT_SIGNATURE_BOARD_SETUP_CREATE_ = 6848;    /* Create a dashboard configuration */
        static int _RIGHT_SIGNATURE_BOARD_SETUP_UPDATE_ = 6849;    /* Editing a dashboard configuration */
        static int _RIGHT_SIGNATURE_BOARD_SETUP_DELETE_ = 6850;    /* Deleting a dashboard configuration */
        /* Right to Administration of the control production hypervisor and signature setup */
        static int _RIGHT_SIGNATURE_ADM_CNTR_ACCESS_ = 6921;    /* Access to the control setup */
        static int _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_ = 6922;    /* Details of the control configuration */
        static int _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_ = 6923;    /* Modification of the control configuration */
        static int _RIGHT_SIGNATURE_ADM_CNTR_APPLY_ = 6924;    /* Applying a control configuration */
        static int _RIGHT_SIGNATURE_ADM_LOCK_ACCESS_ = 6926;    /* Accessing the list of locks */
        static int _RIGHT_SIGNATURE_ADM_LOCK_UNLOCK_ = 6927;    /* Unlocking a file */
        static int _RIGHT_SIGNATURE_ADM_MSG_ACCESS_TEMPLATE_ = 6928;/* Accessing the list of mail templates */
        static int _RIGHT_SIGNATURE_ADM_MSG_ACCESS_ = 6931;    /* Access the mail templates configuration */
        static int _RIGHT_SIGNATURE_ADM_MSG_CREATE_ = 6932;    /* Creating a mail template */
        static int _RIGHT_SIGNATURE_ADM_MSG_UPDATE_ = 6933;    /* Editing a mail template */
        static int _RIGHT_SIGNATURE_ADM_MSG_DELETE_ = 6934;    /* Deleting a mail template */
        static int _RIGHT_SIGNATURE_ADM_TRT_ACCESS_ = 6936;    /* Accessing the list of processes */
        static int _RIGHT_SIGNATURE_ADM_TRT_CREATE_ = 6937;    /* Creating a process */
        static int _RIGHT_SIGNATURE_ADM_TRT_UPDATE_ = 6938;    /* Editing a process */
        static int _RIGHT_SIGNATURE_ADM_TRT_DELETE_ = 6939;    /* Deleting a process */
        static int _RIGHT_SIGNATURE_ADM_CUR_ACCESS_ = 6941;    /* Accessing the list of curves */
        static int _RIGHT_SIGNATURE_ADM_CUR_CREATE_ = 6942;    /* Curve creation */
        static int _RIGHT_SIGNATURE_ADM_CUR_UPDATE_ = 6943;    /* Editing a curve */
        static int _RIGHT_SIGNATURE_ADM_CUR_DELETE_ = 6944;    /* Deleting a curve */
        static int _RIGHT_SIGNATURE_ADM_CONF_ACCESS_ = 6946;    /* Access the configuration */
        static int _RIGHT_SIGNATURE_ADM_CONF_UPDATE_ = 6947;    /* Editing a configuration */
        static int _RIGHT_SIGNATURE_ADM_CONF_PURGE_ = 6948;    /* Deleting a configuration */

        /// <summary>
        /// These two monitor rights, 6975 and 6976, sit outside the 6946–6948 configuration range
        /// next to them. They gate the signing service status, start and stop operations.
        /// </summary>
        static int _RIGHT_SIGNATURE_ADM_CONF_ACCESS_MONITOR_ = 6975;    /* Access to the monitor status service */
        static int _RIGHT_SIGNATURE_ADM_CONF_UPDATE_MONITOR_ = 6976;    /* update the monitor status service */

        static int _RIGHT_SIGNATURE_ADM_RPT_ACCESS_ = 6961;    /* Accessing the statistics page */
        /// <summary>
        /// Signatory rights 6901 and 6904 gate the password policy and remote signing provider
        /// operations above.
        /// </summary>
        static int _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_ACCESS_ = 6901;    /* Access to signatory configuration */
        static int _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_DETAILS_ = 6902;    /* Signatory configuration details */
        static int _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_CREATE_ = 6903;    /* Create a signatory */
        static int _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_UPDATE_ = 6904;    /* Editing a signatory configuration */
        static int _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_DELETE_ = 6905;    /* Deleting a signatory configuration */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_ACCESS_ = 6986;    /* Access to signatory configuration */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_DETAILS_ = 6987;    /* Signatory configuration details */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_ = 6988;    /* Create a signatory */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_USER_ = 6989;    /* Create a signatory user */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_UPDATE_ = 6990;    /* Editing a signatory configuration */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_DELETE_ = 6991;    /* Deleting a signatory configuration */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_ACCESS_ = 6992;    /* Access to signatory configuration */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_DETAILS_ = 6993;    /* Signatory configuration details */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_CREATE_ = 6994;    /* Create a signatory */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_UPDATE_ = 6995;    /* Editing a signatory configuration */
        static int _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_DELETE_ = 6996;    /* Deleting a signatory configuration */

        static int _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_ACCESS_ = 6906;    /* Access to signatory group configuration */
        static int _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_DETAILS_ = 6907;    /* Signatory group configuration details */
        static int _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_CREATE_ = 6908;    /* Create a signatory group */
        static int _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_UPDATE_ = 6909;    /* Editing a signatory group configuration */
        static int _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_DELETE_ = 6910;    /* Deleting a signatory group configuration */
        static int _RIGHT_SIGNATURE_ADM_LOG_ACCESS_ = 6966;    /* Accessing the log listing */
        static int _RIGHT_SIGNATURE_ADM_LOG_DELETE_ = 6967;    /* Deleting a sublog */

        static int _RIGHT_SIGNATURE_ADM_LOG_PURGE_ACCESS_ = 6968;    /* Access to automatic purging */
        static int _RIGHT_SIGNATURE_ADM_LOG_PURGE_UPDATE_ = 6969;    /* Update automatic log purging */

        /// <summary>
        /// Right 6964 gates all three product log file operations above: read, delete and save
        /// settings.
        /// </summary>
        static int _RIGHT_SIGNATURE_ADM_LOG_FILES_ = 6964;    /* Download a file from the logs*/

        static int _RIGHT_SIGNATURE_ADM_HST_ACCESS_ = 6971;    /* Accessing the archive */
        static int _RIGHT_SIGNATURE_ADM_HST_DELETE_ = 6972;    /* Removing elements from the archive */
        static int _RIGHT_SIGNATURE_ADM_HST_EDIT_ = 6973;    /* Editing an item in the archive */

        static int _RIGHT_SIGNATURE_ADM_HST_PURGE_ACCESS_ = 6974;    /* Access to the purge */
        static int _RIGHT_SIGNATURE_ADM_HST_PURGE_UPDATE_ = 6977;    /* Save the purge configuration */

        #endregion

        #region Fields
        /// <summary>
        /// The initial capacity of 256 only sizes the table. It grows beyond that as needed.
        /// </summary>
        static Hashtable m_oHashCacheFormat = new Hashtable(256);
        /// <summary>
        /// A named mutex is shared by every process on the machine that opens the same name.
        /// Renaming it stops this process from synchronizing with the others.
        /// </summary>
        static Mutex m_mutexHnd = new Mutex(false, "MUTEX_CACHE_SIGN");
        static XPathNavigator m_objNavFcsClientConfig = null;
        /// <summary>
        /// This flag is static, so turning it on enables console tracing for every request in the
        /// process. The traces include exception stack traces.
        /// </summary>
        public static bool Debug = false;
        public static string DefaultWidgetModel = "";
        public static Dictionary<string, AutoResetEvent> ShutdownStmtEventTask1 = null;
        public static Dictionary<string, AutoResetEvent> ShutdownStmtEventTask3 = null;
        public static string SignSrvcUser = "";
        static string m_strWebsitehost = null;
        static XPathNavigator m_objNavXmlWidget = null;
        static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();
        /// <summary>
        /// The widget names passed to IsAllowedTo, such as "SIGNADMLOG", "SIGNADMCONF" and
        /// "SIGNADMSIGNATORY", appear in this list.
        /// </summary>
        static string[] m_arrListWidget = new string[] { "SIGNPWD", "SIGNCERT", "SIGNFILE", "SIGNMON", "SIGNAUDIT", "SIGNBOARD", "SIGNADD", "SIGNADMCNTR", "SIGNADMMSG", "SIGNADMEXIT", "SIGNADMCUR", "SIGNADMCONF", "SIGNADMLOCK", "SIGNADMRPT", "SIGNADMLOG", "SIGNADMHST", "SIGNADMSIGNATORY", "SIGNPRODSIGNATORY" };
        static string[] m_SrvcUser = new string[] { "SRVC_XRTCOM", "SRVC_XRTSIGN", "SRVC_SRA", "SRVC_RAPI", "SRVC_P5CWEB", "SRVC_P5COM", "SRVC_P5CAUT", "SRVC_XSMONITOR", "SRVC_BCPCOMM", "SRVC_COMSIGNAPI", "SRVC_SXA", "SRVC_SXT", "SRVC_BFL", "SRVC_XRTCOMADM", "SRVC_XRTSIGNADM", "SRVC_XRTSIGNCLI" };
        static XlDomains domains = null;
        #endregion

        #region Classes
        private class defaultwidgetmodel
        {
            public string tenant { get; set; }
            public string model { get; set; }
            public string initcatalog { get; set; }
            public string initcatalogpds { get; set; }
            public string family { get; set; }
        }

        private class WidgetDefaultModelList
        {
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }

        private class WidgetInfos
        {
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
            public string InitCatalogPDS { get; set; }
        }

        private class WidgetInfo
        {
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
            /// <summary>
            /// These properties default to an empty string, so they are only null if null is
            /// assigned to them explicitly.
            /// </summary>
            public string TransportWorkgroup { get; set; } = "";
            public string FunctionalProfile { get; set; } = "";
            public string FunctionalCatalog { get; set; } = "";
        }

        /// <summary>
        /// A WebClient that applies one timeout, in milliseconds, to both connecting and reading or
        /// writing the stream.
        /// </summary>
        internal class WebClientEx : WebClient
        {
            /// <summary>
            /// This int defaults to 0, and the value is copied as is onto each request. It must be
            /// set to a positive value before a request is made.
            /// </summary>
            public int Timeout { get; set; }

            protected override WebRequest GetWebRequest(Uri uri)
            {
                WebRequest request = base.GetWebRequest(uri);
                // Request.Timeout covers getting the response. ReadWriteTimeout below covers
                // reading and writing the stream afterwards, so both are set.
                request.Timeout = Timeout;
                ((HttpWebRequest)request).ReadWriteTimeout = Timeout;
                // The cast above throws InvalidCastException for a URI that does not produce an
                // HttpWebRequest, such as a file URI.
                return request;
            }
        }

        public class FrpComSignErreur
        {
            public Erreur error;
        }

        /// <summary>
        /// An error record returned inside every reply. Its number defaults to 0 and its
        /// description to an empty string.
        /// </summary>
        public class Erreur
        {
            /// <summary>
            /// On an exception this holds the exception's HResult. Otherwise it holds what
            /// IsAllowedTo or the signing service put there.
            /// </summary>
            public int number;
            public string description = "";
        }

        public class SignChangePasswordRep
        {
            public Erreur error;
        }

        public class SignChangePasswordReq
        {
            /// <summary>
            /// RegularExpressionAttribute requires the whole value to match. The value must
            /// therefore be 1 to 20 characters from the base64 alphabet, including '=' padding. For
            /// example, "b2xk" is 4 characters and decodes to 3 bytes, and 20 characters decode to
            /// at most 15 bytes.
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[A-Za-z0-9+/=]{1,20}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "oldpassword", Required = true, Description = "Old password for internal signature (base64 encoded)")]
            public string oldpwd { get; set; }

            /// <summary>
            /// The same rule as oldpwd applies: 1 to 20 base64 characters, with the whole value
            /// matched.
            /// </summary>
            [Required]
            [DataMember]
            [RegularExpression("[A-Za-z0-9+/=]{1,20}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "newpassword", Required = true, Description = "New password for internal signature (base64 encoded)")]
            public string newpwd { get; set; }
        }

        public class CertInfos
        {
            public string cn;
        }

        public class Cert
        {
            public CertInfos cert;
        }

        /// <summary>
        /// A certificate held by a remote signing provider. rssp and url identify that provider
        /// alongside the certificate's common name.
        /// </summary>
        public class CertCloud
        {
            public string cn;
            public string rssp;
            public string url;
        }

        /// <summary>
        /// Local certificates and remote provider certificates are returned in two separate lists.
        /// </summary>
        public class SignCertificateListRep
        {
            public Erreur error;
            public List<Cert> certlist;
            public List<CertCloud> certcloudlist;
        }

        public class UserIdInfos
        {
            public string partner;
            public string vfs;
            public string vc;
            public string cn;
            public string id;
            public string dateinit;
        }

        public class UserId
        {
            public UserIdInfos userid;
        }

        public class Contract
        {
            public string partner;
            public string protocol;
            public string vfs;
            public string vc;
        }
        #endregion
    }
}
