/*
 * Holds the list of FMTAPI formats and registers it in BLEFMTAPI under its type's full name, so
 * GetInstance returns that shared object. Formats are read from COM when the object is
 * constructed, and Reload clears and re-reads them. BLEFMTAPI attaches its indicator handlers to
 * this object's item events.
 */
#region Using directives.
using System;

using MibeVio.Types;
using CFFMTMODLib;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		Item organizing FMTAPI Formats.
	/// </summary>
	public class BLEItemFMTAPIFormats : BLEItemCollection, IBLEItem
    {
        public static BLEItemKey GetKey()
        {
            Type type = typeof (BLEItemFMTAPIFormats);
            return new BLEItemKey(type.FullName);
        }

        /// <summary>
        ///		Returns BLEItemFMTAPIFormats object.
        /// </summary>
        /// <returns>BLEItemFMTAPIFormats object instance.</returns>
		public static BLEItemFMTAPIFormats GetInstance()
		{
			BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            BLEItemKey apiFormatsKey = GetKey();

            BLEItemFMTAPIFormats formats = (BLEItemFMTAPIFormats)objBLEFMTAPI.GetItem(apiFormatsKey);

			if (formats == null)
			{
				formats = new BLEItemFMTAPIFormats( apiFormatsKey );

				objBLEFMTAPI.Register(formats);
			}

			return formats;
		}


		/// <summary>
		///		Constructor.
		/// </summary>
		private BLEItemFMTAPIFormats(BLEItemKey key) : base(key)
        {
			LoadItems();
        }

        private void LoadItems()
        {
            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            FormatDescr objFormatDescr = new FormatDescrClass();
            // A positive handle means the first format record was read; FMTListGetNext refills the
            // same object and returns 1 while more records follow.
            int nListFilter = objFMTMod.FMTListGetFirstFormat(nFMTObj, objFormatDescr);

            if (nListFilter > 0)
            {
                do
                {
                    // A format named ADMIN is never added to the collection.
                    if (BLEFMTAPI.cszADMIN != objFormatDescr.Name)
                    {
                        // Format items are keyed by name, so an already registered format with
                        // that name is reused as it is.
                        AddItem(BLEItemFMTAPIFormat.GetInstance(objFormatDescr.ID, objFormatDescr.Name, objFormatDescr.Description, objFormatDescr.Licence));
                    }
                }
                while (1 == objFMTMod.FMTListGetNext(nListFilter, objFormatDescr));

                objFMTMod.FMTListClose(nListFilter);
            }

            objFMTMod.FMTDisconnect(nFMTObj);
        }

        public void Reload()
        {
            DeleteItems();
            LoadItems();
        }

        public BLEItemFMTAPIFormat GetFormat(long id)
        {
            // Returns the first format whose id matches, or null when none does.
            foreach (BLEItemFMTAPIFormat item in this)
            {
                if(item.Id == id)
                {
                    return item;
                }
            }

            return null; 
        }

        #region IBLEItem Members
        event StateChangedHandler IBLEItem.StateChanged
        {
            add { base.StateChanged += value; }
            remove { base.StateChanged -= value; }
        }

        event DeletedHandler IBLEItem.Deleted
        {
            add { base.Deleted += value; }
            remove { base.Deleted -= value; }
        }

        void IBLEItem.Delete()
        {
            base.Delete();
        }
        #endregion
    }
}
