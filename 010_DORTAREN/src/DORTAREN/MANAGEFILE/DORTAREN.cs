/*
 * Holds plain data classes for files, transactions, payment checks and replies, spread over five
 * namespaces. Every class has only public fields and no methods. Under Newtonsoft.Json's default
 * settings they would be read and written by field name, so a field's spelling must match its JSON
 * key. Reference fields start as null, and numeric or bool fields start as zero or false, whenever
 * nothing sets them. Two class names exist in both TRUSTPAIR and SISID, so code importing both
 * namespaces must qualify them.
 */
using ADODB;
using DORTAREN.FRPCOMSIGN;
using DORTAREN.MANAGEFILE;
using DORTAREN.PAYSECURITY;
using DORTAREN.SISID;
using DORTAREN.TRUSTPAIR;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Web;

namespace DORTAREN.MANAGEFILE
{
    /// <summary>
    /// One summary row per file. The four list fields have no initializer, so they stay null until
    /// a list is assigned and must be created before Add. The counters urgentyes, urgentno and
    /// nbrtrn are long while status is int.
    /// </summary>
    public class ChildFile
    {
        public string fileid;

        public string datecrea;

        public int status;

        public List<string> payorlst;

        public List<string> cptelst;

        public List<string> execdatelst;

        public List<string> amountlst;

        public long urgentyes;

        public long urgentno;

        public long nbrtrn;

        public string format;
    }

    /// <summary>
    /// Search criteria made mostly of strings. The execution-date bounds are text, so nothing here
    /// parses them or rejects a from value later than the to value.
    /// </summary>
    public class ParentFileDataFilter
    {
        public string searchtrn;

        public string searchpayor;

        public string searchaccount;

        public string searchexecdatefrom;

        public string searchexecdateto;

        public string searchlinkfile;

        public string searchpayeaccount;

        public string searchpaye;

        public FilterTransaction filterTransaction;

        public string where;
    }

    /// <summary>
    /// Paging and sort request. pageSize and currentPage start at 0 and nothing in this class
    /// checks them, and filter stays null unless it is set.
    /// </summary>
    public class ParentFileDataParams
    {
        public string sortedColumn;

        public string sortOrder;

        public int pageSize;

        public int currentPage;

        public string fileid;

        public ParentFileDataFilter filter;
    }

    /// <summary>
    /// One transaction line of a file. Its first three fields, fileid, position and hpnum, are the
    /// whole of ParentFileDataId, with the same names and types.
    /// </summary>
    public class ParentFileData
    {
        public string fileid;

        public int position;

        public string hpnum;

        public int afanoid;

        public string afanodesc;

        public string ctlreftrans;

        public string debtorname;

        public string ctlcptdebit;

        public string creditorname;

        public string ctlcptcredit;

        public string creditorcountry;

        public string creditorbankcountry;

        public string ctlexecdate;

        /// <summary>
        /// The amount is kept as text, like ctlexecdate, so sorting or summing it needs parsing
        /// first. ctlurgent, by contrast, is an int.
        /// </summary>
        public string ctlmontant;

        public string ctldevise;

        public int ctlurgent;

        public string feesimputation;

        public string creditormotif;

        public string motifeco;

        public string linkfileid;
    }

    /// <summary>
    /// Carries only the three identifying fields of ParentFileData, so values copy across without
    /// conversion.
    /// </summary>
    public class ParentFileDataId
    {
        public string fileid;

        public int position;

        public string hpnum;
    }
}
namespace DORTAREN.PAYSECURITY
{
    /// <summary>
    /// Request object made of thirteen string fields. Even cancelfileafteraf, cleanfileafteraf and
    /// sendfileafteraf are strings, so the type does not limit which values they hold.
    /// </summary>
    public class PayPostTrnToCtrl
    {
        public string file;

        public string fileid;

        public string origin;

        public string mode;

        public string format;

        public string provider;

        public string rule;

        public string ctrlano;

        public string cancelfileafteraf;

        public string cleanfileafteraf;

        public string sendfileafteraf;

        public string procid;

        public string taskid;
    }
}
namespace DORTAREN.TRUSTPAIR
{
    /// <summary>
    /// Field names are snake_case and must stay so to match keys under default naming. This class
    /// shares its name with a different class in SISID.
    /// </summary>
    public class PAYMENT_CHECKS_CREA_REQ
    {
        public string company_country_code;

        public string company_name;

        public string company_registration;

        public string tax_number;

        public string duns;

        public string iban;

        public string bank_account_number;

        public string bank_account_bic;

        public string control_key;

        public string routing_number;

