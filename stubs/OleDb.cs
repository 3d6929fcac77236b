// Stand-in for the OLE DB provider, compiled into the library off Windows only: Mono's
// System.Data.OleDb is not implemented and the Jet/ACE providers exist only on Windows.
// It holds just the members the library calls, and reads for real: .mdb and .accdb through
// Debian's mdbtools (mdb-tables, mdb-export), .xls and .xlsx through ExcelDataReader.
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Text;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = Guid.NewGuid();
    }

    public class OleDbConnection
    {
        // Table or sheet name -> column names; null until read for an Access table.
        Dictionary<string, string[]> tables;
        string source;

        public string ConnectionString { get; set; }
        public ConnectionState State { get; private set; }

        public void Open()
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = ConnectionString;
            source = b["Data Source"].ToString();
            tables = new Dictionary<string, string[]>();
            string ext = Path.GetExtension(source).ToLower();
            if (ext == ".xls" || ext == ".xlsx")
            {
                // Sheets are listed as Jet lists them, the name followed by "$" and quoted when it
                // has a space; the first row gives the column names.
                using (FileStream fs = File.Open(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (IExcelDataReader r = ExcelReaderFactory.CreateReader(fs))
                {
                    do
                    {
                        string[] cols = new string[0];
                        if (r.Read())
                        {
                            cols = new string[r.FieldCount];
                            for (int i = 0; i < cols.Length; i++)
                            {
                                cols[i] = Convert.ToString(r.GetValue(i));
                            }
                        }
                        tables[r.Name.Contains(" ") ? "'" + r.Name + "$'" : r.Name + "$"] = cols;
                    } while (r.NextResult());
                }
            }
            else
            {
                foreach (string name in Run("mdb-tables", "-1", source).Split('\n'))
                {
                    if (name != "")
                    {
                        tables[name] = null;
                    }
                }
            }
            State = ConnectionState.Open;
        }

        public void Close()
        {
            State = ConnectionState.Closed;
        }

        // One row a user table, its name at column index 2 (TABLE_NAME).
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            CheckOpen();
            DataTable dt = new DataTable("Tables");
            dt.Columns.Add("TABLE_CATALOG");
            dt.Columns.Add("TABLE_SCHEMA");
            dt.Columns.Add("TABLE_NAME");
            dt.Columns.Add("TABLE_TYPE");
            foreach (string name in tables.Keys)
            {
                dt.Rows.Add(null, null, name, "TABLE");
            }
            return dt;
        }

        internal string[] Columns(string table)
        {
            CheckOpen();
            string[] cols;
            if (!tables.TryGetValue(table, out cols))
            {
                throw new InvalidOperationException(table + ": no such table");
            }
            if (cols == null)
            {
                // The first line of mdb-export is the column names.
                cols = tables[table] = Run("mdb-export", source, table).Split('\n')[0].TrimEnd('\r').Split(',');
            }
            return cols;
        }

        void CheckOpen()
        {
            if (State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
        }

        // Runs an mdbtools command and returns its output.
        static string Run(string file, params string[] args)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string a in args)
            {
                sb.Append(" \"").Append(a.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
            }
            ProcessStartInfo si = new ProcessStartInfo(file, sb.ToString());
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.RedirectStandardError = true;
            si.StandardOutputEncoding = Encoding.UTF8;
            using (Process p = Process.Start(si))
            {
                string output = p.StandardOutput.ReadToEnd();
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new IOException(file + ": " + error.Trim());
                }
                return output;
            }
        }
    }

    public class OleDbCommand
    {
        string sql;
        OleDbConnection connection;

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            this.sql = sql;
            this.connection = connection;
        }

        // Reads the column names of the table in "SELECT * FROM [name]".
        public OleDbDataReader ExecuteReader()
        {
            int start = sql.IndexOf('[');
            int end = sql.LastIndexOf(']');
            if (start < 0 || end < start)
            {
                throw new InvalidOperationException("Unsupported query: " + sql);
            }
            return new OleDbDataReader(connection.Columns(sql.Substring(start + 1, end - start - 1)));
        }
    }

    public class OleDbDataReader
    {
        string[] names;

        internal OleDbDataReader(string[] names)
        {
            this.names = names;
        }

        public int FieldCount
        {
            get { return names.Length; }
        }

        public string GetName(int i)
        {
            return names[i];
        }

        public void Close()
        {
        }
    }
}
