/*
 * Wraps password information under pwd, typed as object so any value fits.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class PwdInfosRep : IPwdInfosRep
    {
        public object pwd { get; set; }
    }
}
