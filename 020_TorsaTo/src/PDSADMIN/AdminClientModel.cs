/*
 * Defines the request and reply contracts for an administration service covering signer control
 * lists, bindings, mail messages and SMTP servers, applications and exit commands. Request classes
 * carry DataAnnotations attributes that limit each value's presence, length, character set or
 * allowed words, plus SwaggerWcf metadata with examples. Every class whose name ends in Rep
 * derives from ErrorRep and holds only plain values and lists. The signer and binding requests
 * share the sigint, partner, protocol, service and client key fields with identical patterns. None
 * of the classes has behaviour; the checks take effect only when an object is validated against
 * these attributes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;using Sage.SCDTSCommonLib;
using System.ComponentModel.DataAnnotations;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// Save request for a signer control scope; unlike the read requests below, every key field
    /// here carries [Required], so a missing protocol, service or client fails validation instead
    /// of passing as null.
    /// </summary>
    public class SaveSignerCtlListsReq
    {
        /// <summary>
        /// A bool can never be null, so [Required] cannot reject it; an instance that never set
        /// sigint holds false and still passes.
        /// </summary>
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
        public bool sigint { get; set; }
        /// <summary>
        /// Pattern allows 1 to 8 ASCII letters, digits or underscores: "BNP" and "BNP_01" match,
        /// "BNP-FR" fails on the hyphen and "PARTNER12" fails at nine characters.
        /// RegularExpressionAttribute lets null and empty strings through, so [Required] is what
        /// rejects them.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
        public string partner { get; set; }
        /// <summary>
        /// Allowed values come from EnsureElementInProtocolList, not from this class; the Swagger
        /// metadata marks it optional while [Required] still applies here.
        /// </summary>
        [DataMember]
        [Required]
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
        public string protocol { get; set; }
        /// <summary>
        /// Same character set as partner but up to 128 characters, so "SCT" matches and an empty
        /// string is left to [Required] to refuse.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
        public string service { get; set; }
        /// <summary>
        /// The dot accepts any character except a line break, so "CLIENT" or "A B-1" pass; only the
        /// length, 1 to 8, is limited.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
        public string client { get; set; }
        /// <summary>
        /// The signature protocol is checked against a separate list through
        /// EnsureElementInSecProtocolList, not the protocol list used above.
        /// </summary>
        [DataMember]
        [Required]
        [EnsureElementInSecProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "EbicsSec", Required = true, Description = "Signature protocol.")]
        public string secprot { get; set; }
        /// <summary>
        /// lr1 and lr2 hold SignerCtlItem entries, dlr1 and dlr2 hold UserOrGroupItem entries;
        /// [Required] only rejects a null list, so an empty list passes and no attribute on these
        /// lines inspects the items.
        /// </summary>
        [DataMember]
        [Required]
        public List<SignerCtlItem> lr1 { get; set; }
        [DataMember]
        [Required]
        public List<SignerCtlItem> lr2 { get; set; }
        [DataMember]
        [Required]
        public List<UserOrGroupItem> dlr1 { get; set; }
        [DataMember]
        [Required]
        public List<UserOrGroupItem> dlr2 { get; set; }
    }

    /// <summary>
    /// Read request for the signers of one scope; only sigint and partner are required, so
    /// protocol, service and client may be omitted, and when present they must match the same
    /// patterns as in SaveSignerCtlListsReq.
    /// </summary>
    public class CntrSignersReq
    {
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
        public bool sigint { get; set; }
        [DataMember]
        [Required]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
        public string partner { get; set; }
        [DataMember]
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
        public string protocol { get; set; }
        /// <summary>
        /// Without [Required], a null service passes because the regular expression check skips
        /// null values.
        /// </summary>
        [DataMember]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
        public string service { get; set; }
        [DataMember]
        [RegularExpression(@"^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
        public string client { get; set; }
    }

    /// <summary>
    /// Signer entry returned in CntrSignersRep, adding identity and limit data to the fields
    /// inherited from UserOrGroupItem.
    /// </summary>
    public class CntrSignersItem : UserOrGroupItem
    {
        public string ident { get; set; } 
        public string limitmode { get; set; }
        /// <summary>
        /// min, max and threshold are doubles with no range or ordering enforced in this class, so
        /// nothing here keeps min at or below max.
        /// </summary>
        public double min { get; set; }
        public double max { get; set; }
        public double threshold { get; set; }
        public bool bankpower { get; set; }
    }

    /// <summary>
    /// Uses the same lr1 and lr2 names as SaveSignerCtlListsReq, but each entry is a
    /// CntrSignersItem carrying its limits rather than a SignerCtlItem.
    /// </summary>
    public class CntrSignersRep : ErrorRep
    {
        public bool isencaissement { get; set; }
        public List<CntrSignersItem> lr1 { get; set; }
        public List<CntrSignersItem> lr2 { get; set; }
    }

    /// <summary>
    /// Same lr1 and lr2 shape as CntrSignersRep, except each entry is a bare string rather than a
    /// CntrSignersItem.
    /// </summary>
    public class CntrRawSignersRep : ErrorRep
    {
        public List<string> lr1 { get; set; }
        public List<string> lr2 { get; set; }
    }

    /// <summary>
    /// Same key fields, patterns and required set as CntrSignersReq: sigint and partner required,
    /// the other three optional but checked when present.
    /// </summary>
    public class CntrBindsReq
    {
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
        public bool sigint { get; set; }
        [DataMember]
        [Required]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
        public string partner { get; set; }
        [DataMember]
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
        public string protocol { get; set; }
        [DataMember]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
        public string service { get; set; }
        [DataMember]
        [RegularExpression(@"^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
        public string client { get; set; }
    }

    /// <summary>
    /// Binding entry pairing an inherited user or group with the users or groups listed in binds.
    /// </summary>
    public class CntrBindItem : UserOrGroupItem
    {
        public List<UserOrGroupItem> binds { get; set; }
    }

    /// <summary>
    /// lr1 carries entries together with their bindings, while lr2 carries plain UserOrGroupItem
    /// entries without any.
    /// </summary>
    public class CntrBindsRep : ErrorRep
    {
        public List<CntrBindItem> lr1 { get; set; }
        public List<UserOrGroupItem> lr2 { get; set; }
    }

    /// <summary>
    /// Writes bindings for the scope named by the shared key fields, with the same required set as
    /// CntrBindsReq.
    /// </summary>
    public class SaveBindsReq
    {
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
        public bool sigint { get; set; }
        [DataMember]
        [Required]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
        public string partner { get; set; }
        [DataMember]
        [EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
        public string protocol { get; set; }
        [DataMember]
        [RegularExpression(@"^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
        public string service { get; set; }
        [DataMember]
        [RegularExpression(@"^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
        public string client { get; set; }
        /// <summary>
        /// list has no [Required], so a null list passes validation as well as an empty one.
        /// </summary>
        [DataMember]
        public List<CntrBindItem> list { get; set; }
    }

    public class SignerIdentityListReq
    {
        /// <summary>
        /// Only presence is checked; the alias has no length or pattern limit.
        /// </summary>
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "USER01", Required = true, Description = "Signer alias")]
        public string alias { get; set; }
    }

    public class SignerIdentityListRep : ErrorRep
    {
        public List<string> list { get; set; }
    }

    /// <summary>
    /// Message definition as returned in MessageListRep; its fields match SaveMessageReq except
    /// template, which appears only here, and create, which appears only in the request.
    /// </summary>
    public class MessageItem
    {
        public bool template { get; set; }
        public string alias { get; set; }
        public string subject { get; set; }
        public string body { get; set; }
        public string to { get; set; }
        public string cc { get; set; }
        public string server { get; set; }
        public List<string> attachments { get; set; }
    }

    public class MessageListRep : ErrorRep
    {
        public List<MessageItem> list { get; set; }
    }

    /// <summary>
    /// Every text field has only a maximum length, and only create and alias are required, even
    /// where the Swagger metadata marks a field as required.
    /// </summary>
    public class SaveMessageReq
    {
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "true", Required = true, Description = "Create mode")]
        public bool create { get; set; }
        /// <summary>
        /// StringLength(25) sets only a maximum: "MSG1" passes and a 26-character alias fails;
        /// StringLengthAttribute lets null through, so [Required] is what rejects a missing alias.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "MSG1", Required = true, Description = "Message alias")]
        public string alias { get; set; }
        /// <summary>
        /// Without [Required], a null or empty server passes; only values longer than 50 characters
        /// fail.
        /// </summary>
        [DataMember]
        [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "SMTPSERVER", Required = true, Description = "Server alias")]
        public string server { get; set; }
        [DataMember]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "Subject", Required = true, Description = "Message subject")]
        public string subject { get; set; }
        [DataMember]
        [StringLength(1000, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "Text", Required = true, Description = "Message body")]
        public string body { get; set; }
        [DataMember]
        [StringLength(300, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "dest", Required = true, Description = "To")]
        public string to { get; set; }
        [DataMember]
        [StringLength(300, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "dest", Required = true, Description = "Cc")]
        public string cc { get; set; }
        /// <summary>
        /// Each element must be one of the eight listed words, so {"origin","archived"} passes and
        /// {"origin","copy"} fails on "copy".
        /// </summary>
        [DataMember]
        [EnsureArrayElementInList(new string[] { "origin", "rejected", "refused", "tosign", "archived", "tosend", "summaryticket", "detailedticket" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = new string[] { "origin", "archived" }, Required = true, Description = "List of attached files")]
        public List<string> attachments { get; set; }
    }

    public class DeleteMessageListReq
    {
        /// <summary>
        /// Each alias is held to the same 25-character limit as SaveMessageReq.alias, applied here
        /// through ArrayElementMaxLength.
        /// </summary>
        [DataMember]
        [Required]
        [ArrayElementMaxLength(25, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "MSG1", Required = true, Description = "Message alias")]
        public List<string> aliases { get; set; }
    }

    /// <summary>
    /// SMTP server entry as returned in ServerMessageListRep; port is a string here, as in
    /// SaveServerMessageReq.
    /// </summary>
    public class ServerMessageItem
    {
        public string alias { get; set; }
        public string address { get; set; }
        public string port { get; set; }
        public string login { get; set; }
        public string pwd { get; set; }
        public string security { get; set; }
        public string auth { get; set; }
    }

    public class ServerMessageListRep : ErrorRep
    {
        public List<ServerMessageItem> list { get; set; }
    }

    /// <summary>
    /// All text fields share ^.{1,50}$, meaning 1 to 50 characters of anything but a line break,
    /// while security and auth are limited to fixed word lists.
    /// </summary>
    public class SaveServerMessageReq
    {
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = "true", Required = true, Description = "Create mode")]
        public bool create { get; set; }
        [DataMember]
        [Required]
        [RegularExpression(@"^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SMTPSERVER", Required = true, Description = "Server alias")]
        public string alias { get; set; }
        [DataMember]
        [Required]
        [RegularExpression(@"^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "127.0.0.1", Required = true, Description = "Server address")]
        public string address { get; set; }
        /// <summary>
        /// Port is text, so the pattern checks only its length: "25" passes and so does "smtp".
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "25", Required = true, Description = "Server port")]
        public string port { get; set; }
        /// <summary>
        /// login and pwd lack [Required]; a null or empty value passes because the regular
        /// expression check skips it, but a value that is present must be 1 to 50 characters.
        /// </summary>
        [DataMember]
        [RegularExpression(@"^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "USER01", Required = true, Description = "Login")]
        public string login { get; set; }
        [DataMember]
        [RegularExpression(@"^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "password", Required = true, Description = "Password")]
        public string pwd { get; set; }
        /// <summary>
        /// The value must be exactly one of the three listed words; "starttls" passes and "tls"
        /// fails.
        /// </summary>
        [DataMember]
        [Required]
        [EnsureElementInList(new string[] { "none", "starttls", "impltls" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "starttls", Required = true, Description = "Security for SMTP connection")]
        public string security { get; set; }
        /// <summary>
        /// The value must be one of the seven listed words; "auto", as in the example, passes.
        /// </summary>
        [DataMember]
        [Required]
        [EnsureElementInList(new string[] { "none", "login", "plain", "crammd5", "digestmd5", "ntlm", "auto" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "auto", Required = true, Description = "SMTP authentication")]
        public string auth { get; set; }
    }
    /// <summary>
    /// Holds one server alias with the same 1 to 50 character rule as SaveServerMessageReq.alias.
    /// </summary>
    public class DeleteServerMessageItem
    {
        [DataMember]
        [Required]
        [RegularExpression(@"^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SMTPSERVER", Required = true, Description = "Server alias")]
        public string alias { get; set; }
    }

    /// <summary>
    /// Contact alias and email address, with no validation attributes, as returned in
    /// ContactListRep.
    /// </summary>
    public class ContactItem
    {
        public string alias { get; set; }
        public string email { get; set; }
    }

    public class ContactListRep : ErrorRep
    {
        public List<ContactItem> list { get; set; }
    }

    /// <summary>
    /// Carries a log string alongside whatever ErrorRep holds.
    /// </summary>
    public class UpdateSignersRep : ErrorRep
    {
        public string log { get; set; }
    }

    public class AppListRep : ErrorRep
    {
        public List<string> list { get; set; }
    }

    public class SaveAppReq
    {
        /// <summary>
        /// Accepts either a single "*" or 0 to 8 letters, digits or underscores: "APP12345" and "*"
        /// pass, "APP*" and "APP123456" fail; the empty string the pattern allows is refused by
        /// [Required], which rejects empty strings by default.
        /// </summary>
        [DataMember]
        [Required]
        [RegularExpression(@"^(\*|[a-zA-Z0-9_]{0,8})$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "APP12345", Required = true, Description = "Application alias")]
        public string app { get; set; }
    }

    /// <summary>
    /// Same pattern and required rule as SaveAppReq.app, so the same "*" or up to eight characters
    /// are accepted.
    /// </summary>
    public class DeleteAppItem
    {
        [DataMember]
        [Required]
        [RegularExpression(@"^(\*|[a-zA-Z0-9_]{0,8})$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "APP12345", Required = true, Description = "Application alias")]
        public string app { get; set; }
    }

    public class ExitListReq
    {
        /// <summary>
        /// evt must be one of the ten listed event words; "signed" passes, while "Signed" matches
        /// only if EnsureElementInList ignores case.
        /// </summary>
        [DataMember]
        [Required]
        [EnsureElementInList(new string[] { "prepared", "prepwithrejects", "rejected", "deleted", "returned", "signedr1", "signed", "sent", "nosig", "errlock" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "signed", Required = true, Description = "event type")]
        public string evt { get; set; }
    }

    /// <summary>
    /// Pairs a message alias, limited to 25 characters as in SaveMessageReq, with one of two
    /// recipient words.
    /// </summary>
    public class ExitMsgItem
    {
        [DataMember]
        [Required]
        [StringLength(25, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "MSG1", Required = true, Description = "Message alias")]
        public string alias { get; set; }
        /// <summary>
        /// Only "recipients" or "signers" are accepted as the recipient value.
        /// </summary>
        [DataMember]
        [Required]
        [EnsureElementInList(new string[] { "recipients", "signers" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "recipients", Required = true, Description = "Message recipients")]
        public string recipient { get; set; }
    }

    /// <summary>
    /// Exit entry returned in ExitListRep; it carries no validation attributes, and sigint is a
    /// string here while the requests use a bool.
    /// </summary>
    public class ExitItem
    {
        public int id { get; set; }
        public string label { get; set; }
        public string app { get; set; }
        public string partner { get; set; }
        public string ptc { get; set; }
        public string vfs { get; set; }
        public string vc { get; set; }
        public string sigint { get; set; }
        public string command { get; set; }
        public string arg { get; set; }
        public string dir { get; set; }
        /// <summary>
        /// order and timeout are plain ints with no range enforced in this class.
        /// </summary>
        public int order { get; set; }
        public int timeout { get; set; }
        public bool serial { get; set; }
        public bool show { get; set; }
        public bool foreground { get; set; }
        /// <summary>
        /// msgs reuses ExitMsgItem, whose attributes constrain alias and recipient only when an
        /// object is validated against them.
        /// </summary>
        public List<ExitMsgItem> msgs { get; set; }
    }

    public class ExitListRep : ErrorRep
    {
        public List<ExitItem> list { get; set; }
    }
}
