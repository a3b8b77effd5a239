/*
 * Pairs a keycode string with an imprep string for IDataParamsUpdateElmntSec. Both are plain
 * auto-properties with no defaults or checks, so each starts null.
 */
using System;

namespace Belmemex.client.Public
{
    #region Menu object, defines all attributs

    /// <summary>
    /// Params update elmnt sec object
    /// </summary>
    public class DataParamsUpdateElmntSec : IDataParamsUpdateElmntSec
    {
        #region IDataParamsUpdateElmntSec

        public System.String keycode { get; set; }

        public System.String imprep { get; set; }

        #endregion IDataParamsUpdateElmntSec
    }
    #endregion Menu object, defines all attributs
}
