/*
 * Exercises the business layer on the deployed workbook: today's time tree and flat tree, the
 * important-task tree, the day list, the task of now, the day-of-week names and the registry Run
 * entry. The builders read the cached list MainFormManager.ttlist, not the workbook, so Change
 * writes through MainFormService and then reloads that list. A task's TimeID is (day − 1) × 48 +
 * slot, and its block is (TimeID − 1) % 48 / 8. The day list puts block k in group k + 1, because
 * group 0 holds the important tasks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;
using TimeHelper.Bll;
using TimeHelper.DAL;
using TimeHelper.Models;

namespace TimeHelper.Tests
{
    [TestClass]
    public class BllTests
    {
        /// <summary>
        /// Changes a task in the workbook, keeping its day and slot, and reloads the list that the views bind.
        /// </summary>
        private static void Change(int timeID, string title, string content, int isImportant)
        {
            // Single() requires exactly one row for the id. The task is read so that its slot and
            // day can be passed back unchanged, because UpdateTimeTable rewrites them too.
            // IsRemind is always saved as 0.
            Timetable task = MainFormService.GetTimeTableList(timeID.ToString()).Single();
            MainFormService.UpdateTimeTable(timeID, title, content, task.Timeslot, task.Dayinweek, 0, isImportant);
            // Without this reload the trees and the list would still show the old title and
            // importance.
            MainFormManager.ttlist = MainFormService.GetTimeTableList(null);
        }

        private static TreeNode Node(TreeNodeCollection nodes, int timeID)
        {
            // Looks through the top level and one level of children. First() throws if no node's
            // Tag is the TimeID text.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => (string)n.Tag == timeID.ToString());
        }

        private static ListView DayList(int day)
        {
            ListView list = new ListView();
            // Adds seven groups, as MainForm does: group 0 for important tasks and groups 1–6 for
            // the blocks.
            for (int g = 0; g < 7; g++)
            {
                list.Groups.Add(new ListViewGroup());
            }
            return EveryDayManager.oListView(list, day);
        }

        [TestMethod]
        public void TodaysTimeTreeMarksTheRunningSlotAndExpandsItsBlock()
        {
            int today = TimeManager.getDayOfWeek();
            int now = MainFormManager.timeIDofNow();
            // On Tuesday at 08:10 the slot is 17, so the TimeID is 48 + 17 = 65, and (65 − 1) / 48
            // + 1 = 2.
            Assert.AreEqual(today, (now - 1) / 48 + 1);
            // For TimeID 65, 64 % 48 = 16 and 16 / 8 = 2, so block 2 is passed as the one to
            // expand.
            TreeView tree = MainFormManager.oTreeviewTime1(new TreeView(), today, (now - 1) % 48 / 8);
            // The 48 slots of the day are spread over the block nodes.
            Assert.AreEqual(48, tree.Nodes.Cast<TreeNode>().Sum(n => n.Nodes.Count));
            TreeNode running = Node(tree.Nodes, now);
            Assert.AreEqual(3, running.ImageIndex);
            Assert.AreEqual(Color.LightSalmon, running.BackColor);
            Assert.IsTrue(running.Parent.IsExpanded);
            // Called without the block argument, no block is expanded.
            Assert.IsFalse(MainFormManager.oTreeviewTime1(new TreeView(), today).Nodes.Cast<TreeNode>().Any(n => n.IsExpanded));
            // The flat tree lists all 48 slots at the top level and still marks the running one.
            TreeView flat = MainFormManager.oTreeviewTimeAllNode(new TreeView(), today);
            Assert.AreEqual(48, flat.Nodes.Count);
            Assert.AreEqual(3, Node(flat.Nodes, now).ImageIndex);
        }

        [TestMethod]
        public void TreeAndDayListSplitTheDayIntoBlocksAtTheEdges()
        {
            TreeView tree = MainFormManager.oTreeviewTime1(new TreeView(), 1);
            ListView list = DayList(1);
            // TimeID % 48 of 8 and 9, 40 and 41, and 0 (48, the day's last slot).
            int[] timeIDs = { 8, 9, 40, 41, 48 };
            // TimeID 8 gives 7 / 8 = 0, and 9 gives 8 / 8 = 1. TimeID 40 gives 39 / 8 = 4, 41
            // gives 40 / 8 = 5, and 48 gives 47 / 8 = 5.
            int[] blocks = { 0, 1, 4, 5, 5 };
            for (int i = 0; i < timeIDs.Length; i++)
            {
                Assert.AreEqual(blocks[i], Node(tree.Nodes, timeIDs[i]).Parent.Index, "tree, TimeID " + timeIDs[i]);
                // Last() is used because an important task also appears earlier, in group 0, and
                // the last copy is the one in its block.
                ListViewItem item = list.Items.Cast<ListViewItem>().Last(it => (string)it.Tag == timeIDs[i].ToString());
                Assert.AreEqual(blocks[i] + 1, list.Groups.IndexOf(item.Group), "list, TimeID " + timeIDs[i]);
            }
        }

        [TestMethod]
        public void ImportantTreeListsTheDaysImportantTasksThenAdd()
        {
            // TimeID 60 is day 2, since (60 − 1) / 48 + 1 = 2. The task is marked important before
            // the tree is built.
            Change(60, "交报告", "下班前", 1);
            TreeView tree = MainFormManager.oTreeviewTimeImportant(new TreeView(), 2);
            Assert.IsTrue(tree.Nodes.Cast<TreeNode>().Any(n => (string)n.Tag == "60" && n.Text == "交报告"));
            // The neighbouring task, which was not marked, is expected to stay out of the tree.
            Assert.IsFalse(tree.Nodes.Cast<TreeNode>().Any(n => (string)n.Tag == "61"));
            // The tree ends with a node tagged "add" after the tasks.
            Assert.AreEqual("add", tree.Nodes[tree.Nodes.Count - 1].Tag);
        }

        [TestMethod]
        public void DayListShowsAnImportantTaskInGroupZeroAndInItsBlock()
        {
            // TimeID 62 is day 2, slot 14, which is "06:30-07:00". Its block is 61 % 48 / 8 = 1,
            // so the expected group is 2.
            Change(62, "开会", "三楼", 1);
            ListView list = DayList(2);
            ListViewItem[] copies = list.Items.Cast<ListViewItem>().Where(it => (string)it.Tag == "62").ToArray();
            Assert.AreEqual(2, copies.Length);
            Assert.AreEqual(0, list.Groups.IndexOf(copies[0].Group));
            Assert.AreEqual(2, list.Groups.IndexOf(copies[1].Group));
            Assert.AreEqual("06:30-07:00 开会 三楼", string.Join(" ", copies[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
            // Each important task of the day adds a second item. The count comes from ttlist
            // because other tests may have marked other tasks on day 2.
            Assert.AreEqual(48 + MainFormManager.ttlist.Count(t => t.Dayinweek == 2 && t.IsImportant == 1), list.Items.Count);
        }

        [TestMethod]
        public void TaskOfNowAndTimeIDBySlotAndDay()
        {
            int now = MainFormManager.timeIDofNow();
            Change(now, "此刻", "专心", 0);
            Assert.AreEqual("此刻 专心", MainFormManager.timetitleNow() + " " + MainFormManager.timeContentNow());
            string slot = MainFormManager.timeslotNow();
            Assert.AreEqual(now, MainFormManager.getTimeIDBySlotAndweek(TimeManager.getDayOfWeek(), slot));
            // A slot text that is not in the sheet is expected to give 0.
            Assert.AreEqual(0, MainFormManager.getTimeIDBySlotAndweek(TimeManager.getDayOfWeek(), "25:00-25:30"));
        }

        [TestMethod]
        public void DayOfWeekNumbersMondayOneToSundaySevenWithNames()
        {
            // .NET numbers Sunday as 0, so the expected value maps Sunday to 7.
            int today = DateTime.Now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Now.DayOfWeek;
            Assert.AreEqual(today, TimeManager.getDayOfWeek());
            Assert.AreEqual(TimeManager.getDayOfWeekstr(today), TimeManager.getDayOfWeekstr());
            Assert.AreEqual("星期一 星期天", TimeManager.getDayOfWeekstr(1) + " " + TimeManager.getDayOfWeekstr(7));
            // 0 is not a day, so no name is expected.
            Assert.IsNull(TimeManager.getDayOfWeekstr(0));
        }

        [TestMethod]
        public void RunWhenStartAddsAndRemovesTheRunEntry()
        {
            // The entry lives under HKEY_LOCAL_MACHINE. It is written with the given path as the
            // value of the given name, and removed when the first argument is false.
            const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            AutoRun.RunWhenStart(true, "TimeHelperTest", "/opt/th/TimeHelper.exe");
            Assert.AreEqual("/opt/th/TimeHelper.exe", Registry.LocalMachine.OpenSubKey(run).GetValue("TimeHelperTest"));
            AutoRun.RunWhenStart(false, "TimeHelperTest", "/opt/th/TimeHelper.exe");
            Assert.IsNull(Registry.LocalMachine.OpenSubKey(run).GetValue("TimeHelperTest"));
            // Removing an absent entry does nothing.
            AutoRun.RunWhenStart(false, "TimeHelperTest", "/opt/th/TimeHelper.exe");
        }
    }
}
