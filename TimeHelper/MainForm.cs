using System.Linq;
using System.Windows.Forms;
using TimeHelper.Bll;
using TimeHelper.DAL;

namespace TimeHelper
{
    /// <summary>
    /// 主窗体: today's time tree, important tasks and day list, the task of now and the ads.
    /// </summary>
    public class MainForm : Form
    {
        public MainForm()
        {
            int today = TimeManager.getDayOfWeek();
            Text = "TimeHelper " + TimeManager.getDayOfWeekstr() + " " + ClientServer.GetClientVersion();
            Width = 960;
            Height = 640;

            ListView dayList = new ListView { Dock = DockStyle.Fill, View = View.Details };
            dayList.Columns.Add("时间段", 100);
            dayList.Columns.Add("标题", 160);
            dayList.Columns.Add("内容", 240);
            foreach (string group in new[] { "重要", "午夜", "清晨", "上午", "下午", "傍晚", "晚上" })
            {
                dayList.Groups.Add(new ListViewGroup(group));
            }
            EveryDayManager.oListView(dayList, today);

            TreeView timeTree = new TreeView { Dock = DockStyle.Left, Width = 260 };
            // The block of the running slot: TimeID % 48 of 1–8 is block 0, and so on in steps of
            // eight; 41–47 and 0 are block 5.
            MainFormManager.oTreeviewTime1(timeTree, today, (MainFormManager.timeIDofNow() - 1) % 48 / 8);
            TreeView importantTree = new TreeView { Dock = DockStyle.Right, Width = 200 };
            MainFormManager.oTreeviewTimeImportant(importantTree, today);

            Label now = new Label { Dock = DockStyle.Top, Text = MainFormManager.timeslotNow() + "  " + MainFormManager.timetitleNow() + "  " + MainFormManager.timeContentNow() };
            AdManager.FetchAds();
            AdManager.GetAds();
            Label ads = new Label { Dock = DockStyle.Bottom, Text = string.Join("  |  ", AdManager.Ads.Values.Select(ad => ad.Title)) };
            Controls.AddRange(new Control[] { dayList, timeTree, importantTree, now, ads });
        }
    }
}
