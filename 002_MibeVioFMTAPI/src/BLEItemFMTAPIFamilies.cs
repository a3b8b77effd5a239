/*
 * Holds the collection of family items read from the format library, registered with BLEFMTAPI
 * under a key built from this type's full name. GetInstance returns the registered collection, or
 * creates and registers one whose constructor loads it by connecting as admin, walking the family
 * list and disconnecting. Reload empties and refills it, AddFamily writes a new family through the
 * library and then appends it locally, and MoveProject shifts a project between two families found
 * by id.
 */
#region Using directives.
using System;

using MibeVio.Types;
using CFFMTMODLib;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		Item organizing FMTAPI Families.
	/// </summary>
	public class BLEItemFMTAPIFamilies : BLEItemCollection, IBLEItem
    {
        #region Actions' names:
        public const string ActionFMTAPIAddFamily = "FMTAPIAddFamily";
        #endregion

        /// <summary>
        /// The key depends only on the type name, so every GetInstance call looks up the same
        /// registry entry.
        /// </summary>
        public static BLEItemKey GetKey()
        {
            Type type = typeof (BLEItemFMTAPIFamilies);
            return new BLEItemKey(type.FullName);
        }

        /// <summary>
        ///		Returns BLEItemFMTAPIFamilies object.
        /// </summary>
        /// <returns>BLEItemFMTAPIFamilies object instance.</returns>
		public static BLEItemFMTAPIFamilies GetInstance()
		{
            BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            BLEItemKey apiFormatsKey = GetKey();

            BLEItemFMTAPIFamilies families = (BLEItemFMTAPIFamilies)objBLEFMTAPI.GetItem(apiFormatsKey);

            // The constructor has already loaded items when Register runs.
            if (families == null)
            {
                families = new BLEItemFMTAPIFamilies(apiFormatsKey);

                objBLEFMTAPI.Register(families);
            }

            return families;
        }


		/// <summary>
		///		Constructor.
		/// </summary>
		private BLEItemFMTAPIFamilies(BLEItemKey key) : base(key)
		{
            LoadItems();
        }

        private void LoadItems()
        {
            CFFmtRun   _CFFmtRun = new CFFmtRunClass();
            int nClientID = _CFFmtRun.FMTConnect(BLEFMTAPI.cszADMIN);

            Family family = new FamilyClass();
            
            // A result of 0 or less means no list was opened, so nothing is added and FMTListClose
            // is skipped.
            int nListfilter = _CFFmtRun.FMTFamilyGetFirst(nClientID, family);
            
            if (nListfilter > 0)
            {
                do
                {
                    // The one family object is refilled by each FMTListGetNext call, so its fields
                    // are copied into an item before the next call; the loop runs while that call
                    // returns 1.
                    BLEItemFMTAPIFamily bleFMTAPIFamily = BLEItemFMTAPIFamily.GetInstance(family.ID, family.Name, family.Comment);
                    AddItem(bleFMTAPIFamily);
                } while (1 == _CFFmtRun.FMTListGetNext(nListfilter, family));
                
                _CFFmtRun.FMTListClose(nListfilter);
            }

            _CFFmtRun.FMTDisconnect(nClientID);
        }

        public void Reload()
        {
            // Items are cleared first; loading alone would append a second copy of every family.
            DeleteItems();
            LoadItems();
        }

        public BLEItemFMTAPIFamily GetFamily(long id)
        {
            
            // Linear scan over the loaded items; returns the first one with a matching id.
            foreach (BLEItemFMTAPIFamily item in this)
            {
                if(item.Id == id)
                {
                    return item;
                }
            }

            return null; 
        }

        public void MoveProject(BLEItemFMTAPIProject project, int oldFamilyId, int newFamilyId)
        {
            // Both ids must match loaded families, since the results are used without a null
            // check.
            BLEItemFMTAPIFamily oldFamily = GetFamily(oldFamilyId);
            BLEItemFMTAPIFamily newFamily = GetFamily(newFamilyId);

            oldFamily.RemoveProject(project);
            newFamily.AddProject(project);
        }

        #region Actions:
        [BLEAction(ActionFMTAPIAddFamily)]
        [UMAPIPermission(612)]
        public void AddFamily(string name, string description)
        {
            // An empty description falls back to the name, e.g. AddFamily("Tools", "") stores the
            // comment "Tools".
            if (description.Length == 0)
            {
                description = name;
            }

            BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            CFFmtRunClass objFMTMod = new CFFmtRunClass();

            Family objFamily = new FamilyClass();

            // Rejects a name already registered before any connection is opened.
            if (objBLEFMTAPI.Contains(BLEItem.GetKey(name)))
            {
                throw new BLEFMTAPIException("FamilyAlreadyExists");
            }

            objFamily.Name = name;
            objFamily.Comment = description;
            objFamily.OriginID = objBLEFMTAPI.DefaultOrigin;

            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);
            // The finally block disconnects even when FMTAddFamily throws, and in that case no
            // local item is added.
            try
            {
                objFMTMod.FMTAddFamily(nFMTObj, objFamily);
            }
            finally
            {
                objFMTMod.FMTDisconnect(nFMTObj);
            }

            // The new item takes its ID from objFamily after the library add call.
            AddItem(BLEItemFMTAPIFamily.GetInstance(objFamily.ID, objFamily.Name, objFamily.Comment));
        }
        #endregion

        #region IBLEItem Members
        /// <summary>
        /// These explicit interface members forward to the base collection's events and Delete.
        /// </summary>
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
