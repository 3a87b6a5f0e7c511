/*
 * Checks how AdManager.FetchAds and GetAds fill AdManager.Ads, which the tests read through its
 * mark keys. The first test runs AdServer.exe on the port named by the default proxy and expects
 * the served list. The second test runs with no server and expects FetchAds to write no file, so
 * that GetAds loads a shipped list. The third test writes AdManager.filePath itself to show that a
 * repeated mark does not stop loading. The tests share that path, so a test that writes the file
 * deletes it afterwards.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TimeHelper.Bll;

namespace TimeHelper.Tests
{
    [TestClass]
    public class AdTests
    {
        /// <summary>
        /// Keys are sorted so that the asserts do not depend on the dictionary's order.
        /// </summary>
        private static string Marks()
        {
            return string.Join(" ", AdManager.Ads.Keys.OrderBy(k => k));
        }

        [TestMethod]
        public void GetAdsLoadsTheListThatFetchAdsDownloaded()
        {
            // The App.config's default proxy points at this port.
            Process server = Process.Start(new ProcessStartInfo("mono", "AdServer.exe 8642") { WorkingDirectory = Application.StartupPath, UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // The server prints "Listening on" only after the listener has started, so reading
                // that line keeps FetchAds from connecting too early.
                server.StandardOutput.ReadLine();
                AdManager.FetchAds();
                AdManager.GetAds();
                Assert.AreEqual("pomodoro week-plan", Marks());
            }
            finally
            {
                // Kill and wait so that the server process does not outlive the test and keep port
                // 8642 bound.
                server.Kill();
                server.WaitForExit();
            }
        }

        [TestMethod]
        public void GetAdsFallsBackToTheShippedListWhenTheServerIsUnreachable()
        {
            AdManager.FetchAds();
            // With nothing listening on the proxy port, the download is expected to leave no file
            // behind.
            Assert.IsFalse(File.Exists(AdManager.filePath));
            AdManager.GetAds();
            Assert.AreEqual("help update", Marks());
        }

        [TestMethod]
        public void GetAdsLoadsPastARepeatedMark()
        {
            // The third item repeats mark "a". The expected "a b c" shows that "c", which comes
            // after the repeat, is still loaded.
            File.WriteAllText(AdManager.filePath, "<ads><item><mark>a</mark></item><item><mark>b</mark></item><item><mark>a</mark></item><item><mark>c</mark></item></ads>");
            try
            {
                AdManager.GetAds();
                Assert.AreEqual("a b c", Marks());
            }
            finally
            {
                // Deleting the file stops later tests from loading this list instead of the
                // fallback.
                File.Delete(AdManager.filePath);
            }
        }
    }
}
