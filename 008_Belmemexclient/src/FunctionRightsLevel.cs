using System;

namespace Belmemex.client
{
    /// <summary>
    /// Enum representing rights for the GetFunctionRights methods
    /// </summary>
    public enum FunctionRightsLevel
    {
        /// <summary>
        /// CURRENTUSER is the default, with value 0. Do not reorder the members.
        /// </summary>
        CURRENTUSER,
        USER,
        PROFILE
    }
}
