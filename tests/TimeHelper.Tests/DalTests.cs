/*
 * Tests the data layer against the workbook at DBHelper.filePath, which the test setup deploys and
 * fills with generated text. The tests cover reads of all tasks or one, updates, the slot lookup,
 * the client settings and the first-run copy of the shipped db.xls. Tests that damage or delete
 * the workbook first save it as a ".kept" copy and copy it back, so that the tests after them see
 * the same data.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using TimeHelper.DAL;
using TimeHelper.Models;

namespace TimeHelper.Tests
{
    [TestClass]
    public class DalTests
    {
        [TestMethod]
        public void DatabaseSetupDeploysAndFillsTheTimetable()
        {
            // Expects the generated data to leave no task with an empty Title or Content.
            Assert.IsTrue(MainFormService.GetTimeTableList(null).TrueForAll(t => t.Title != "" && t.Content != ""));
        }

        [TestMethod]
        public void GetTimeTableListReadsAllOrOneTask()
        {
            // A task with an empty IsRemind cell fails the read, which must still free the connection.
            string kept = DBHelper.filePath + ".kept";
            // The copy lets the damaged workbook be restored after the failing read.
            File.Copy(DBHelper.filePath, kept, true);
            HSSFWorkbook book;
            using (FileStream file = File.OpenRead(kept))
            {
                book = new HSSFWorkbook(file);
            }
            ISheet sheet = book.GetSheet("TimeTables");
            // Row 30 is the thirtieth task under the header row. Its IsRemind cell, whose column
            // is found by header name, becomes empty text.
            sheet.GetRow(30).GetCell(sheet.GetRow(0).Cells.FindIndex(c => c.StringCellValue == "IsRemind")).SetCellValue("");
            using (FileStream file = File.Create(DBHelper.filePath))
            {
                book.Write(file);
            }
            Assert.ThrowsException<FormatException>(() => MainFormService.GetTimeTableList(null));
            // The kept copy is restored before the next read, which would otherwise hit the empty
            // cell again.
            File.Copy(kept, DBHelper.filePath, true);
            // 336 is 7 days of 48 slots.
            Assert.AreEqual(336, MainFormService.GetTimeTableList(null).Count);
            // Slot 17 of day 1 is 08:00-08:30. "Title 17" is the generated text for the Title
            // column in sheet row 17.
            Timetable task = MainFormService.GetTimeTableList("17").Single();
            Assert.AreEqual(17, task.TimeID);
            Assert.AreEqual(1, task.Dayinweek);
            Assert.AreEqual("08:00-08:30", task.Timeslot);
            Assert.AreEqual("Title 17", task.Title);
        }

        [TestMethod]
        public void UpdateTimeTableChangesOneTaskAndCountsNoneForAMissingId()
        {
            // A return of 1 counts the one changed row. The arguments are title, content, slot,
            // day, IsRemind and IsImportant, in the order the assert reads them back.
            Assert.AreEqual(1, MainFormService.UpdateTimeTable(20, "写周报", "第一节", "09:30-10:00", 1, 1, 0));
            Timetable task = MainFormService.GetTimeTableList("20").Single();
            Assert.AreEqual("写周报|第一节|09:30-10:00|1|1|0", string.Join("|", task.Title, task.Content, task.Timeslot, task.Dayinweek, task.IsRemind, task.IsImportant));
            // The next task must keep its generated title.
            Assert.AreEqual("Title 21", MainFormService.GetTimeTableList("21").Single().Title);
            // No row has id 999, so no row is changed.
            Assert.AreEqual(0, MainFormService.UpdateTimeTable(999, "x", "y", "00:00-00:30", 1, 0, 0));
        }

        [TestMethod]
        public void GetImportantTimeIdByTimeSlotFindsTheSlotOfTheDay()
        {
            // Day 3 at 08:00-08:30 gives (3 − 1) × 48 + 17 = 113.
            Assert.AreEqual(113, MainFormService.GetImportantTimeIdByTimeSlot("08:00-08:30", 3));
        }

        [TestMethod]
        public void ClientSettingsAreReadAndSaved()
        {
            Assert.AreEqual("1.0", ClientServer.GetClientVersion());
            // UpdateClient's three values come back as IsRemind, IsRemindMusic and AotuRun, in
            // that order.
            ClientServer.UpdateClient(1, 2, 3);
            Assert.AreEqual("1 2 3", ClientServer.GetClientIsRemind() + " " + ClientServer.GetClientIsRemindMusic() + " " + ClientServer.GetClientAotuRun());
            ClientServer.FirstRun();
            Assert.AreEqual(1, ClientServer.GetClientIsFirstRun());
            // AotuRun was 3 just before this call, so reading 1 shows that FirstRunAndAutoRun
            // writes it.
            ClientServer.FirstRunAndAutoRun();
            Assert.AreEqual(1, ClientServer.GetClientAotuRun());
        }

        [TestMethod]
        public void FirstRunDbCopiesTheShippedFileOnlyWhenMissing()
        {
            // The shipped workbook sits next to the test binaries.
            string shipped = Path.Combine(Application.StartupPath, "db.xls");
            string kept = DBHelper.filePath + ".kept";
            File.Copy(DBHelper.filePath, kept, true);
            try
            {
                // With the workbook present, FirstRunDb must leave it byte for byte unchanged.
                ClientServer.FirstRunDb();
                CollectionAssert.AreEqual(File.ReadAllBytes(kept), File.ReadAllBytes(DBHelper.filePath));
                File.Delete(DBHelper.filePath);
                // Once the workbook is deleted, FirstRunDb is expected to copy the shipped file
                // into place.
                ClientServer.FirstRunDb();
                CollectionAssert.AreEqual(File.ReadAllBytes(shipped), File.ReadAllBytes(DBHelper.filePath));
            }
            finally
            {
                // Restoring the kept copy lets the tests after this one keep the generated data.
                File.Copy(kept, DBHelper.filePath, true);
            }
        }
    }
}
