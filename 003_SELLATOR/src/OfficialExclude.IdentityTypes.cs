/*
 * Nested plain data types for three sanctions lists: OFAC, the UN Security Council list and the EU
 * consolidated list. Each list has its own identity record, with child records for aliases,
 * addresses, documents and birth data, plus a search filter and a paging and sorting parameter
 * object that holds that filter. The types have no methods or logic; every field is public and
 * mutable, and unset reference fields stay null. Dates, numbers and countries are all kept as
 * strings.
 */
using System.Collections.Generic;

namespace SELLATOR
{
    public partial class OfficialExclude
    {
        /// <summary>
        /// Private static but neither const nor readonly, so code in any part of this partial class
        /// can read it or assign it. Its text value is distinct from a null reference.
        /// </summary>
        private static string _NULL_ = "#NULL#";

        /* ofac *** begin *** U.S. Department of the Treasury,Office of Foreign Assets Control(OFAC) */
        public class OfacIdentityId
        {
            /// <summary>
            /// Dates are held as strings, so nothing here checks their format or whether an
            /// expiration date comes after an issue date.
            /// </summary>
            public string type;
            public string number;
            public string country;
            public string issuedate;
            public string expirationdate;
        }

        /// <summary>
        /// One alternate name of an OFAC identity, with its type and category kept as free text
        /// beside the split last and first names.
        /// </summary>
        public class OfacIdentityAlias
        {
            public string type;
            public string category;
            public string lastname;
            public string firstname;
        }

        public class OfacIdentityAddress
        {
            public string address;
            public string city;
            public string state;
            public string postalcode;
            public string country;
        }

        /// <summary>
        /// Fields that can repeat are lists: program, birthdate, birthplace and nationality. The
        /// nested id, alias and address lists are not created here, so each stays null until it is
        /// assigned.
        /// </summary>
        public class OfacIdentity
        {
            public string id;
            public string name;
            public string type;
            public List<string> program;
            public string list;
            public string title;
            public string lastname;
            public string firstname;
            public List<string> birthdate;
            public List<string> birthplace;
            public List<string> nationality;
            public List<string> citizenship;
            public string publishdate;
            public string remarks;
            public List<OfacIdentityId> idlist;
            public List<OfacIdentityAlias> aliaslist;
            public List<OfacIdentityAddress> addresslist;
        }

        /// <summary>
        /// In a new filter every string criterion is null and searchinfos is false, so it carries
        /// no search values until fields are set.
        /// </summary>
        public class Ofacsqlfilter
        {
            public string searchid = null;
            public string searchtype = null;
            public string searchprogram = null;
            public string searchlist = null;
            public string searchcountry = null;
            public string searchname = null;
            public string searchidnumber = null;
            public string searchaddress = null;
            public string searchstate = null;
            public string searchcity = null;
            public bool searchinfos = false;
        }
        /// <summary>
        /// In a new instance pageSize and currentPage are 0, bGetCount is false, and filter is null
        /// until a filter object is attached.
        /// </summary>
        public class Ofacsqlparams
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public Ofacsqlfilter filter;
            public bool bGetCount;
        }
        /* ofac ***  end  *** U.S. Department of the Treasury,Office of Foreign Assets Control(OFAC) */



        /* un *** begin *** Consolidated United Nations Security Council Sanctions List(UNSC) */
        public class UnIdentityAlias
        {
            /// <summary>
            /// Each UN alias can carry its own birth date, city and country, so birth data may
            /// differ between aliases of one identity.
            /// </summary>
            public string quality;
            public string alias;
            public string birthdate;
            public string birthcity;
            public string birthcountry;
            public string note;
        }

        public class UnIdentityAddress
        {
            public string street;
            public string city;
            public string state;
            public string postalcode;
            public string country;
            public string note;
        }

        /// <summary>
        /// Has slots for a full date, a year alone, and a from and to pair, so one record can hold
        /// an exact date, a year or a range, with type and note stored beside them.
        /// </summary>
        public class UnIdentityBirthdate
        {
            public string type;
            public string date;
            public string year;
            public string from;
            public string to;
            public string note;
        }

        public class UnIdentityBirthplace
        {
            public string city;
            public string state;
            public string postalcode;
            public string country;
            public string note;
        }

