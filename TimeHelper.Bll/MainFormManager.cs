/*
 * Builds tree views of the shared timetable list and answers questions about the current half-hour
 * slot. Every method reads the static ttlist loaded from MainFormService, so binding methods and
 * lookups see the same in-memory entries. TimeID counts half-hour slots across the week, 48 per
 * day starting Monday. timeIDofNow computes it from the clock and TimeManager.getDayOfWeek, and
 * the tree builders compare against it to highlight the current entry and use TimeID % 48 to sort
 * entries into six bands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TimeHelper.DAL;
using TimeHelper.Models;
using System.Drawing;

namespace TimeHelper.Bll
{
    public class MainFormManager
    {
        /// <summary>
        /// The list is initialized when the class is first touched, and the null argument is passed
        /// straight to the service. Because this is a public static field, whatever list it holds
        /// is what every method here and EveryDayManager read.
        /// </summary>
        public static List<Timetable> ttlist = MainFormService.GetTimeTableList(null);

        #region 树控件绑定

        #region 手记项-重要项
        /// <summary>
        /// 绑定公告(重要项)控件
        /// </summary>
        /// <param name="tvw"></param>
        /// <returns></returns>
        public static TreeView oTreeviewTimeImportant(TreeView tvw, int dayOfweek)
        {
            tvw.Nodes.Clear();
            TreeNode node;
            foreach (Timetable e in ttlist)
            {
                // Only entries of the given weekday with IsImportant equal to 1 become nodes, and
                // each node's Tag holds TimeID as a string.
                if (e.Dayinweek == dayOfweek && e.IsImportant == 1)
                {
                    node = new TreeNode();
                    node.Tag = e.TimeID.ToString();
                    node.Text = e.Title;
                    tvw.Nodes.Add(node);
                }
            }
            // A trailing node tagged "add", with empty white text and image 1, is always appended,
            // even when no entry matches. Callers can tell it apart by its Tag.
            node = new TreeNode();
            node.Tag = "add";
            node.Text = "";
            node.ForeColor = System.Drawing.Color.White;
            node.ImageIndex = 1;
            tvw.Nodes.Add(node);
            return tvw;
        }
        #endregion

        #region 树控件绑定时间段
        /// <summary>
        /// 绑定MainForm 时间树状控件
        /// </summary>
        /// <param name="tvw"></param>
        /// <returns></returns>
        public static TreeView oTreeviewTime1(TreeView tvw, int dayOfweek,int nodeIndex)
        {
            // The six band nodes are recreated on every call. nodeIndex must be 0 to 5, or the
            // final Expand throws.
            tvw.Nodes.Clear();
            //绑定时间段树状表
            tvw.Nodes.Add("午夜");
            tvw.Nodes.Add("清晨");
            tvw.Nodes.Add("上午");
            tvw.Nodes.Add("下午");
            tvw.Nodes.Add("傍晚");
            tvw.Nodes.Add("晚上");
            // The tags are shifted one position from the texts: each node's Tag equals the text of
            // the node after it, wrapping from the last node to the first. Code reading Tag
            // therefore sees a different label from the one shown.
            tvw.Nodes[5].Tag = "午夜";
            tvw.Nodes[0].Tag = "清晨";
            tvw.Nodes[1].Tag = "上午";
            tvw.Nodes[2].Tag = "下午";
            tvw.Nodes[3].Tag = "傍晚";
            tvw.Nodes[4].Tag = "晚上";
            TreeNode t;
            foreach (Timetable e in ttlist)
            {
                if (e.Dayinweek == dayOfweek)
                {

                    t = new TreeNode();
                    t.Tag = e.TimeID.ToString();
                    t.Text = e.Timeslot + "： " + e.Title;
                    if (e.IsImportant == 1)
                    {
                        t.ForeColor = System.Drawing.Color.Red;
                    }

                    // Only on today's weekday does the entry whose TimeID equals the current slot
                    // get image 3 and a salmon background. All other entries get image 2.
                    if (dayOfweek == TimeManager.getDayOfWeek() && e.TimeID == timeIDofNow())
                    {
                        t.ImageIndex = 3;
                        t.BackColor=Color.LightSalmon;
                    }
                    else
                    {
                        t.ImageIndex = 2;
                    }
                    //模糊划分时间段节点
                    if (e.TimeID % 48 <= 8 && e.TimeID % 48 > 0)
                    {
                        // TimeID % 48 selects the band: 1–8 goes to node 0, 9–16 to node 1, and so
                        // on up to 33–40 to node 4, while 41–47 and 0 fall to node 5. Example:
                        // Wednesday 14:40 is TimeID 126, and 126 % 48 = 30, so node 3.
                        tvw.Nodes[0].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 16 && e.TimeID % 48 > 0)
                    {
                        tvw.Nodes[1].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 24 && e.TimeID % 48 > 0)
                    {
                        tvw.Nodes[2].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 32 && e.TimeID % 48 > 0)
                    {
                        tvw.Nodes[3].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 40 && e.TimeID % 48 > 0)
                    {
                        tvw.Nodes[4].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 48)
                    {
                        tvw.Nodes[5].Nodes.Add(t);
                    }
                }
            }
            //树状图展开节点
            tvw.Nodes[nodeIndex].Expand();
            return tvw;
        }

        /// <summary>
        /// Flat variant with one top-level node per entry of the day and the content appended in
        /// parentheses. It keeps the same red marking and current-slot highlight but has no band
        /// nodes.
        /// </summary>
        public static TreeView oTreeviewTimeAllNode(TreeView tvw, int dayOfweek)
        {
            tvw.Nodes.Clear();
            TreeNode t;
            foreach (Timetable e in ttlist)
            {
                if (e.Dayinweek == dayOfweek)
                {

                    t = new TreeNode();
                    t.Tag = e.TimeID.ToString();
                    t.Text = e.Timeslot + "： " + e.Title + "    (" + e.Content + ")";
                    if (e.IsImportant == 1)
                    {
                        t.ForeColor = System.Drawing.Color.Red;
                    }

                    if (dayOfweek == TimeManager.getDayOfWeek() && e.TimeID == timeIDofNow())
                    {
                        t.ImageIndex = 3;
                            t.BackColor = Color.LightSalmon;
                        }
                    else
                    {
                        t.ImageIndex = 2;
                    }
                    tvw.Nodes.Add(t);
                }
            }
            return tvw;
        }
        /// <summary>
        /// 绑定MainForm 时间树状控件
        /// </summary>
        /// <param name="tvw"></param>
        /// <returns></returns>
        public static TreeView oTreeviewTime1(TreeView tvw, int dayOfweek)
        {
            // Same as the overload above, except that no band node is expanded.
            tvw.Nodes.Clear();
            //绑定时间段树状表
            tvw.Nodes.Add("午夜");
            tvw.Nodes.Add("清晨");
            tvw.Nodes.Add("上午");
            tvw.Nodes.Add("下午");
            tvw.Nodes.Add("傍晚");
            tvw.Nodes.Add("晚上");
            tvw.Nodes[5].Tag = "午夜";
            tvw.Nodes[0].Tag = "清晨";
            tvw.Nodes[1].Tag = "上午";
            tvw.Nodes[2].Tag = "下午";
            tvw.Nodes[3].Tag = "傍晚";
            tvw.Nodes[4].Tag = "晚上";
            TreeNode t;
            foreach (Timetable e in ttlist)
            {
                if (e.Dayinweek == dayOfweek)
                {

                    t = new TreeNode();
                    t.Tag = e.TimeID.ToString();
                    t.Text = e.Timeslot + "： " + e.Title;
                    if (e.IsImportant == 1)
                    {
                        t.ForeColor = System.Drawing.Color.Red;
                    }

                    if (dayOfweek == TimeManager.getDayOfWeek() && e.TimeID == timeIDofNow())
                    {
                        t.ImageIndex = 3;
                        t.BackColor = Color.LightSalmon;
                    }
                    else
                    {
                        t.ImageIndex = 2;
                    }
                    //模糊划分时间段节点
                    if (e.TimeID % 48 <= 8 && e.TimeID % 48 > 0)
                    {
                        tvw.Nodes[0].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 16 && e.TimeID % 48 > 0)
                    {
                        tvw.Nodes[1].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 24 && e.TimeID % 48 > 0)
                    {
                        tvw.Nodes[2].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 32 && e.TimeID % 48 > 0)
                    {
                        tvw.Nodes[3].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 40 && e.TimeID % 48 > 0)
                    {
                        tvw.Nodes[4].Nodes.Add(t);
                    }
                    else if (e.TimeID % 48 <= 48)
                    {
                        tvw.Nodes[5].Nodes.Add(t);
                    }
                }
            }
            return tvw;
        }
        #endregion
        /// <summary>
        /// 当前时间timeID
        /// </summary>
        /// <returns></returns>
        public static int timeIDofNow()
        {
            // The slot number is hour × 2 plus 1 for minutes 0–29 or plus 2 for minutes 30–59,
            // offset by 48 per weekday after Monday. Example: Tuesday 10:15 gives 20 + 1 + 48 =
            // 69. Sunday 23:45 gives 46 + 2 + 288 = 336, the largest value.
            int timeid = 0;
            if (DateTime.Now.Minute < 30)
            {
                timeid = DateTime.Now.Hour * 2 + 1+48*(TimeManager.getDayOfWeek()-1);
            }
            else
            {
                timeid = DateTime.Now.Hour * 2 +2+ 48 * (TimeManager.getDayOfWeek()-1);
            }
           return timeid;
        }
        /// <summary>
        /// 当前时间timetitle
        /// </summary>
        /// <returns></returns>
        public static string timetitleNow()
        {
            // Returns the title of the first entry whose TimeID matches the current slot, or null
            // when no such entry exists.
            int timeid = MainFormManager.timeIDofNow();
            string title=null;
            foreach (Timetable e in ttlist)
            {
                if (e.TimeID == timeid)
                {
                    
                    title = e.Title;
                    break;
                }
            }
            return title;
           
        }
        /// <summary>
        /// 当前时间timeslot
        /// </summary>
        /// <returns></returns>
        public static string timeslotNow()
        {
            // Same lookup as timetitleNow, but it returns the slot label, or null when nothing
            // matches.
            int timeid = MainFormManager.timeIDofNow();
            string timeslot = null;
            foreach (Timetable e in ttlist)
            {
                if (e.TimeID == timeid)
                {

                    timeslot = e.Timeslot;
                    break;
                }
            }
            return timeslot;
        }
        /// <summary>
        /// 按星期和时间段取timeID
        /// </summary>
        /// <returns></returns>
        public static int getTimeIDBySlotAndweek(int dayofweek,string timeslot)
        {
            // Zero is returned when no entry has this weekday and an exactly equal Timeslot
            // string. timeIDofNow never yields zero.
            int timeid = 0;
            foreach (Timetable e in ttlist)
            {
                if (e.Dayinweek == dayofweek && e.Timeslot == timeslot)
                {

                    timeid = e.TimeID;
                    break;
                }
            }
            return timeid;
        }
        /// <summary>
        /// 当前时间的主任务
        /// </summary>
        /// <returns></returns>
        public static string timeContentNow()
        {
            // Same lookup again, returning the entry's Content, or null when no entry covers the
            // current slot.
            int timeid = MainFormManager.timeIDofNow();
            string content = null;
            foreach (Timetable e in ttlist)
            {
                if (e.TimeID == timeid)
                {

                    content = e.Content;
                    break;
                }
            }
            return content;

        }
        #endregion
    }
}
