/*
 * Groups users, profiles and sites collections, each typed as object so any value fits.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Belmemex.client.Public
{
    public class UserListRep : IUserListRep
    {
        public object users { get; set; }
        public object profiles { get; set; }
        public object sites { get; set; }
    }
}
