#region Using directives.
using System;

using MibeVio.Types;
using CFFMTMODLib;
#endregion

namespace MibeVio.FMTAPI
{
	/// <summary>
	///		FMTAPI work item: a conversion of a project, run by its executable.
	/// </summary>
	public class BLEItemFMTAPIWork : BLEItem, IBLEItem
	{
        #region Actions' names:
        public const string ActionFMTAPIDeleteWork = "FMTAPIDeleteWork";
        #endregion

        #region Fields:
        private BLEItemFMTAPIProject project;
        private BLEItemPropertyString description;
        private string exeName;
        private int workType;
        private short taskCount;
        private bool isNew;
        #endregion

        /// <summary>
        /// Works are keyed within their project.
        /// </summary>
        public static BLEItemKey GetKey(BLEItemFMTAPIProject project, string name)
        {
            return BLEItem.GetKey(project, name);
        }

        /// <summary>
        ///		Returns BLEItemFMTAPIWork object.
        /// </summary>
        /// <param name="taskCount">Number of tasks of the work.</param>
        /// <param name="isNew">Whether the work was just added (not read from the module).</param>
		public static BLEItemFMTAPIWork GetInstance(BLEItemFMTAPIProject project, string name, string description, string exeName, int workType, short taskCount, bool isNew)
		{
            BLEFMTAPI objBLEFMTAPI = BLEFMTAPI.GetInstance();

            BLEItemKey objBLEItemKey = GetKey(project, name);

            BLEItemFMTAPIWork objFMTAPIWork = (BLEItemFMTAPIWork)objBLEFMTAPI.GetItem(objBLEItemKey);

            if (objFMTAPIWork == null)
            {
                objFMTAPIWork = new BLEItemFMTAPIWork(objBLEItemKey, project, name, description, exeName, workType, taskCount, isNew);

                objBLEFMTAPI.Register(objFMTAPIWork);
            }

            return objFMTAPIWork;
        }

		private BLEItemFMTAPIWork(BLEItemKey key, BLEItemFMTAPIProject project, string name, string description, string exeName, int workType, short taskCount, bool isNew) : base(key)
		{
            this.project = project;
            Name = new BLEItemPropertyString(name);
            this.description = new BLEItemPropertyString(description);
            this.exeName = exeName;
            this.workType = workType;
            this.taskCount = taskCount;
            this.isNew = isNew;
        }

        public BLEItemFMTAPIProject Project
        {
            get { return project; }
        }

        public BLEItemPropertyString Description
        {
            get { return description; }
        }

        public string ExeName
        {
            get { return exeName; }
        }

        public int WorkType
        {
            get { return workType; }
        }

        public short TaskCount
        {
            get { return taskCount; }
        }

        public bool IsNew
        {
            get { return isNew; }
        }

        #region Actions:
        [BLEAction(ActionFMTAPIDeleteWork)]
        [UMAPIPermission(612)]
        public void Remove()
        {
            CFFmtRun objFMTMod = new CFFmtRunClass();
            int nFMTObj = objFMTMod.FMTConnect(BLEFMTAPI.cszADMIN);

            ProjectDescr objProjectDescr = new ProjectDescrClass();
            objProjectDescr.ID = project.Id;
            objProjectDescr.Name = (string)project.Name;

            WorkDescr objWorkDescr = new WorkDescrClass();
            objFMTMod.FMTGetWorkDescrEx(nFMTObj, objProjectDescr, (string)Name, objWorkDescr);

            objFMTMod.FMTDelWork(nFMTObj, objWorkDescr);
            objFMTMod.FMTDisconnect(nFMTObj);

            // Deleting the item takes it out of its project and its format.
            Delete();
        }
        #endregion
    }
}
