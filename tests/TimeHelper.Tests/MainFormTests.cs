/*
 * Replays the first-start sequence against a freshly initialised database, then checks that
 * autorun was registered under the machine-wide Run key and that a new MainForm marks the current
 * time slot in its title, trees, list and label; the finally block removes the autorun entry
 * again.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;
using TimeHelper.Bll;
using TimeHelper.DAL;

namespace TimeHelper.Tests
{
    [TestClass]
    public class MainFormTests
    {
        [TestMethod]
        public void FirstStartTurnsAutoRunOnAndShowsTodaysTasks()
        {
            // A fresh database, as on the first start; then Program's start-up calls.
            DatabaseSetup.IntializeAssembly(null);
            MainFormManager.ttlist = MainFormService.GetTimeTableList(null);
            ClientServer.FirstRunDb();
            // A zero first-run flag triggers the first-run setup, which the test name expects to
            // switch autorun on.
            if (ClientServer.GetClientIsFirstRun() == 0)
            {
                ClientServer.FirstRunAndAutoRun();
            }
            // Autorun is requested only when the stored flag is exactly 1.
            AutoRun.RunWhenStart(ClientServer.GetClientAotuRun() == 1, "TimeHelper", Application.ExecutablePath);
            try
            {
                Assert.AreEqual(Application.ExecutablePath, Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").GetValue("TimeHelper"));
                MainForm form = new MainForm();
                StringAssert.Contains(form.Text, TimeManager.getDayOfWeekstr() + " 1.0");
                int now = MainFormManager.timeIDofNow();
                TreeView[] trees = form.Controls.OfType<TreeView>().ToArray();
                // Single throws unless exactly one second-level node of the first tree carries the
                // current slot ID as its tag.
                TreeNode running = trees[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => (string)n.Tag == now.ToString());
                Assert.IsTrue(running.Parent.IsExpanded);
                Assert.AreEqual("add", trees[1].Nodes[trees[1].Nodes.Count - 1].Tag);
                ListView dayList = form.Controls.OfType<ListView>().Single();
                Assert.AreEqual("Title " + now, dayList.Items.Cast<ListViewItem>().Single(it => (string)it.Tag == now.ToString()).SubItems[1].Text);
                StringAssert.Contains(form.Controls.OfType<Label>().First().Text, "Title " + now);
            }
            finally
            {
                // Runs even when an assertion fails, so the machine keeps no autorun entry.
                AutoRun.RunWhenStart(false, "TimeHelper", Application.ExecutablePath);
            }
        }
    }
}
