// Opens the example report through the wrapper, sets a formula and the selection/sort, and previews it.
// Run from 011_crvDotNet64/bin/Debug: xvfb-run -a csharp -r:crvDotNet64.dll -r:CrystalDecisions.dll -r:System.Windows.Forms ../../example/Preview.csx
var report = new CrystalDesignRunTimeDotNet64.Application().OpenReport("../../example/Customers.rpt");
report.FormulaFields().GetItemByName("Title").Text = "\"French customers\"";
report.SQLQueryString = "{Customer.Country} = 'FR'~{Customer.Name} asc";
new crvDotNet64.Viewer().Preview(report, "Customers");