        /// <summary>
        /// Holds two type fields and two country fields: emcountry, and isscountry, which sits next
        /// to the issue city.
        /// </summary>
        public class UnIdentityDocument
        {
            public string type;
            public string type2;
            public string num;
            public string emcountry;
            public string issdate;
            public string isscity;
            public string isscountry;
            public string note;
        }

        /// <summary>
        /// The name is held both as a whole in name and as four parts, name1 to name4. designation,
        /// nationality, title and updatedate are lists, while program and listedon are single
        /// strings.
        /// </summary>
        public class UnIdentity
        {
            public string id;
            public string name;
            public string type;
            public string program;
            public string name1;
            public string name2;
            public string name3;
            public string name4;
            public string numref;
            public string listedon;
            public string submittedby;
            public string remarks;
            public List<string> designation;
            public List<string> nationality;
            public List<string> title;
            public List<string> updatedate;
            public List<UnIdentityAlias> aliaslist;
            public List<UnIdentityAddress> addresslist;
            public List<UnIdentityBirthdate> birthdatelist;
            public List<UnIdentityBirthplace> birthplacelist;
            public List<UnIdentityDocument> documentlist;
        }

        /// <summary>
        /// Unlike the OFAC filter, this has searchpostalcode and no searchlist or searchstate
        /// fields.
        /// </summary>
        public class Unsqlfilter
        {
            public string searchid = null;
            public string searchtype = null;
            public string searchprogram = null;
            public string searchcountry = null;
            public string searchname = null;
            public string searchidnumber = null;
            public string searchaddress = null;
            public string searchpostalcode = null;
            public string searchcity = null;
            public bool searchinfos = false;
        }
        /// <summary>
        /// Same shape as the OFAC paging object, but it holds a UN filter.
        /// </summary>
        public class Unsqlparams
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public Unsqlfilter filter;
            public bool bGetCount;
        }
        /* un ***  end  *** Consolidated United Nations Security Council Sanctions List(UNSC) */

        /* eu *** begin *** Consolidated_list_of_persons from EU(UNEU) */
        public class EuIdentityAlias
        {
            /// <summary>
            /// An EU alias can hold split name parts and a wholename together, plus title,
            /// function, gender and language.
            /// </summary>
            public string lastname;
            public string firstname;
            public string middlename;
            public string wholename;
            public string title;
            public string namefunc;
            public string gender;
            public string language;
        }

        /// <summary>
        /// An EU identity document holds only a number and a country, with no type or dates.
        /// </summary>
        public class EuIdentityId
        {
            public string num;
            public string country;
        }

        public class EuIdentityAddress
        {
            public string street;
            public string addressnum;
            public string postalcode;
            public string city;
            public string country;
            public string other;
        }

        /// <summary>
        /// Date, place and country are grouped in one record, so an identity can list several
        /// births, each with its own place.
        /// </summary>
        public class EuIdentityBirth
        {
            public string birthdate;
            public string place;
            public string country;
        }

        /// <summary>
        /// firstwholename is a separate string field beside aliaslist. citizen is a list of
        /// strings, while program and legalbasis are single strings.
        /// </summary>
        public class EuIdentity
        {
            public string id;
            public string name;
            public string type;
            public string program;
            public string legalbasis;
            public string regdate;
            public string pdflink;
            public string remarks;
            public string publishdate;
            public string firstwholename;
            public List<string> citizen;
            public List<EuIdentityAlias> aliaslist;
            public List<EuIdentityId> idlist;
            public List<EuIdentityAddress> addresslist;
            public List<EuIdentityBirth> birthlist;
        }

        /// <summary>
        /// Has the same criteria fields and defaults as the UN filter.
        /// </summary>
        public class Eusqlfilter
        {
            public string searchid = null;
            public string searchtype = null;
            public string searchprogram = null;
            public string searchcountry = null;
            public string searchname = null;
            public string searchidnumber = null;
            public string searchaddress = null;
            public string searchpostalcode = null;
            public string searchcity = null;
            public bool searchinfos = false;
        }
        /// <summary>
        /// Same shape as the OFAC and UN paging objects, but it holds an EU filter.
        /// </summary>
        public class Eusqlparams
        {
            public string sortedColumn;
            public string sortOrder;
            public int pageSize;
            public int currentPage;
            public Eusqlfilter filter;
            public bool bGetCount;
        }
        /* eu ***  end  *** Consolidated_list_of_persons from EU(UNEU) */
    }
}
