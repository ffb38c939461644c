// SKELETON (to be replaced by issue 6)
using System.Windows.Forms;
namespace HRV_alpha
{
    public class Form2 : Form
    {
        public RRPainter rrp;
        public ToolStripMenuItem tspMenuButterworth, option1, option2, menu_open;
        public ToolStripButton openHRV;
        public bool isHRVfile;
        public string iwindowsType = "hamming";
        public decimal ana_windowlen = 256;
        public string strInterType = "Spline";
        public Form2() { }
        public Form2(string path, string checkId, ref bool flag) { }
        public void display_timedomain() { }
        public void display_FDomain() { }
        public void view_report() { }
    }
}
