// Stand-in for the report runtime's CrystalDecisions.CrystalReports.Engine namespace (the real
// runtime is a renderer not served by NuGet). A report file here is plain XML:
//   <Report>
//     <Table Name="Customer" QualifiedName="dbo.Customer" Fields="Name;City"><Row>Alice;Lyon</Row></Table>
//     <Formula Name="Title">"Customers"</Formula>
//     <RecordSelection>{Customer.City} = 'Lyon'</RecordSelection>
//     <Section Name="Details"><Field Name="Name"/><Subreport Name="Orders">(Table, Formula)</Subreport></Section>
//   </Report>
// Tables carry the data saved with the report. The report is rendered as plain text (formulas and
// the selection formula are shown, not evaluated; rows are ordered by the report's sorts), which
// the viewer shows and every export format writes (HTML wraps it; CrystalReport copies the file).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CrystalDecisions.ReportAppServer;
using CrystalDecisions.Shared;
using Ras = CrystalDecisions.ReportAppServer.DataDefModel;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        private string fileName;

        public ReportDocument()
        {
            ExportOptions = new ExportOptions();
            PrintOptions = new PrintOptions();
        }

        public ReportClientDocumentWrapper ReportClientDocument { get; private set; }
        public DataDefinition DataDefinition { get; private set; }
        public ReportDefinition ReportDefinition { get; private set; }
        public ExportOptions ExportOptions { get; private set; }
        public PrintOptions PrintOptions { get; private set; }

        public bool HasRecords
        {
            get { return ReportClientDocument.Database.Tables.items.Any(t => ((Ras.Table)t).Rows.Count > 0); }
        }

        /// <summary>Throws for a missing or unreadable file.</summary>
        public void Load(string filename)
        {
            XElement report = XDocument.Load(filename).Root;
            fileName = Path.GetFullPath(filename);
            ReportClientDocument = new ReportClientDocumentWrapper(report);
            DataDefinition = new DataDefinition(ReportClientDocument.DataDefController.DataDefinition);
            ReportDefinition = new ReportDefinition(report);
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            if (formatType == ExportFormatType.CrystalReport)
            {
                File.Copy(this.fileName, fileName, true);
            }
            else if (formatType == ExportFormatType.HTML40)
            {
                File.WriteAllText(fileName, "<html><body><pre>" + System.Net.WebUtility.HtmlEncode(Render()) + "</pre></body></html>");
            }
            else
            {
                File.WriteAllText(fileName, Render());
            }
        }

        public void Export(ExportOptions options)
        {
            DiskFileDestinationOptions disk = options.DestinationOptions as DiskFileDestinationOptions;
            if (options.ExportDestinationType != ExportDestinationType.DiskFile || disk == null || string.IsNullOrEmpty(disk.DiskFileName))
            {
                throw new ArgumentException("Export needs a disk file destination with a file name.");
            }
            ExportToDisk(options.ExportFormatType, disk.DiskFileName);
        }

        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            string[] lines = Render().Split('\n');
            using (PrintDocument document = new PrintDocument())
            {
                document.PrinterSettings.PrinterName = PrintOptions.PrinterName;
                document.PrinterSettings.Copies = (short)nCopies;
                document.PrinterSettings.Collate = collated;
                document.PrintPage += (sender, e) =>
                {
                    using (Font font = new Font(FontFamily.GenericMonospace, 9))
                        e.Graphics.DrawString(string.Join("\n", lines), font, Brushes.Black, e.MarginBounds);
                };
                document.Print();
            }
        }

        /// <summary>The plain text the viewer shows and the exports write.</summary>
        public string Render()
        {
            StringBuilder text = new StringBuilder(Path.GetFileName(fileName) + "\n");
            Render(text, ReportClientDocument, "");
            foreach (string name in ReportDefinition.SubreportNames)
            {
                text.Append("\nSubreport " + name + "\n");
                Render(text, ReportClientDocument.SubreportController.GetSubreport(name), "  ");
            }
            return text.ToString();
        }

        private static void Render(StringBuilder text, SubreportClientDocument report, string indent)
        {
            Ras.DataDefinition definition = report.DataDefController.DataDefinition;
            if (!string.IsNullOrEmpty(definition.RecordSelectionFormula))
                text.Append(indent + "Record selection: " + definition.RecordSelectionFormula + "\n");
            foreach (Ras.ISCRSort sort in definition.Sorts)
                text.Append(indent + "Sort: " + sort.SortField.FormulaForm + (sort.Direction == Ras.CrSortDirectionEnum.crSortDirectionAscendingOrder ? " ascending" : " descending") + "\n");
            foreach (Ras.FormulaField formula in definition.FormulaFields.items)
                text.Append(indent + formula.FormulaForm + " = " + formula.Text + "\n");
            foreach (Ras.Table table in report.DatabaseController.Database.Tables.items)
            {
                List<Ras.ISCRField> fields = table.DataFields.items;
                text.Append(indent + table.Alias + " (" + table.QualifiedName + ")\n" + indent + "  " + string.Join(" | ", fields.Select(f => f.Name)) + "\n");
                IEnumerable<string[]> rows = table.Rows.OrderBy(r => 0);
                foreach (Ras.ISCRSort sort in definition.Sorts)
                {
                    int column = fields.FindIndex(f => f.FormulaForm == sort.SortField.FormulaForm);
                    if (column < 0) continue;
                    rows = sort.Direction == Ras.CrSortDirectionEnum.crSortDirectionAscendingOrder
                        ? ((IOrderedEnumerable<string[]>)rows).ThenBy(r => r[column], StringComparer.CurrentCulture)
                        : ((IOrderedEnumerable<string[]>)rows).ThenByDescending(r => r[column], StringComparer.CurrentCulture);
                }
                foreach (string[] row in rows)
                    text.Append(indent + "  " + string.Join(" | ", row) + "\n");
            }
        }
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; }
    }

    /// <summary>The main report's record selection and formulas, over the same data definition the client document changes.</summary>
    public class DataDefinition
    {
        private readonly Ras.DataDefinition definition;

        internal DataDefinition(Ras.DataDefinition definition)
        {
            this.definition = definition;
            FormulaFields = new FormulaFieldDefinitions(definition.FormulaFields);
        }

        public string RecordSelectionFormula
        {
            get { return definition.RecordSelectionFormula; }
            set { definition.RecordSelectionFormula = value; }
        }

        public FormulaFieldDefinitions FormulaFields { get; private set; }
    }

    public class FormulaFieldDefinitions
    {
        private readonly Ras.Fields fields;
        internal FormulaFieldDefinitions(Ras.Fields fields) { this.fields = fields; }

        public int Count { get { return fields.Count; } }

        public FormulaFieldDefinition this[int index]
        {
            get { return new FormulaFieldDefinition((Ras.FormulaField)fields[index]); }
        }

        public FormulaFieldDefinition this[string name]
        {
            get
            {
                int index = fields.Find(name, Ras.CrFieldDisplayNameTypeEnum.crFieldDisplayNameName, Ras.CeLocale.ceLocaleUserDefault);
                if (index < 0) throw new IndexOutOfRangeException("Invalid field name: " + name);
                return this[index];
            }
        }
    }

    public class FormulaFieldDefinition
    {
        private readonly Ras.FormulaField formula;
        internal FormulaFieldDefinition(Ras.FormulaField formula) { this.formula = formula; }

        public string Name { get { return formula.Name; } }
        public string Text { get { return formula.Text; } set { formula.Text = value; } }
    }

    public class ReportDefinition
    {
        internal ReportDefinition(XElement report)
        {
            Sections = new Sections(report.Elements("Section").Select(s => new Section(s)).ToList());
            SubreportNames = report.Descendants("Subreport").Select(s => (string)s.Attribute("Name")).ToList();
        }

        public Sections Sections { get; private set; }
        internal List<string> SubreportNames { get; private set; }
    }

    public class Sections
    {
        private readonly List<Section> items;
        internal Sections(List<Section> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public Section this[int index] { get { return items[index]; } }
    }

    public class Section
    {
        internal Section(XElement section)
        {
            Name = (string)section.Attribute("Name");
            ReportObjects = new ReportObjects(section.Elements().Select(e => e.Name.LocalName == "Subreport"
                ? new SubreportObject((string)e.Attribute("Name"))
                : new ReportObject((ReportObjectKind)Enum.Parse(typeof(ReportObjectKind), e.Name.LocalName + "Object"), (string)e.Attribute("Name"))).ToList());
        }

        public string Name { get; private set; }
        public ReportObjects ReportObjects { get; private set; }
    }

    public class ReportObjects
    {
        private readonly List<ReportObject> items;
        internal ReportObjects(List<ReportObject> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public ReportObject this[int index] { get { return items[index]; } }
    }

    public class ReportObject
    {
        internal ReportObject(ReportObjectKind kind, string name) { Kind = kind; Name = name; }
        public ReportObjectKind Kind { get; private set; }
        public string Name { get; private set; }
    }

    public class SubreportObject : ReportObject
    {
        internal SubreportObject(string name) : base(ReportObjectKind.SubreportObject, name) { SubreportName = name; }
        public string SubreportName { get; private set; }
    }
}
