/*
 * Holds one param string and, having no declared constructor, gets the default parameterless one.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class Task : ITask
    {
        public string param { get; set; }

        #region constructors

        #endregion
    }
}
