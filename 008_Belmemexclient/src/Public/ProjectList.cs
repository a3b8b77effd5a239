/*
 * Describes one project: code, name, types, licence, family, format, a work count, a product id
 * and its works. The two constructors differ only in the types argument, string[] or
 * ApifmtProjectType[], and both store it in the same object-typed types property, so readers must
 * check which array they got. Neither constructor sets nbrwork, productid or works, so those keep
 * their defaults of 0, 0 and null until set.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ProjectList : IProjectList
    {
        public string code { get; set; }
        public string name { get; set; }
        public object types { get; set; }
        public int licence { get; set; }
        public ApifmtFamily family { get; set; }
        public ApifmtFormat format { get; set; }
        public int nbrwork { get; set; }
        public int productid { get; set; }
        public object works { get; set; }

        #region constructors

        public ProjectList(string code, string name, string[] types, int licence, ApifmtFamily family, ApifmtFormat format)
        {
            this.code = code;
            this.name = name;
            this.types = types;
            this.licence = licence;
            this.family = family;
            this.format = format;
        }

        public ProjectList(string code, string name, ApifmtProjectType[] types, int licence, ApifmtFamily family, ApifmtFormat format)
        {
            this.code = code;
            this.name = name;
            this.types = types;
            this.licence = licence;
            this.family = family;
            this.format = format;
        }

        #endregion
    }
}
