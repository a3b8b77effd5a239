/*
 * Represents one FMTAPI family as an item whose collection holds that family's projects. Items are
 * keyed by type and family name and registered in BLEFMTAPI, so GetInstance reuses an existing
 * object for the same name. Projects are loaded from COM in InitializeCollection, and only those
 * with Licence equal to 1 are kept. Remove and Update look up the COM family record by the item's
 * name before they delete or change it. The AddProject, RemoveProject and UpdateProject methods
 * change only the local collection and are used when projects move between families or are created
 * from a product.
 */
#region Using directives.
using System;

using MibeVio.Types;
using CFFMTMODLib;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		Item organizing FMTAPI Projects.
	/// </summary>
	public class BLEItemFMTAPIFamily : BLEItemCollection, IBLEItem
	{
        #region Actions' names:
        public const string ActionFMTAPIDeleteFamily = "FMTAPIDeleteFamily";
        public const string ActionFMTAPIUpdateFamily = "FMTAPIUpdateFamily";
        #endregion

        #region Fields:
        private Int32 id;
        private BLEItemPropertyString description;
        /// <summary>
        /// Records whether the project list has been loaded from COM; it is set at the start of
        /// InitializeCollection.
        /// </summary>
        private bool isItemsRead;
        #endregion

        /// <summary>
        ///		Returns BLEItemFMTAPIFamily object.
        /// </summary>
        /// <returns>BLEItemFMTAPIFamily object instance.</returns>
		public static BLEItemFMTAPIFamily GetInstance(Int32 id, string name, string description)
		{
            BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

             // The key uses the name and not the id, so two families with the same name resolve to
             // one object.
             BLEItemKey objBLEItemKey = BLEItem.GetKey(typeof (BLEItemFMTAPIFamily),  name);

            BLEItemFMTAPIFamily objBLEItemFMTAPIFamily = (BLEItemFMTAPIFamily)objBLEFMTAPI.GetItem(objBLEItemKey);

            if (objBLEItemFMTAPIFamily == null)
            {
                objBLEItemFMTAPIFamily = new BLEItemFMTAPIFamily(objBLEItemKey, id, name, description);

                objBLEFMTAPI.Register(objBLEItemFMTAPIFamily);
            }

            return objBLEItemFMTAPIFamily;
        }

        /// <summary>
		///		Constructor.
		/// </summary>
		private BLEItemFMTAPIFamily(BLEItemKey key, Int32 id, string name, string description) : base(key)
		{
            this.id = id;
            Name = new BLEItemPropertyString(name);
            this.description = new BLEItemPropertyString(description);

            isItemsRead = false;
        }

        protected override bool InitializeCollection()
        {
            BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            // The flag is set before loading starts, so it already reads true even if a COM call
            // below throws.
            isItemsRead = true;

            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            ProjectDescr objProjectDescr = new ProjectDescrClass();

            // The list is filtered by this family's id, and each project record is written into
            // objProjectDescr.
            int nListFilter = objFMTMod.FMTFamilyListGetFirstProject(nFMTObj, id, objProjectDescr);

            if (nListFilter > 0)
            {
                do
                {
                    BLEItemFMTAPIProduct Product = objBLEFMTAPI.Products.GetProduct(objProjectDescr.ProductID);

                    // Projects whose Licence is not 1 are left out of the collection.
                    if (1 == objProjectDescr.Licence)
                    {
                        AddItem(BLEItemFMTAPIProject.GetInstance(objProjectDescr));
                    }
                }

                while (1 == objFMTMod.FMTListGetNext(nListFilter, objProjectDescr));
            }

            objFMTMod.FMTListClose(nListFilter);

            objFMTMod.FMTDisconnect(nFMTObj);

            return true;
        }

        public bool IsItemsRead
        {
            get { return isItemsRead; }
        }

        public BLEItemPropertyString Description
        {
            get { return description; }
        }

        public Int32 Id
        {
            get { return id; }
        }

        #region Actions:
        [BLEAction(ActionFMTAPIDeleteFamily)]
        [UMAPIPermission(612)]
        public void Remove()
        {
            CFFmtRunClass objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            Family objFamily = new FamilyClass();
            // The COM record is found by the current name, so Name must still match the family
            // stored in COM.
            objFMTMod.FMTGetFamilyDescr(nFMTObj, (string)Name, objFamily);

            objFMTMod.FMTDelFamily(nFMTObj, objFamily);
            objFMTMod.FMTDisconnect(nFMTObj);

            // The local item is deleted only after FMTDelFamily returns; if that call throws, the
            // item stays.
            Delete();
        }

        [BLEAction(ActionFMTAPIUpdateFamily)]
        [UMAPIPermission(612)]
        public void Update(string description)
        {
            // No COM call is made when the description is unchanged.
            if (!this.description.Equals(description))
            {
                CFFmtRunClass objFMTMod = new CFFmtRunClass();
                int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

                Family objFamily = new FamilyClass();
                objFMTMod.FMTGetFamilyDescr(nFMTObj, (string)Name, objFamily);

                objFamily.Comment = description;

                // The local text changes before FMTUpdateFamily runs, so if that call throws, the
                // item already shows the new description.
                this.description.Text = description;

                objFMTMod.FMTUpdateFamily(nFMTObj, objFamily);
                objFMTMod.FMTDisconnect(nFMTObj);
            }
        }

        public void RemoveProject(BLEItemFMTAPIProject itemProject)
        {
            RemoveItem(itemProject);
        }

        public void UpdateProject(BLEItemFMTAPIProject updatedProject)
        {
            // The indexer replaces whatever entry is stored under the project's key with the given
            // object.
            this[updatedProject.Key] = updatedProject;
        }

        public void AddProject(BLEItemFMTAPIProject itemProject)
        {
            AddItem(itemProject);
        }
        #endregion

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