        /// <summary>
        /// A double cannot hold most decimal fractions exactly; for example 0.1 + 0.2 gives
        /// 0.30000000000000004, not 0.3.
        /// </summary>
        public double amount;

        public string currency;

        public string payment_id;

        public string execution_date;

        public string supplier_id;

        public string invoice_id;

        public string invoice_number;

        public string batch_id;
    }

    /// <summary>
    /// Inside DORTAREN.TRUSTPAIR, the name PAYMENT_CHECKS_CREA_REQ binds to this namespace's class
    /// before any using directive is consulted, so this list holds the TRUSTPAIR type.
    /// </summary>
    public class LIST_PAYMENT_CHECKS_CREA_REQ
    {
        public List<PAYMENT_CHECKS_CREA_REQ> data;
    }

    /// <summary>
    /// A state with the reasons behind it. state_reasons is an array and is null when nothing sets
    /// it.
    /// </summary>
    public class PAYMENT_CHECKS_CREA_REASON_REP
    {
        public string state;

        public string[] state_reasons;
    }

    /// <summary>
    /// Four results of the same state-and-reasons type, one each for company, bank account,
    /// correlation and payment.
    /// </summary>
    public class PAYMENT_CHECKS_CREA_STATE_REASONS_REP
    {
        public PAYMENT_CHECKS_CREA_REASON_REP company;

        public PAYMENT_CHECKS_CREA_REASON_REP bank_account;

        public PAYMENT_CHECKS_CREA_REASON_REP correlation;

        public PAYMENT_CHECKS_CREA_REASON_REP payment;
    }

    public class PAYMENT_CHECKS_CREA_COMPANY_DETAILS_REP
    {
        public string name;

        public string commercial_name;

        public PAYMENT_CHECKS_CREA_ADDRESS_REP address;

        public string[] insolvencies;
    }

    /// <summary>
    /// Address shape shared by company_details and bank_details.
    /// </summary>
    public class PAYMENT_CHECKS_CREA_ADDRESS_REP
    {
        public string street;

        public string city;

        public string state;

        public string country;

        public string country_code;

        public string zip_code;
    }

    public class PAYMENT_CHECKS_CREA_BANK_DETAILS_REP
    {
        public bool factor;

        public string name;

        public PAYMENT_CHECKS_CREA_ADDRESS_REP address;
    }

    /// <summary>
    /// Mirrors the request's fields and adds company and bank details, a state and requested_at.
    /// </summary>
    public class PAYMENT_CHECKS_CREA_ATTRIB_REP
    {
        public string company_country_code;

        public string company_country_code_iso3;

        public string company_registration;

        public string tax_number;

        public string duns;

        public PAYMENT_CHECKS_CREA_COMPANY_DETAILS_REP company_details;

        public string iban;

        public string bank_account_number;

        public string bank_account_bic;

        public string routing_number;

        public string control_key;

        public PAYMENT_CHECKS_CREA_BANK_DETAILS_REP bank_details;

        /// <summary>
        /// Here amount is a string, unlike the double in the request, so comparing a reply with
        /// what was sent needs a conversion.
        /// </summary>
        public string amount;

        public string currency;

        public string invoice_number;

        public string invoice_id;

        public string payment_id;

        public string supplier_id;

        public string batch_id;

        public string state;

        public PAYMENT_CHECKS_CREA_STATE_REASONS_REP state_reasons;

        public string requested_at;
    }

    public class PAYMENT_CHECKS_CREA_REP
    {
        public string id;

        public string type;

        public PAYMENT_CHECKS_CREA_ATTRIB_REP attributes;
    }

    /// <summary>
    /// One failed item: a message plus a payload typed as the request class, so it holds the same
    /// fields a sent item has.
    /// </summary>
    public class PAYMENT_CHECKS_CREA_ERROR_REP
    {
        public string message;

        public PAYMENT_CHECKS_CREA_REQ payload;
    }

    /// <summary>
    /// Batch reply where data and errors are separate lists, so one reply can carry successes and
    /// failures together. Either list is null when nothing fills it.
    /// </summary>
    public class LIST_PAYMENT_CHECKS_CREA_REP
    {
        public List<PAYMENT_CHECKS_CREA_REP> data;

        public List<PAYMENT_CHECKS_CREA_ERROR_REP> errors;
    }

    /// <summary>
    /// Single-item form of the reply: data is one object rather than a list, while errors stays a
    /// list.
    /// </summary>
    public class UNIT_PAYMENT_CHECKS_CREA_REP
    {
        public PAYMENT_CHECKS_CREA_REP data;

