// Stand-in for OLE DB and SQL Server: runs "select TOP n columns from table order by column"
// on the database named in the connection string, loaded from stubs/<database>.xml.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private string connectionString;
        /// <summary>
        /// Filled only by Open, and ExecuteReader reads its tables from here, so Open has to run
        /// before any command on this connection is executed.
        /// </summary>
        internal DataSet Database = new DataSet();

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Open()
        {
            // Only the "database" key of the connection string is used; for example,
            // "...;database=Sales" makes the next line read stubs/Sales.xml under the
            // application's base directory.
            object name = new DbConnectionStringBuilder { ConnectionString = connectionString }["database"];
            // Inferring typed columns lets the later sort compare numbers as numbers instead of as
            // text.
            Database.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stubs", name + ".xml"), XmlReadMode.InferTypedSchema);
        }
    }

    public class OleDbCommand
    {
        private string sql;
        private OleDbConnection con;

        public OleDbCommand(string sql, OleDbConnection con)
        {
            this.sql = sql;
            this.con = con;
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            // Groups are 1 row limit, 2 column list, 3 table, 4 sort column; "select TOP 5 Name,
            // Qty from Sales order by Qty" yields 5, "Name, Qty", Sales and Qty.
            Match m = Regex.Match(sql, @"top (\d+) (.+) from (\w+) order by (\w+)", RegexOptions.IgnoreCase);
            DataView view = new DataView(con.Database.Tables[m.Groups[3].Value], "", m.Groups[4].Value, DataViewRowState.CurrentRows);
            // Commas with any surrounding spaces separate the names, and the result keeps just
            // those columns in the listed order.
            DataTable result = view.ToTable(false, Regex.Split(m.Groups[2].Value, @"\s*,\s*"));
            // Removing rows from the end leaves the first n in ascending sort order; with n = 0
            // the table ends empty, and with fewer rows than n nothing is removed.
            while (result.Rows.Count > int.Parse(m.Groups[1].Value))
            {
                result.Rows.RemoveAt(result.Rows.Count - 1);
            }
            return new OleDbDataReader { Reader = result.CreateDataReader() };
        }
    }

    public class OleDbDataReader
    {
        /// <summary>
        /// Assigned by ExecuteReader; every member of this class forwards to it.
        /// </summary>
        internal DataTableReader Reader;

        public int FieldCount
        {
            get { return Reader.FieldCount; }
        }

        public bool Read()
        {
            return Reader.Read();
        }

        public object GetValue(int i)
        {
            return Reader.GetValue(i);
        }

        public void Close()
        {
            Reader.Close();
        }
    }
}
