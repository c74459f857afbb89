// Jet stand-in: a small working replacement for System.Data.OleDb with the Microsoft.Jet.OLEDB.4.0
// provider, neither of which runs on this machine. The Access file named by Data Source is kept as
// an SQLite database (created on first open) through Microsoft.Data.Sqlite, and the Jet forms of SQL
// that the library sends are rewritten for SQLite. Only the members the library calls are here.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        VarChar,
        Date
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Columns = Guid.NewGuid();
    }

    public class OleDbConnection : SqliteConnection
    {
        /// <summary>
        /// Takes a Jet connection string and keeps only its Data Source.
        /// </summary>
        public override string ConnectionString
        {
            get { return base.ConnectionString; }
            set
            {
                DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
                jet.ConnectionString = value;
                SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
                object file;
                if (jet.TryGetValue("Data Source", out file))
                {
                    sqlite.DataSource = (string)file;
                }
                base.ConnectionString = sqlite.ToString();
            }
        }

        public override void Open()
        {
            base.Open();
            CreateFunction("IsNumeric", (object value) => IsNumeric(value));
        }

        public override OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        /// <summary>
        /// One row per column of the table named by restrictions[2] (and of the column named by
        /// restrictions[3] when it is given); names compare ignoring case, as in Jet.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable dt = new DataTable("Columns");
            dt.Columns.Add("TABLE_NAME");
            dt.Columns.Add("COLUMN_NAME");
            SqliteCommand cmd = new SqliteCommand("select name from pragma_table_info(@table)", this);
            cmd.Parameters.AddWithValue("@table", restrictions[2] ?? DBNull.Value);
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    if (restrictions[3] == null || string.Equals(reader.GetString(0), (string)restrictions[3], StringComparison.OrdinalIgnoreCase))
                    {
                        dt.Rows.Add(restrictions[2], reader.GetString(0));
                    }
                }
            }
            return dt;
        }

        private static bool IsNumeric(object value)
        {
            if (value is long || value is double)
            {
                return true;
            }
            double number;
            return value is string && double.TryParse((string)value, NumberStyles.Any, CultureInfo.InvariantCulture, out number);
        }
    }

    public class OleDbParameterCollection
    {
        private readonly SqliteParameterCollection parameters;

        internal OleDbParameterCollection(SqliteParameterCollection parameters)
        {
            this.parameters = parameters;
        }

        public SqliteParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn)
        {
            // A DateTime value is stored as SQLite text whatever the type; a Date column reads it back.
            return parameters.Add(parameterName, SqliteType.Text, size, sourceColumn);
        }
    }

    public class OleDbCommand : SqliteCommand
    {
        public OleDbCommand(string sql, OleDbConnection connection) : base(sql, connection)
        {
        }

        public new OleDbParameterCollection Parameters
        {
            get { return new OleDbParameterCollection(base.Parameters); }
        }

        /// <summary>
        /// Rewrites Jet's forms for SQLite: a table named by a bare number gets brackets, and a
        /// bracketed alias-qualified column [G.NAME] becomes G.[NAME], named "G.NAME" where it
        /// stands alone in a select list.
        /// </summary>
        public override string CommandText
        {
            get { return base.CommandText; }
            set
            {
                string sql = value ?? "";
                sql = Regex.Replace(sql, @"(?<=\b(table|from|into|update|join)\s+)(\d+)\b", "[$2]", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"\[(\w+)\.(\w+)\](?=\s*(,|from\b))", "$1.[$2] as \"$1.$2\"", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"\[(\w+)\.(\w+)\]", "$1.[$2]");
                base.CommandText = sql;
            }
        }

        /// <summary>
        /// Reads the whole result so that a column declared Date comes back as DateTime, as in Jet.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            DataTable table = new DataTable();
            using (SqliteDataReader reader = (SqliteDataReader)base.ExecuteDbDataReader(behavior))
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    table.Columns.Add(reader.GetName(i), ColumnType(reader, i));
                }
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (!reader.IsDBNull(i))
                        {
                            row[i] = table.Columns[i].DataType == typeof(DateTime) ? reader.GetDateTime(i) : reader.GetValue(i);
                        }
                    }
                    table.Rows.Add(row);
                }
            }
            return table.CreateDataReader();
        }

        private static Type ColumnType(SqliteDataReader reader, int i)
        {
            string type = reader.GetDataTypeName(i).ToUpperInvariant();
            if (type.StartsWith("DATE"))
            {
                return typeof(DateTime);
            }
            if (type.StartsWith("INT"))
            {
                return typeof(long);
            }
            if (type == "REAL")
            {
                return typeof(double);
            }
            return typeof(string);
        }
    }

    public class OleDbDataAdapter : DbDataAdapter
    {
        public new OleDbCommand InsertCommand
        {
            get { return (OleDbCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }
    }
}
