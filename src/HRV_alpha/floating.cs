// SKELETON (to be replaced by issue 6)
using System.Windows.Forms;
namespace HRV_alpha
{
    public class floating : Form
    {
        public floating(Analysis analysis) { }
    }
}
