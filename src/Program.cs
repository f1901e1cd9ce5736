/*
 * Runs the main Grafcet editor window on a single-threaded apartment thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace Grafcet_design_v4
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form_Grafcet());
        }
    }
}
