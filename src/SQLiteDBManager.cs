using System;
using System.Data;
using Microsoft.Data.Sqlite;

namespace Word
{
    /// <summary>
    /// Reads the single-character dictionary Word.db, an SQLite file: table Word with the columns
    /// Chiese (one Chinese character), Codes (its code) and Spell (its spelling).
    /// </summary>
    public class SQLiteDBManager
    {
        private string sConn = "";

        /// <summary>
        /// The file is opened read-only, so a missing file is never created. An empty password
        /// means none.
        /// </summary>
        public SQLiteDBManager(string path, string password)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = path;
            builder.Mode = SqliteOpenMode.ReadOnly;
            if (!string.IsNullOrEmpty(password))
            {
                builder.Password = password;
            }
            sConn = builder.ToString();
        }

        /// <summary>
        /// All rows of table Word. A missing file or table gives an empty table.
        /// </summary>
        public DataTable GetAllWord()
        {
            DataTable dt = new DataTable("Word");
            try
            {
                using (SqliteConnection con = new SqliteConnection(sConn))
                {
                    con.Open();
                    SqliteCommand cmd = con.CreateCommand();
                    cmd.CommandText = "select Chiese,Codes,Spell from Word";
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        dt.Load(reader);
                    }
                }
            }
            catch (Exception)
            {
                dt = new DataTable("Word");
            }
            return dt;
        }
    }
}
