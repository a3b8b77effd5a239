/*
 * Pairs an integer code with a description; WorkList takes an array of these for its types
 * property as an alternative to plain strings.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtWorkType : IApifmtWorkType
    {
        public int code { get; set; }
        public string desc { get; set; }

        #region constructors

        public ApifmtWorkType(int code, string desc)
        {
            this.code = code;
            this.desc = desc;
        }

        #endregion
    }
}