        public List<PAYMENT_CHECKS_CREA_ERROR_REP> errors;
    }
}
namespace DORTAREN.SISID
{
    /// <summary>
    /// Name and country code, reused by both PAYMENT_CHECKS_CREA_REQ and
    /// FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_INPUT in this namespace.
    /// </summary>
    public class PAYMENT_CHECKS_CREA_REQ_COMPANY
    {
        public string name;

        public string countryCode;
    }

    public class PAYMENT_CHECKS_CREA_REQ_ID
    {
        public string iban;

        public string bban;

        public string bic;
    }

    /// <summary>
    /// Same class name as in TRUSTPAIR but a different shape: a reference with nested company and
    /// account objects, using camelCase field names.
    /// </summary>
    public class PAYMENT_CHECKS_CREA_REQ
    {
        public string reference;

        public PAYMENT_CHECKS_CREA_REQ_COMPANY company;

        public PAYMENT_CHECKS_CREA_REQ_ID paymentIdentity;
    }

    public class LIST_PAYMENT_CHECKS_CREA_REQ
    {
        public string name;

        /// <summary>
        /// Resolves to SISID.PAYMENT_CHECKS_CREA_REQ, because names in the enclosing namespace take
        /// precedence over using directives.
        /// </summary>
        public List<PAYMENT_CHECKS_CREA_REQ> audits;
    }

    public class LIST_PAYMENT_CHECKS_CREA_REP_CLASSRES
    {
        public int high;

        public int medium;

        public int low;

        public int no;
    }

    public class LIST_PAYMENT_CHECKS_CREA_REP_ERR
    {
        public string code;

        public string field;

        public string id;

        public string message;

        public string objectName;

        public string reference;
    }

    public class LIST_PAYMENT_CHECKS_CREA_REP
    {
        public string id;

        public string name;

        /// <summary>
        /// nbItems and nbAuditedItems are strings while nbErrorItems is an int, so relating the
        /// counts requires parsing the first two.
        /// </summary>
        public string nbItems;

        public string nbAuditedItems;

        public int nbErrorItems;

        public bool completed;

        public bool failed;

        public LIST_PAYMENT_CHECKS_CREA_REP_CLASSRES classificationResult;

        public int nbPendingSepamail;

        public List<LIST_PAYMENT_CHECKS_CREA_REP_ERR> errors;
    }

    public class FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_PAYID
    {
        public string iban;

        public string type;
    }

    public class FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_ENTITY
    {
        public string createdDate;

        public string lastModifiedDate;

        public FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_PAYID paymentIdentity;
    }

    public class FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_ISSUERCMP
    {
        public string createdDate;

        public string lastModifiedDate;

        public string registrationId;

        public string name;

        public string typeId;
    }

    public class FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_INPUT
    {
        public string iban;

        public PAYMENT_CHECKS_CREA_REQ_COMPANY company;

        public string reference;
    }

    public class FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_CONTENT
    {
        public string createdBy;

        public string createdDate;

        public string lastModifiedBy;

        public string lastModifiedDate;

        public string id;

        /// <summary>
        /// decimal holds base-10 fractions such as 0.1 exactly, unlike the double amount in
        /// TRUSTPAIR.
        /// </summary>
        public decimal score;

        public string classification;

        public string status;

        public FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_ENTITY entity;

        public string importId;

        public FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_ISSUERCMP issuerCompany;

        public FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_INPUT input;

        public bool byAPI;

        public bool byFTP;

        public string workflow;

        public List<string> reasons;

        public bool needManualValidation;

        /// <summary>
        /// Because the type is object, Newtonsoft.Json would fill it with a JObject or JArray for a
        /// JSON object or array, or with a plain .NET value for a JSON primitive.
        /// </summary>
        public object reasonLabels;

        public int nbAudits;
    }

    /// <summary>
    /// Page envelope: content holds the items, and the other fields describe the page's position,
    /// its size and the overall totals.
    /// </summary>
    public class FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP
    {
        public List<FOLLOW_LIST_PAYMENT_CHECKS_CREA_REP_CONTENT> content;

        public bool last;

        public int totalPages;

        public int totalElements;

        public bool first;

        public int numberOfElements;

        public int size;

        public int number;
    }
}
namespace DORTAREN.FRPCOMSIGN
{
    /// <summary>
    /// Error details: a text description and two integer codes, number and hresult, which stay 0
    /// when nothing sets them.
    /// </summary>
    public class FRPERROR
    {
        public string description;

        public int number;

        public int hresult;
    }

    /// <summary>
    /// Reply carrying an id and an error object. error stays null when nothing fills it, which lets
    /// a caller test for its absence.
    /// </summary>
    public class FRPRESP
    {
        public FRPERROR error;

        public string id;
    }
}
