// Stand-in for System.Data.OleDb.OleDbDataReader of the Jet provider: the rows that a select
// found, read forward by column name.
using System.Collections.Generic;

namespace System.Data.OleDb
{
    public class OleDbDataReader
    {
        private readonly List<string> names;
        private readonly List<object[]> rows;
        private readonly OleDbConnection closeWith;
        private int index = -1;

        internal OleDbDataReader(List<string> names, List<object[]> rows, OleDbConnection closeWith)
        {
            this.names = names;
            this.rows = rows;
            this.closeWith = closeWith;
        }

        public object this[string name]
        {
            get { return rows[index][names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase))]; }
        }

        public bool Read()
        {
            return ++index < rows.Count;
        }

        /// <summary>
        /// Closes the connection too when the reader was opened with CommandBehavior.CloseConnection.
        /// </summary>
        public void Close()
        {
            if (closeWith != null)
            {
                closeWith.Close();
            }
        }
    }
}
