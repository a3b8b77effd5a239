/*
 * Represents one FMTAPI format as an item whose collection holds works, keyed by type and format
 * name and registered in BLEFMTAPI. InitializeCollection goes through every product, lists the
 * projects that use this format, then lists each project's works. A work is added only when the
 * product holds a project with the same name and the same id. A COMException while handling one
 * product ends the work for that product, and the loop moves on to the next. AddWork adds a work
 * item locally without contacting COM.
 */
#region Using directives.

using MibeVio.Types;
using CFFMTMODLib;
using XRTPROTLib;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		FMTAPI format item collection.
	/// </summary>
	public class BLEItemFMTAPIFormat : BLEItemCollection, IBLEItem
	{
        #region Fields:
        /// <summary>
        /// The fields are protected so that subclasses can read id, description and license
        /// directly.
        /// </summary>
        protected long id;
        protected BLEItemPropertyString description;
        protected int license;
        #endregion

        /// <summary>
        ///		Constructor.
        /// </summary>
        /// 
        ///	<param name="key">
        ///		<para>
        ///			FMTAPI Format unique key.
        ///		</para>
        ///	</param>
        private BLEItemFMTAPIFormat(BLEItemKey key, long id, string name, string description, int license) : base(key)
		{
            this.id = id;
            Name = new BLEItemPropertyString(name);
			this.description = new BLEItemPropertyString(description);
            this.license = license;
        }

        /// <summary>
        ///		Returns BLEItemFMTAPIFormat object.
        /// </summary>
        /// <returns>BLEItemFMTAPIFormat object instance.</returns>
		public static BLEItemFMTAPIFormat GetInstance(long id, string name, string description, int license)
		{
			BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            // The key uses only the name, so id, description and license passed in later calls for
            // an already registered name are ignored.
            BLEItemKey objBLEItemKey = BLEItem.GetKey(typeof(BLEItemFMTAPIFormat), name);

            BLEItemFMTAPIFormat objFMTAPIFormat = (BLEItemFMTAPIFormat)objBLEFMTAPI.GetItem(objBLEItemKey);

            if (objFMTAPIFormat == null)
            {
                objFMTAPIFormat = new BLEItemFMTAPIFormat(objBLEItemKey, id, name, description, license);

                objBLEFMTAPI.Register(objFMTAPIFormat);
            }

            return objFMTAPIFormat;
        }

        public long Id
        {
            get { return id; }
        }

        public BLEItemPropertyString Description
		{
			get { return description; }
		}

        public int License
        {
            get { return license; }
        }

        protected override bool InitializeCollection()
        {
            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            // Every product is visited, and the same format project list is fetched again for each
            // one; the match test below keeps only the projects that belong to that product.
            foreach(BLEItemFMTAPIProduct objBLEItemFMTAPIProduct in BLEFMTAPI.GetInstance().Products)
            {
                try
                {
                    ProductDescr objProductDescr = new ProductDescrClass();
                    // The product record is fetched by name so that its Name can be used to build
                    // project keys.
                    objFMTMod.FMTGetProductDescr(nFMTObj, (string)objBLEItemFMTAPIProduct.Name, objProductDescr);

                    ProjectDescr objProjectDescr = new ProjectDescrClass();

                    // The long id is cast to int for the COM call that lists projects by format.
                    int nProjectLstFilter = objFMTMod.FMTFormatListGetFirstProject(nFMTObj, (int)id, objProjectDescr);

                    if (nProjectLstFilter > 0)
                    {
                        do
                        {
                            WorkDescr objWorkDescr = new WorkDescrClass();

                            // Lists the works of the current project, refilling objWorkDescr on
                            // each step.
                            int nWorkLstFilter = objFMTMod.FMTListGetFirstWork(nFMTObj, objProjectDescr.ID, objWorkDescr);

                            if (nWorkLstFilter > 0)
                            {
                                do
                                {
                                    BLEItemFMTAPIProject itemFMTAPIProject = 
                                        (BLEItemFMTAPIProject)objBLEItemFMTAPIProduct.GetItem(
                                                BLEItemFMTAPIProject.GetKey(objProductDescr.Name, objProjectDescr.Name));

                                    // The project must exist in this product under the same name
                                    // and also have the same id, so a project with the same name
                                    // from another source is skipped.
                                    if (itemFMTAPIProject != null && objProjectDescr.ID == itemFMTAPIProject.Id)
                                    {
                                        BLEItemFMTAPIWork item = 
                                            BLEItemFMTAPIWork.GetInstance(itemFMTAPIProject, 
                                                                 objWorkDescr.Name, 
                                                                 objWorkDescr.Comment, 
                                                                 objWorkDescr.ExeName, 
                                                                 objWorkDescr.WorkType,
                                                                 objWorkDescr.Projects,
                                                                 false);

                                        AddItem(item);
                                    }
                                }
                                while (1 == objFMTMod.FMTListGetNext(nWorkLstFilter, objWorkDescr));
                            }

                            // Each project's work list is closed before the next project is read.
                            objFMTMod.FMTListClose(nWorkLstFilter);

                        }
                        while (1 == objFMTMod.FMTListGetNext(nProjectLstFilter, objProjectDescr));
                    }

                    objFMTMod.FMTListClose(nProjectLstFilter);
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // The message is read but not rethrown, so a failing product adds no works and
                    // the other products are still processed.
                    string errorDescription = e.Message;
                }
            }
            
            // A single connection serves every product, and it is closed after the loop.
            objFMTMod.FMTDisconnect(nFMTObj);

            return true;
        }

        public void AddWork(BLEItemFMTAPIWork workToAdd)
        {
            AddItem(workToAdd);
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
