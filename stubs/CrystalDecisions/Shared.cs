// Stand-in for the report runtime's CrystalDecisions.Shared namespace (export options and the
// enums the wrapper in 011_crvDotNet64 names). The real runtime is a renderer not served by NuGet.
namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        NoFormat = 0,
        CrystalReport = 1,
        Excel = 4,
        PortableDocFormat = 5,
        HTML40 = 7
    }

    public enum ExportDestinationType
    {
        NoDestination = 0,
        DiskFile = 1
    }

    public enum ReportObjectKind
    {
        FieldObject = 1,
        TextObject = 2,
        LineObject = 3,
        BoxObject = 4,
        SubreportObject = 5,
        PictureObject = 7
    }

    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }

    public class ExportOptions
    {
        public ExportFormatType ExportFormatType { get; set; }
        public ExportDestinationType ExportDestinationType { get; set; }
        public object DestinationOptions { get; set; }
    }
}
