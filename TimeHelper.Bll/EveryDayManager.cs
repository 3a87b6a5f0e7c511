/*
 * Fills a ListView with the shared timetable entries for one weekday and places each entry in a
 * list-view group. The view must already hold at least seven groups. Group 0 collects important
 * entries, and groups 1 to 6 are time bands picked from TimeID.
 */
using System.Windows.Forms;
using System.Drawing;
using TimeHelper.Models;

namespace TimeHelper.Bll
{
    public class EveryDayManager
    {
        /// <summary>
        /// 绑定EveryDayLogForm 每日道控件
        /// </summary>
        /// <param name="lvw"></param>    控件ID
        /// <param name="dayOfweek">星期</param>    
        /// <returns></returns>
        public static ListView oListView(ListView lvw, int dayOfweek)
        {
            // Entries come from MainFormManager.ttlist. The columns are slot, title and a silver
            // content subitem.
            lvw.Items.Clear();
            ListViewItem item;
            ListViewItem.ListViewSubItem sub;
            foreach (Timetable e in MainFormManager.ttlist)
            {
                if (e.Dayinweek == dayOfweek)
                {
                    item = new ListViewItem();
                    item.Tag = e.TimeID.ToString();
                    item.Text = e.Timeslot;
                    item.Name = e.Timeslot;
                    item.SubItems.Add(e.Title);
                    sub = new ListViewItem.ListViewSubItem();
                    sub.Text = e.Content;
                    sub.ForeColor = Color.Silver;
                    item.SubItems.Add(sub);
                    // Entries with IsImportant 1 are added here and again by the block below. They
                    // therefore appear twice: once in group 0 and once in their time band.
                    if (e.IsImportant == 1)
                    {
                        item.Group = lvw.Groups[0];
                        lvw.Items.Add(item);
                    }
                }
                if (e.Dayinweek == dayOfweek)
                {
                    item = new ListViewItem();
                    item.Tag = e.TimeID.ToString();
                    item.Text = e.Timeslot;
                    item.Name = e.Timeslot;
                    item.SubItems.Add(e.Title);
                    sub = new ListViewItem.ListViewSubItem();
                    sub.Text = e.Content;
                    sub.ForeColor = Color.Silver;
                    item.SubItems.Add(sub);
                    lvw.Items.Add(item);

                    // TimeID % 48 gives the half-hour slot within the day. Ranges 1–8, 9–16,
                    // 17–24, 25–32 and 33–40 map to groups 1 to 5, and 41–47 plus 0, the day's
                    // last slot, map to group 6. Example: TimeID 69 gives 21, so group 3.
                    if (e.TimeID % 48 <= 8 && e.TimeID % 48 > 0)
                    {
                        item.Group = lvw.Groups[1];
                    }
                    else if (e.TimeID % 48 <= 16 && e.TimeID % 48 > 0)
                    {
                        item.Group = lvw.Groups[2];
                    }
                    else if (e.TimeID % 48 <= 24 && e.TimeID % 48 > 0)
                    {
                        item.Group = lvw.Groups[3];
                    }
                    else if (e.TimeID % 48 <= 32 && e.TimeID % 48 > 0)
                    {
                        item.Group = lvw.Groups[4];
                    }
                    else if (e.TimeID % 48 <= 40 && e.TimeID % 48 > 0)
                    {
                        item.Group = lvw.Groups[5];
                    }
                    else if (e.TimeID % 48 <= 48)
                    {
                        item.Group = lvw.Groups[6];
                    }
                }
            }
            return lvw;
        }
    }
}
