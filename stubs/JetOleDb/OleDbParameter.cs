// Stand-in for System.Data.OleDb.OleDbParameter of the Jet provider. As there, it binds to a "?"
// by position; the name is kept but not used.
namespace System.Data.OleDb
{
    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }
}
