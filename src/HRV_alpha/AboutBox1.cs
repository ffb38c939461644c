// SKELETON (to be replaced by issue 8)
using System.Windows.Forms;
namespace HRV_alpha
{
    public class AboutBox1 : Form
    {
    }
}
