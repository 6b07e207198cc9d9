// Stand-in for the OLE DB provider (System.Data.OleDb), which Mono does not implement. Compiled
// into the program, its types shadow System.Data's. It hands the work to SQLite through
// Mono.Data.Sqlite, changes only the Access SQL that SQLite spells otherwise, and returns values
// with the types that Jet gives: whole numbers as Int32, Yes/No as Boolean, text as String.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// This stub has only three members, numbered 0 to 2. In System.Data.OleDb the enum has many
    /// more, with values such as Integer = 3.
    /// </summary>
    public enum OleDbType
    {
        Boolean,
        Integer,
        VarChar
    }

    /// <summary>An SQLite error, surfaced as Jet's provider would surface its own.</summary>
    public class OleDbException : DbException
    {
        internal OleDbException(Exception inner) : base(inner.Message, inner)
        {
        }

        internal static T Wrap<T>(Func<T> work)
        {
            try
            {
                return work();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex);
            }
        }
    }

    public class OleDbConnection : IDisposable
    {
        private readonly string _path;
        internal SqliteConnection Inner;

        /// <summary>Takes the Data Source of an Access connection string; \ may separate folders.</summary>
        public OleDbConnection(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                if (part.Trim().StartsWith("Data Source=", StringComparison.OrdinalIgnoreCase))
                {
                    _path = part.Substring(part.IndexOf('=') + 1).Trim().Replace('\\', '/');
                }
            }
        }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>A missing file is an error; it is never created empty.</summary>
        public void Open()
        {
            if (!File.Exists(_path))
            {
                throw new OleDbException(new FileNotFoundException("Could not find file '" + _path + "'."));
            }
            Inner = new SqliteConnection("Data Source=" + _path + ";FailIfMissing=True;Default Timeout=30");
            OleDbException.Wrap(() => { Inner.Open(); return 0; });
        }

        public OleDbTransaction BeginTransaction()
        {
            // On a closed connection Inner is null, so this stub throws NullReferenceException.
            // System.Data.OleDb throws InvalidOperationException instead.
            return new OleDbTransaction(this);
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        public void Close()
        {
            if (Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class OleDbTransaction : IDisposable
    {
        private readonly SqliteTransaction _inner;

        internal OleDbTransaction(OleDbConnection connection)
        {
            Connection = connection;
            _inner = OleDbException.Wrap(() => connection.Inner.BeginTransaction());
        }

        public OleDbConnection Connection { get; private set; }

        public void Commit()
        {
            OleDbException.Wrap(() => { _inner.Commit(); return 0; });
        }

        public void Rollback()
        {
            OleDbException.Wrap(() => { _inner.Rollback(); return 0; });
        }

        public void Dispose()
        {
            _inner.Dispose();
        }
    }

    public class OleDbParameter
    {
        public string ParameterName { get; set; }

        public OleDbType OleDbType { get; set; }

        public object Value { get; set; }
    }

    /// <summary>Parameters bind to the ? markers in the order they were added.</summary>
    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter this[string parameterName]
        {
            // A name that is not present gives null here. System.Data.OleDb throws
            // IndexOutOfRangeException instead.
            get { return Find(p => p.ParameterName == parameterName); }
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter parameter = new OleDbParameter { ParameterName = parameterName, OleDbType = oleDbType };
            Add(parameter);
            return parameter;
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter parameter = new OleDbParameter { ParameterName = parameterName, Value = value };
            Add(parameter);
            return parameter;
        }
    }

    /// <summary>
    /// Holds its rows in memory, so an open reader never keeps the database locked.
    /// </summary>
    public class OleDbDataReader : DbDataReader
    {
        private readonly DataTableReader _rows;

        internal OleDbDataReader(DataTable table)
        {
            _rows = table.CreateDataReader();
        }

        public override int Depth => _rows.Depth;
        public override int FieldCount => _rows.FieldCount;
        public override bool HasRows => _rows.HasRows;
        public override bool IsClosed => _rows.IsClosed;
        public override int RecordsAffected => _rows.RecordsAffected;
        public override object this[int ordinal] => _rows[ordinal];
        public override object this[string name] => _rows[name];
        public override void Close() => _rows.Close();
        public override bool GetBoolean(int ordinal) => _rows.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => _rows.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _rows.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => _rows.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _rows.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => _rows.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => _rows.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => _rows.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => _rows.GetDouble(ordinal);
        public override Collections.IEnumerator GetEnumerator() => _rows.GetEnumerator();
        public override Type GetFieldType(int ordinal) => _rows.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => _rows.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => _rows.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => _rows.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => _rows.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => _rows.GetInt64(ordinal);
        public override string GetName(int ordinal) => _rows.GetName(ordinal);
        public override int GetOrdinal(string name) => _rows.GetOrdinal(name);
        public override string GetString(int ordinal) => _rows.GetString(ordinal);
        public override object GetValue(int ordinal) => _rows.GetValue(ordinal);
        public override int GetValues(object[] values) => _rows.GetValues(values);
        public override bool IsDBNull(int ordinal) => _rows.IsDBNull(ordinal);
        public override bool NextResult() => _rows.NextResult();
        public override bool Read() => _rows.Read();
    }

    public class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OleDbCommand(string commandText, OleDbConnection connection, OleDbTransaction transaction)
            : this(commandText, connection)
        {
            Transaction = transaction;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        /// <summary>SQLite keeps one transaction per connection, so this is only carried.</summary>
        public OleDbTransaction Transaction { get; set; }

        /// <summary>
        /// The timeout is stored but never applied, and it starts at 0. In System.Data.OleDb it
        /// defaults to 30 seconds.
        /// </summary>
        public int CommandTimeout { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return _parameters; }
        }

        public int ExecuteNonQuery()
        {
            return OleDbException.Wrap(() =>
            {
                using (SqliteCommand command = CreateSqliteCommand())
                {
                    return command.ExecuteNonQuery();
                }
            });
        }

        public object ExecuteScalar()
        {
            DataTable table = ReadTable();
            return table.Rows.Count == 0 || table.Columns.Count == 0 ? null : table.Rows[0][0];
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            // The behavior argument is ignored, so CommandBehavior.CloseConnection does not close
            // the connection when the reader closes, unlike System.Data.OleDb.
            return new OleDbDataReader(ReadTable());
        }

        public void Dispose()
        {
        }

        /// <summary>Reads every row at once, with Jet's types.</summary>
        internal DataTable ReadTable()
        {
            return OleDbException.Wrap(() =>
            {
                using (SqliteCommand command = CreateSqliteCommand())
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    DataTable table = new DataTable("Table");
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        Type type = reader.GetFieldType(i);
                        string name = reader.GetName(i);
                        // A repeated name, as from [CLIENT].*, [ADDRESS].*, is numbered as ADO.NET does.
                        for (int n = 1; table.Columns.Contains(name); n++)
                        {
                            name = reader.GetName(i) + n;
                        }
                        table.Columns.Add(name, type == typeof(long) ? typeof(int) : type);
                    }
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            object value = reader.GetValue(i);
                            Type type = table.Columns[i].DataType;
                            values[i] = value is DBNull || type.IsInstanceOfType(value)
                                ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                        }
                        table.Rows.Add(values);
                    }
                    return table;
                }
            });
        }

        private SqliteCommand CreateSqliteCommand()
        {
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = Translate(CommandText);
            foreach (OleDbParameter parameter in _parameters)
            {
                // Only Value is bound; the parameter's name and OleDbType are dropped.
                // System.Data.OleDb uses the type when binding.
                command.Parameters.Add(new SqliteParameter { Value = parameter.Value ?? DBNull.Value });
            }
            return command;
        }

        /// <summary>
        /// Rewrites what SQLite spells otherwise, outside quoted literals only: "delete * from",
        /// @@IDENTITY, Len( and the &amp; that joins strings.
        /// </summary>
        private static string Translate(string sql)
        {
            string[] parts = sql.Split('\'');
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (i > 0)
                {
                    result.Append('\'');
                }
                if (i % 2 == 0)
                {
                    part = Regex.Replace(part, @"\bdelete\s+\*\s+from\b", "delete from", RegexOptions.IgnoreCase);
                    part = Regex.Replace(part, "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
                    part = Regex.Replace(part, @"\bLen\(", "length(", RegexOptions.IgnoreCase);
                    part = part.Replace("&", "||");
                }
                result.Append(part);
            }
            return result.ToString();
        }
    }

    public class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; private set; }

        public int Fill(DataSet dataSet)
        {
            DataTable table = SelectCommand.ReadTable();
            // A second Fill into the same DataSet throws, because a table named "Table" already
            // exists. System.Data.OleDb's Fill adds the rows to the existing table instead.
            dataSet.Tables.Add(table);
            return table.Rows.Count;
        }

        public void Dispose()
        {
        }
    }
}
