/*
 * Adds or removes a named value under the machine-wide Windows Run key, which launches the given
 * path at logon. Started true writes the value and false deletes it.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace TimeHelper.Bll
{
    public class AutoRun
    {
        #region 自动运行
        /// <summary>
        /// 自动运行
        /// </summary>
        /// <param name="Started"></param>
        /// <param name="name"></param>
        /// <param name="path"></param>
        public static void RunWhenStart(bool Started, string name, string path)
        {
            RegistryKey hklm = Registry.LocalMachine;
            // Opening the key sits outside the try blocks, so an error here reaches the caller.
            // Errors from SetValue or DeleteValue, such as deleting a missing name, are swallowed.
            RegistryKey run = hklm.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            if (Started == true)
            {
                try
                {
                    run.SetValue(name, path);
                    hklm.Close();
                }
                catch
                {
                }
            }

            if (Started == false)
            {
                try
                {
                    run.DeleteValue(name);
                    hklm.Close();
                }
                catch
                {
                }
            }
            run.Close();
        }
        #endregion
    }
}
