/*
 * Relays transport administration operations to a remote communication endpoint and returns its
 * answer to the WCF caller. The operations cover OCSP servers, OCSP authorities and parameters,
 * the alert message, SWIFT banks, and the session, forecast, connection and contract-selection
 * lists. Every operation follows one path: it builds a reply holding a new Erreur, calls
 * m_CheckUserRightForAdmRef, and tests one right on m_oLoggedUser. Then, only when the current
 * workgroup's widget profile is "FRPCOM", it serializes the request with m_oJsonSerializer, sends
 * it through SendComRequest under a fixed command name, and deserializes the answer into the reply
 * type. Failures at any step become error fields in the reply instead of exceptions at the caller.
 * All operations share Debug, m_oLoggedUser, m_dicWidgetInfo, m_strWebWorkgroup and
 * m_oJsonSerializer.
 */
using System;
using System.ServiceModel;
using System.Web.Script.Serialization;
using System.Web;
using UMAPILib;
using SwaggerWcf.Attributes;
using DevTrends.WCFDataAnnotations;

namespace TorsaTo
{
  public partial class TRANSPORT : ITRANSPORT
  {
    #region OTHER




    /// <summary>
    /// Groups this operation under the "DTS - TRANSPORT" tag in the Swagger description; every
    /// configuration operation in this region and below uses the same tag and flag.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSecureX509OptionsOcspServerCreateRep TrsprtAdmConfCommSecureX509OptionsOcspServerCreate(TrsprtAdmConfCommSecureX509OptionsOcspServerCreateReq p_oReq)
    {
      // Tracing is gated by Debug, so a call writes nothing to the console unless the flag is set;
      // the same flag controls the detailed error line in the catch block.
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsOcspServerCreate method has been called");
      // The reply exists before the try, so the permission branch, the skipped-profile case and
      // the catch block all have a reply to fill and return.
      TrsprtAdmConfCommSecureX509OptionsOcspServerCreateRep ret = new TrsprtAdmConfCommSecureX509OptionsOcspServerCreateRep();
      // Gives the rights branch and the catch block an error object to write into; on the
      // skipped-profile path it reaches the caller unchanged.
      ret.error = new Erreur();
      try
      {
        // Runs before the right is tested; anything it throws lands in the catch below and is
        // reported through HResult and Message instead of reaching the WCF client.
        m_CheckUserRightForAdmRef();
        // The integer right constant is cast to the UMAPI function enum for the check, and the
        // same constant goes into error.number below, so a caller can tell from the number which
        // right was missing.
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          // Returning here means nothing is serialized or sent when the right is absent.
          return ret;
        }
        // Two dictionary lookups, first the current workgroup and then the "TRSPRTADMCONF" widget;
        // a missing key throws KeyNotFoundException, which the catch reports. With any profile
        // other than exactly "FRPCOM" (ordinal, case-sensitive string equality), nothing is sent
        // and the caller gets the reply built above with its untouched Erreur.
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          // The whole request object becomes the JSON body sent to the remote side.
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // The command name is fixed per operation and, together with the reply type on the next
          // line, must match what the remote side expects for this request.
          string strRep = SendComRequest("admconfcommsecurex509optionsocspservercreate", true, strJSON);
          // Deserialization replaces ret entirely, so the error fields returned to the caller come
          // from the remote reply, not from the Erreur created above.
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSecureX509OptionsOcspServerCreateRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        // Lookup, serialization, transport and deserialization failures all end here; for example,
        // a missing widget key reports the HResult and message of KeyNotFoundException.
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsOcspServerCreate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      // The one exit shared by the remote-reply, skipped-profile and caught-error outcomes; the
      // permission failure returns earlier.
      return ret;
    }


    #endregion

