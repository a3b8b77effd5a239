// Stand-in for the report runtime's CrystalDecisions.Windows.Forms namespace: the viewer control,
// which shows the stand-in rendering of its ReportSource (see Engine.cs) as read-only text. The
// real runtime is a renderer not served by NuGet.
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType
    {
        None = 0,
        GroupTree = 1,
        ParameterPanel = 2
    }

    public class CrystalReportViewer : UserControl
    {
        private readonly TextBox page = new TextBox();
        private object reportSource;

        public CrystalReportViewer()
        {
            page.Multiline = true;
            page.ReadOnly = true;
            page.ScrollBars = ScrollBars.Both;
            page.WordWrap = false;
            page.Dock = DockStyle.Fill;
            page.Font = new Font(FontFamily.GenericMonospace, 9);
            page.GotFocus += (sender, e) => page.Select(0, 0);
            Controls.Add(page);
        }

        public int ActiveViewIndex { get; set; }
        public ToolPanelViewType ToolPanelView { get; set; }

        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                page.Text = value == null ? "" : ((ReportDocument)value).Render().Replace("\n", "\r\n");
            }
        }
    }
}
