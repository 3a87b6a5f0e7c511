// Stand-in for Visual Studio's database unit-testing service
// (Microsoft.VisualStudio.TeamSystem.Data.UnitTesting), which no registry serves. It deploys the
// project's database, an .xls workbook, and fills it with generated data. The test project's
// App.config names the files: DatabaseProject, in the test output folder, and DatabaseTarget, in
// the user's application data folder.
using System;
using System.Configuration;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.VisualStudio.TeamSystem.Data.UnitTesting
{
    public class DatabaseTestClass
    {
        public static readonly DatabaseTestService TestService = new DatabaseTestService();
    }

    public class DatabaseTestService
    {
        private static string Target
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ConfigurationManager.AppSettings["DatabaseTarget"]); }
        }

        /// <summary>
        /// Copies the project's database over the deployed one, so that each run starts from it.
        /// </summary>
        public void DeployDatabaseProject()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Target));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DatabaseProject"]), Target, true);
        }

        /// <summary>
        /// Fills each empty cell under a sheet's header row with its column name and row number.
        /// </summary>
        public void GenerateData()
        {
            IWorkbook book;
            using (FileStream file = File.OpenRead(Target))
            {
                book = new HSSFWorkbook(file);
            }
            for (int s = 0; s < book.NumberOfSheets; s++)
            {
                ISheet sheet = book.GetSheetAt(s);
                IRow header = sheet.GetRow(0);
                for (int r = 1; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r) ?? sheet.CreateRow(r);
                    for (int c = 0; c < header.LastCellNum; c++)
                    {
                        ICell cell = row.GetCell(c) ?? row.CreateCell(c);
                        if (cell.ToString() == "")
                        {
                            cell.SetCellValue(header.GetCell(c).StringCellValue + " " + r);
                        }
                    }
                }
            }
            using (FileStream file = File.Create(Target))
            {
                book.Write(file);
            }
        }
    }
}
