/*
 * Shows a wrapped report modally: Preview sets the title, binds the ReportDocument to the viewer
 * control, and blocks until the window closes.
 */
using System.Windows.Forms;

namespace crvDotNet64
{
    public partial class Viewer : Form
    {
        public Viewer()
        {
            InitializeComponent();
        }
        public void Preview(CrystalDesignRunTimeDotNet64.Application.MyReport rpt,string Title)
        {
            this.Text = Title;
            this.crystalReportViewer.ReportSource = rpt.GetReportDocument();
            this.ShowDialog();
        }
    }
}