    /// <summary>
    /// Same flow and right as the create operation; only the command name and reply type differ.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateRep TrsprtAdmConfCommSecureX509OptionsOcspServerUpdate(TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsOcspServerUpdate method has been called");
      TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateRep ret = new TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        // A profile other than "FRPCOM" makes this update a no-op that still returns a reply
        // without error fields set.
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // Sends the update command; the remote side answers through the reply type deserialized
          // below.
          string strRep = SendComRequest("admconfcommsecurex509optionsocspserverupdate", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSecureX509OptionsOcspServerUpdateRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsOcspServerUpdate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Deletion is guarded by the same update right as creation, so no separate delete right is
    /// checked.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSecureX509OptionsOcspServerDeleteRep TrsprtAdmConfCommSecureX509OptionsOcspServerDelete(TrsprtAdmConfCommSecureX509OptionsOcspServerDeleteReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsOcspServerDelete method has been called");
      TrsprtAdmConfCommSecureX509OptionsOcspServerDeleteRep ret = new TrsprtAdmConfCommSecureX509OptionsOcspServerDeleteRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // The request is sent as serialized JSON, exactly like create and update; only the
          // command name differs.
          string strRep = SendComRequest("admconfcommsecurex509optionsocspserverdelete", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSecureX509OptionsOcspServerDeleteRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        // A failed delete reports the exception's numbers here, so the caller cannot tell from the
        // reply alone whether the remote side was reached.
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsOcspServerDelete error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Saves the alert message through the same relay; its right and widget key match the OCSP
    /// server operations.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSecureX509OptionsSaveAlertMsgRep TrsprtAdmConfCommSecureX509OptionsSaveAlertMsg(TrsprtAdmConfCommSecureX509OptionsSaveAlertMsgReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsSaveAlertMsg method has been called");
      TrsprtAdmConfCommSecureX509OptionsSaveAlertMsgRep ret = new TrsprtAdmConfCommSecureX509OptionsSaveAlertMsgRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // Command name for saving the alert message; its reply is parsed into the matching reply
          // type.
          string strRep = SendComRequest("admconfcommsecurex509optionssavealertmsg", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSecureX509OptionsSaveAlertMsgRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsSaveAlertMsg error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Operates on OCSP authorities rather than OCSP servers, still under the configuration right
    /// and the "TRSPRTADMCONF" widget.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSecureX509OcspAuthorityCreateRep TrsprtAdmConfCommSecureX509OcspAuthorityCreate(TrsprtAdmConfCommSecureX509OcspAuthorityCreateReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSecureX509OcspAuthorityCreate method has been called");
      TrsprtAdmConfCommSecureX509OcspAuthorityCreateRep ret = new TrsprtAdmConfCommSecureX509OcspAuthorityCreateRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // Each authority operation uses its own command name; renaming one here without the
          // remote side changing too would leave the request unrecognized.
          string strRep = SendComRequest("admconfcommsecurex509ocspauthoritycreate", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSecureX509OcspAuthorityCreateRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSecureX509OcspAuthorityCreate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Removes an OCSP authority; an early return on a missing right leaves the remote side
    /// untouched.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSecureX509OcspAuthorityDeleteRep TrsprtAdmConfCommSecureX509OcspAuthorityDelete(TrsprtAdmConfCommSecureX509OcspAuthorityDeleteReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSecureX509OcspAuthorityDelete method has been called");
      TrsprtAdmConfCommSecureX509OcspAuthorityDeleteRep ret = new TrsprtAdmConfCommSecureX509OcspAuthorityDeleteRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // Delete command for an authority; the request carries whatever p_oReq holds, with no
          // local checks on its fields.
          string strRep = SendComRequest("admconfcommsecurex509ocspauthoritydelete", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSecureX509OcspAuthorityDeleteRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSecureX509OcspAuthorityDelete error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Sends an authority-server request through the shared path; the code adds no local logic
    /// beyond the right and profile checks.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSecureX509OcspAuthorityServerRep TrsprtAdmConfCommSecureX509OcspAuthorityServer(TrsprtAdmConfCommSecureX509OcspAuthorityServerReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSecureX509OcspAuthorityServer method has been called");
      TrsprtAdmConfCommSecureX509OcspAuthorityServerRep ret = new TrsprtAdmConfCommSecureX509OcspAuthorityServerRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          string strRep = SendComRequest("admconfcommsecurex509ocspauthorityserver", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSecureX509OcspAuthorityServerRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSecureX509OcspAuthorityServer error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Updates OCSP parameters as a whole request object; no fields are read or checked locally
    /// before sending.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSecureX509OcspParamsUpdateRep TrsprtAdmConfCommSecureX509OcspParamsUpdate(TrsprtAdmConfCommSecureX509OcspParamsUpdateReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSecureX509OcspParamsUpdate method has been called");
      TrsprtAdmConfCommSecureX509OcspParamsUpdateRep ret = new TrsprtAdmConfCommSecureX509OcspParamsUpdateRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // The parameter update is relayed as-is; any validation of its values is left to the
          // remote side.
          string strRep = SendComRequest("admconfcommsecurex509ocspparamsupdate", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSecureX509OcspParamsUpdateRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSecureX509OcspParamsUpdate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Takes no request object, yet still needs the configuration update right and the "FRPCOM"
    /// profile before anything is sent.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSwiftBankReinitRep TrsprtAdmConfCommSwiftBankReinit()
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSwiftBankReinit method has been called");
      TrsprtAdmConfCommSwiftBankReinitRep ret = new TrsprtAdmConfCommSwiftBankReinitRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          // With no request to serialize, an empty string goes as the body; the answer is still
          // parsed as JSON.
          string strRep = SendComRequest("admconfcommswiftbankreinit"
                                      , true
                                      , "" );
          // An answer that is not valid JSON for this type throws here and reaches the catch like
          // any other failure.
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSwiftBankReinitRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSwiftBankReinit error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Creates a SWIFT bank entry through the same relay as the OCSP operations, reusing the
    /// configuration right and widget key.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSwiftBankCreateRep TrsprtAdmConfCommSwiftBankCreate(TrsprtAdmConfCommSwiftBankCreateReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSwiftBankCreate method has been called");
      TrsprtAdmConfCommSwiftBankCreateRep ret = new TrsprtAdmConfCommSwiftBankCreateRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // Bank commands form their own family of command names, separate from the OCSP ones
          // above.
          string strRep = SendComRequest("admconfcommswiftbankcreate", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSwiftBankCreateRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSwiftBankCreate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Updates a SWIFT bank entry; nothing in p_oReq is checked locally before it is serialized and
    /// sent.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSwiftBankUpdateRep TrsprtAdmConfCommSwiftBankUpdate(TrsprtAdmConfCommSwiftBankUpdateReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSwiftBankUpdate method has been called");
      TrsprtAdmConfCommSwiftBankUpdateRep ret = new TrsprtAdmConfCommSwiftBankUpdateRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          string strRep = SendComRequest("admconfcommswiftbankupdate", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSwiftBankUpdateRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSwiftBankUpdate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Deletes a SWIFT bank entry under the same right as creating and updating one.
    /// </summary>
    [SwaggerWcfTag("DTS - TRANSPORT", false)]
    public TrsprtAdmConfCommSwiftBankDeleteRep TrsprtAdmConfCommSwiftBankDelete(TrsprtAdmConfCommSwiftBankDeleteReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConfCommSwiftBankDelete method has been called");
      TrsprtAdmConfCommSwiftBankDeleteRep ret = new TrsprtAdmConfCommSwiftBankDeleteRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          string strRep = SendComRequest("admconfcommswiftbankdelete", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommSwiftBankDeleteRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConfCommSwiftBankDelete error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Unlike the configuration operations, this one checks the session access right and reads the
    /// "TRSPRTADMSES" widget; its reply type comes from BCPADMIN and it carries no Swagger tag.
    /// </summary>
    public BCPADMIN.SessionListRep TrsprtAdmSessionList()
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmSessionList method has been called");
      BCPADMIN.SessionListRep ret = new BCPADMIN.SessionListRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_))
        {
          // Reports the session access right constant as the error number, which distinguishes
          // this refusal from a configuration refusal.
          ret.error.number = _RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        // The profile is read from the session widget entry, so the configuration and session
        // operations can be enabled independently per workgroup.
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSES"].Profile == "FRPCOM")
        {
          // The session list takes no parameters, so an empty string is sent as the body.
          string strRep = SendComRequest("seslist"
                                      , true
                                      , "" );
          ret = m_oJsonSerializer.Deserialize<BCPADMIN.SessionListRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmSessionList error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Shares the session right and widget with the session list but forwards a serialized request
    /// object.
    /// </summary>
    public BCPADMIN.ForecastListsRep TrsprtAdmForecastLists(BCPADMIN.ForecastListsReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmForecastLists method has been called");
      BCPADMIN.ForecastListsRep ret = new BCPADMIN.ForecastListsRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSES"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // Forecast lists use a short command name; the reply is parsed into the BCPADMIN
          // forecast type.
          string strRep = SendComRequest("forecastlists", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<BCPADMIN.ForecastListsRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmForecastLists error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Connection listing follows the session-list checks and forwards its request as JSON.
    /// </summary>
    public BCPADMIN.ConnectionListRep TrsprtAdmConnectionList(BCPADMIN.ConnectionListReq p_oReq)
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmConnectionList method has been called");
      BCPADMIN.ConnectionListRep ret = new BCPADMIN.ConnectionListRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSES"].Profile == "FRPCOM")
        {
          string strJSON;
          strJSON = m_oJsonSerializer.Serialize(p_oReq);
          // The connection list is requested under "cnxlist", and its answer must deserialize into
          // ConnectionListRep or the catch reports the failure.
          string strRep = SendComRequest("cnxlist", true, strJSON);
          ret = m_oJsonSerializer.Deserialize<BCPADMIN.ConnectionListRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmConnectionList error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      return ret;
    }


    /// <summary>
    /// Takes no request object, so, like the session list, it sends nothing but the command name.
    /// </summary>
    public BCPADMIN.ContractSelectionListRep TrsprtAdmContractSelectionList()
    {
      if (Debug)
        Console.WriteLine("TrsprtAdmContractSelectionList method has been called");
      BCPADMIN.ContractSelectionListRep ret = new BCPADMIN.ContractSelectionListRep();
      ret.error = new Erreur();
      try
      {
        m_CheckUserRightForAdmRef();
        if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_))
        {
          ret.error.number = _RIGHT_TRANSPORT_ADMREF_SESSION_ACCESS_;
          ret.error.description = _PERMISSION_ERROR_MSG_;
          return ret;
        }
        if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSES"].Profile == "FRPCOM")
        {
          // Sent with an empty body; the remote side decides the whole content of the contract
          // selection list.
          string strRep = SendComRequest("cntrsellist"
                                      , true
                                      , "" );
          ret = m_oJsonSerializer.Deserialize<BCPADMIN.ContractSelectionListRep>(strRep);
        }
      }
      catch (Exception ex)
      {
        ret.error.number = ex.HResult;
        ret.error.description = ex.Message;
        if (Debug)
          Console.WriteLine("TrsprtAdmContractSelectionList error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
      }
      // On every path the caller gets a reply object, never an exception, so failures show only in
      // its error fields.
      return ret;
    }


  }
}
