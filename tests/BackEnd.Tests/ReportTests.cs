using System;
using System.IO;
using System.Linq;
using CrystalDesignRunTimeDotNet64;
using CrystalDecisions.Shared;
using Xunit;

namespace BackEnd.Tests
{
    // The report wrapper opens a report, sets formulas, selection and sorts, table locations, and exports (stand-in runtime).
    public class ReportTests
    {
        static string NewReport()
        {
            string path = Path.Combine(Path.GetTempPath(), "report" + Guid.NewGuid().ToString("N") + ".rpt");
            File.WriteAllText(path, "<Report>"
                + "<Table Name=\"Customer\" QualifiedName=\"dbo.Customer\" Fields=\"Name;City\"><Row>Bertrand;Lyon</Row><Row>Alvarez;Paris</Row><Row>Aubert;Lyon</Row></Table>"
                + "<Formula Name=\"Title\">\"Customers\"</Formula><Formula Name=\"Count\">Count({Customer.Name})</Formula>"
                + "<Section Name=\"Details\"><Field Name=\"Name\"/><Subreport Name=\"Orders\">"
                + "<Table Name=\"Orders\" QualifiedName=\"dbo.Orders\" Fields=\"Amount\"/><Formula Name=\"Total\">Sum({Orders.Amount})</Formula>"
                + "</Subreport></Section></Report>");
            return path;
        }

        static string[] Export(Application.MyReport report)
        {
            string file = Path.ChangeExtension(Path.GetTempFileName(), ".html");
            Application.MyReport.MyExportOptions options = report.ExportOptions();
            options.DestinationType = ExportDestinationType.DiskFile;
            options.FormatType = 24;
            options.HTMLFileName = file;
            report.Export(false);
            return File.ReadAllLines(file);
        }

        [Fact]
        public void FormulasSelectionAndSortsReachTheExport()
        {
            Application.MyReport report = new Application().OpenReport(NewReport());
            Assert.Equal(2, report.FormulaFields().Count());
            Assert.Equal("Count", report.FormulaFields().Item(2).FormulaFieldName);
            report.FormulaFields().GetItemByName("Title").Text = "\"Lyon customers\"";

            // Subreport formulas go through the controller by name, and through the subreport object of the section.
            Application.MySubReport orders = report.OpenSubReport("Orders");
            orders.FormulaFields().GetItemByName("Total").Text = "Sum({Orders.Amount}) * 2";
            var detail = report.Sections().Item(1).ReportObjects().Item(2);
            Assert.Equal(ReportObjectKind.SubreportObject, detail.Kind());
            Assert.Equal("Sum({Orders.Amount}) * 2", detail.OpenSubreport().FormulaFields().Item(1).Text);

            report.SQLQueryString = "{Customer.City} = 'Lyon'~{Customer.City} asc~{Customer.Name} desc";
            // A field already sorted keeps its place and takes the new direction.
            report.SQLQueryString = "{Customer.City} <> 'Nice'~{Customer.City} desc";

            string[] lines = Export(report);
            Assert.Contains(lines, l => l.Contains("Record selection: {Customer.City} &lt;&gt; &#39;Nice&#39;"));
            Assert.Equal(new[] { "Sort: {Customer.City} descending", "Sort: {Customer.Name} descending" },
                lines.Where(l => l.StartsWith("Sort:")).ToArray());
            Assert.Contains(lines, l => l.Contains("{@Title} = &quot;Lyon customers&quot;"));
            Assert.Contains(lines, l => l.Contains("{@Total} = Sum({Orders.Amount}) * 2"));
            string[] rows = lines.Where(l => l.Contains(" | ") && !l.Contains("Name")).Select(l => l.Trim()).ToArray();
            Assert.Equal(new[] { "Alvarez | Paris", "Bertrand | Lyon", "Aubert | Lyon" }, rows);
        }

        [Fact]
        public void TableLocationsChangeInTheReportAndItsSubreport()
        {
            Application.MyReport report = new Application().OpenReport(NewReport());
            report.Database().Tables().Item(1).Location = "crm.Customer";
            var orders = report.OpenSubReport("Orders").Database().Tables();
            orders.Item(1).SetTableLocation("", "crm.Orders", "");

            Assert.Equal("crm.Customer", report.Database().Tables().Item(1).Location);
            Assert.Equal("crm.Orders", orders.Item(1).Location);
            Assert.Equal("Orders", orders.Item(1).Name);
            Assert.Equal(1, report.PrintingStatus().NumberOfRecordPrinted);
            Assert.Throws<IndexOutOfRangeException>(() => report.SQLQueryString = "~{Customer.Name}");
        }
    }
}
