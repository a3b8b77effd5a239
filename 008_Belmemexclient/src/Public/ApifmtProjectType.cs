/*
 * Pairs an integer code with its description; ProjectList can hold an array of these in its types
 * property instead of plain strings.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ApifmtProjectType : IApifmtProjectType
    {
        public int code { get; set; }
        public string desc { get; set; }

        #region constructors

        public ApifmtProjectType(int code, string desc)
        {
            this.code = code;
            this.desc = desc;
        }

        #endregion
    }
}
