// Stand-in for the report runtime's CrystalDecisions.ReportAppServer namespace: the client
// document of a report and of each of its subreports. The real runtime is a renderer not served
// by NuGet.
using System.Linq;
using System.Xml.Linq;
using CrystalDecisions.ReportAppServer.Controllers;
using CrystalDecisions.ReportAppServer.DataDefModel;

namespace CrystalDecisions.ReportAppServer
{
    /// <summary>One report or subreport element of the report file: its tables and data definition.</summary>
    public class SubreportClientDocument
    {
        internal SubreportClientDocument(XElement report)
        {
            Name = (string)report.Attribute("Name");
            DatabaseController = new DatabaseController(DataDefModel.Database.Load(report));
            DataDefController = new DataDefController(DataDefModel.DataDefinition.Load(report), DatabaseController.Database);
        }

        public string Name { get; private set; }
        public DatabaseController DatabaseController { get; private set; }
        public DataDefController DataDefController { get; private set; }
    }

    /// <summary>The main report; its subreports are the Subreport elements found in its sections.</summary>
    public class ReportClientDocumentWrapper : SubreportClientDocument
    {
        internal ReportClientDocumentWrapper(XElement report) : base(report)
        {
            SubreportController = new SubreportController(report.Descendants("Subreport")
                .Select(e => new SubreportClientDocument(e)).ToDictionary(s => s.Name));
        }

        public Database Database { get { return DatabaseController.Database; } }
        public SubreportController SubreportController { get; private set; }
    }
}
