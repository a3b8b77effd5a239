/*
 * Wraps a profiles collection in an object-typed property that takes any value.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class ProfileListRep : IProfileListRep
    {
        public object profiles { get; set; }
    }
}
