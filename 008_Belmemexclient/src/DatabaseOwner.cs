using System;

namespace Belmemex.client
{
    /// <summary>
    /// Enum representing owner or schma.
    /// </summary>
    public enum DatabaseOwner
    {
        /// <summary>
        /// Implicit ordinals starting at 0. Any member order change changes the stored values.
        /// </summary>
        DBA,
        DBO,
        USER
    }
}
