/*
 * Nested request and reply types for the DTS service's work calls, built from plain properties
 * with no logic of their own. Request classes carry product and project codes plus a work object,
 * work code, code array or base64 data files. DataAnnotations attributes (Required,
 * RegularExpression, StringLength and EnsureElementRegularExpression) set the rules a request must
 * meet. SwaggerWcfProperty attributes only feed the generated API description. Every reply class
 * holds a Sage.SCDTSCommonLib.Erreur beside its payload and has no validation attributes. The
 * types share no state and need no particular call order.
 */
using DevTrends.WCFDataAnnotations;
using Belmemex.client;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using UMAPILib;


namespace TorsaTo
{
    public partial class DTS : IDTS
    {
        public partial class WorkUpdate
        {
            /// <summary>
            /// Optional, because no Required attribute is present and RegularExpressionAttribute
            /// treats null and empty values as valid. A supplied value must match as a whole, so
            /// "1.0.0" passes while "v1.0" or a 31-character string fails; a value made only of
            /// dots, such as "..", also passes.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\d.]{1,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d.]{1,30}", Example = "1.0.0", Required = false, Description = "Work Version")]
            public string version { get; set; }

            /// <summary>
            /// For an int, Required never fails, since the value cannot be null. The -1 initializer
            /// is what a request leaves behind when worktype is missing, and it passes Required.
            /// The RegularExpression runs against the number's string form and accepts -1 as well
            /// as digits.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"-1|\d+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "35", Required = false, Description = "Work Type")]
            public int worktype { get; set; } = -1;

            /// <summary>
            /// Required only rejects a null list. An empty list is not null and passes, and this
            /// attribute does not inspect the DTS.Task elements.
            /// </summary>
            [DataMember]
            [Required]
            public List<DTS.Task> tasks { get; set; }
        }

        /// <summary>
        /// Reply shape pairing an error object with a list of DTS.WorkList entries.
        /// </summary>
        public class ApifmtWorkListRep
        {
            /// <summary>
            /// Uses the same Erreur type as the error property of each of the six reply classes in
            /// this file.
            /// </summary>
            public Sage.SCDTSCommonLib.Erreur error { get; set; }

            /// <summary>
            /// Has no initializer, so it stays null unless it is assigned.
            /// </summary>
            public List<DTS.WorkList> works { get; set; }
        }

        /// <summary>
        /// Request carrying only the product and project codes, both mandatory and both checked
        /// against the same 128-character pattern.
        /// </summary>
        public class ApifmtWorkListReq
        {
            /// <summary>
            /// Required rejects null, empty and whitespace-only strings. The pattern must cover the
            /// whole value, so "DTS" passes while "A/B" fails on the slash, as does any value
            /// longer than 128 characters. In .NET, \w also admits non-ASCII letters and digits.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }

            /// <summary>
            /// Same rule as product: letters, digits, underscore, dot, space and hyphen, 1 to 128
            /// of them. "PROJECT_CODE" passes, but "PROJECT:1" fails on the colon.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "PROJECT_CODE", Required = true, Description = "Project Code")]
            public string project { get; set; }
        }

        /// <summary>
        /// Reply shape holding only the error object, with no payload.
        /// </summary>
        public class ApifmtWorkAddRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
        }

        /// <summary>
        /// Request pairing the product and project codes with a WorkCrea object.
        /// </summary>
        public class ApifmtWorkAddReq
        {
            /// <summary>
            /// Validated exactly like the other product fields: required and limited to 1 to 128
            /// characters from the pattern's class.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }

            /// <summary>
            /// Required, and limited to 1 to 128 characters from the same class as product.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "PROJECT_CODE", Required = true, Description = "Project Code")]
            public string project { get; set; }

            /// <summary>
            /// Required here only rejects a null work object. The WorkCrea members are constrained
            /// by whatever attributes that type declares.
            /// </summary>
            [DataMember]
            [Required]
            public WorkCrea work { get; set; }
        }

