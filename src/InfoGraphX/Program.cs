using System;
using System.Windows.Forms;

namespace InfoGraphX
{
    /// <summary>
    /// The process entry point; STAThread is needed because Windows Forms and drag-and-drop use
    /// COM.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Uses GDI-based text rendering by default; this must be called before the first
            // window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
