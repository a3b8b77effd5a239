/*
 * Describes one table by integer id, name, description, integer input and output, and
 * lastactionuser. The constructor takes input and output side by side as integers, so swapping
 * them compiles and goes unnoticed, and no ranges are checked here.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class Table : ITable
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public int input { get; set; }
        public int output { get; set; }
        public string lastactionuser { get; set; }

        #region constructors

        public Table(int id, string name, string description, int input, int output, string lastactionuser)
        {
            this.id = id;
            this.name = name;
            this.description = description;
            this.input = input;
            this.output = output;
            this.lastactionuser = lastactionuser;
        }

        #endregion
    }
}
