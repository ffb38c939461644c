// Replacement for System.Data.OleDb with the Jet provider, which Mono does not implement ("OleDb is
// not implemented") and which has no engine here. Only the members the program calls are written;
// they hand the work on to SQLite through Mono.Data.Sqlite. The file named by "Data Source" in the
// connection string (backslashes and all) is the SQLite database. This file is compiled into the
// program, so these types are used instead of the framework's.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            string file = "";
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    file = part.Substring(eq + 1).Trim();
            }
            // SQLite opens the file natively, where backslashes are no separators; a missing file
            // is an error, as with Jet, instead of a new empty database.
            sqlite = new SqliteConnection("Data Source=" + file.Replace('\\', '/') + ";FailIfMissing=True;Default Timeout=30");
        }

        public void Open()
        {
            sqlite.Open();
        }

        public void Close()
        {
            sqlite.Close();
        }
    }

    public class OleDbParameterCollection
    {
        internal List<object> values = new List<object>();

        // OleDb parameters are positional ('?' in the SQL): the name only documents the value.
        public void AddWithValue(string parameterName, object value)
        {
            values.Add(value ?? DBNull.Value);
        }
    }

    public class OleDbCommand : IDisposable
    {
        public string CommandText;
        public OleDbConnection Connection;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        internal SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = new SqliteCommand(CommandText, Connection.sqlite);
            foreach (object value in Parameters.values)
            {
                SqliteParameter p = new SqliteParameter();
                p.Value = value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = ToSqlite())
            {
                object value = cmd.ExecuteScalar();
                // SQLite counts in 64 bits where Jet answers an Int32.
                if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                    return (int)(long)value;
                return value;
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            using (SqliteCommand cmd = ToSqlite())
            using (SqliteDataReader reader = cmd.ExecuteReader())
                return new OleDbDataReader(reader);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Holds the whole result in memory, so that a reader the caller never closes keeps no SQLite
    /// statement open and no lock on the file.
    /// </summary>
    public class OleDbDataReader
    {
        private string[] names;
        private List<object[]> rows = new List<object[]>();
        private int current = -1;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            names = new string[reader.FieldCount];
            for (int i = 0; i < names.Length; i++)
                names[i] = reader.GetName(i);
            while (reader.Read())
            {
                object[] row = new object[names.Length];
                reader.GetValues(row);
                rows.Add(row);
            }
        }

        public int FieldCount
        {
            get { return names.Length; }
        }

        public bool HasRows
        {
            get { return rows.Count > 0; }
        }

        public string GetName(int i)
        {
            return names[i];
        }

        public object this[string name]
        {
            get
            {
                for (int i = 0; i < names.Length; i++)
                    if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                        return rows[current][i];
                throw new IndexOutOfRangeException(name);
            }
        }

        public bool Read()
        {
            if (current + 1 >= rows.Count) return false;
            current++;
            return true;
        }

        public void Close()
        {
        }
    }

    public class OleDbDataAdapter
    {
        private OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            command = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand cmd = command.ToSqlite())
            using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
                return da.Fill(dataTable);
        }
    }
}
