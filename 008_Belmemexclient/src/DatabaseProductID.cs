using System;

namespace Belmemex.client
{
    /// <summary>
    /// Enum representing product IDs
    /// </summary>
    public enum DatabaseProductID
    {
        /// <summary>
        /// Implicit ordinals starting at 0. New members should be appended so existing values stay
        /// the same.
        /// </summary>
        CS,
        U2,
        DWH,
        BCP,
        PDS,
        P5,
        NEXT,
        NFS
    }
}
