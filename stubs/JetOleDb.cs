// Stand-in for the Jet 4.0 OLE DB provider (Microsoft.Jet.OLEDB.4.0) and its Access database file, which exist
// only on Windows. Compiled into ToUpgrade off Windows in place of System.Data's OleDb classes, with only the
// members that MainForm calls. The database file is a DataSet's XML with its inline schema; the password in the
// connection string is not checked. It runs the statements that MainForm sends as Jet runs them.
using System.IO;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal string path;
        internal DataSet data;
        internal OleDbTransaction transaction;

        public OleDbConnection(string connectionString)
        {
            path = Regex.Match(connectionString, "Data Source=([^;]*)").Groups[1].Value.Replace('\\', Path.DirectorySeparatorChar);
        }

        public ConnectionState State
        {
            get { return data == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>
        /// Loading again when already open just rereads the file here, whereas OleDbConnection
        /// throws InvalidOperationException for a connection that is already open.
        /// </summary>
        public void Open()
        {
            DataSet loaded = new DataSet();
            loaded.ReadXml(path);
            data = loaded;
        }

        public void Close()
        {
            data = null;
            transaction = null;
        }

        /// <summary>
        /// A second call silently replaces the pending transaction here, whereas OleDbConnection
        /// throws because it does not support parallel transactions.
        /// </summary>
        public OleDbTransaction BeginTransaction()
        {
            transaction = new OleDbTransaction(this);
            return transaction;
        }
    }

    public class OleDbTransaction
    {
        private OleDbConnection connection;

        internal OleDbTransaction(OleDbConnection connection)
        {
            this.connection = connection;
        }

        public void Commit()
        {
            End();
            connection.data.WriteXml(connection.path, XmlWriteMode.WriteSchema);
        }

        public void Rollback()
        {
            End();
            connection.Open();
        }

        private void End()
        {
            if (connection.transaction != this)
            {
                throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
            }
            connection.transaction = null;
        }
    }

    public class OleDbDataReader
    {
        private DataTable table;
        private int row = -1;

        internal OleDbDataReader(DataTable table)
        {
            this.table = table;
        }

        public bool HasRows
        {
            get { return table.Rows.Count > 0; }
        }

        public object this[string name]
        {
            get { return table.Rows[row][name]; }
        }

        public bool Read()
        {
            row++;
            return row < table.Rows.Count;
        }
    }

    public class OleDbCommand
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        /// <summary>
        /// Changes stay in memory until a transaction commits, and the Transaction property is
        /// ignored; with OleDb, a command run outside a transaction commits at once, and one run
        /// without its connection's pending transaction throws. A missing or closed Connection
        /// gives NullReferenceException here, not InvalidOperationException.
        /// </summary>
        public int ExecuteNonQuery()
        {
            Match update = Regex.Match(CommandText, @"^\s*update\s+(\w+)\s+set\s+(\w+)\s*=\s*'((?:[^']|'')*)'\s*$", RegexOptions.IgnoreCase);
            Match alter = Regex.Match(CommandText, @"^\s*alter\s+table\s+(\w+)\s+add\s+column\s+(\w+)\s+(\S+)\s*$", RegexOptions.IgnoreCase);
            Match create = Regex.Match(CommandText, @"^\s*create\s+table\s+\[(\w+)\]\s*$", RegexOptions.IgnoreCase);
            if (update.Success)
            {
                DataTable table = FindTable(update.Groups[1].Value);
                if (!table.Columns.Contains(update.Groups[2].Value))
                {
                    throw new DataException("No value given for one or more required parameters.");
                }
                foreach (DataRow row in table.Rows)
                {
                    row[update.Groups[2].Value] = update.Groups[3].Value.Replace("''", "'");
                }
                return table.Rows.Count;
            }
            if (alter.Success)
            {
                DataTable table = FindTable(alter.Groups[1].Value);
                if (table.Columns.Contains(alter.Groups[2].Value))
                {
                    throw new DataException("Field '" + alter.Groups[2].Value + "' already exists in table '" + table.TableName + "'.");
                }
                DataColumn column = new DataColumn(alter.Groups[2].Value);
                switch (alter.Groups[3].Value.ToLowerInvariant())
                {
                    case "nvarchar(50)":
                        column.MaxLength = 50;
                        break;
                    case "int":
                        column.DataType = typeof(int);
                        break;
                    case "money":
                        column.DataType = typeof(decimal);
                        break;
                    case "datetime":
                        column.DataType = typeof(DateTime);
                        break;
                    case "identity":
                        column.DataType = typeof(int);
                        column.AutoIncrement = true;
                        column.AutoIncrementSeed = 1;
                        break;
                    // Jet accepts field types such as text that this stub rejects.
                    default:
                        throw new DataException("Syntax error in field definition.");
                }
                table.Columns.Add(column);
                return 0;
            }
            if (create.Success)
            {
                if (Connection.data.Tables.Contains(create.Groups[1].Value))
                {
                    throw new DataException("Table '" + create.Groups[1].Value + "' already exists.");
                }
                Connection.data.Tables.Add(create.Groups[1].Value);
                return 0;
            }
            throw new DataException("The Jet stand-in does not run this statement: " + CommandText);
        }

        public OleDbDataReader ExecuteReader()
        {
            Match select = Regex.Match(CommandText, @"^\s*select\s+\*\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!select.Success)
            {
                throw new DataException("The Jet stand-in does not run this statement: " + CommandText);
            }
            return new OleDbDataReader(FindTable(select.Groups[1].Value));
        }

        private DataTable FindTable(string name)
        {
            if (!Connection.data.Tables.Contains(name))
            {
                throw new DataException("The Microsoft Jet database engine cannot find the input table or query '" + name + "'.");
            }
            return Connection.data.Tables[name];
        }
    }
}
