#region Using directives.
using System;

using MibeVio.Types;
using CFFMTMODLib;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		Item organizing the works of a FMTAPI project.
	/// </summary>
	public class BLEItemFMTAPIProject : BLEItemCollection, IBLEItem
	{
        #region Actions' names:
        public const string ActionFMTAPIDeleteProject = "FMTAPIDeleteProject";
        public const string ActionFMTAPIUpdateProject = "FMTAPIUpdateProject";
        public const string ActionFMTAPIAddWork = "FMTAPIAddWork";
        #endregion

        #region Fields:
        private Int32 id;
        private string productName;
        private BLEItemPropertyString description;
        private int productId;
        private int familyId;
        private int formatId;
        private int type;
        private int origin;
        #endregion

        /// <summary>
        /// Projects are keyed by product name and project name, so one project name may exist
        /// under several products.
        /// </summary>
        public static BLEItemKey GetKey(string productName, string projectName)
        {
            return BLEItem.GetKey(typeof(BLEItemFMTAPIProject), productName + "/" + projectName);
        }

        /// <summary>
        ///		Returns BLEItemFMTAPIProject object of the project description.
        /// </summary>
		public static BLEItemFMTAPIProject GetInstance(ProjectDescr projectDescr)
		{
            BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            BLEItemFMTAPIProduct product = objBLEFMTAPI.Products.GetProduct(projectDescr.ProductID);
            string productName = product != null ? (string)product.Name : projectDescr.ProductID.ToString();

            BLEItemKey objBLEItemKey = GetKey(productName, projectDescr.Name);

            BLEItemFMTAPIProject objFMTAPIProject = (BLEItemFMTAPIProject)objBLEFMTAPI.GetItem(objBLEItemKey);

            if (objFMTAPIProject == null)
            {
                objFMTAPIProject = new BLEItemFMTAPIProject(objBLEItemKey, productName, projectDescr);

                objBLEFMTAPI.Register(objFMTAPIProject);
            }

            return objFMTAPIProject;
        }

		/// <summary>
		///		Constructor.
		/// </summary>
		private BLEItemFMTAPIProject(BLEItemKey key, string productName, ProjectDescr projectDescr) : base(key)
		{
            this.productName = productName;
            id = projectDescr.ID;
            Name = new BLEItemPropertyString(projectDescr.Name);
            description = new BLEItemPropertyString(projectDescr.Comment);
            productId = projectDescr.ProductID;
            familyId = projectDescr.FamilyID;
            formatId = projectDescr.FormatID;
            type = projectDescr.Type;
            origin = projectDescr.OriginID;
        }

        /// <summary>
        /// Loads the works of the project from the module.
        /// </summary>
        protected override bool InitializeCollection()
        {
            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            WorkDescr objWorkDescr = new WorkDescrClass();

            int nListFilter = objFMTMod.FMTListGetFirstWork(nFMTObj, id, objWorkDescr);

            if (nListFilter > 0)
            {
                do
                {
                    AddItem(BLEItemFMTAPIWork.GetInstance(this, objWorkDescr.Name, objWorkDescr.Comment, objWorkDescr.ExeName, objWorkDescr.WorkType, objWorkDescr.Projects, false));
                }
                while (1 == objFMTMod.FMTListGetNext(nListFilter, objWorkDescr));

                objFMTMod.FMTListClose(nListFilter);
            }

            objFMTMod.FMTDisconnect(nFMTObj);

            return true;
        }

        public Int32 Id
        {
            get { return id; }
        }

        public string ProductName
        {
            get { return productName; }
        }

        public BLEItemPropertyString Description
        {
            get { return description; }
        }

        public int ProductId
        {
            get { return productId; }
        }

        public int FamilyId
        {
            get { return familyId; }
        }

        public int FormatId
        {
            get { return formatId; }
        }

        public int Type
        {
            get { return type; }
        }

        /// <summary>
        /// The module's description of this project, read by product and name.
        /// </summary>
        private ProjectDescr GetProjectDescr(CFFmtRun objFMTMod, int nFMTObj)
        {
            ProductDescr objProductDescr = new ProductDescrClass();
            objFMTMod.FMTGetProductDescr(nFMTObj, productName, objProductDescr);

            ProjectDescr objProjectDescr = new ProjectDescrClass();
            objFMTMod.FMTGetProjectDescrEx(nFMTObj, objProductDescr, (string)Name, objProjectDescr);

            return objProjectDescr;
        }

        #region Actions:
        [BLEAction(ActionFMTAPIDeleteProject)]
        [UMAPIPermission(612)]
        public void Remove()
        {
            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            objFMTMod.FMTDelProject(nFMTObj, GetProjectDescr(objFMTMod, nFMTObj));
            objFMTMod.FMTDisconnect(nFMTObj);

            // Deleting the item takes it out of its product and its family.
            Delete();
        }

        /// <summary>
        /// Changes the description and the family; a project moved to another family leaves the
        /// old family's list for the new one's.
        /// </summary>
        [BLEAction(ActionFMTAPIUpdateProject)]
        [UMAPIPermission(612)]
        public void Update(string description, int familyId)
        {
            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            ProjectDescr objProjectDescr = GetProjectDescr(objFMTMod, nFMTObj);
            objProjectDescr.Comment = description;
            objProjectDescr.FamilyID = familyId;

            objFMTMod.FMTUpdateProject(nFMTObj, objProjectDescr);
            objFMTMod.FMTDisconnect(nFMTObj);

            this.description.Text = description;

            int oldFamilyId = this.familyId;
            this.familyId = familyId;

            BLEItemFMTAPIFamilies families = BLEFMTAPI.GetInstance().Families;
            if (oldFamilyId != familyId && families.GetFamily(oldFamilyId) != null && families.GetFamily(familyId) != null)
            {
                families.MoveProject(this, oldFamilyId, familyId);
            }
            else if (families.GetFamily(familyId) != null)
            {
                families.GetFamily(familyId).UpdateProject(this);
            }

            OnStateChanged();
        }

        [BLEAction(ActionFMTAPIAddWork)]
        [UMAPIPermission(612)]
        public BLEItemFMTAPIWork AddWork(string name, string comment, string exeName, int workType)
        {
            if (Contains(BLEItemFMTAPIWork.GetKey(this, name)))
            {
                throw new BLEFMTAPIException(BLEFMTAPIException.WorkAlreadyExists);
            }

            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            ProjectDescr objProjectDescr = GetProjectDescr(objFMTMod, nFMTObj);

            WorkDescr objWorkDescr = new WorkDescrClass();
            objWorkDescr.Name = name;
            objWorkDescr.Comment = comment;
            objWorkDescr.ExeName = exeName;
            objWorkDescr.WorkType = workType;
            objWorkDescr.OriginID = BLEFMTAPI.GetInstance().DefaultOrigin;

            objFMTMod.FMTAddWork(nFMTObj, objProjectDescr, objWorkDescr);
            objFMTMod.FMTDisconnect(nFMTObj);

            BLEItemFMTAPIWork work = BLEItemFMTAPIWork.GetInstance(this, name, comment, exeName, workType, objWorkDescr.Projects, true);
            AddItem(work);

            // The work is also listed under the project's format when that format is loaded.
            BLEItemFMTAPIFormat format = BLEFMTAPI.GetInstance().Formats.GetFormat(formatId);
            if (format != null)
            {
                format.AddWork(work);
            }

            return work;
        }
        #endregion
    }
}
