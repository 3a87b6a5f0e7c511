// Stand-in for System.Data.OleDb.OleDbCommand of the Jet 4.0 provider's Excel driver, which Mono
// lacks. It runs the statement shapes that the DAL sends on the .xls file through NPOI: a sheet
// [Name$] is a table whose first row holds the column names (HDR=YES), and "?" binds by position.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    /// <summary>
    /// This stub never checks that the connection is open. The real OleDbCommand's Execute methods
    /// throw InvalidOperationException on a closed connection. The stub also reads and writes the
    /// .xls file itself on each call.
    /// </summary>
    public class OleDbCommand
    {
        /// <summary>
        /// Only these statement shapes run here, and anything else throws
        /// InvalidOperationException. The real command passes any SQL text to the provider.
        /// </summary>
        private static readonly Regex SelectStatement = new Regex(@"^\s*select\s+(\*|\[?(?<column>\w+)\]?)\s+from\s+\[(?<sheet>\w+)\$\](\s+where\s+(?<where>.+))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex UpdateStatement = new Regex(@"^\s*update\s+\[(?<sheet>\w+)\$\]\s+set\s+(?<set>.+?)(\s+where\s+(?<where>.+))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        /// <summary>
        /// A condition can only test a column for equality with a number or a "?". Several
        /// conditions can only be joined by AND. Any other condition throws, although the real
        /// driver accepts them.
        /// </summary>
        private static readonly Regex Comparison = new Regex(@"^\s*\[?(?<column>\w+)\]?\s*=\s*(?<value>\?|-?[\d.]+)\s*$");

        private readonly string commandText;
        private readonly OleDbConnection connection;
        private int nextParameter;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
            Parameters = new List<OleDbParameter>();
        }

        /// <summary>
        /// This is a plain List here, not the OleDbParameterCollection of the real class.
        /// </summary>
        public List<OleDbParameter> Parameters { get; private set; }

        /// <summary>
        /// The first column of the first row found, or null when no row matches.
        /// </summary>
        public object ExecuteScalar()
        {
            List<object[]> rows = Select(new List<string>());
            return rows.Count == 0 ? null : rows[0][0];
        }

        /// <summary>
        /// The stub reads every matching row before the reader is returned.
        /// </summary>
        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            List<string> names = new List<string>();
            List<object[]> rows = Select(names);
            return new OleDbDataReader(names, rows, behavior == CommandBehavior.CloseConnection ? connection : null);
        }

        /// <summary>
        /// Runs an update and saves the workbook at once. Returns the count of rows changed.
        /// </summary>
        public int ExecuteNonQuery()
        {
            Match statement = Parse(UpdateStatement);
            IWorkbook book = Load();
            ISheet sheet = book.GetSheet(statement.Groups["sheet"].Value);
            List<string> header = Header(sheet);
            nextParameter = 0;
            List<KeyValuePair<int, object>> sets = Comparisons(statement.Groups["set"].Value, ",", header);
            List<KeyValuePair<int, object>> conditions = Comparisons(statement.Groups["where"].Value, @"\s+and\s+", header);
            int count = 0;
            foreach (IRow row in Rows(sheet, conditions))
            {
                foreach (KeyValuePair<int, object> set in sets)
                {
                    ICell cell = row.GetCell(set.Key) ?? row.CreateCell(set.Key);
                    if (set.Value is string)
                    {
                        cell.SetCellValue((string)set.Value);
                    }
                    else
                    {
                        cell.SetCellValue(Convert.ToDouble(set.Value, CultureInfo.InvariantCulture));
                    }
                }
                count++;
            }
            if (count > 0)
            {
                using (FileStream file = File.Create(connection.DataSource))
                {
                    book.Write(file);
                }
            }
            return count;
        }

        /// <summary>
        /// Runs a select of all columns or one; fills names with the columns it returns.
        /// </summary>
        private List<object[]> Select(List<string> names)
        {
            Match statement = Parse(SelectStatement);
            ISheet sheet = Load().GetSheet(statement.Groups["sheet"].Value);
            List<string> header = Header(sheet);
            nextParameter = 0;
            List<KeyValuePair<int, object>> conditions = Comparisons(statement.Groups["where"].Value, @"\s+and\s+", header);
            names.AddRange(statement.Groups["column"].Success ? new List<string> { statement.Groups["column"].Value } : header);
            List<object[]> rows = new List<object[]>();
            foreach (IRow row in Rows(sheet, conditions))
            {
                rows.Add(names.ConvertAll(name => Value(row.GetCell(Column(header, name)))).ToArray());
            }
            return rows;
        }

        private Match Parse(Regex shape)
        {
            Match statement = shape.Match(commandText);
            if (!statement.Success)
            {
                throw new InvalidOperationException("The Jet stand-in does not run this statement: " + commandText);
            }
            return statement;
        }

        private IWorkbook Load()
        {
            using (FileStream file = File.OpenRead(connection.DataSource))
            {
                return new HSSFWorkbook(file);
            }
        }

        private static List<string> Header(ISheet sheet)
        {
            List<string> header = new List<string>();
            foreach (ICell cell in sheet.GetRow(0).Cells)
            {
                header.Add(cell.StringCellValue);
            }
            return header;
        }

        private static int Column(List<string> header, string name)
        {
            int index = header.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                throw new InvalidOperationException("No column " + name);
            }
            return index;
        }

        /// <summary>
        /// Reads "column = number" or "column = ?" parts, split by the separator; "1=1" is skipped.
        /// Each "?" takes the next parameter.
        /// </summary>
        private List<KeyValuePair<int, object>> Comparisons(string text, string separator, List<string> header)
        {
            List<KeyValuePair<int, object>> comparisons = new List<KeyValuePair<int, object>>();
            foreach (string part in Regex.Split(text, separator, RegexOptions.IgnoreCase))
            {
                if (part.Trim().Length == 0 || Regex.IsMatch(part, @"^\s*1\s*=\s*1\s*$"))
                {
                    continue;
                }
                Match comparison = Comparison.Match(part);
                if (!comparison.Success)
                {
                    throw new InvalidOperationException("The Jet stand-in does not run this condition: " + part);
                }
                string value = comparison.Groups["value"].Value;
                comparisons.Add(new KeyValuePair<int, object>(Column(header, comparison.Groups["column"].Value),
                    value == "?" ? Parameters[nextParameter++].Value : double.Parse(value, CultureInfo.InvariantCulture)));
            }
            return comparisons;
        }

        private static IEnumerable<IRow> Rows(ISheet sheet, List<KeyValuePair<int, object>> conditions)
        {
            for (int r = 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null && conditions.TrueForAll(c => Same(Value(row.GetCell(c.Key)), c.Value)))
                {
                    yield return row;
                }
            }
        }

        /// <summary>
        /// Numbers come back as numbers, text as text, an empty cell as DBNull.
        /// </summary>
        private static object Value(ICell cell)
        {
            if (cell == null || cell.CellType == CellType.Blank)
            {
                return DBNull.Value;
            }
            if (cell.CellType == CellType.Numeric)
            {
                return cell.NumericCellValue;
            }
            return cell.ToString();
        }

        private static bool Same(object cell, object value)
        {
            string a = Convert.ToString(cell, CultureInfo.InvariantCulture);
            string b = Convert.ToString(value, CultureInfo.InvariantCulture);
            double x, y;
            if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out x) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                return x == y;
            }
            return a == b;
        }
    }
}