        /// <summary>
        /// Reply shape with the error object, two string lists and one string. This class gives no
        /// rule for how they are filled.
        /// </summary>
        public class ApifmtWorkDelRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }

            /// <summary>
            /// Both list properties start out null, so a reader must allow for null as well as
            /// empty.
            /// </summary>
            public List<string> workdeletedlist { get; set; }

            public List<string> worknotdeletedlist { get; set; }

            /// <summary>
            /// A single string, not a list.
            /// </summary>
            public string workinerror { get; set; }
        }

        /// <summary>
        /// Request naming several work codes at once under one product and project.
        /// </summary>
        public class ApifmtWorkDelReq
        {
            /// <summary>
            /// Required and limited to 1 to 128 characters from the pattern's class.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }

            /// <summary>
            /// Required and limited to 1 to 128 characters from the same class as product.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "PROJECT_CODE", Required = true, Description = "Project Code")]
            public string project { get; set; }

            /// <summary>
            /// EnsureElementRegularExpression receives the element pattern and the number 1000. Its
            /// message covers two failures: an element outside the pattern, or more items than the
            /// maximum. Each code is limited to 30 characters, unlike the 128 allowed for product
            /// and project. Required rejects a null array.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression(@"[\w_. -]{1,30}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,30}", Example = new[] { "WORK_CODE1", "WORK_CODE2" }, Required = true, Description = "Work Code")]
            public string[] worklist { get; set; }
        }

        /// <summary>
        /// Reply shape holding only the error object.
        /// </summary>
        public class ApifmtWorkUpdateRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }
        }

        /// <summary>
        /// Request pairing the product and project codes with a WorkUpdate object.
        /// </summary>
        public class ApifmtWorkUpdateReq
        {
            /// <summary>
            /// Required and limited to 1 to 128 characters from the pattern's class.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }

            /// <summary>
            /// Required and limited to 1 to 128 characters from the same class as product.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "PROJECT_CODE", Required = true, Description = "Project Code")]
            public string project { get; set; }

            /// <summary>
            /// Required rejects only a null object. Inside it, worktype defaults to -1, which
            /// passes its own checks.
            /// </summary>
            [DataMember]
            [Required]
            public WorkUpdate work { get; set; }
        }

        /// <summary>
        /// Request naming one work by code under a product and project.
        /// </summary>
        public class ApifmtWorkDataReq
        {
            /// <summary>
            /// Required and limited to 1 to 128 characters from the pattern's class.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }

            /// <summary>
            /// Required and limited to 1 to 128 characters from the same class as product.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "PROJECT_CODE", Required = true, Description = "Project Code")]
            public string project { get; set; }

            /// <summary>
            /// The code is limited to 1 to 30 characters from the class letters, digits,
            /// underscore, dot, space and hyphen. A 31-character code fails here even though it
            /// would fit the product or project fields.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_. -]{1,30}", Example = "WORK_CODE", Required = true, Description = "Work Code")]
            public string work { get; set; }
        }

        /// <summary>
        /// Reply shape pairing the error object with a single DTS.WorkList entry rather than a
        /// list.
        /// </summary>
        public class ApifmtWorkDataRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }

            public DTS.WorkList work { get; set; }
        }

        /// <summary>
        /// Reply shape pairing the error object with a string.
        /// </summary>
        public class ApifmtPostWorkRep
        {
            public Sage.SCDTSCommonLib.Erreur error { get; set; }

            /// <summary>
            /// A plain string with no format rule in this class.
            /// </summary>
            public string idreq { get; set; }
        }

        public partial class ApifmtPostWorkReq
        {
            /// <summary>
            /// Required and limited to 1 to 128 characters from the pattern's class.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "DTS", Required = true, Description = "Product Code")]
            public string product { get; set; }

            /// <summary>
            /// Required and limited to 1 to 128 characters from the same class as product.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,128}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,128}", Example = "SCT", Required = true, Description = "Project Code")]
            public string project { get; set; }

            /// <summary>
            /// Required, and limited like the other work codes to 1 to 30 characters, so
            /// "SCT_VISU_DET" passes.
            /// </summary>
            [DataMember]
            [Required]
            [RegularExpression(@"[\w_. -]{1,30}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\w_')(:\- .]{1,30}", Example = "SCT_VISU_DET", Required = true, Description = "Work Code")]
            public string work { get; set; }

            /// <summary>
            /// The whole value may contain only the base64 alphabet: A to Z, a to z, 0 to 9, plus,
            /// slash and equals. A value broken over lines or holding spaces therefore fails. Only
            /// characters are checked, not padding position or length, so a value that passes can
            /// still fail to decode. Null and empty pass because no Required attribute is present.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]{1,}", Example = "H4sICImRE1wAC1NDVC5YTUwA1VZfb6JAEH /2kvsOhHcLCwJqVhpEbElQCeCd99gCVRJBD9aqn+0e7iPdV7hh+SPa5pqcTa5npJ2Z/e3M7MxvVn79+IlvD/GaeQ7TLNokAxbd8CwTJv4miJLlgJ1743aXZW7Vz5/waOPv4jAhDGxIsgG7S5N+lG36GQnof4HnBaFPQn/VP2RBf/sQJTc8j4pHYIttsBQN2BUh2z7H7ff7m714s0mXHGxG3GJiuf4qjB/aUZKRh8QP2TzwhScwtfBdur0P0lxs4Um2NAN1MTRs7dsEdSWe5xXMFVYK0NNwRLxYFXgkt3mpjXrw9ZDch3xFhLlqnYKnj7Mn75CpIuYqsXBC0rW7i1UZ3MOWUqNLkMxSnZiLEeaoSI1mEpGlTY5UA7exunA88BmXBjsja608AqggWlESqohnnLnBjJ257pmjmYO5auUCqEiCJDO25pjuCwxkd1THDk2zSoA7C0ghsycnzGpcodHcuWby9FBlsbEdEzN5KlCFDEXuCDK4r7RqbUIC1XPGdCWXK7u3rTy0sPvsW8/rOu1AdaGJkE5QJd0EQM7Lo71Lt6qrWTmqUoucz1xjJ/weGAefJCNS912AxjXtFDh6JOnrPcJcvUZRmu+TElkeM5eG2hRKqMgi8ELkEep0QZB4URR4RewCESmiPE61D+v+UTXmeeX9YyNYHaIIuKzijaPEhJFITnGHpq66sztj7Ni2NjYxlxvKKBfo0nXtTF+ly2GqupbxBeIXSkHxgHgpMP7Un7ypp6OCzxRUxxgzru4xiE5CZS1BRhJ4G/gDli7qdTowRg1TRcWTW6zFpBkgAJ2BogxYKA+rnmIENRDoXouQ8ulkr9SpKJTtul5eKH1qNAr1slKtnHpnpQpIPaHAionDjDRn1hjjyzl+dfYuh+/P01cm0TxgTbwG82rqSQiKlD888Lz+zBW5Sb0m97hzn9g5zTRoc2hn3uO7ucXkc2Y6ULPCWG5v4KmvM878BYnQmyTqXEci4V1IpE90MyfRdQyaGMxQc0bm9ENxSJGhDz0ZfjyVHhQLCWJHkpWuhP4XDglvcki6jkPiu15E13HIsgzGu4fGzK2PdRUhAUatk19FxYUEz9f8VlL+BY2qVxKQMffyHRJ+FcsXWlB+A9QotVkJCwAA", Required = false, Description = "data file zipped with gzip and base64 encoded (required for all but EDITIONS works ; .H00 for VisualizationPrepa ; .ZIP for ODBC_TXT_VISU)")]
            public string file { get; set; }

            /// <summary>
            /// The + quantifier is the same as {1,} in the neighbouring fields, so the same
            /// base64-character rule applies. The field stays optional for validation.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]+", Required = false, Description = "Error data file zipped with gzip and base64 encoded (DelSigne)")]
            public string errfile { get; set; }

            /// <summary>
            /// Digits only, over the whole value: "12" passes and "1.2" fails. In .NET, \d also
            /// matches non-ASCII decimal digits. Null or empty is accepted.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\d]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]+", Required = false, Description = "Rpt File Version")]
            public string rptversion { get; set; }

            /// <summary>
            /// Any characters are allowed up to 128. On failure, {0} becomes the property name and
            /// {1} becomes 128 in the message. StringLengthAttribute treats null as valid.
            /// </summary>
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "10257", Required = false, Description = "Reference data that will display in report")]
            public string rptreference { get; set; }

            /// <summary>
            /// Same digits-only, whole-value rule as rptversion, and likewise optional.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[\d]+", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[\d]+", Required = false, Description = "Cli File Version")]
            public string cliversion { get; set; }

            /// <summary>
            /// Validation leaves this field optional, since there is no Required attribute and
            /// RegularExpression passes null and empty values. Required = true in
            /// SwaggerWcfProperty only marks the generated description.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]{1,}", Example = "H4sICImRE1wAC1NDVC5YTUwA1VZfb6JAEH /2kvsOhHcLCwJqVhpEbElQCeCd99gCVRJBD9aqn+0e7iPdV7hh+SPa5pqcTa5npJ2Z/e3M7MxvVn79+IlvD/GaeQ7TLNokAxbd8CwTJv4miJLlgJ1743aXZW7Vz5/waOPv4jAhDGxIsgG7S5N+lG36GQnof4HnBaFPQn/VP2RBf/sQJTc8j4pHYIttsBQN2BUh2z7H7ff7m714s0mXHGxG3GJiuf4qjB/aUZKRh8QP2TzwhScwtfBdur0P0lxs4Um2NAN1MTRs7dsEdSWe5xXMFVYK0NNwRLxYFXgkt3mpjXrw9ZDch3xFhLlqnYKnj7Mn75CpIuYqsXBC0rW7i1UZ3MOWUqNLkMxSnZiLEeaoSI1mEpGlTY5UA7exunA88BmXBjsja608AqggWlESqohnnLnBjJ257pmjmYO5auUCqEiCJDO25pjuCwxkd1THDk2zSoA7C0ghsycnzGpcodHcuWby9FBlsbEdEzN5KlCFDEXuCDK4r7RqbUIC1XPGdCWXK7u3rTy0sPvsW8/rOu1AdaGJkE5QJd0EQM7Lo71Lt6qrWTmqUoucz1xjJ/weGAefJCNS912AxjXtFDh6JOnrPcJcvUZRmu+TElkeM5eG2hRKqMgi8ELkEep0QZB4URR4RewCESmiPE61D+v+UTXmeeX9YyNYHaIIuKzijaPEhJFITnGHpq66sztj7Ni2NjYxlxvKKBfo0nXtTF+ly2GqupbxBeIXSkHxgHgpMP7Un7ypp6OCzxRUxxgzru4xiE5CZS1BRhJ4G/gDli7qdTowRg1TRcWTW6zFpBkgAJ2BogxYKA+rnmIENRDoXouQ8ulkr9SpKJTtul5eKH1qNAr1slKtnHpnpQpIPaHAionDjDRn1hjjyzl+dfYuh+/P01cm0TxgTbwG82rqSQiKlD888Lz+zBW5Sb0m97hzn9g5zTRoc2hn3uO7ucXkc2Y6ULPCWG5v4KmvM878BYnQmyTqXEci4V1IpE90MyfRdQyaGMxQc0bm9ENxSJGhDz0ZfjyVHhQLCWJHkpWuhP4XDglvcki6jkPiu15E13HIsgzGu4fGzK2PdRUhAUatk19FxYUEz9f8VlL+BY2qVxKQMffyHRJ+FcsXWlB+A9QotVkJCwAA", Required = true, Description = "C00 file zipped with gzip and base64 encoded (VisualizationPrepa)")]
            public string filec00 { get; set; }

            /// <summary>
            /// Same base64-character rule as filec00. The Swagger Required flag is documentation
            /// only, because no Required attribute enforces it.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]{1,}", Example = "H4sICImRE1wAC1NDVC5YTUwA1VZfb6JAEH /2kvsOhHcLCwJqVhpEbElQCeCd99gCVRJBD9aqn+0e7iPdV7hh+SPa5pqcTa5npJ2Z/e3M7MxvVn79+IlvD/GaeQ7TLNokAxbd8CwTJv4miJLlgJ1743aXZW7Vz5/waOPv4jAhDGxIsgG7S5N+lG36GQnof4HnBaFPQn/VP2RBf/sQJTc8j4pHYIttsBQN2BUh2z7H7ff7m714s0mXHGxG3GJiuf4qjB/aUZKRh8QP2TzwhScwtfBdur0P0lxs4Um2NAN1MTRs7dsEdSWe5xXMFVYK0NNwRLxYFXgkt3mpjXrw9ZDch3xFhLlqnYKnj7Mn75CpIuYqsXBC0rW7i1UZ3MOWUqNLkMxSnZiLEeaoSI1mEpGlTY5UA7exunA88BmXBjsja608AqggWlESqohnnLnBjJ257pmjmYO5auUCqEiCJDO25pjuCwxkd1THDk2zSoA7C0ghsycnzGpcodHcuWby9FBlsbEdEzN5KlCFDEXuCDK4r7RqbUIC1XPGdCWXK7u3rTy0sPvsW8/rOu1AdaGJkE5QJd0EQM7Lo71Lt6qrWTmqUoucz1xjJ/weGAefJCNS912AxjXtFDh6JOnrPcJcvUZRmu+TElkeM5eG2hRKqMgi8ELkEep0QZB4URR4RewCESmiPE61D+v+UTXmeeX9YyNYHaIIuKzijaPEhJFITnGHpq66sztj7Ni2NjYxlxvKKBfo0nXtTF+ly2GqupbxBeIXSkHxgHgpMP7Un7ypp6OCzxRUxxgzru4xiE5CZS1BRhJ4G/gDli7qdTowRg1TRcWTW6zFpBkgAJ2BogxYKA+rnmIENRDoXouQ8ulkr9SpKJTtul5eKH1qNAr1slKtnHpnpQpIPaHAionDjDRn1hjjyzl+dfYuh+/P01cm0TxgTbwG82rqSQiKlD888Lz+zBW5Sb0m97hzn9g5zTRoc2hn3uO7ucXkc2Y6ULPCWG5v4KmvM878BYnQmyTqXEci4V1IpE90MyfRdQyaGMxQc0bm9ENxSJGhDz0ZfjyVHhQLCWJHkpWuhP4XDglvcki6jkPiu15E13HIsgzGu4fGzK2PdRUhAUatk19FxYUEz9f8VlL+BY2qVxKQMffyHRJ+FcsXWlB+A9QotVkJCwAA", Required = true, Description = "C01 file zipped with gzip and base64 encoded (VisualizationPrepa)")]
            public string filec01 { get; set; }

            /// <summary>
            /// Same base64-character rule. Validation accepts a missing value despite the Swagger
            /// Required flag.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]{1,}", Example = "H4sICImRE1wAC1NDVC5YTUwA1VZfb6JAEH /2kvsOhHcLCwJqVhpEbElQCeCd99gCVRJBD9aqn+0e7iPdV7hh+SPa5pqcTa5npJ2Z/e3M7MxvVn79+IlvD/GaeQ7TLNokAxbd8CwTJv4miJLlgJ1743aXZW7Vz5/waOPv4jAhDGxIsgG7S5N+lG36GQnof4HnBaFPQn/VP2RBf/sQJTc8j4pHYIttsBQN2BUh2z7H7ff7m714s0mXHGxG3GJiuf4qjB/aUZKRh8QP2TzwhScwtfBdur0P0lxs4Um2NAN1MTRs7dsEdSWe5xXMFVYK0NNwRLxYFXgkt3mpjXrw9ZDch3xFhLlqnYKnj7Mn75CpIuYqsXBC0rW7i1UZ3MOWUqNLkMxSnZiLEeaoSI1mEpGlTY5UA7exunA88BmXBjsja608AqggWlESqohnnLnBjJ257pmjmYO5auUCqEiCJDO25pjuCwxkd1THDk2zSoA7C0ghsycnzGpcodHcuWby9FBlsbEdEzN5KlCFDEXuCDK4r7RqbUIC1XPGdCWXK7u3rTy0sPvsW8/rOu1AdaGJkE5QJd0EQM7Lo71Lt6qrWTmqUoucz1xjJ/weGAefJCNS912AxjXtFDh6JOnrPcJcvUZRmu+TElkeM5eG2hRKqMgi8ELkEep0QZB4URR4RewCESmiPE61D+v+UTXmeeX9YyNYHaIIuKzijaPEhJFITnGHpq66sztj7Ni2NjYxlxvKKBfo0nXtTF+ly2GqupbxBeIXSkHxgHgpMP7Un7ypp6OCzxRUxxgzru4xiE5CZS1BRhJ4G/gDli7qdTowRg1TRcWTW6zFpBkgAJ2BogxYKA+rnmIENRDoXouQ8ulkr9SpKJTtul5eKH1qNAr1slKtnHpnpQpIPaHAionDjDRn1hjjyzl+dfYuh+/P01cm0TxgTbwG82rqSQiKlD888Lz+zBW5Sb0m97hzn9g5zTRoc2hn3uO7ucXkc2Y6ULPCWG5v4KmvM878BYnQmyTqXEci4V1IpE90MyfRdQyaGMxQc0bm9ENxSJGhDz0ZfjyVHhQLCWJHkpWuhP4XDglvcki6jkPiu15E13HIsgzGu4fGzK2PdRUhAUatk19FxYUEz9f8VlL+BY2qVxKQMffyHRJ+FcsXWlB+A9QotVkJCwAA", Required = true, Description = "B00 file zipped with gzip and base64 encoded (VisualizationPrepa)")]
            public string fileb00 { get; set; }

            /// <summary>
            /// Same base64-character rule. It is optional for validation, like the other
            /// filec00-style fields.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]{1,}", Example = "H4sICImRE1wAC1NDVC5YTUwA1VZfb6JAEH /2kvsOhHcLCwJqVhpEbElQCeCd99gCVRJBD9aqn+0e7iPdV7hh+SPa5pqcTa5npJ2Z/e3M7MxvVn79+IlvD/GaeQ7TLNokAxbd8CwTJv4miJLlgJ1743aXZW7Vz5/waOPv4jAhDGxIsgG7S5N+lG36GQnof4HnBaFPQn/VP2RBf/sQJTc8j4pHYIttsBQN2BUh2z7H7ff7m714s0mXHGxG3GJiuf4qjB/aUZKRh8QP2TzwhScwtfBdur0P0lxs4Um2NAN1MTRs7dsEdSWe5xXMFVYK0NNwRLxYFXgkt3mpjXrw9ZDch3xFhLlqnYKnj7Mn75CpIuYqsXBC0rW7i1UZ3MOWUqNLkMxSnZiLEeaoSI1mEpGlTY5UA7exunA88BmXBjsja608AqggWlESqohnnLnBjJ257pmjmYO5auUCqEiCJDO25pjuCwxkd1THDk2zSoA7C0ghsycnzGpcodHcuWby9FBlsbEdEzN5KlCFDEXuCDK4r7RqbUIC1XPGdCWXK7u3rTy0sPvsW8/rOu1AdaGJkE5QJd0EQM7Lo71Lt6qrWTmqUoucz1xjJ/weGAefJCNS912AxjXtFDh6JOnrPcJcvUZRmu+TElkeM5eG2hRKqMgi8ELkEep0QZB4URR4RewCESmiPE61D+v+UTXmeeX9YyNYHaIIuKzijaPEhJFITnGHpq66sztj7Ni2NjYxlxvKKBfo0nXtTF+ly2GqupbxBeIXSkHxgHgpMP7Un7ypp6OCzxRUxxgzru4xiE5CZS1BRhJ4G/gDli7qdTowRg1TRcWTW6zFpBkgAJ2BogxYKA+rnmIENRDoXouQ8ulkr9SpKJTtul5eKH1qNAr1slKtnHpnpQpIPaHAionDjDRn1hjjyzl+dfYuh+/P01cm0TxgTbwG82rqSQiKlD888Lz+zBW5Sb0m97hzn9g5zTRoc2hn3uO7ucXkc2Y6ULPCWG5v4KmvM878BYnQmyTqXEci4V1IpE90MyfRdQyaGMxQc0bm9ENxSJGhDz0ZfjyVHhQLCWJHkpWuhP4XDglvcki6jkPiu15E13HIsgzGu4fGzK2PdRUhAUatk19FxYUEz9f8VlL+BY2qVxKQMffyHRJ+FcsXWlB+A9QotVkJCwAA", Required = true, Description = "TOT file zipped with gzip and base64 encoded (VisualizationPrepa)")]
            public string filetot { get; set; }

            /// <summary>
            /// Same base64-character rule. Here the Swagger description also marks the field as not
            /// required, matching the absence of a Required attribute.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]{1,}", Example = "H4sIAAAAAAAEAFVOQQ6DIBC8m/gJP8CuaZooJ6qr0lQ0LJ75/y8KaJGSnezMMEOwNHkyjhxJte8fPSinNyPNsXplh0WalyXPeg7Wtvr9J0bl6FYLHbaQMck0FMmszmSW6XVLq2bKPOAdvkNcOtPB2SFjaS7oVeB/Kza4rhpoZBMG8fGMK2CyNIbVAnYCW4ExgV0P0AOeYQhHpEkiXcHVhgs3r6svjSseh0UBAAA=", Required = false, Description = "B01 file zipped with gzip and base64 encoded (REMITTANCESLIP)")]
            public string fileb01 { get; set; }

            /// <summary>
            /// Same base64-character rule as fileb01, and optional in both the validation and the
            /// Swagger description.
            /// </summary>
            [DataMember]
            [RegularExpression(@"[A-Za-z0-9+/=]{1,}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = @"[A-Za-z0-9+/=]{1,}", Example = "H4sIAAAAAAAEABWNwWrDMBBE74H8g/E9jWSaUkelIMtjshBLZiWX3ERocgiEGFL3S/tDXZ/mMcPMMLoMn5BgEiWG8aHPHbkDgQ2jA8M7mAj+ItHE1seeYh4sm9ZK64BRWnbMYcztaMRP8JbEGzik4MJRNhtGZgxMEXG9KlVpSh8SyY919OeLFgWjR7QSuFP3cuqPQqxrXWm10bVSldrsXt/FjC4VIh998JQCfwpXStdbXW31sqvrvdL73Zvg5foz3x7ny1Sc78XtMV+f9+n7d56ey0yDY3B2uUFDLoqqcr36B6cydqEPAQAA", Required = false, Description = "H00 file zipped with gzip and base64 encoded (REMITTANCESLIP)")]
            public string fileh00 { get; set; }
        }
    }
}
