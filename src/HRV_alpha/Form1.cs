// SKELETON (to be replaced by issue 4)
using System.Windows.Forms;
namespace HRV_alpha
{
    public class Form1 : Form
    {
        public Form1(mainForm parent, string[] info, string title) { }
    }
}
