using System;
using System.Windows.Forms;

namespace WelraVia
{
    static class Program
    {
        /// <summary>
        /// Shows the splash on its own thread, then runs the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Splasher.Show(typeof(SplashForm));
            Application.Run(new Form1());
        }
    }
}
