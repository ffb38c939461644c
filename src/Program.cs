/*
 * Runs the main window's message loop on an STA thread until that window closes.
 */
using System;
using System.Windows.Forms;

namespace HRV_alpha
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new mainForm());
        }
    }
}
