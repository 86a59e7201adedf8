/*
 * Starts the Windows Forms application: it turns on visual styles, selects the newer text
 * rendering, and then runs the login form's message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace 主界面
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormLogin());
        }       
    }
}
