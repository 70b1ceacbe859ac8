/*
 * Starts the application on an STA thread with visual styles and GDI+ text rendering off, then
 * runs the icon form until it closes.
 */
using System;
using System.Windows.Forms;

namespace IconChangeTool
{
    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new IconChangeForm());
        }
    }
}
