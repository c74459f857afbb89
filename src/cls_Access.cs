/*
 * Stores song metadata in a Jet (Access) database through OLE DB. The path constructor or
 * CreateDatabase sets the connection string, and every other method opens its own connection from
 * GetConnection and closes it before returning. Schema helpers create the database file, create
 * the wide or the standard song table, and add a DATE column when HasColumn does not find one. The
 * five Add methods share one pattern: an empty select on table 90005 supplies the column layout,
 * rows are built from SongHead objects or from another DataTable, and an adapter insert writes
 * them in groups of 300. Failures do not reach the caller; methods return false or null and leave
 * the exception text in msg, which Message also exposes.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Data;
using System.Collections;
using Word;

namespace DaldeZo
{
    /// <summary>
    /// An instance is tied to one database file through sConn and holds no open connection between
    /// calls, so it can be reused for many method calls in a row.
    /// </summary>
    public class cls_Access
    {

        /// <summary>
        /// Backing field for IsNotWrite. It is false by default, so the two file-based Add methods
        /// read every .mpg file unless a caller sets the property first.
        /// </summary>
        private Boolean isNotWrite;
        /// <summary>
        /// true 不遍历0***、9***下文件
        /// </summary>
        public Boolean IsNotWrite {
            set { isNotWrite = value; }
            get { return isNotWrite; }
        }

        /// <summary>
        /// Shares storage with the public msg field. Each method that catches an exception writes
        /// its text here, a later failure overwrites an earlier one, and a successful call never
        /// clears it.
        /// </summary>
        public string Message
        {
            get { return msg; }
            set { msg = value; }
        }
        /// <summary>
        /// Starts empty. A true return from an Add method can still leave a date-parse message
        /// here, because those parse errors are caught per row and do not stop the run.
        /// </summary>
        public string msg="";
        /// <summary>
        /// The connection string used by every connection this class opens. The path constructor
        /// sets it and CreateDatabase replaces it; the parameterless constructor leaves it unset,
        /// so CreateDatabase has to run before any other method on such an instance.
        /// </summary>
        private string sConn = "";
        public cls_Access()
        {

        }

        public cls_Access(string path)
        {
            // Only builds the Jet 4.0 provider string. The file is neither opened nor checked
            // here, so a bad path shows up later as a failed Open in whichever method runs first.
            sConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";";
        }
        /// <summary>
        /// 创建数据库文件
        /// </summary>
        /// <param name="path">数据库路径</param>
        public bool CreateDatabase(string path)
        {
            // Any existing file at path is deleted first, so calling this on a live database
            // discards all of its tables and rows.
            try
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                string sCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path;

                // ADOX.Catalog is created from its ProgID, and its Create method is called by
                // reflection, so no interop assembly is referenced. If the ProgID is not
                // registered, the lookup yields null, CreateInstance throws, and the method
                // returns false with the reason in Message.
                object objCat = Activator.CreateInstance(Type.GetTypeFromProgID("ADOX.Catalog"));
                object[] objPara = new object[] { sCon };
                // Create takes the connection string as its only argument and writes a new empty
                // database file at path.
                objCat.GetType().InvokeMember("Create", System.Reflection.BindingFlags.InvokeMethod, null, objCat, objPara);

                // Releases the runtime callable wrapper's hold on the catalog now instead of
                // leaving it to finalization.
                Marshal.ReleaseComObject(objCat);

                // Points later calls at the new file. This line is reached only when creation
                // succeeded, so on failure sConn keeps its previous value.
                sConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";";
                //释放评定的对象
                System.GC.Collect();
                objCat = null;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// 创建表
        /// </summary>
        public bool CreateTable(string tableName)
        {
            // Builds the wide layout. Every column is VarChar(255) except DATE, giving thirty
            // columns in all, GlodID, twelve extended media fields and FileLeng included. The Add
            // methods always read and write a table named 90005 whatever name is passed here, and
            // tableName goes into the SQL exactly as given.
            string sql = "Create Table "+tableName+" ([ID] VarChar(255),[GlodID] VarChar(255),[NAME] VarChar(255),[TYPE] VarChar(255),[ACTOR] VarChar(255),[SEX] VarChar(255),[LANGUAGE] VarChar(255),[MTVORVCD] VarChar(255),[LENGTHES] VarChar(255),[QINDEX] VarChar(255),[FILE_LOCA] VarChar(255),[DISKNAME] VarChar(255),[HOTHIT] VarChar(255),[BIHUA] VarChar(255),[AREA] VarChar(255),[TEMP] VarChar(255),[DATE] Date,[Anlog] VarChar(255),[Digital] VarChar(255),[CodeFormat] VarChar(255),[Programbitrate] VarChar(255),[VIDEOResolution] VarChar(255),[VIDEOFORMAT] VarChar(255),[AUDIOFORMAT] VarChar(255),[AUDIOCHANEL] VarChar(255),[AUDIOBITS] VarChar(255),[AUDIOSAMPLE] VarChar(255),[UNCPATH] VarChar(255),[belongingIp] VarChar(255),[FileLeng] VarChar(255) );";
            return UpdateCammand(sql);

        }
        /// <summary>
        /// 创建表
        /// </summary>
        public bool CreateStandardTable(string tableName)
        {
            // Builds the sixteen-column standard layout, which is the wide layout without GlodID,
            // the twelve extended fields and FileLeng. AddByFile and AddByList select columns that
            // a table made here lacks, so their Fill throws and they return false on it.
            string sql = "Create Table "+tableName+" ([ID] VarChar(255),[NAME] VarChar(255),[TYPE] VarChar(255),[ACTOR] VarChar(255),[SEX] VarChar(255),[LANGUAGE] VarChar(255),[MTVORVCD] VarChar(255),[LENGTHES] VarChar(255),[QINDEX] VarChar(255),[FILE_LOCA] VarChar(255),[DISKNAME] VarChar(255),[HOTHIT] VarChar(255),[BIHUA] VarChar(255),[AREA] VarChar(255),[TEMP] VarChar(255),[DATE] Date );";
            return UpdateCammand(sql);

        }
        /// <summary>
        /// 数据连接
        /// </summary>
        public OleDbConnection GetConnection()
        {
            // Returns a new connection that is not yet opened; each caller opens and closes its
            // own. If the connection string is rejected, the reason goes to msg and the connection
            // is still returned, so the failure surfaces at Open.
            OleDbConnection con = new OleDbConnection();
            try
            {
                // Assigning the string is where OLE DB parses it, so a malformed value is caught
                // here rather than at Open.
                con.ConnectionString = sConn;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return con;
        }
        /// <summary>
        /// 是不是新的数据库
        /// </summary>
        public bool IsNewTable(string tableName)
        {
            // Returns true whatever tableName is; no database access is made.
            return true;
        }
        /// <summary>
        /// 初始化表
        /// </summary>
        public bool InitializeDatabase(string tableName)
        {
            // The result is true when DATE already exists or has just been added, and false only
            // when the ALTER TABLE fails.
            bool b = false;
            // HasColumn also returns false when its schema query fails. In that case the ALTER
            // TABLE is still attempted, and its own failure decides the result.
            if (!HasColumn(tableName, "date"))
            {
                b = AddColumn(tableName, "DATE", "Date");
            }
            else
            {
                b = true;
            }

            return b;
        }
        /// <summary>
        /// 添加列
        /// </summary>
        public bool AddColumn(string tableName, string column, string type)
        {
            // Only the column name is bracketed; tableName and type are inserted as given. For
            // example, ("90005", "DATE", "Date") builds: alter table 90005 add  [DATE] Date.
            string sql = "alter table " + tableName + " add  [" + column + "] " + type;
            return UpdateCammand(sql);
        }

        /// <summary>
        /// 检查是否存在列
        /// </summary>
        public bool HasColumn(string tableName, string colunm)
        {

            // Uses its own connection, so it can be called between other methods without sharing
            // any open state.
            OleDbConnection conn = GetConnection();
            bool b = false;
            try
            {
                conn.Open();
                // The restriction array follows the OLE DB COLUMNS schema order: catalog, schema,
                // table, column. The nulls leave catalog and schema open, so any returned row
                // means the named column exists in that table.
                DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, tableName, colunm });
                if (dt != null && dt.Rows.Count > 0)
                {
                    b = true;
                }

                conn.Close();
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
            return b;
        }

        /// <summary>
        /// 执行语句
        /// </summary>
        public bool UpdateCammand(string SQL)
        {
            // Returns true only when ExecuteNonQuery finishes without an exception. The
            // affected-row count is discarded, so an UPDATE or DELETE that matches nothing still
            // returns true.
            OleDbCommand oCmd = null;
            //创建连接对象.
            OleDbConnection con = null;
            //打开数据库连接
            con = this.GetConnection();
            try
            {
                con.Open();
                oCmd = con.CreateCommand();
                oCmd.CommandText = SQL;
                oCmd.CommandType = CommandType.Text;
                oCmd.ExecuteNonQuery();
                con.Close();
                con.Dispose();
            }
            catch (Exception ex)
            {
                // This path runs for failures at Open as well as during execution, so the
                // connection is closed and disposed on both outcomes, and the reason is kept in
                // msg.
                con.Close();
                con.Dispose();
                msg = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获得DataTable格式的数据
        /// </summary>
        public DataTable ExceCammand(string SQL)
        {
            OleDbCommand oCmd = null;
            // The adapter fills a fresh DataSet on every call, so earlier results are never mixed
            // in.
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataSet ds = new DataSet();
            DataTable d = null;
            //创建连接对象.
            OleDbConnection con = null;
            //打开数据库连接
            con = this.GetConnection();
            try
            {
                con.Open();
                oCmd = con.CreateCommand();
                oCmd.CommandText = SQL;
                oCmd.CommandType = CommandType.Text;
                da.SelectCommand = oCmd;
                da.Fill(ds);
                con.Close();
                // Only the first result table is returned. The result stays null when the query
                // fails or yields no table, so callers must check for null and then read Message.
                if (ds != null && ds.Tables.Count > 0)
                {
                    d = ds.Tables[0];
                }
            }
            catch (Exception ex)
            {
                con.Close();
                msg = ex.Message;
            }
            return d;
        }



        /// <summary>
        /// 读取数据添加到数据库中
        /// </summary>
        public bool AddByFile(string path)
        {

            // cs reads one .mpg file at a time into a SongHead, and mSong is replaced for each
            // file.
            cls_Song cs = new cls_Song();
            SongHead mSong = new SongHead();
            //创建连接对象.
            OleDbConnection con = null;
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataSet ds = new DataSet();
            DataTable dTable = null;
            DataRow nrow = null;
            string strSel = "";
            string strInsert = "";
            // Counts only rows actually queued in dTable, and drives the flush every 300 rows.
            int count = 0;
            //打开数据库连接
            con = this.GetConnection();
            try
            {
                con.Open();
                // where 0=1 matches no row, so Fill brings back only the column layout of table
                // 90005. Rows built on dTable then carry the table's own column types, with DATE
                // as DateTime. FileLeng is not selected, so this method never writes it.
                strSel = "select [ID],[GlodID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE],";
                strSel += "[Anlog],[Digital],[CodeFormat],[Programbitrate],[VIDEOResolution],[VIDEOFORMAT],[AUDIOFORMAT],[AUDIOCHANEL],";
                strSel += "[AUDIOBITS],[AUDIOSAMPLE],[UNCPATH],[belongingIp]  FROM 90005   ";
                strSel += " where 0=1";
                // OLE DB binds parameters by position, not by name. The Add calls below must
                // therefore keep the same order as the placeholders here, and each call's last
                // argument names the dTable column its value is read from.
                strInsert = "insert  into 90005 ([ID],[GlodID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE],";
                strInsert += "[Anlog],[Digital],[CodeFormat],[Programbitrate],[VIDEOResolution],[VIDEOFORMAT],[AUDIOFORMAT],[AUDIOCHANEL],";
                strInsert += "[AUDIOBITS],[AUDIOSAMPLE],[UNCPATH],[belongingIp])  values (@ID,@GlodID,@NAME,@TYPE,@ACTOR,@SEX,@LANGUAGE,@MTVORVCD,@LENGTHES,@QINDEX,@FILE_LOCA,@DISKNAME,@HOTHIT,@BIHUA,@AREA,@TEMP,@DATE,";
                strInsert += "@Anlog,@Digital,@CodeFormat,@Programbitrate,@VIDEOResolution,@VIDEOFORMAT,@AUDIOFORMAT,@AUDIOCHANEL,";
                strInsert += "@AUDIOBITS,@AUDIOSAMPLE,@UNCPATH,@belongingIp)";
                da.SelectCommand = new OleDbCommand(strSel, con);
                da.InsertCommand = new OleDbCommand(strInsert, con);
                // @ID comes first in both the values list and the Add calls and takes each new
                // row's ID column. Swapping two Add lines would put each of those values into the
                // other column.
                da.InsertCommand.Parameters.Add("@ID", OleDbType.VarChar, 255, "ID");
                da.InsertCommand.Parameters.Add("@GlodID", OleDbType.VarChar, 255, "GlodID");
                da.InsertCommand.Parameters.Add("@NAME", OleDbType.VarChar, 255, "NAME");
                da.InsertCommand.Parameters.Add("@TYPE", OleDbType.VarChar, 255, "TYPE");
                da.InsertCommand.Parameters.Add("@ACTOR", OleDbType.VarChar, 255, "ACTOR");
                da.InsertCommand.Parameters.Add("@SEX", OleDbType.VarChar, 255, "SEX");
                da.InsertCommand.Parameters.Add("@LANGUAGE", OleDbType.VarChar, 255, "LANGUAGE");
                da.InsertCommand.Parameters.Add("@MTVORVCD", OleDbType.VarChar, 255, "MTVORVCD");
                da.InsertCommand.Parameters.Add("@LENGTHES", OleDbType.VarChar, 255, "LENGTHES");
                da.InsertCommand.Parameters.Add("@QINDEX", OleDbType.VarChar, 255, "QINDEX");
                da.InsertCommand.Parameters.Add("@FILE_LOCA", OleDbType.VarChar, 255, "FILE_LOCA");
                da.InsertCommand.Parameters.Add("@DISKNAME", OleDbType.VarChar, 255, "DISKNAME");
                da.InsertCommand.Parameters.Add("@HOTHIT", OleDbType.VarChar, 255, "HOTHIT");
                da.InsertCommand.Parameters.Add("@BIHUA", OleDbType.VarChar, 255, "BIHUA");
                da.InsertCommand.Parameters.Add("@AREA", OleDbType.VarChar, 255, "AREA");
                da.InsertCommand.Parameters.Add("@TEMP", OleDbType.VarChar, 255, "TEMP");
                // The only parameter that is not text. It takes the DateTime in the DATE column,
                // or DBNull when that row's date failed to parse.
                da.InsertCommand.Parameters.Add("@DATE", OleDbType.Date, 50, "DATE");
                da.InsertCommand.Parameters.Add("@Anlog", OleDbType.VarChar, 255, "Anlog");
                da.InsertCommand.Parameters.Add("@Digital", OleDbType.VarChar, 255, "Digital");
                da.InsertCommand.Parameters.Add("@CodeFormat", OleDbType.VarChar, 255, "CodeFormat");
                da.InsertCommand.Parameters.Add("@Programbitrate", OleDbType.VarChar, 255, "Programbitrate");
                da.InsertCommand.Parameters.Add("@VIDEOResolution", OleDbType.VarChar, 255, "VIDEOResolution");
                da.InsertCommand.Parameters.Add("@VIDEOFORMAT", OleDbType.VarChar, 255, "VIDEOFORMAT");
                da.InsertCommand.Parameters.Add("@AUDIOFORMAT", OleDbType.VarChar, 255, "AUDIOFORMAT");
                da.InsertCommand.Parameters.Add("@AUDIOCHANEL", OleDbType.VarChar, 255, "AUDIOCHANEL");
                da.InsertCommand.Parameters.Add("@AUDIOBITS", OleDbType.VarChar, 255, "AUDIOBITS");
                da.InsertCommand.Parameters.Add("@AUDIOSAMPLE", OleDbType.VarChar, 255, "AUDIOSAMPLE");
                da.InsertCommand.Parameters.Add("@UNCPATH", OleDbType.VarChar, 255, "UNCPATH");
                da.InsertCommand.Parameters.Add("@belongingIp", OleDbType.VarChar, 255, "belongingIp");
                // Nothing is read back into the rows after each insert, so the rows are not
                // refreshed from the database.
                da.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                // One insert command per row and round trip.
                da.UpdateBatchSize = 1;
                // Yields a table with zero rows and the selected columns. dTable is that table, so
                // the ds.Tables[0] used for Update and Clear below is the same object.
                da.Fill(ds);
                if (ds != null && ds.Tables.Count > 0)
                {
                    dTable = ds.Tables[0];
                }
                // Takes only files directly inside path; subfolders are not searched. GetFiles
                // throws for a missing directory, which ends the run with false before any row is
                // written.
                string[] files = System.IO.Directory.GetFiles(path, "*.mpg");
                foreach (var f in files)
                {
                    // The file's name without its ".mpg", so "D:\songs\0123.mpg" gives "0123" for
                    // the "0"/"9" test below.
                    string s = System.IO.Path.GetFileNameWithoutExtension(f);
                    // With IsNotWrite set, files whose name starts with 0 or 9 are not opened, and
                    // a fresh SongHead is used in their place. Without it, every file is read.
                    if (IsNotWrite)
                    {
                        if (!s.StartsWith("0") && !s.StartsWith("9"))
                        {
                            mSong = cs.ReadFile(f);
                        }
                        else
                        {
                            // This fresh SongHead then faces the same ID test as a file that was
                            // read.
                            mSong = new SongHead();
                        }
                    }
                    else
                    {
                        mSong = cs.ReadFile(f);
                    }
                    // Only a SongHead with a non-empty ID produces a row. Any other SongHead is
                    // passed over, and count stays where it was.
                    if (mSong.ID != null && mSong.ID!="")
                    {
                        nrow = dTable.NewRow();
                        if (mSong.ID != null)
                        {
                            // NUL characters are removed from each text field before it is stored,
                            // so "AB\0\0" is stored as "AB". A field that is null leaves its
                            // column DBNull.
                            nrow["ID"] = mSong.ID.Replace("\0", "");
                        }
                         if (mSong.GlodID != null)
                        {
                            nrow["GlodID"] = mSong.GlodID.Replace("\0", "");
                        }
                        if (mSong.SingName != null)
                        {
                            nrow["NAME"] = mSong.SingName.Replace("\0", "");
                        }
                        if (mSong.TYpe != null)
                        {
                            nrow["TYPE"] = mSong.TYpe.Replace("\0", "");
                        }
                        if (mSong.Singer != null)
                        {
                            nrow["ACTOR"] = mSong.Singer.Replace("\0", "");
                        }
                        if (mSong.sex != null)
                        {
                            nrow["SEX"] = mSong.sex.Replace("\0", "");
                        }
                        if (mSong.Language != null)
                        {
                            nrow["LANGUAGE"] = mSong.Language.Replace("\0", "");
                        }
                        if (mSong.MtvOrVcd != null)
                        {
                            nrow["MTVORVCD"] = mSong.MtvOrVcd.Replace("\0", "");
                        }
                        if (mSong.LengThes != null)
                        {
                            nrow["LENGTHES"] = mSong.LengThes.Replace("\0", "");
                        }
                        if (mSong.Qindex != null)
                        {
                            nrow["QINDEX"] = mSong.Qindex.Replace("\0", "");
                        }
                        if (mSong.File_Loca != null)
                        {
                            nrow["FILE_LOCA"] = mSong.File_Loca.Replace("\0", "");
                        }
                        if (mSong.DiskName != null)
                        {
                            nrow["DISKNAME"] = mSong.DiskName.Replace("\0", "");
                        }
                        if (mSong.Hothit != null)
                        {
                            nrow["HOTHIT"] = mSong.Hothit.Replace("\0", "");
                        }
                        if (mSong.BiHuai != null)
                        {
                            nrow["BIHUA"] = mSong.BiHuai.Replace("\0", "");
                        }
                        if (mSong.Area != null)
                        {
                            nrow["AREA"] = mSong.Area.Replace("\0", "");
                        }
                        if (mSong.temp != null)
                        {
                            nrow["TEMP"] = mSong.temp.Replace("\0", "");
                        }
                        // DATE gets the parsed text once its NULs are removed. DateTime.Parse
                        // follows the current culture, so the same text can parse differently on
                        // machines with other regional settings.
                        if (mSong.data != null && mSong.data.Replace("\0", "") != "")
                        {
                            try
                            {
                                nrow["DATE"] = DateTime.Parse(mSong.data.Replace("\0", ""));
                            }
                            catch (Exception ex)
                            {
                                // A parse failure leaves DATE as DBNull and only records the
                                // error. The row is still queued, and the method can still return
                                // true.
                                this.msg = ex.Message;
                            }
                        }
                        else
                        {
                            // Empty or missing date text gets this fixed fallback instead of
                            // DBNull.
                            nrow["DATE"] =DateTime.Parse("1900-1-1");
                        }
                        // The twelve extended fields are copied only when MagicID equals this
                        // exact string. In that branch a null field stays DBNull, while any other
                        // MagicID, null included, writes empty strings to all twelve.
                        if (mSong.MagicID=="SKYCV3")
                        {
                            if (mSong.Anlog != null)
                        {
                            nrow["Anlog"] = mSong.Anlog.Replace("\0", "");
                        }
                         if (mSong.Digital != null)
                        {
                            nrow["Digital"] = mSong.Digital.Replace("\0", "");
                        }
                          if (mSong.CodeFormat != null)
                        {
                            nrow["CodeFormat"] = mSong.CodeFormat.Replace("\0", "");
                        }
                          if (mSong.Programbitrate != null)
                        {
                            nrow["Programbitrate"] = mSong.Programbitrate.Replace("\0", "");
                        }
                          if (mSong.VIDEOResolution != null)
                        {
                            nrow["VIDEOResolution"] = mSong.VIDEOResolution.Replace("\0", "");
                        }
                          if (mSong.VIDEOFORMAT != null)
                        {
                            nrow["VIDEOFORMAT"] = mSong.VIDEOFORMAT.Replace("\0", "");
                        }
                          if (mSong.AUDIOFORMAT != null)
                        {
                            nrow["AUDIOFORMAT"] = mSong.AUDIOFORMAT.Replace("\0", "");
                        }
                          if (mSong.AUDIOCHANEL != null)
                        {
                            nrow["AUDIOCHANEL"] = mSong.AUDIOCHANEL.Replace("\0", "");
                        }
                          if (mSong.AUDIOBITS != null)
                        {
                            nrow["AUDIOBITS"] = mSong.AUDIOBITS.Replace("\0", "");
                        }
                          if (mSong.AUDIOSAMPLE != null)
                        {
                            nrow["AUDIOSAMPLE"] = mSong.AUDIOSAMPLE.Replace("\0", "");
                        }
                          if (mSong.UNCPATH != null)
                        {
                            nrow["UNCPATH"] = mSong.UNCPATH.Replace("\0", "");
                        }
                         if (mSong.belongingIp != null)
                        {
                            nrow["belongingIp"] = mSong.belongingIp.Replace("\0", "");
                        }
                        }
                        else
                        {
                            nrow["Anlog"] = "";
                            nrow["Digital"] = "";
                            nrow["CodeFormat"] = "";
                            nrow["Programbitrate"] = "";
                            nrow["VIDEOResolution"] = "";
                            nrow["VIDEOFORMAT"] = "";
                            nrow["AUDIOFORMAT"] = "";
                            nrow["AUDIOCHANEL"] = "";
                            nrow["AUDIOBITS"] = "";
                            nrow["AUDIOSAMPLE"] = "";
                            nrow["UNCPATH"] = "";
                            nrow["belongingIp"] = "";
                        }
                        // The row is only queued here; it reaches the database at the next Update.
                        dTable.Rows.Add(nrow);
                        count++;
                    }
                    // Flushes whenever count is a multiple of 300, for example after the 300th and
                    // the 600th row. The test also passes while count is 0, and again for each
                    // file that adds no row while count sits on a multiple; Update then has no new
                    // rows to insert.
                    if (count % 300 == 0)
                    {
                        da.Update(ds.Tables[0]);
                        // After a successful Update the inserted rows are marked unchanged and
                        // would not be sent again. Clearing them keeps the in-memory table to at
                        // most 300 rows however many files there are.
                        ds.Tables[0].Clear();
                    }
                }
                // Writes whatever is left after the last full group, for example the last 50 rows
                // of 650.
                da.Update(ds.Tables[0]);
                ds.Tables[0].Clear();
                da.Dispose();
                ds.Dispose();
                con.Close();
            }
            catch (Exception ex)
            {
                // Any failure lands here, including a row the database rejects. Groups already
                // written by an earlier Update stay in the table, since no transaction wraps the
                // run, and the method returns false.
                msg = ex.Message;
                da.Dispose();
                ds.Dispose();
                con.Close();
                return false;
            }
            return true;

        }
        /// <summary>
        /// 读取数据添加到数据库中（标准库）
        /// </summary>
        public bool AddStandardByFile(string path)
        {

            // Follows the same flow as AddByFile but uses only the sixteen standard columns.
            // GlodID, MagicID and the extended fields of each SongHead are not read.
            cls_Song cs = new cls_Song();
            SongHead mSong = new SongHead();
            //创建连接对象.
            OleDbConnection con = null;
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataSet ds = new DataSet();
            DataTable dTable = null;
            DataRow nrow = null;
            string strSel = "";
            string strInsert = "";
            int count = 0;
            //打开数据库连接
            con = this.GetConnection();
            try
            {
                con.Open();
                // Selects only the standard columns, so it works on a table made by either
                // CreateTable or CreateStandardTable. On a wide table, the columns not listed in
                // the insert are left empty.
                strSel = "select [ID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE]  FROM 90005   ";
                strSel += " where 0=1";
                // The Add calls below must follow this values list in order, because OLE DB binds
                // parameters by position.
                strInsert = "insert  into 90005 ([ID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE]) ";
                strInsert += " values (@ID,@NAME,@TYPE,@ACTOR,@SEX,@LANGUAGE,@MTVORVCD,@LENGTHES,@QINDEX,@FILE_LOCA,@DISKNAME,@HOTHIT,@BIHUA,@AREA,@TEMP,@DATE)";
                da.SelectCommand = new OleDbCommand(strSel, con);
                da.InsertCommand = new OleDbCommand(strInsert, con);
                da.InsertCommand.Parameters.Add("@ID", OleDbType.VarChar, 255, "ID");
                da.InsertCommand.Parameters.Add("@NAME", OleDbType.VarChar, 255, "NAME");
                da.InsertCommand.Parameters.Add("@TYPE", OleDbType.VarChar, 255, "TYPE");
                da.InsertCommand.Parameters.Add("@ACTOR", OleDbType.VarChar, 255, "ACTOR");
                da.InsertCommand.Parameters.Add("@SEX", OleDbType.VarChar, 255, "SEX");
                da.InsertCommand.Parameters.Add("@LANGUAGE", OleDbType.VarChar, 255, "LANGUAGE");
                da.InsertCommand.Parameters.Add("@MTVORVCD", OleDbType.VarChar, 255, "MTVORVCD");
                da.InsertCommand.Parameters.Add("@LENGTHES", OleDbType.VarChar, 255, "LENGTHES");
                da.InsertCommand.Parameters.Add("@QINDEX", OleDbType.VarChar, 255, "QINDEX");
                da.InsertCommand.Parameters.Add("@FILE_LOCA", OleDbType.VarChar, 255, "FILE_LOCA");
                da.InsertCommand.Parameters.Add("@DISKNAME", OleDbType.VarChar, 255, "DISKNAME");
                da.InsertCommand.Parameters.Add("@HOTHIT", OleDbType.VarChar, 255, "HOTHIT");
                da.InsertCommand.Parameters.Add("@BIHUA", OleDbType.VarChar, 255, "BIHUA");
                da.InsertCommand.Parameters.Add("@AREA", OleDbType.VarChar, 255, "AREA");
                da.InsertCommand.Parameters.Add("@TEMP", OleDbType.VarChar, 255, "TEMP");
                da.InsertCommand.Parameters.Add("@DATE", OleDbType.Date, 50, "DATE");
                da.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                da.UpdateBatchSize = 1;
                da.Fill(ds);
                if (ds != null && ds.Tables.Count > 0)
                {
                    dTable = ds.Tables[0];
                }
                // Takes only the .mpg files directly inside path, as in AddByFile.
                string[] files = System.IO.Directory.GetFiles(path, "*.mpg");
                foreach (var f in files)
                {
                    // Same name as AddByFile: the file's name without its extension, for the
                    // "0"/"9" test.
                    string s = System.IO.Path.GetFileNameWithoutExtension(f);
                    // Files whose name starts with 0 or 9 are not read when IsNotWrite is set; a
                    // fresh SongHead goes through the ID test instead.
                    if (IsNotWrite)
                    {
                        if (!s.StartsWith("0") && !s.StartsWith("9"))
                        {
                            mSong = cs.ReadFile(f);
                        }
                        else
                        {
                            mSong = new SongHead();
                        }
                    }
                    else
                    {
                        mSong = cs.ReadFile(f);
                    }

                          // Same non-empty ID rule as AddByFile; count moves only when a row is
                          // queued.
                          if (mSong.ID != null && mSong.ID!="")
                    {
                        nrow = dTable.NewRow();
                        if (mSong.ID != null)
                        {
                            nrow["ID"] = mSong.ID.Replace("\0", "");
                        }
                        if (mSong.SingName != null)
                        {
                            nrow["NAME"] = mSong.SingName.Replace("\0", "");
                        }
                        if (mSong.TYpe != null)
                        {
                            nrow["TYPE"] = mSong.TYpe.Replace("\0", "");
                        }
                        if (mSong.Singer != null)
                        {
                            nrow["ACTOR"] = mSong.Singer.Replace("\0", "");
                        }
                        if (mSong.sex != null)
                        {
                            nrow["SEX"] = mSong.sex.Replace("\0", "");
                        }
                        if (mSong.Language != null)
                        {
                            nrow["LANGUAGE"] = mSong.Language.Replace("\0", "");
                        }
                        if (mSong.MtvOrVcd != null)
                        {
                            nrow["MTVORVCD"] = mSong.MtvOrVcd.Replace("\0", "");
                        }
                        if (mSong.LengThes != null)
                        {
                            nrow["LENGTHES"] = mSong.LengThes.Replace("\0", "");
                        }
                        if (mSong.Qindex != null)
                        {
                            nrow["QINDEX"] = mSong.Qindex.Replace("\0", "");
                        }
                        if (mSong.File_Loca != null)
                        {
                            nrow["FILE_LOCA"] = mSong.File_Loca.Replace("\0", "");
                        }
                        if (mSong.DiskName != null)
                        {
                            nrow["DISKNAME"] = mSong.DiskName.Replace("\0", "");
                        }
                        if (mSong.Hothit != null)
                        {
                            nrow["HOTHIT"] = mSong.Hothit.Replace("\0", "");
                        }
                        if (mSong.BiHuai != null)
                        {
                            nrow["BIHUA"] = mSong.BiHuai.Replace("\0", "");
                        }
                        if (mSong.Area != null)
                        {
                            nrow["AREA"] = mSong.Area.Replace("\0", "");
                        }
                        if (mSong.temp != null)
                        {
                            nrow["TEMP"] = mSong.temp.Replace("\0", "");
                        }
                        // Empty or missing date text gets the fixed fallback. Text that fails to
                        // parse leaves DATE as DBNull and records the error in msg without
                        // stopping the run.
                        if (mSong.data != null && mSong.data.Replace("\0", "") != "")
                        {
                            try
                            {
                                nrow["DATE"] = DateTime.Parse(mSong.data.Replace("\0", ""));
                            }
                            catch (Exception ex)
                            {
                                this.msg = ex.Message;
                            }
                        }
                        else
                        {
                            nrow["DATE"] = DateTime.Parse("1900-1-1");
                        }
                        dTable.Rows.Add(nrow);
                        count++;
                    }
                    // Flushes and clears every 300 queued rows, as in AddByFile.
                    if (count % 300 == 0)
                    {
                        da.Update(ds.Tables[0]);
                        ds.Tables[0].Clear();
                    }
                }
                // Writes the rows left over after the last full group of 300.
                da.Update(ds.Tables[0]);
                ds.Tables[0].Clear();
                da.Dispose();
                ds.Dispose();
                con.Close();
            }
            catch (Exception ex)
            {
                // Groups written before the failure remain in the table, and the method returns
                // false.
                msg = ex.Message;
                da.Dispose();
                ds.Dispose();
                con.Close();
               return false;
            }
            return true;

        }

        /// <summary>
        /// 读取数据添加到数据库中
        /// </summary>
        public bool AddByList(ArrayList list)
        {
            //创建连接对象.
            OleDbConnection con = null;
            // Writes SongHead items already held in memory, so no files are read and IsNotWrite
            // has no effect. The wide layout is used, this time with FileLeng as the thirtieth
            // column.
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataSet ds = new DataSet();
            DataTable dTable = null;
            DataRow nrow = null;
            string strSel = "";
            string strInsert = "";
            int count = 0;
            //打开数据库连接
            con = this.GetConnection();
            try
            {
                con.Open();
                strSel = "select [ID],[GlodID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE],";
                strSel += "[Anlog],[Digital],[CodeFormat],[Programbitrate],[VIDEOResolution],[VIDEOFORMAT],[AUDIOFORMAT],[AUDIOCHANEL],";
                // Unlike AddByFile, this selects FileLeng, so the target table must have that
                // column; CreateTable provides it and CreateStandardTable does not.
                strSel += "[AUDIOBITS],[AUDIOSAMPLE],[UNCPATH],[belongingIp],[FileLeng]  FROM 90005   ";
                strSel += " where 0=1";
                strInsert = "insert  into 90005 ([ID],[GlodID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE],";
                strInsert += "[Anlog],[Digital],[CodeFormat],[Programbitrate],[VIDEOResolution],[VIDEOFORMAT],[AUDIOFORMAT],[AUDIOCHANEL],";
                // @FileLeng is last in the values list, so its Add call must also stay last below.
                strInsert += "[AUDIOBITS],[AUDIOSAMPLE],[UNCPATH],[belongingIp],[FileLeng])  values (@ID,@GlodID,@NAME,@TYPE,@ACTOR,@SEX,@LANGUAGE,@MTVORVCD,@LENGTHES,@QINDEX,@FILE_LOCA,@DISKNAME,@HOTHIT,@BIHUA,@AREA,@TEMP,@DATE,";
                strInsert += "@Anlog,@Digital,@CodeFormat,@Programbitrate,@VIDEOResolution,@VIDEOFORMAT,@AUDIOFORMAT,@AUDIOCHANEL,";
                strInsert += "@AUDIOBITS,@AUDIOSAMPLE,@UNCPATH,@belongingIp,@FileLeng)";
                da.SelectCommand = new OleDbCommand(strSel, con);
                da.InsertCommand = new OleDbCommand(strInsert, con);
                da.InsertCommand.Parameters.Add("@ID", OleDbType.VarChar, 255, "ID");
                da.InsertCommand.Parameters.Add("@GlodID", OleDbType.VarChar, 255, "GlodID");
                da.InsertCommand.Parameters.Add("@NAME", OleDbType.VarChar, 255, "NAME");
                da.InsertCommand.Parameters.Add("@TYPE", OleDbType.VarChar, 255, "TYPE");
                da.InsertCommand.Parameters.Add("@ACTOR", OleDbType.VarChar, 255, "ACTOR");
                da.InsertCommand.Parameters.Add("@SEX", OleDbType.VarChar, 255, "SEX");
                da.InsertCommand.Parameters.Add("@LANGUAGE", OleDbType.VarChar, 255, "LANGUAGE");
                da.InsertCommand.Parameters.Add("@MTVORVCD", OleDbType.VarChar, 255, "MTVORVCD");
                da.InsertCommand.Parameters.Add("@LENGTHES", OleDbType.VarChar, 255, "LENGTHES");
                da.InsertCommand.Parameters.Add("@QINDEX", OleDbType.VarChar, 255, "QINDEX");
                da.InsertCommand.Parameters.Add("@FILE_LOCA", OleDbType.VarChar, 255, "FILE_LOCA");
                da.InsertCommand.Parameters.Add("@DISKNAME", OleDbType.VarChar, 255, "DISKNAME");
                da.InsertCommand.Parameters.Add("@HOTHIT", OleDbType.VarChar, 255, "HOTHIT");
                da.InsertCommand.Parameters.Add("@BIHUA", OleDbType.VarChar, 255, "BIHUA");
                da.InsertCommand.Parameters.Add("@AREA", OleDbType.VarChar, 255, "AREA");
                da.InsertCommand.Parameters.Add("@TEMP", OleDbType.VarChar, 255, "TEMP");
                da.InsertCommand.Parameters.Add("@DATE", OleDbType.Date, 50, "DATE");
                da.InsertCommand.Parameters.Add("@Anlog", OleDbType.VarChar, 255, "Anlog");
                da.InsertCommand.Parameters.Add("@Digital", OleDbType.VarChar, 255, "Digital");
                da.InsertCommand.Parameters.Add("@CodeFormat", OleDbType.VarChar, 255, "CodeFormat");
                da.InsertCommand.Parameters.Add("@Programbitrate", OleDbType.VarChar, 255, "Programbitrate");
                da.InsertCommand.Parameters.Add("@VIDEOResolution", OleDbType.VarChar, 255, "VIDEOResolution");
                da.InsertCommand.Parameters.Add("@VIDEOFORMAT", OleDbType.VarChar, 255, "VIDEOFORMAT");
                da.InsertCommand.Parameters.Add("@AUDIOFORMAT", OleDbType.VarChar, 255, "AUDIOFORMAT");
                da.InsertCommand.Parameters.Add("@AUDIOCHANEL", OleDbType.VarChar, 255, "AUDIOCHANEL");
                da.InsertCommand.Parameters.Add("@AUDIOBITS", OleDbType.VarChar, 255, "AUDIOBITS");
                da.InsertCommand.Parameters.Add("@AUDIOSAMPLE", OleDbType.VarChar, 255, "AUDIOSAMPLE");
                da.InsertCommand.Parameters.Add("@UNCPATH", OleDbType.VarChar, 255, "UNCPATH");
                da.InsertCommand.Parameters.Add("@belongingIp", OleDbType.VarChar, 255, "belongingIp");
                // Matches @FileLeng, the last placeholder, and reads the FileLeng column of each
                // row.
                da.InsertCommand.Parameters.Add("@FileLeng", OleDbType.VarChar, 255, "FileLeng");
                da.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                da.UpdateBatchSize = 1;
                da.Fill(ds);
                if (ds != null && ds.Tables.Count > 0)
                {
                    dTable = ds.Tables[0];
                }
                for (int i = 0; i < list.Count; i++)
                {
                    // An item that is null or not a SongHead throws here or on the next line. The
                    // outer catch then ends the run with false.
                    SongHead mSong = (SongHead)list[i];
                    if (mSong.ID != null && mSong.ID!="")
                    {
                        nrow = dTable.NewRow();
                        if (mSong.ID != null)
                        {
                            nrow["ID"] = mSong.ID.Replace("\0", "");
                        }
                        if (mSong.GlodID != null)
                        {
                            nrow["GlodID"] = mSong.GlodID.Replace("\0", "");
                        }

                        if (mSong.SingName != null)
                        {
                            nrow["NAME"] = mSong.SingName.Replace("\0", "");
                        }
                        if (mSong.TYpe != null)
                        {
                            nrow["TYPE"] = mSong.TYpe.Replace("\0", "");
                        }
                        if (mSong.Singer != null)
                        {
                            nrow["ACTOR"] = mSong.Singer.Replace("\0", "");
                        }
                        if (mSong.sex != null)
                        {
                            nrow["SEX"] = mSong.sex.Replace("\0", "");
                        }
                        if (mSong.Language != null)
                        {
                            nrow["LANGUAGE"] = mSong.Language.Replace("\0", "");
                        }
                        if (mSong.MtvOrVcd != null)
                        {
                            nrow["MTVORVCD"] = mSong.MtvOrVcd.Replace("\0", "");
                        }
                        if (mSong.LengThes != null)
                        {
                            nrow["LENGTHES"] = mSong.LengThes.Replace("\0", "");
                        }
                        if (mSong.Qindex != null)
                        {
                            nrow["QINDEX"] = mSong.Qindex.Replace("\0", "");
                        }
                        if (mSong.File_Loca != null)
                        {
                            nrow["FILE_LOCA"] = mSong.File_Loca.Replace("\0", "");
                        }
                        if (mSong.DiskName != null)
                        {
                            nrow["DISKNAME"] = mSong.DiskName.Replace("\0", "");
                        }
                        if (mSong.Hothit != null)
                        {
                            nrow["HOTHIT"] = mSong.Hothit.Replace("\0", "");
                        }
                        if (mSong.BiHuai != null)
                        {
                            nrow["BIHUA"] = mSong.BiHuai.Replace("\0", "");
                        }
                        if (mSong.Area != null)
                        {
                            nrow["AREA"] = mSong.Area.Replace("\0", "");
                        }
                        if (mSong.temp != null)
                        {
                            nrow["TEMP"] = mSong.temp.Replace("\0", "");
                        }
                        if (mSong.data != null && mSong.data.Replace("\0", "") != "")
                        {
                            try
                            {
                                // Uses the same culture-dependent parse as the file-based methods;
                                // a failure leaves DATE as DBNull and only sets msg.
                                nrow["DATE"] = DateTime.Parse(mSong.data.Replace("\0", ""));
                            }
                            catch (Exception ex)
                            {
                                this.msg = ex.Message;
                            }
                        }
                        else
                        {
                            nrow["DATE"] = DateTime.Parse("1900-1-1");
                        }
                        // The extended fields and FileLeng are copied only for this MagicID.
                        // Otherwise all thirteen are set to empty strings, so none of them is
                        // DBNull.
                        if (mSong.MagicID=="SKYCV3")
                        {
                                                    if (mSong.Anlog != null)
                        {
                            nrow["Anlog"] = mSong.Anlog.Replace("\0", "");
                        }
                         if (mSong.Digital != null)
                        {
                            nrow["Digital"] = mSong.Digital.Replace("\0", "");
                        }
                          if (mSong.CodeFormat != null)
                        {
                            nrow["CodeFormat"] = mSong.CodeFormat.Replace("\0", "");
                        }
                          if (mSong.Programbitrate != null)
                        {
                            nrow["Programbitrate"] = mSong.Programbitrate.Replace("\0", "");
                        }
                          if (mSong.VIDEOResolution != null)
                        {
                            nrow["VIDEOResolution"] = mSong.VIDEOResolution.Replace("\0", "");
                        }
                          if (mSong.VIDEOFORMAT != null)
                        {
                            nrow["VIDEOFORMAT"] = mSong.VIDEOFORMAT.Replace("\0", "");
                        }
                          if (mSong.AUDIOFORMAT != null)
                        {
                            nrow["AUDIOFORMAT"] = mSong.AUDIOFORMAT.Replace("\0", "");
                        }
                          if (mSong.AUDIOCHANEL != null)
                        {
                            nrow["AUDIOCHANEL"] = mSong.AUDIOCHANEL.Replace("\0", "");
                        }
                          if (mSong.AUDIOBITS != null)
                        {
                            nrow["AUDIOBITS"] = mSong.AUDIOBITS.Replace("\0", "");
                        }
                          if (mSong.AUDIOSAMPLE != null)
                        {
                            nrow["AUDIOSAMPLE"] = mSong.AUDIOSAMPLE.Replace("\0", "");
                        }
                          if (mSong.UNCPATH != null)
                        {
                            nrow["UNCPATH"] = mSong.UNCPATH.Replace("\0", "");
                        }
                         if (mSong.belongingIp != null)
                        {
                            nrow["belongingIp"] = mSong.belongingIp.Replace("\0", "");
                        }
                           if (mSong.FileLeng != null)
                        {
                            nrow["FileLeng"] = mSong.FileLeng.Replace("\0", "");
                        }
                        }
                        else
                        {
                            nrow["Anlog"] = "";
                            nrow["Digital"] = "";
                            nrow["CodeFormat"] = "";
                            nrow["Programbitrate"] = "";
                            nrow["VIDEOResolution"] = "";
                            nrow["VIDEOFORMAT"] = "";
                            nrow["AUDIOFORMAT"] = "";
                            nrow["AUDIOCHANEL"] = "";
                            nrow["AUDIOBITS"] = "";
                            nrow["AUDIOSAMPLE"] = "";
                            nrow["UNCPATH"] = "";
                            nrow["belongingIp"] = "";
                            nrow["FileLeng"] = "";
                        }
                        // Queued only; written at the next Update.
                        dTable.Rows.Add(nrow);
                        count++;
                    }
                    // Flushes and clears at every multiple of 300 queued rows. It also passes
                    // while count is 0, when there is nothing to insert.
                    if (count % 300 == 0)
                    {
                        da.Update(ds.Tables[0]);
                        ds.Tables[0].Clear();
                    }
                }
                // Writes the rows left over after the last full group.
                da.Update(ds.Tables[0]);
                ds.Tables[0].Clear();
                da.Dispose();
                ds.Dispose();
                con.Close();
            }
            catch (Exception ex)
            {
                // Groups already flushed stay in the table, and the reason is kept in msg.
                msg = ex.Message;
                da.Dispose();
                ds.Dispose();
                con.Close();
                return false;
            }
            return true;

        }
        /// <summary>
        /// 本项目中读取数据添加到标准库中
        /// </summary>
        public bool AddStandardTableByList(ArrayList list)
        {
            //创建连接对象.
            OleDbConnection con = null;
            // Same as AddByList but for the sixteen standard columns. GlodID, MagicID, the
            // extended fields and FileLeng of each SongHead are ignored here.
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataSet ds = new DataSet();
            DataTable dTable = null;
            DataRow nrow = null;
            string strSel = "";
            string strInsert = "";
            int count = 0;
            //打开数据库连接
            con = this.GetConnection();
            try
            {
                con.Open();
                // Empty select for the column layout, as in the other Add methods; only the
                // standard columns are named.
                strSel = "select [ID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE]  FROM 90005 ";
                strSel += " where 0=1";
                strInsert = "insert  into 90005 ([ID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE])  ";
                strInsert += " values (@ID,@NAME,@TYPE,@ACTOR,@SEX,@LANGUAGE,@MTVORVCD,@LENGTHES,@QINDEX,@FILE_LOCA,@DISKNAME,@HOTHIT,@BIHUA,@AREA,@TEMP,@DATE )";
                da.SelectCommand = new OleDbCommand(strSel, con);
                da.InsertCommand = new OleDbCommand(strInsert, con);
                da.InsertCommand.Parameters.Add("@ID", OleDbType.VarChar, 255, "ID");
                da.InsertCommand.Parameters.Add("@NAME", OleDbType.VarChar, 255, "NAME");
                da.InsertCommand.Parameters.Add("@TYPE", OleDbType.VarChar, 255, "TYPE");
                da.InsertCommand.Parameters.Add("@ACTOR", OleDbType.VarChar, 255, "ACTOR");
                da.InsertCommand.Parameters.Add("@SEX", OleDbType.VarChar, 255, "SEX");
                da.InsertCommand.Parameters.Add("@LANGUAGE", OleDbType.VarChar, 255, "LANGUAGE");
                da.InsertCommand.Parameters.Add("@MTVORVCD", OleDbType.VarChar, 255, "MTVORVCD");
                da.InsertCommand.Parameters.Add("@LENGTHES", OleDbType.VarChar, 255, "LENGTHES");
                da.InsertCommand.Parameters.Add("@QINDEX", OleDbType.VarChar, 255, "QINDEX");
                da.InsertCommand.Parameters.Add("@FILE_LOCA", OleDbType.VarChar, 255, "FILE_LOCA");
                da.InsertCommand.Parameters.Add("@DISKNAME", OleDbType.VarChar, 255, "DISKNAME");
                da.InsertCommand.Parameters.Add("@HOTHIT", OleDbType.VarChar, 255, "HOTHIT");
                da.InsertCommand.Parameters.Add("@BIHUA", OleDbType.VarChar, 255, "BIHUA");
                da.InsertCommand.Parameters.Add("@AREA", OleDbType.VarChar, 255, "AREA");
                da.InsertCommand.Parameters.Add("@TEMP", OleDbType.VarChar, 255, "TEMP");
                da.InsertCommand.Parameters.Add("@DATE", OleDbType.Date, 50, "DATE");
                da.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                da.UpdateBatchSize = 1;
                da.Fill(ds);
                if (ds != null && ds.Tables.Count > 0)
                {
                    dTable = ds.Tables[0];
                }
                // Same cast rule as AddByList: a null item or one that is not a SongHead stops the
                // run with false.
                for (int i = 0; i < list.Count; i++)
                {
                    SongHead mSong = (SongHead)list[i];
                    if (mSong.ID != null && mSong.ID!="")
                    {
                        nrow = dTable.NewRow();
                        if (mSong.ID != null)
                        {
                            nrow["ID"] = mSong.ID.Replace("\0", "");
                        }
                        if (mSong.SingName != null)
                        {
                            nrow["NAME"] = mSong.SingName.Replace("\0", "");
                        }
                        if (mSong.TYpe != null)
                        {
                            nrow["TYPE"] = mSong.TYpe.Replace("\0", "");
                        }
                        if (mSong.Singer != null)
                        {
                            nrow["ACTOR"] = mSong.Singer.Replace("\0", "");
                        }
                        if (mSong.sex != null)
                        {
                            nrow["SEX"] = mSong.sex.Replace("\0", "");
                        }
                        if (mSong.Language != null)
                        {
                            nrow["LANGUAGE"] = mSong.Language.Replace("\0", "");
                        }
                        if (mSong.MtvOrVcd != null)
                        {
                            nrow["MTVORVCD"] = mSong.MtvOrVcd.Replace("\0", "");
                        }
                        if (mSong.LengThes != null)
                        {
                            nrow["LENGTHES"] = mSong.LengThes.Replace("\0", "");
                        }
                        if (mSong.Qindex != null)
                        {
                            nrow["QINDEX"] = mSong.Qindex.Replace("\0", "");
                        }
                        if (mSong.File_Loca != null)
                        {
                            nrow["FILE_LOCA"] = mSong.File_Loca.Replace("\0", "");
                        }
                        if (mSong.DiskName != null)
                        {
                            nrow["DISKNAME"] = mSong.DiskName.Replace("\0", "");
                        }
                        if (mSong.Hothit != null)
                        {
                            nrow["HOTHIT"] = mSong.Hothit.Replace("\0", "");
                        }
                        if (mSong.BiHuai != null)
                        {
                            nrow["BIHUA"] = mSong.BiHuai.Replace("\0", "");
                        }
                        if (mSong.Area != null)
                        {
                            nrow["AREA"] = mSong.Area.Replace("\0", "");
                        }
                        if (mSong.temp != null)
                        {
                            nrow["TEMP"] = mSong.temp.Replace("\0", "");
                        }
                        // Empty or missing date text gets the fixed fallback. Text that fails to
                        // parse leaves DATE as DBNull and is recorded in msg.
                        if (mSong.data != null && mSong.data.Replace("\0", "") != "")
                        {
                            try
                            {
                                nrow["DATE"] = DateTime.Parse(mSong.data.Replace("\0", ""));
                            }
                            catch (Exception ex)
                            {
                                this.msg = ex.Message;
                            }
                        }
                        else
                        {
                            nrow["DATE"] = DateTime.Parse("1900-1-1");
                        }

                        // Queued only; Update sends it.
                        dTable.Rows.Add(nrow);
                        count++;
                    }
                    // Flushes and clears every 300 queued rows, as in the other Add methods.
                    if (count % 300 == 0)
                    {
                        da.Update(ds.Tables[0]);
                        ds.Tables[0].Clear();
                    }
                }
                // Writes the remainder after the last full group.
                da.Update(ds.Tables[0]);
                ds.Tables[0].Clear();
                da.Dispose();
                ds.Dispose();
                con.Close();
            }
            catch (Exception ex)
            {
                // Rows from earlier groups remain inserted, and the method returns false.
                msg = ex.Message;
                da.Dispose();
                ds.Dispose();
                con.Close();
                return false;
            }
            return true;

        }
        /// <summary>
        /// 读取数据添加到数据库中--只用于数据对比
        /// </summary>
        public bool AddByDataTable(DataTable list)
        {
            //创建连接对象.
            OleDbConnection con = null;
            // Copies rows of another DataTable into the standard columns of 90005. The source must
            // have a column for every name read below, such as Name, Actor and BiHua, because
            // reading a missing one throws ArgumentException and ends the run with false.
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataSet ds = new DataSet();
            DataTable dTable = null;
            DataRow nrow = null;
            string strSel = "";
            string strInsert = "";
            int count = 0;
            //打开数据库连接
            con = this.GetConnection();
            try
            {
                con.Open();
                strSel = "select [ID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE] FROM 90005   ";
                strSel += " where 0=1";
                strInsert = "insert  into 90005 ([ID],[NAME],[TYPE],[ACTOR],[SEX],[LANGUAGE],[MTVORVCD],[LENGTHES],[QINDEX],[FILE_LOCA],[DISKNAME],[HOTHIT],[BIHUA],[AREA],[TEMP],[DATE]) ";
                strInsert += " values (@ID,@NAME,@TYPE,@ACTOR,@SEX,@LANGUAGE,@MTVORVCD,@LENGTHES,@QINDEX,@FILE_LOCA,@DISKNAME,@HOTHIT,@BIHUA,@AREA,@TEMP,@DATE)";
                da.SelectCommand = new OleDbCommand(strSel, con);
                da.InsertCommand = new OleDbCommand(strInsert, con);
                da.InsertCommand.Parameters.Add("@ID", OleDbType.VarChar, 255, "ID");
                da.InsertCommand.Parameters.Add("@NAME", OleDbType.VarChar, 255, "NAME");
                da.InsertCommand.Parameters.Add("@TYPE", OleDbType.VarChar, 255, "TYPE");
                da.InsertCommand.Parameters.Add("@ACTOR", OleDbType.VarChar, 255, "ACTOR");
                da.InsertCommand.Parameters.Add("@SEX", OleDbType.VarChar, 255, "SEX");
                da.InsertCommand.Parameters.Add("@LANGUAGE", OleDbType.VarChar, 255, "LANGUAGE");
                da.InsertCommand.Parameters.Add("@MTVORVCD", OleDbType.VarChar, 255, "MTVORVCD");
                da.InsertCommand.Parameters.Add("@LENGTHES", OleDbType.VarChar, 255, "LENGTHES");
                da.InsertCommand.Parameters.Add("@QINDEX", OleDbType.VarChar, 255, "QINDEX");
                da.InsertCommand.Parameters.Add("@FILE_LOCA", OleDbType.VarChar, 255, "FILE_LOCA");
                da.InsertCommand.Parameters.Add("@DISKNAME", OleDbType.VarChar, 255, "DISKNAME");
                da.InsertCommand.Parameters.Add("@HOTHIT", OleDbType.VarChar, 255, "HOTHIT");
                da.InsertCommand.Parameters.Add("@BIHUA", OleDbType.VarChar, 255, "BIHUA");
                da.InsertCommand.Parameters.Add("@AREA", OleDbType.VarChar, 255, "AREA");
                da.InsertCommand.Parameters.Add("@TEMP", OleDbType.VarChar, 255, "TEMP");
                da.InsertCommand.Parameters.Add("@DATE", OleDbType.Date, 50, "DATE");
                da.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                da.UpdateBatchSize = 1;
                da.Fill(ds);
                if (ds != null && ds.Tables.Count > 0)
                {
                    dTable = ds.Tables[0];
                }
                // Source rows are read in order, and list itself is not changed.
                for (int i = 0; i < list.Rows.Count; i++)
                {
                    DataRow mSong = list.Rows[i];
                    if (mSong!=null)
                    {
                        nrow = dTable.NewRow();
                        // A DBNull cell passes this null test, and DBNull.ToString gives an empty
                        // string, so missing source values are stored as empty text rather than
                        // DBNull. Only ID and NAME are trimmed.
                        if (mSong["ID"] != null)
                        {
                            nrow["ID"] = mSong["ID"].ToString().Trim();
                        }
                        if (mSong["Name"] != null)
                        {
                            nrow["NAME"] = mSong["Name"].ToString().Trim();
                        }                      
                        if (mSong["Actor"] != null)
                        {
                            // ACTOR and every field after it are copied without trimming, so
                            // surrounding spaces in the source are kept.
                            nrow["ACTOR"] = mSong["Actor"].ToString();
                        }
                        if (mSong["Language"] != null)
                        {
                            nrow["LANGUAGE"] = mSong["Language"].ToString();
                        }
                        if (mSong["LengThes"] != null)
                        {
                            nrow["LENGTHES"] = mSong["LengThes"].ToString();
                        }
                        if (mSong["Type"] != null)
                        {
                            nrow["TYPE"] = mSong["Type"].ToString();
                        }
                        if (mSong["DiskName"] != null)
                        {
                            nrow["DISKNAME"] = mSong["DiskName"].ToString();
                        }
                        if (mSong["File_Loca"] != null)
                        {
                            nrow["FILE_LOCA"] = mSong["File_Loca"].ToString();
                        }
                        if (mSong["Area"] != null)
                        {
                            nrow["AREA"] = mSong["Area"].ToString();
                        }
                        if (mSong["MtvOrVcd"] != null)
                        {
                            nrow["MTVORVCD"] = mSong["MtvOrVcd"].ToString();
                        }           
                        if (mSong["Sex"] != null)
                        {
                            nrow["SEX"] = mSong["Sex"].ToString();
                        }
                        if (mSong["BiHua"] != null)
                        {
                            nrow["BIHUA"] = mSong["BiHua"].ToString();
                        }
                       
                        if (mSong["Temp"] != null)
                        {
                            nrow["TEMP"] = mSong["Temp"].ToString();
                        }
                        if (mSong["Qindex"] != null)
                        {
                            nrow["QINDEX"] = mSong["Qindex"].ToString();
                        }
                        if (mSong["Hothit"] != null)
                        {
                            nrow["HOTHIT"] = mSong["Hothit"].ToString();
                        }
                        // A DBNull or empty Date cell takes the fixed fallback. A DateTime cell is
                        // turned into text with the current culture and parsed back with it, so
                        // fractions of a second are dropped.
                        if (mSong["Date"] != null && mSong["Date"].ToString()!="")
                        {
                            try
                            {
                                nrow["DATE"] = DateTime.Parse(mSong["Date"].ToString());
                            }
                            catch (Exception ex)
                            {
                                // A parse failure leaves DATE as DBNull for this row and only sets
                                // msg; the copy goes on.
                                this.msg = ex.Message;
                            }
                        }
                        else
                        {
                            nrow["DATE"] = DateTime.Parse("1900-1-1");
                        }                       
                        dTable.Rows.Add(nrow);
                        count++;
                    }
                    // Each source row is checked for null only, so a flush follows every 300
                    // source rows.
                    if (count % 300 == 0)
                    {
                        da.Update(ds.Tables[0]);
                        ds.Tables[0].Clear();
                    }
                }
                // Writes the rows left over after the last full group.
                da.Update(ds.Tables[0]);
                ds.Tables[0].Clear();
                da.Dispose();
                ds.Dispose();
                con.Close();
            }
            catch (Exception ex)
            {
                // Earlier groups stay inserted, and the reason is kept in msg.
                msg = ex.Message;
                da.Dispose();
                ds.Dispose();
                con.Close();
                return false;
            }
            return true;

        }
    }
}
