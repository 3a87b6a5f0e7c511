// Stand-in for System.Data.OleDb.OleDbConnection of the Jet 4.0 provider's Excel driver, which
// Mono lacks. The workbook is the connection string's Data Source; commands read and write it.
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private ConnectionState state = ConnectionState.Closed;

        public OleDbConnection(string connectionString)
        {
            DataSource = Regex.Match(connectionString, @"Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
        }

        internal string DataSource { get; private set; }

        public ConnectionState State
        {
            get { return state; }
        }

        public void Open()
        {
            // As with the real provider, a connection cannot be opened twice.
            if (state == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            state = ConnectionState.Open;
        }

        public void Close()
        {
            state = ConnectionState.Closed;
        }
    }
}
