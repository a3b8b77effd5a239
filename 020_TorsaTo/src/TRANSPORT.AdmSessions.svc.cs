/*
 * Relays the transport service's admin operations (sessions, messages, server messages, contacts,
 * exits, interfaces) to a back end. Each method checks the logged user's rights, serializes its
 * request to JSON, hands it to SendComRequest with a short command name, and deserializes the
 * returned string into the reply type. Every reply gets an Erreur before any work starts, so both
 * rights refusals and caught exceptions come back as number and description instead of faults.
 * Session methods query the logged user directly and relay only when the TRSPRTADMSES widget
 * profile of the current web workgroup is FRPCOM. The other methods use an IsAllowedTo helper
 * keyed by a widget code and always relay; the Debug flag gates console tracing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Globalization;

using TorsaTo.BCPADMIN;
using SwaggerWcf.Attributes;
using DevTrends.WCFDataAnnotations;
using System.Security.Policy;
using UMAPILib;

namespace TorsaTo
{
  /// <summary>
  /// DTS server methods to Transport.
  /// Every method of this class have in parameter a TrsprtXXX string, where :
  /// - Trsprt is the code of the DTS widget "TRANSPORT"
  /// - XXX is the scope of the method (eg. "AdmRef" for AdminReference).
  /// </summary>
  public partial class TRANSPORT : ITRANSPORT
  {
    #region Admin Sessions

    /// <summary>
    /// This method returns the calendar levels
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message) & Calendar list</returns>
    public BCPADMIN.SessionCalendarListRep TrsprtAdmSessionCalendarList(BCPADMIN.SessionCalendarListReq p_oReq)
    {
      // Every method below follows this shape: build a default reply, check rights, relay under a
      // command name (here "sescallist"), and turn any exception into the reply's error fields.
      // The request object is used only as the JSON payload.
      if (Debug) { Console.WriteLine("TrsprtAdmSessionCalendarList method has been called"); }
      // This local reply is what comes back on a refusal, on the non-FRPCOM path, and when an
      // exception occurs. A successful relay replaces it with the deserialized one.
      BCPADMIN.SessionCalendarListRep Rep = new BCPADMIN.SessionCalendarListRep();

      // The Erreur must exist before the try, because both the refusal branch and the catch block
      // write into Rep.error; without it those writes would hit a null reference.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        m_CheckUserRightForAdmRef();
        // The cast only retypes the integer right constant for IsAllowedTo. The same constant is
        // then reported as the error number.
        if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_))
        {
          // The error number is the code of the missing right, so a caller can tell which right
          // failed; a refused calendar listing reports the session access right's code.
          Rep.error.number = _RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_;
          Rep.error.description = _PERMISSION_ERROR_MSG_;
          // Returning here means nothing is serialized or sent to the back end for a user without
          // the right.
          return Rep;
        }

        // Send request to Fireper Com for session calendar list
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSES"].Profile == "FRPCOM")
        {
          //Serialize
          string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
          // Send request
          string strResult = SendComRequest("sescallist", true, l_strReq);
          //Deserialize
          Rep = m_oJsonSerializer.Deserialize<BCPADMIN.SessionCalendarListRep>(strResult);
        }
      }
      catch (Exception e)
      {
        // Rep is still the locally built reply here, because the deserialized reply is assigned
        // only after Deserialize succeeds. The Erreur created before the try therefore receives
        // the HResult and message of a failure in the rights check, the widget lookup, the relay
        // or the deserialization.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        // Tracing includes the stack trace, but only on the console and only when Debug is set;
        // the caller sees just the HResult and message.
        if (Debug) { Console.WriteLine("TrsprtAdmSessionCalendarList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // When the profile is not FRPCOM, control arrives here with the untouched reply: a fresh
      // Erreur and no calendar data. The caller gets no sign that the relay was skipped.
      return Rep;
    }

    /// <summary>
    /// This method returns the session exit list for an export
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message) & Session Exit List</returns>
    public BCPADMIN.SessionExitListRep TrsprtAdmSessionExitList(BCPADMIN.SessionExitListReq p_oReq)
    {
      // Same flow as the calendar list, relaying under "sesexitlist" and guarded by the same
      // session access right. A user who may list session calendars may therefore also list export
      // exits.
      if (Debug) { Console.WriteLine("TrsprtAdmSessionExitList method has been called"); }
      BCPADMIN.SessionExitListRep Rep = new BCPADMIN.SessionExitListRep();

      // Created before the try so the refusal branch and the catch always have an error object to
      // fill.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        m_CheckUserRightForAdmRef();
        // Uses the session access right rather than a dedicated export right, so the refusal
        // reports that code.
        if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_))
        {
          Rep.error.number = _RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_;
          Rep.error.description = _PERMISSION_ERROR_MSG_;
          // An unauthorized call ends here without touching the widget profile or the back end.
          return Rep;
        }

        // Send request to Fireper Com for session export exit list
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSES"].Profile == "FRPCOM")
        {
          //Serialize
          string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
          // Send request
          string strResult = SendComRequest("sesexitlist", true, l_strReq);
          //Deserialize
          Rep = m_oJsonSerializer.Deserialize<BCPADMIN.SessionExitListRep>(strResult);
        }
      }
      catch (Exception e)
      {
        // Reached only while Rep is still the local reply, since an exception in Deserialize
        // leaves the assignment undone.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmSessionExitList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // On a non-FRPCOM workgroup the reply carries no exit list and no error number set by this
      // method.
      return Rep;
    }

    /// <summary>
    /// This method saves a session
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    public BCPADMIN.ErrorRep TrsprtAdmSessionSave(BCPADMIN.SessionSaveReq p_oReq)
    {
      // Save covers both creating and updating a session through one command, "sessave". The
      // rights test therefore accepts either right instead of choosing one from the request.
      if (Debug) { Console.WriteLine("TrsprtAdmSessionSave method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Must precede the try so the error fields can be set on both the refusal path and the
      // exception path.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        m_CheckUserRightForAdmRef();
        // Both rights are read before any decision. The request passes if the user holds at least
        // one, whether the session is new or existing.
        bool l_bNewRight = m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SESSION_CREATE_);
        bool l_bEditRight = m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SESSION_UPDATE_);
        // Example: a user with only the create right gets l_bNewRight true, so this test is false
        // and the save proceeds, even for an existing session.
        if ((!l_bNewRight) && (!l_bEditRight))
        {
          // When both rights are missing, the update right's code is reported, never the create
          // right's code.
          Rep.error.number = _RIGHT_TRANSPORT_ADMREF_SESSION_UPDATE_;
          Rep.error.description = _PERMISSION_ERROR_MSG_;
          // The request is not serialized or sent when neither right is held.
          return Rep;
        }

        // Send request to Fireper Com for session save
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSES"].Profile == "FRPCOM")
        {
          //Serialize
          string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
          // Send request
          string strResult = SendComRequest("sessave", true, l_strReq);
          //Deserialize
          Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
        }
      }
      catch (Exception e)
      {
        // The reply type carries only the error, so after a failure the caller gets just the
        // exception's HResult and message.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmSessionSave error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // With a non-FRPCOM profile nothing is saved, and the returned reply still holds only the
      // freshly constructed Erreur.
      return Rep;
    }

    /// <summary>
    /// This method delete a session
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    public BCPADMIN.ErrorRep TrsprtAdmSessionDelete(BCPADMIN.SessionDeleteReq p_oReq)
    {
      // Deletion relays under "sesdel" and needs the session delete right; holding create or
      // update rights does not allow it.
      if (Debug) { Console.WriteLine("TrsprtAdmSessionDelete method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Initialised before the try so both exit paths can write error details into it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        m_CheckUserRightForAdmRef();
        // Only the delete right is checked here, on top of whatever m_CheckUserRightForAdmRef does
        // beforehand.
        if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SESSION_DELETE_))
        {
          // The reported number is the delete right's code, which lets a caller tell this refusal
          // apart from a save refusal.
          Rep.error.number = _RIGHT_TRANSPORT_ADMREF_SESSION_DELETE_;
          Rep.error.description = _PERMISSION_ERROR_MSG_;
          return Rep;
        }

        // Send request to Fireper Com for session delete
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSES"].Profile == "FRPCOM")
        {
          //Serialize
          string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
          // Send request
          string strResult = SendComRequest("sesdel", true, l_strReq);
          //Deserialize
          Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
        }
      }
      catch (Exception e)
      {
        // A null request or a failed relay lands here, leaving Rep as the local reply with the
        // exception's details.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmSessionDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // As with the other session calls, a workgroup whose TRSPRTADMSES profile is not FRPCOM gets
      // a reply with no error number set by this method.
      return Rep;
    }

    #endregion

    #region Admin Messages

    /// <summary>
    /// This method returns the message list and parameters for edition
    /// </summary>
    /// <returns>Error (HResult,Message) & Message list</returns>
    public BCPADMIN.MessageListRep TrsprtAdmMessageList()
    {
      // Unlike the session methods, the message methods leave the rights test to the IsAllowedTo
      // helper keyed by "TRSPRTADMMSG", and they relay without checking any widget profile.
      if (Debug) { Console.WriteLine("TrsprtAdmMessageList method has been called"); }
      BCPADMIN.MessageListRep Rep = new BCPADMIN.MessageListRep();

      // The helper receives this Erreur and may write into it, so it has to exist before the
      // check.
      Rep.error = new Erreur();
      // Listing carries no request data, so the relay payload is an empty string rather than
      // serialized JSON.
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMMSG", _RIGHT_TRANSPORT_ADMREF_MSG_ACCESS_))
        {
          // On refusal the reply goes back as it is, with whatever the helper wrote into
          // Rep.error; this method sets no error itself.
          return Rep;
        }

        // Send request
        string strResult = SendComRequest("msglist", true, "");
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.MessageListRep>(strResult);
      }
      catch (Exception e)
      {
        // Any exception from the helper, the relay or the deserialization is reported on the local
        // reply.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmMessageList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // On success this is the back end's reply, including whatever error fields it carried.
      return Rep;
    }

    /// <summary>
    /// This method returns the server message list and parameters for edition
    /// </summary>
    /// <returns>Error (HResult,Message) & Server message list</returns>
    public BCPADMIN.ServerMessageListRep TrsprtAdmServerMessageList()
    {
      // Server messages share the message widget code and the message access right with the plain
      // message list; they differ only in the command name "smeslist".
      if (Debug) { Console.WriteLine("TrsprtAdmServerMessageList method has been called"); }
      BCPADMIN.ServerMessageListRep Rep = new BCPADMIN.ServerMessageListRep();

      // Passed by reference to the helper as the place to record a refusal.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMMSG", _RIGHT_TRANSPORT_ADMREF_MSG_ACCESS_))
        {
          // No request is sent for an unauthorized user; the reply carries only what the helper
          // recorded.
          return Rep;
        }

        // Send request
        string strResult = SendComRequest("smeslist", true, "");
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ServerMessageListRep>(strResult);
      }
      catch (Exception e)
      {
        // Rep is still the local reply here, because the deserialized object replaces it only
        // after Deserialize returns.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmServerMessageList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Returns either the deserialized list reply or the local reply holding the error details.
      return Rep;
    }

    /// <summary>
    /// Save a server message
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ErrorRep TrsprtAdmSaveServerMessage(BCPADMIN.SaveServerMessageReq p_oReq)
    {
      // Creation and update share one command, "savesmes". Unlike session save, the right to check
      // is chosen from the request's create flag.
      if (Debug) { Console.WriteLine("TrsprtAdmSaveServerMessage method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Created first so the helper and the catch block always have an error object to fill.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        int l_iRightCode = (p_oReq.create ? _RIGHT_TRANSPORT_ADMREF_MSG_CREATE_ : _RIGHT_TRANSPORT_ADMREF_MSG_UPDATE_);
        // Example: create true checks the message create right, create false checks the message
        // update right. A user holding only the update right is refused when create is true.
        if (!IsAllowedTo(Rep.error, "TRSPRTADMMSG", l_iRightCode))
        {
          // Whatever the helper wrote into Rep.error is what the caller sees; nothing is relayed.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("savesmes", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
      }
      catch (Exception e)
      {
        // A null p_oReq fails when create is read, before any rights test, and that exception is
        // reported here through its HResult and message.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmSaveServerMessage error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // The whole request, including the create flag used to choose the right, was the payload
      // sent to the back end.
      return Rep;
    }

    /// <summary>
    /// Delete a server message
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ErrorRep TrsprtAdmDeleteServerMessageList(List<BCPADMIN.DeleteServerMessageItem> p_oReq)
    {
      // Takes the list of items directly, so the payload is a JSON array rather than an object
      // wrapping the list.
      if (Debug) { Console.WriteLine("TrsprtAdmDeleteServerMessageList method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Needed before the try so a refusal or an exception can be recorded.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMMSG", _RIGHT_TRANSPORT_ADMREF_MSG_DELETE_))
        {
          // Returning here sends nothing; only the message delete right is checked.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("delsmes", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
      }
      catch (Exception e)
      {
        // An empty list is not filtered out beforehand; any failure from relaying or deserializing
        // it is reported here.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmDeleteServerMessageList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // The reply carries only the error, so success is shown by the back end's error fields.
      return Rep;
    }

    /// <summary>
    /// Run a diagnostic on a server message
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message) & Diagnostic</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ServerMessageDiagRep TrsprtAdmServerMessageDiagnostic(BCPADMIN.ServerMessageDiagReq p_oReq)
    {
      // Running a diagnostic is guarded by the message create and update rights rather than the
      // access right. How the two rights combine is decided by the IsAllowedTo helper.
      if (Debug) { Console.WriteLine("TrsprtAdmServerMessageDiagnostic method has been called"); }
      BCPADMIN.ServerMessageDiagRep Rep = new BCPADMIN.ServerMessageDiagRep();

      // Created first so the helper and the catch can write into it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMMSG", _RIGHT_TRANSPORT_ADMREF_MSG_CREATE_, _RIGHT_TRANSPORT_ADMREF_MSG_UPDATE_))
        {
          // A refused diagnostic returns with the helper's error details and no diagnostic data.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("smesdiag", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ServerMessageDiagRep>(strResult);
      }
      catch (Exception e)
      {
        // Failures while relaying "smesdiag" or deserializing its answer are reported on the local
        // reply.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmServerMessageDiagnostic error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // On success the reply is exactly what the back end returned for the diagnostic.
      return Rep;
    }

    /// <summary>
    /// Return the contact list
    /// </summary>
    /// <returns>Error (HResult,Message) & Contact list</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ContactListRep TrsprtAdmContactList()
    {
      // Contacts are read under the message widget code and the message access right, so any user
      // who can list messages can list contacts.
      if (Debug) { Console.WriteLine("TrsprtAdmContactList method has been called"); }
      BCPADMIN.ContactListRep Rep = new BCPADMIN.ContactListRep();

      // Must exist before the helper call, which may record a refusal in it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMMSG", _RIGHT_TRANSPORT_ADMREF_MSG_ACCESS_))
        {
          // No request is sent on refusal, and Rep keeps only the helper's error.
          return Rep;
        }

        // Send request
        string strResult = SendComRequest("contactlist", true, "");
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ContactListRep>(strResult);
      }
      catch (Exception e)
      {
        // Covers errors from the helper, the "contactlist" relay and the deserialization.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmContactList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Returns the deserialized contact reply, or the local reply when something failed.
      return Rep;
    }

    /// <summary>
    /// Save a message
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ErrorRep TrsprtAdmSaveMessage(BCPADMIN.SaveMessageReq p_oReq)
    {
      // Mirrors the server message save: the create flag selects the right, and the request is
      // relayed under "savemsg".
      if (Debug) { Console.WriteLine("TrsprtAdmSaveMessage method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Initialised before the try so both the refusal and the exception paths can fill it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        int l_iRightCode = (p_oReq.create ? _RIGHT_TRANSPORT_ADMREF_MSG_CREATE_ : _RIGHT_TRANSPORT_ADMREF_MSG_UPDATE_);
        // Example: create false checks only the message update right, so a user with the create
        // right alone cannot update an existing message.
        if (!IsAllowedTo(Rep.error, "TRSPRTADMMSG", l_iRightCode))
        {
          // The caller receives the helper's error details; nothing reaches the back end.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("savemsg", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
      }
      catch (Exception e)
      {
        // A null request fails when its create flag is read and is reported here like any other
        // exception.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmSaveMessage error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Only the error fields are returned, whether they came from the back end or from this
      // method.
      return Rep;
    }

    /// <summary>
    /// Delete a message
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ErrorRep TrsprtAdmDeleteMessageList(BCPADMIN.DeleteMessageListReq p_oReq)
    {
      // Unlike the server message delete, this one takes a request object. The payload is that
      // object's JSON, relayed under "delmsgs".
      if (Debug) { Console.WriteLine("TrsprtAdmDeleteMessageList method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Created first so refusals and exceptions both have somewhere to go.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMMSG", _RIGHT_TRANSPORT_ADMREF_MSG_DELETE_))
        {
          // Requires the message delete right; without it nothing is sent.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("delmsgs", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
      }
      catch (Exception e)
      {
        // Relay and deserialization failures end up on the local reply.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmDeleteMessageList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Success is signalled only through the back end's error fields in the returned reply.
      return Rep;
    }

    #endregion

    #region Admin Exits

    /// <summary>
    /// Return the exit list and parameters for edition
    /// </summary>
    /// <returns>Error (HResult,Message) & Exit list</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ExitListRep TrsprtAdmExitList()
    {
      // The exit methods use the widget code "TRSPRTADMEXIT" with their own exit rights, and relay
      // without any profile check.
      if (Debug) { Console.WriteLine("TrsprtAdmExitList method has been called"); }
      BCPADMIN.ExitListRep Rep = new BCPADMIN.ExitListRep();

      // The helper writes a refusal into this object, so it must exist before the check.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMEXIT", _RIGHT_TRANSPORT_ADMREF_EXIT_ACCESS_))
        {
          // A refused call returns the helper's error and no exit list.
          return Rep;
        }

        // Send request
        string strResult = SendComRequest("exitlist", true, "");
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ExitListRep>(strResult);
      }
      catch (Exception e)
      {
        // Exceptions from the "exitlist" relay or from deserialization are reported here.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmExitList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Returns the deserialized list reply or the local reply holding the error.
      return Rep;
    }

    /// <summary>
    /// Return the exit BFL project list
    /// </summary>
    /// <returns>Error (HResult,Message) & Project list</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ExitProjectListRep TrsprtAdmExitProjectList()
    {
      // Listing projects needs only the general exit access right, the same as the exit list.
      if (Debug) { Console.WriteLine("TrsprtAdmExitProjectList method has been called"); }
      BCPADMIN.ExitProjectListRep Rep = new BCPADMIN.ExitProjectListRep();

      // Must be in place before the helper call and the catch block can fill it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMEXIT", _RIGHT_TRANSPORT_ADMREF_EXIT_ACCESS_))
        {
          // No payload is sent on refusal; the project list call carries an empty payload
          // otherwise.
          return Rep;
        }

        // Send request
        string strResult = SendComRequest("exitbfllist", true, "");
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ExitProjectListRep>(strResult);
      }
      catch (Exception e)
      {
        // Rep is still the local reply here, because the assignment from Deserialize never
        // completed.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmExitProjectList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Returns either the back end's project list or the local error reply.
      return Rep;
    }


    /// <summary>
    /// Return the BFL team, user and label list for an exit
    /// </summary>
    /// <param name="p_oReq">Project id</param>
    /// <returns>Error (HResult,Message) & list</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ExitBflTestRep TrsprtAdmExitBflTest(BCPADMIN.ExitBflTestReq p_oReq)
    {
      // Unlike the other exit reads, this test needs a dedicated BFL test right, so general exit
      // access alone is refused.
      if (Debug) { Console.WriteLine("TrsprtAdmExitBflTest method has been called"); }
      BCPADMIN.ExitBflTestRep Rep = new BCPADMIN.ExitBflTestRep();

      // Created first so the helper and the catch block can record errors in it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMEXIT", _RIGHT_TRANSPORT_ADMREF_EXIT_BFL_TEST_))
        {
          // The request is not serialized when the BFL test right is missing.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("exitbfltest", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ExitBflTestRep>(strResult);
      }
      catch (Exception e)
      {
        // Failures in the "exitbfltest" relay or in deserializing its answer are reported on the
        // local reply.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmExitBflTest error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // On success the reply carries the back end's team, user and label data.
      return Rep;
    }



    
    /// <summary>
    /// Save an exit
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ErrorRep TrsprtAdmExitSave(BCPADMIN.ExitSaveReq p_oReq)
    {
      // Passes both the exit create and update rights to the helper instead of choosing one from
      // the request, which leaves their combination to the helper.
      if (Debug) { Console.WriteLine("TrsprtAdmExitSave method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Must exist before the helper call, which may write a refusal into it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMEXIT", _RIGHT_TRANSPORT_ADMREF_EXIT_CREATE_, _RIGHT_TRANSPORT_ADMREF_EXIT_UPDATE_))
        {
          // A refusal returns with the helper's error details; nothing is sent.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("exitsave", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
      }
      catch (Exception e)
      {
        // Relay and deserialization failures for "exitsave" are recorded here.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmExitSave error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Only the error fields come back, from the back end or from this method.
      return Rep;
    }

    /// <summary>
    /// Delete an exit
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ErrorRep TrsprtAdmExitDelete(BCPADMIN.ExitDeleteReq p_oReq)
    {
      // Deletion needs the exit delete right alone and relays the request under "exitdel".
      if (Debug) { Console.WriteLine("TrsprtAdmExitDelete method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Initialised before the try so both the refusal and the exception paths can fill it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMEXIT", _RIGHT_TRANSPORT_ADMREF_EXIT_DELETE_))
        {
          // An unauthorized delete sends nothing and returns the helper's error.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("exitdel", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
      }
      catch (Exception e)
      {
        // A null request or a relay failure is reported through the exception's HResult and
        // message.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmExitDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Success shows only through the back end's error fields in the returned reply.
      return Rep;
    }

    #endregion

    #region Admin Interfaces

    /// <summary>
    /// Return the interface list widgets
    /// </summary>
    /// <returns>Error (HResult,Message) & Interface list</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.InterfaceListRep TrsprtAdmInterfaceList()
    {
      // The interface methods pass the helper one right per interface kind, six in all, under
      // widget code "TRSPRTADMINTF". How the array is evaluated is decided by the helper.
      if (Debug) { Console.WriteLine("TrsprtAdmInterfaceList method has been called"); }
      BCPADMIN.InterfaceListRep Rep = new BCPADMIN.InterfaceListRep();

      // Needed before the helper call, which records refusals in it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMINTF", new int[] { 
          _RIGHT_TRANSPORT_ADMINTF_CNCI_ACCESS_,
          _RIGHT_TRANSPORT_ADMINTF_FLUX5_ACCESS_,
          _RIGHT_TRANSPORT_ADMINTF_RAPLCR_ACCESS_,
          _RIGHT_TRANSPORT_ADMINTF_RAP_ACCESS_, 
          _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_ACCESS_,
          _RIGHT_TRANSPORT_ADMINTF_TRESO_ACCESS_ }))
        {
          // The list is not requested when the helper refuses the six access rights.
          return Rep;
        }

        // Send request
        string strResult = SendComRequest("intflist", true, "");
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.InterfaceListRep>(strResult);
      }
      catch (Exception e)
      {
        // Exceptions from the "intflist" relay or from deserialization end up here.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmInterfaceList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Returns the deserialized interface list or the local reply with the error.
      return Rep;
    }

    /// <summary>
    /// Return the interface files for an interface widget
    /// </summary>
    /// <param name="p_oReq">Input parameters</param>
    /// <returns>Error (HResult,Message) & File list</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.InterfaceFileListRep TrsprtAdmInterfaceFileList(BCPADMIN.InterfaceFileListReq p_oReq)
    {
      // Uses the same six access rights as the interface list, so any user allowed to list
      // interfaces is checked the same way here.
      if (Debug) { Console.WriteLine("TrsprtAdmInterfaceFileList method has been called"); }
      BCPADMIN.InterfaceFileListRep Rep = new BCPADMIN.InterfaceFileListRep();

      // Created first so both the helper and the catch block can fill it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMINTF", new int[] {
            _RIGHT_TRANSPORT_ADMINTF_CNCI_ACCESS_,
            _RIGHT_TRANSPORT_ADMINTF_FLUX5_ACCESS_,
            _RIGHT_TRANSPORT_ADMINTF_RAPLCR_ACCESS_,
            _RIGHT_TRANSPORT_ADMINTF_RAP_ACCESS_,
            _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_ACCESS_,
            _RIGHT_TRANSPORT_ADMINTF_TRESO_ACCESS_
        }))
          {
          // On refusal nothing is serialized or sent, and the helper's error is returned.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("intffilelist", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.InterfaceFileListRep>(strResult);
      }
      catch (Exception e)
      {
        // Failures of the "intffilelist" relay or of deserialization are reported on the local
        // reply.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmInterfaceFileList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Returns the back end's file list or the local error reply.
      return Rep;
    }

    /// <summary>
    /// Save the paths for an interface widget
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ErrorRep TrsprtAdmInterfacePathSave(BCPADMIN.InterfacePathSaveReq p_oReq)
    {
      // Saving paths checks the six save rights, one per interface kind, rather than the access
      // rights used for reading.
      if (Debug) { Console.WriteLine("TrsprtAdmInterfacePathSave method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Must exist before the helper and the catch block write into it.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMINTF", new int[] { 
          _RIGHT_TRANSPORT_ADMINTF_CNCI_SAVE_,
          _RIGHT_TRANSPORT_ADMINTF_FLUX5_SAVE_,
          _RIGHT_TRANSPORT_ADMINTF_RAPLCR_SAVE_,
          _RIGHT_TRANSPORT_ADMINTF_RAP_SAVE_, 
          _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_SAVE_,
          _RIGHT_TRANSPORT_ADMINTF_TRESO_SAVE_ }))
        {
          // Returning here leaves the paths unsent when the helper refuses.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("intfpathsave", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
      }
      catch (Exception e)
      {
        // Relay and deserialization failures for "intfpathsave" are recorded here.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmInterfacePathSave error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Only the error fields are returned.
      return Rep;
    }

    /// <summary>
    /// Delete all files for an interface widget
    /// </summary>
    /// <param name="p_oReq">input parameters</param>
    /// <returns>Error (HResult,Message)</returns>
    [SwaggerWcfTag("DTS - TRANSPORT")]
    public BCPADMIN.ErrorRep TrsprtAdmInterfaceDeleteAll(BCPADMIN.InterfaceDeleteAllReq p_oReq)
    {
      // Deleting all files checks the six delete rights, one per interface kind, and relays the
      // request under "intfdelall".
      if (Debug) { Console.WriteLine("TrsprtAdmInterfaceDeleteAll method has been called"); }
      BCPADMIN.ErrorRep Rep = new BCPADMIN.ErrorRep();

      // Initialised before the try so refusals and exceptions have an error object to fill.
      Rep.error = new Erreur();
      try
      {
        // Check user rights
        if (!IsAllowedTo(Rep.error, "TRSPRTADMINTF", new int[] {
            _RIGHT_TRANSPORT_ADMINTF_CNCI_DELETE_,
            _RIGHT_TRANSPORT_ADMINTF_FLUX5_DELETE_,
            _RIGHT_TRANSPORT_ADMINTF_RAPLCR_DELETE_,
            _RIGHT_TRANSPORT_ADMINTF_RAP_DELETE_,
            _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_DELETE_,
            _RIGHT_TRANSPORT_ADMINTF_TRESO_DELETE_
        }))
          {
          // No delete request is sent when the helper refuses.
          return Rep;
        }

        //Serialize
        string l_strReq = m_oJsonSerializer.Serialize(p_oReq);
        // Send request
        string strResult = SendComRequest("intfdelall", true, l_strReq);
        //Deserialize
        Rep = m_oJsonSerializer.Deserialize<BCPADMIN.ErrorRep>(strResult);
      }
      catch (Exception e)
      {
        // A null request, a relay failure or a deserialization failure is reported here through
        // HResult and message.
        Rep.error.number = e.HResult;
        Rep.error.description = e.Message;
        if (Debug) { Console.WriteLine("TrsprtAdmInterfaceDeleteAll error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
      }
      // Success shows only through the back end's error fields in the returned reply.
      return Rep;
    }

    #endregion

  }
}
