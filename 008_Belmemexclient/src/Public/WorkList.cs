/*
 * Describes one work: code, name, version string, types and tasks. The two constructors differ
 * only in types, string[] or ApifmtWorkType[], both stored in the same object-typed property;
 * tasks takes an array of Task, which in this namespace is the local Task class, not the threading
 * one.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class WorkList : IWorkList
    {
        public string code { get; set; }
        public string name { get; set; }
        public string version { get; set; }
        public object types { get; set; }
        public object tasks { get; set; }

        #region constructors

        public WorkList(string code, string name, string version, string[] types, Task[] tasks)
        {
            this.code = code;
            this.name = name;
            this.version = version;
            this.types = types;
            this.tasks = tasks;
        }

        public WorkList(string code, string name, string version, ApifmtWorkType[] types, Task[] tasks)
        {
            this.code = code;
            this.name = name;
            this.version = version;
            this.types = types;
            this.tasks = tasks;
        }

        #endregion
    }
}
