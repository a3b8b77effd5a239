/*
 * Pairs a function name with a boolean right flag; the constructor sets both, and either can be
 * changed later through its setter.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class FuncRight : IFuncRight
    {
        public string function { get; set; }
        public bool right { get; set; }

        #region constructors

        public FuncRight(string function, bool right)
        {
            this.function = function;
            this.right = right;
        }

        #endregion
    }
}
