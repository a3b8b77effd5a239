// Stand-in for the report runtime's CrystalDecisions.ReportAppServer.DataDefModel namespace: the
// tables, fields, formulas and sorts of one report, read from the stand-in report file (see
// Engine.cs). The real runtime is a renderer not served by NuGet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CrystalDecisions.ReportAppServer.DataDefModel
{
    public enum CrSortDirectionEnum
    {
        crSortDirectionAscendingOrder = 0,
        crSortDirectionDescendingOrder = 1
    }

    public enum CrFieldDisplayNameTypeEnum
    {
        crFieldDisplayNameName = 1
    }

    public enum CeLocale
    {
        ceLocaleUserDefault = 1024
    }

    public interface ISCRField
    {
        string Name { get; }
        string FormulaForm { get; }
        ISCRField Clone(bool deepClone);
    }

    /// <summary>A database field: FormulaForm is {Alias.Name}.</summary>
    public class Field : ISCRField
    {
        public string Name { get; set; }
        public string TableAlias { get; set; }
        public virtual string FormulaForm { get { return "{" + TableAlias + "." + Name + "}"; } }
        public virtual ISCRField Clone(bool deepClone)
        {
            return (ISCRField)MemberwiseClone();
        }
    }

    /// <summary>A formula field: FormulaForm is {@Name}.</summary>
    public class FormulaField : Field
    {
        public string Text { get; set; }
        public override string FormulaForm { get { return "{@" + Name + "}"; } }
    }

    public class Fields
    {
        internal readonly List<ISCRField> items = new List<ISCRField>();
        public int Count { get { return items.Count; } }
        public ISCRField this[int index] { get { return items[index]; } }

        /// <summary>Index of the field with this name, or -1.</summary>
        public int Find(string name, CrFieldDisplayNameTypeEnum displayNameType, CeLocale locale)
        {
            return items.FindIndex(f => f.Name == name);
        }
    }

    public interface ISCRTable
    {
        string Name { get; set; }
        string Alias { get; set; }
        string QualifiedName { get; set; }
        Fields DataFields { get; }
        ISCRTable Clone(bool deepClone);
    }

    /// <summary>
    /// A table of the report with the data saved in the report file (one row per line, values
    /// separated by ';').
    /// </summary>
    public class Table : ISCRTable
    {
        public string Name { get; set; }
        public string Alias { get; set; }
        public string QualifiedName { get; set; }
        public Fields DataFields { get; private set; }
        internal List<string[]> Rows { get; private set; }

        internal static Table Load(XElement e)
        {
            Table t = new Table { Name = (string)e.Attribute("Name"), DataFields = new Fields(), Rows = new List<string[]>() };
            t.Alias = (string)e.Attribute("Alias") ?? t.Name;
            t.QualifiedName = (string)e.Attribute("QualifiedName") ?? t.Name;
            foreach (string f in ((string)e.Attribute("Fields") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                t.DataFields.items.Add(new Field { Name = f, TableAlias = t.Alias });
            foreach (XElement row in e.Elements("Row"))
                t.Rows.Add(row.Value.Split(';'));
            return t;
        }

        public ISCRTable Clone(bool deepClone)
        {
            return (ISCRTable)MemberwiseClone();
        }
    }

    public class Tables
    {
        internal readonly List<ISCRTable> items = new List<ISCRTable>();
        public int Count { get { return items.Count; } }
        public ISCRTable this[int index] { get { return items[index]; } }
    }

    public class Database
    {
        public Tables Tables { get; private set; }

        internal static Database Load(XElement report)
        {
            Database d = new Database { Tables = new Tables() };
            d.Tables.items.AddRange(report.Elements("Table").Select(Table.Load));
            return d;
        }
    }

    public interface ISCRSort
    {
        CrSortDirectionEnum Direction { get; set; }
        ISCRField SortField { get; set; }
    }

    public class Sort : ISCRSort
    {
        public CrSortDirectionEnum Direction { get; set; }
        public ISCRField SortField { get; set; }
    }

    public class DataDefinition
    {
        public Fields FormulaFields { get; private set; }
        internal List<ISCRSort> Sorts { get; private set; }
        internal string RecordSelectionFormula { get; set; }

        internal static DataDefinition Load(XElement report)
        {
            DataDefinition d = new DataDefinition { FormulaFields = new Fields(), Sorts = new List<ISCRSort>() };
            d.RecordSelectionFormula = (string)report.Element("RecordSelection") ?? "";
            foreach (XElement f in report.Elements("Formula"))
                d.FormulaFields.items.Add(new FormulaField { Name = (string)f.Attribute("Name"), Text = f.Value });
            return d;
        }
    }
}
