/*
 * Represents one FMTAPI product as an item whose collection holds its licensed projects. Unlike
 * families and formats, the item is keyed by type and product id. Projects are loaded from COM in
 * InitializeCollection, keeping only those with Licence equal to 1. Remove and AddProject look up
 * the COM product record by name; Update builds the record from the cached fields and raises this
 * class's own StateChanged event. AddProject writes the project through COM, adds it here, and
 * also adds it to the matching family when that family is found.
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
	public class BLEItemFMTAPIProduct : BLEItemCollection, IBLEItem
	{
        #region Actions' names:
        public const string ActionFMTAPIDeleteProduct = "FMTAPIDeleteProduct";
		public const string ActionFMTAPIUpdateProduct = "FMTAPIUpdateProduct";
		public const string ActionFMTAPIAddProject = "FMTAPIAddProject";
		#endregion

        #region Fields:
        private Int32 id;
        /// <summary>
        /// The origin id is kept so that Update can send a complete product record.
        /// </summary>
        private int origin;
        private BLEItemPropertyString description;
        #endregion

        /// <summary>
        /// This event hides the base StateChanged, and Update raises this one.
        /// </summary>
        public new event StateChangedHandler StateChanged;

        /// <summary>
        ///		Constructor.
        /// </summary>
        /// 
        ///	<param name="key">
        ///		<para>
        ///			FMTAPI Product unique key.
        ///		</para>
        ///	</param>
        private BLEItemFMTAPIProduct(BLEItemKey key, Int32 id, int origin, string name, string description) : base(key)
		{
            this.id = id;
			this.origin = origin;
            Name = new BLEItemPropertyString(name);
			this.description = new BLEItemPropertyString(description);
        }

        /// <summary>
        ///		Returns BLEItemFMTAPIProduct object.
        /// </summary>
        /// <returns>BLEItemFMTAPIProduct object instance.</returns>
		public static BLEItemFMTAPIProduct GetInstance(Int32 id, int origin, string name, string description)
		{
			BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

			// Keyed by id, so renaming a product in COM does not change which object is returned
			// for that id.
			BLEItemKey objBLEItemKey = BLEItem.GetKey(typeof(BLEItemFMTAPIProduct), id);

			BLEItemFMTAPIProduct objFMTAPIProduct = (BLEItemFMTAPIProduct)objBLEFMTAPI.GetItem(objBLEItemKey);

			if (objFMTAPIProduct == null)
			{
				objFMTAPIProduct = new BLEItemFMTAPIProduct(objBLEItemKey, id, origin, name, description);

				objBLEFMTAPI.Register(objFMTAPIProduct);
			}

			return objFMTAPIProduct;
        }

        protected override bool InitializeCollection()
        {
            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            ProjectDescr objProjectDescr = new ProjectDescrClass();

            // Lists the projects of this product by its id.
            int nListFilter = objFMTMod.FMTListGetFirstProject(nFMTObj, id, objProjectDescr);
                
            if (nListFilter > 0)
            {
                do
                {
                    // Projects whose Licence is not 1 are left out.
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

        public Int32 Id
        {
            get { return id; }
        }

        public BLEItemPropertyString Description
        {
            get { return description; }
        }
        
        #region Actions:
        [BLEAction(ActionFMTAPIDeleteProduct)]
        [UMAPIPermission(612)]
        public void Remove()
        {
            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            ProductDescr objProductDescr = new ProductDescrClass();

            // The COM record is found by the current name before it is deleted.
            objFMTMod.FMTGetProductDescr(nFMTObj, (string)Name, objProductDescr);

            objFMTMod.FMTDelProduct(nFMTObj, objProductDescr);
            objFMTMod.FMTDisconnect(nFMTObj);

            Delete();
        }

		[BLEAction(ActionFMTAPIUpdateProduct)]
		[UMAPIPermission(612)]
		public void Update(string description)
		{
			if (!this.description.Equals(description))
			{
				CFFmtRun objFMTMod = new CFFmtRunClass();
				int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

				ProductDescr objProductDescr = new ProductDescrClass();
				// The record is built from cached fields instead of being read from COM, so ID,
				// origin and name are sent as this object holds them.
				objProductDescr.ID = id;
				objProductDescr.OriginID = origin;
				objProductDescr.Name = (string)Name;
				objProductDescr.Comment = description;

				this.description.Text = description;

				objFMTMod.FMTUpdateProduct(nFMTObj, objProductDescr);
				objFMTMod.FMTDisconnect(nFMTObj);

				// The event fires only when the description actually changed and the COM update
				// returned.
				if (StateChanged != null)
				{
					StateChanged(this);
				}
			}
		}

        [BLEAction(ActionFMTAPIAddProject)]
        [UMAPIPermission(612)]
        public void AddProject(string name, string description, 
                               int familyId, int formatId, long projectType)
        {
            // The duplicate check uses a key built from this product's name and the new project
            // name, and it throws before any COM connection is opened.
            if (BLEFMTAPI.GetInstance().Contains(BLEItemFMTAPIProject.GetKey((string)Name, name)))
            {
                throw new BLEFMTAPIException("ProjectAlreadyExists");
            }

            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            ProductDescr objProductDescr = new ProductDescrClass();

            objFMTMod.FMTGetProductDescr(nFMTObj, (string)Name, objProductDescr);

            ProjectDescr objProjectDescr = new ProjectDescrClass();
            objProjectDescr.Name = name;

            objProjectDescr.Comment = description;
            objProjectDescr.FamilyID = familyId;
            objProjectDescr.FormatID = formatId;
            // Convert.ToInt32 throws OverflowException when projectType is outside the int range.
            objProjectDescr.Type = Convert.ToInt32(projectType);
            // Every new project gets the first origin that DefaultOrigin reads.
            objProjectDescr.OriginID = BLEFMTAPI.GetInstance().DefaultOrigin;
            objProjectDescr.ProductID = id;

            objFMTMod.FMTAddProject(nFMTObj, objProductDescr, objProjectDescr);

            objFMTMod.FMTDisconnect(nFMTObj);

            // The project item is built from objProjectDescr as it stands after FMTAddProject.
            BLEItemFMTAPIProject itemFMTAPIProject = BLEItemFMTAPIProject.GetInstance(objProjectDescr);
            AddItem(itemFMTAPIProject);

            BLEItemFMTAPIFamily itemFMTAPIFamily = BLEFMTAPI.GetInstance().Families.GetFamily(familyId);
            // When no loaded family has familyId, the project is added only to this product.
            if (itemFMTAPIFamily != null)
            {
                itemFMTAPIFamily.AddItem(itemFMTAPIProject);   
            }
        }
        #endregion

        #region IBLEItem Members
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
