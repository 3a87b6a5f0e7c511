/*
 * Reads and writes the client's setting flags, which are columns of the ClientInfo worksheet in an
 * Excel workbook reached through DBHelper. It also puts that workbook in place on first run. Each
 * getter fetches one cell through OGetExecuteScalar, and each updater sends one UPDATE through
 * oExecuteNonQuery. FirstRunDb copies the workbook into the per-user application data folder that
 * DBHelper.filePath points to, so it must run before any other call here can open the file.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using TimeHelper.Models;
using System.IO;

namespace TimeHelper.DAL
{
    public class ClientServer
    {
        /// <summary>
        /// 获得客户端是否开机启动
        /// </summary>
        /// <returns></returns>
        public static int GetClientAotuRun()
        {
            string Constr = "select [AotuRun] from [ClientInfo$]";
            object IsAotuRun = DBHelper.OGetExecuteScalar(Constr, System.Data.CommandType.Text);
            // OGetExecuteScalar returns the first column of the first row as text, so only the
            // first row's value is read. A blank cell arrives as an empty string, which
            // Convert.ToInt32 rejects with a FormatException, while "1" becomes 1.
            return Convert.ToInt32(IsAotuRun);
        }
        /// <summary>
        /// 获得客户端是否提醒
        /// </summary>
        /// <returns></returns>
        public static int GetClientIsRemind()
        {
            string Constr = "select [CloseRemind] from [ClientInfo$]";
            object IsRemind = DBHelper.OGetExecuteScalar(Constr, System.Data.CommandType.Text);
            return Convert.ToInt32(IsRemind);
        }
        /// <summary>
        /// 获得客户端是否播放提醒音乐
        /// </summary>
        /// <returns></returns>
        public static int GetClientIsRemindMusic()
        {
            string Constr = "select [CloseRemindMusic] from [ClientInfo$]";
            object IsRemindMusic = DBHelper.OGetExecuteScalar(Constr, System.Data.CommandType.Text);
            return Convert.ToInt32(IsRemindMusic);
        }
        /// <summary>
        /// 获得第一次运行的标记
        /// </summary>
        public static int GetClientIsFirstRun()
        {
            string Constr = "select [IsFirstRun] from [ClientInfo$]";
            object IsFirstRun = DBHelper.OGetExecuteScalar(Constr, System.Data.CommandType.Text);
            return Convert.ToInt32(IsFirstRun);
        }
        /// <summary>
        /// 更新客户端无事件参数
        /// </summary>
        /// <param name="CloseRemind"></param>
        /// <param name="CloseRemindMusic"></param>
        /// <param name="AotuRun"></param>
        public static void UpdateClient(int CloseRemind, int CloseRemindMusic, int AotuRun)
        {
            // There is no WHERE clause, so every data row of the sheet gets the three values. Each
            // int is written into the SQL text: for example, (1,0,1) gives
            // [CloseRemind]=1,[CloseRemindMusic]=0,[AotuRun]=1.
            string Constr = string.Format("update [ClientInfo$] set [CloseRemind]={0},[CloseRemindMusic]={1},[AotuRun]={2}", CloseRemind, CloseRemindMusic, AotuRun);
            DBHelper.oExecuteNonQuery(Constr, System.Data.CommandType.Text);
        }  
        /// <summary>
        /// 在第一次运行时，把db文件拷贝到指定目录
        /// </summary>
        public static void FirstRunDb()
        {
            //去系统调用对应文件所在文件夹
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);//获得当前用户目录
            //判断db文件是否存在
            bool ishaveFile = File.Exists(path + "\\drarolin\\db.xls");
            // The copy runs only when the file is absent, so a workbook already holding the user's
            // data is never replaced by the one shipped beside the executable.
            if (!ishaveFile)
            {
                //如果第一次安装的话，存放位置可能不存在
                if (!Directory.Exists(path + "\\drarolin"))
                {//文件路径不存在时，重新创建
                    Directory.CreateDirectory(path + "\\drarolin");
                }
                //复制
                File.Copy(Application.StartupPath + "\\db.xls", path + "\\drarolin\\db.xls");
            }
        }
        /// <summary>
        /// 第一次运行，并自动运行。
        /// </summary>
        public static void FirstRunAndAutoRun()
        {
            // Like UpdateClient, this touches every row of the sheet. FirstRun below sets only the
            // first-run flag and leaves [AotuRun] unchanged.
            string Constr = "update [ClientInfo$] set [AotuRun]=1,[IsFirstRun]=1";
            DBHelper.oExecuteNonQuery(Constr, System.Data.CommandType.Text);
        }
        /// <summary>
        /// 更新第一次运行
        /// </summary>
        public static void FirstRun()
        {
            string Constr = "update [ClientInfo$] set [IsFirstRun]=1";
            DBHelper.oExecuteNonQuery(Constr, System.Data.CommandType.Text);
        }
        /// <summary>
        /// 获得客户端版本
        /// </summary>
        /// <returns></returns>
        public static string GetClientVersion()
        {
            string Constr = "select [ClientVersion] from [ClientInfo$]";
            // The cell text is returned as it is, with no conversion.
            return DBHelper.OGetExecuteScalar(Constr, System.Data.CommandType.Text);
        }
    }
}
