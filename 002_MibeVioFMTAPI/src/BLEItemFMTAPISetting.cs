#region Using directives.
using System;

using MibeVio.Types;
using CFFMTMODLib;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		FMTAPI settings view: the origin new catalogue entries get and the formats count.
	/// </summary>
	public class BLEItemFMTAPISetting : BLEItem, IBLEItem
	{
        public static BLEItemKey GetKey()
        {
            return new BLEItemKey(typeof(BLEItemFMTAPISetting).FullName);
        }

		public static BLEItemFMTAPISetting GetInstance()
		{
            BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            BLEItemKey key = GetKey();

            BLEItemFMTAPISetting setting = (BLEItemFMTAPISetting)objBLEFMTAPI.GetItem(key);

            if (setting == null)
            {
                setting = new BLEItemFMTAPISetting(key);

                objBLEFMTAPI.Register(setting);
            }

            return setting;
        }

		private BLEItemFMTAPISetting(BLEItemKey key) : base(key)
		{
            Name = new BLEItemPropertyString(BLEFMTAPI.cszADMIN);
        }

        /// <summary>
        /// Read from the module each time.
        /// </summary>
        public int DefaultOrigin
        {
            get { return BLEFMTAPI.GetInstance().DefaultOrigin; }
        }

        public int FormatsCount
        {
            get { return BLEFMTAPI.GetInstance().IndicatorFMTAPIFormats; }
        }
    }
}
