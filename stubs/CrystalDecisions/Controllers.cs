// Stand-in for the report runtime's CrystalDecisions.ReportAppServer.Controllers namespace: the
// controllers that change a report's formulas, sorts and table locations. The real runtime is a
// renderer not served by NuGet.
using System.Collections.Generic;
using System.Linq;
using CrystalDecisions.ReportAppServer.DataDefModel;

namespace CrystalDecisions.ReportAppServer.Controllers
{
    public class FormulaFieldController
    {
        private readonly DataDefinition dataDefinition;
        internal FormulaFieldController(DataDefinition dataDefinition) { this.dataDefinition = dataDefinition; }

        /// <summary>Puts newField in the place of oldField.</summary>
        public void Modify(ISCRField oldField, ISCRField newField)
        {
            List<ISCRField> items = dataDefinition.FormulaFields.items;
            items[items.IndexOf(oldField)] = newField;
        }
    }

    public class SortController
    {
        private readonly DataDefinition dataDefinition;
        internal SortController(DataDefinition dataDefinition) { this.dataDefinition = dataDefinition; }

        /// <summary>The sort on this field, or null.</summary>
        public ISCRSort FindSort(ISCRField field)
        {
            return dataDefinition.Sorts.FirstOrDefault(s => field != null && s.SortField != null && s.SortField.FormulaForm == field.FormulaForm);
        }

        /// <summary>Inserts the sort at index, or appends it when index is -1.</summary>
        public void Add(int index, ISCRSort sort)
        {
            dataDefinition.Sorts.Insert(index == -1 ? dataDefinition.Sorts.Count : index, sort);
        }

        public void Modify(ISCRSort oldSort, ISCRSort newSort)
        {
            dataDefinition.Sorts[dataDefinition.Sorts.IndexOf(oldSort)] = newSort;
        }
    }

    public class DataDefController
    {
        private readonly Database database;

        internal DataDefController(DataDefinition dataDefinition, Database database)
        {
            this.database = database;
            DataDefinition = dataDefinition;
            FormulaFieldController = new FormulaFieldController(dataDefinition);
            SortController = new SortController(dataDefinition);
        }

        public DataDefinition DataDefinition { get; private set; }
        public FormulaFieldController FormulaFieldController { get; private set; }
        public SortController SortController { get; private set; }

        /// <summary>The database or formula field written {Alias.Field} or {@Formula}, or null.</summary>
        public ISCRField FindFieldByFormulaForm(string formulaForm)
        {
            return database.Tables.items.SelectMany(t => t.DataFields.items).Concat(DataDefinition.FormulaFields.items)
                .FirstOrDefault(f => f.FormulaForm == formulaForm);
        }
    }

    public class DatabaseController
    {
        internal DatabaseController(Database database) { Database = database; }

        public Database Database { get; private set; }

        /// <summary>Puts newTable in the place of the table with curTable's alias.</summary>
        public void SetTableLocation(ISCRTable curTable, ISCRTable newTable)
        {
            List<ISCRTable> items = Database.Tables.items;
            items[items.FindIndex(t => t.Alias == curTable.Alias)] = newTable;
        }
    }

    public class SubreportController
    {
        private readonly Dictionary<string, SubreportClientDocument> subreports;
        internal SubreportController(Dictionary<string, SubreportClientDocument> subreports) { this.subreports = subreports; }

        public SubreportClientDocument GetSubreport(string name)
        {
            return subreports[name];
        }

        public void SetTableLocation(string subreportName, ISCRTable curTable, ISCRTable newTable)
        {
            GetSubreport(subreportName).DatabaseController.SetTableLocation(curTable, newTable);
        }
    }
}
