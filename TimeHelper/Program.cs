using System;
using System.Windows.Forms;
using TimeHelper.Bll;
using TimeHelper.DAL;

namespace TimeHelper
{
    static class Program
    {
        /// <summary>
        /// 程序入口: puts the database in place, marks the first run and turns auto-run on, keeps the
        /// Run key in step with the setting, then opens the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ClientServer.FirstRunDb();
            if (ClientServer.GetClientIsFirstRun() == 0)
            {
                ClientServer.FirstRunAndAutoRun();
            }
            AutoRun.RunWhenStart(ClientServer.GetClientAotuRun() == 1, "TimeHelper", Application.ExecutablePath);
            Application.Run(new MainForm());
        }
    }
}
