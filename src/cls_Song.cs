/*
 * Builds an in-memory song table from an Access database, fills in derived fields for each row,
 * and writes a fixed-width header block near the end of song .mpg files, which it can also read
 * back. Init90005 loads the table and must run first. InitDB then enriches every row on a
 * background thread through UpdateRow. InitDBNotUpdate instead loads dictionaries and filters and
 * starts a thread that reads table 90006 into ActorTable. AppWriteSongHead uses _postionID and
 * IsInitBD to see how far the background pass has got, enriches the row itself when needed, and
 * hands it to WriteFile. Row writes and selects on SongRows share lockObj, and caught failures are
 * recorded in the shared Message field and signalled by a return code or false.
 */
using System;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;
using System.Reflection;
using Word;



namespace DaldeZo
{
    /// <summary>
    /// Holds the loaded tables, the dictionaries used to derive codes, and the progress of the
    /// background enrichment pass. One instance is shared by the enrichment thread and by callers
    /// writing file headers, so its fields are read and written from more than one thread.
    /// </summary>
    public class cls_Song:IDisposable
    {
        private string sServer = "";//服务器
        private string sDataBase = "";//数据库
        private string sUser = "";
        private string sPwd = "";
        private string accessPath = "";//Access表的路径
        private string dwPath = "";//单字词典路径
        private string songFilterPath = "";//歌曲过滤器
        private string singerFilterPath = "";//歌星过滤器
        private string guidIdPath = "";
        private string sTableName = "";//access的表名
        /// <summary>
        /// When true, the table has the extra audio and video columns. Init90005 then selects 28
        /// columns instead of 16, and AppWriteSongHead has WriteFile write the longer SKYCV3 header
        /// instead of SKYCV2.
        /// </summary>
        private bool isNewTable;//判断是否是新表，不是新表就是伴唱机数据
        /// <summary>
        /// Set by UpdateBD after it has walked every row of SongRows. From then on AppWriteSongHead
        /// no longer enriches rows itself.
        /// </summary>
        private bool isInitBD;
        /// <summary>
        /// Set in Init90006's finally block, so it becomes true even when reading 90006 failed.
        /// GetStar therefore also checks that ActorTable is not null before using it.
        /// </summary>
        private bool _IsInit90006;
        /// <summary>
        /// Created by InitFilter and used only there, to build the song and singer filter tables
        /// and fill them with the stored conditions.
        /// </summary>
        private cls_File cls_file;

        /// <summary>
        /// Produces the GlodID for each row and may correct the song name and singer through ref
        /// arguments. It is created by InitClture and is only consulted by UpdateRow when it is not
        /// null.
        /// </summary>
        public cls_Culture cls_cult;//文化库
        /// <summary>
        /// Replaced on every call to Init90005 and InitDB, and also from the background thread in
        /// Init90006, so it always points at the connection object created most recently.
        /// </summary>
        public cls_Access accessDb;// 数据库
        /// <summary>
        /// Looked up by the Chiese column, one character at a time. GetBiHua keeps the first
        /// character of Codes and GetQindex the whole Spell value.
        /// </summary>
        public DataTable DTWord;//单字词典
        public DataTable DTSong;//歌曲信息过滤器
        public DataTable DTSinger;//歌星信息过滤器
        /// <summary>
        /// Holds SongName, Actor and PublicDate rows from GetSongPublicDate. While it is null or
        /// has no match, GetPublicDate returns its default date.
        /// </summary>
        public DataTable DTSongPublicDate = null;//歌曲公布时间
        /// <summary>
        /// Rows from Init90005's query in ascending numeric ID order, plus the added G.SongGlodID
        /// column. UpdateRow rewrites its fields in place.
        /// </summary>
        public DataTable SongRows = null;//歌曲信息表
        /// <summary>
        /// Filled by Init90006 on its own thread. GetStar only reads it once _IsInit90006 has been
        /// set.
        /// </summary>
        public DataTable ActorTable = null;//歌星信息表
        /// <summary>
        /// Last error text. Each failing call overwrites it, and successful calls usually leave
        /// older text in place, so read it right after a call reports failure.
        /// </summary>
        public string Message = "";//保存错误信息
        public string AccessPath//Access表的路径
        {
            get
            {
                // Returns an empty string instead of null, so callers can compare or concatenate
                // the path without a null check.
                if (accessPath != null)
                {
                    return accessPath;
                }
                return "";
            }
            set
            {
                accessPath = value;

            }
        }
        public string DWPath//单子词典的路径
        {
            get
            {
                if (dwPath != null)
                {
                    return dwPath;
                }
                return "";
            }
            set
            {
                dwPath = value;
            }
        }
        public string GuidIdPath//GUID文件路径
        {

            get
            {

                if (guidIdPath != null)
                {

                    return guidIdPath;
                }

                return "";

            }

            set
            {

                guidIdPath = value;

            }
        }
        public string TableName//Access表名
        {
            get
            {
                // Falls back to "90005" only when the field has been set to null. The field starts
                // as "", and that is returned as it is.
                if (sTableName != null)
                {
                    return sTableName;
                }
                return "90005";
            }

            set
            {
                sTableName = value;

            }
        }
        public bool IsNewTable//是否是新表
        {
            get
            {
                return isNewTable;
            }
            set
            {
                isNewTable = value;
            }
        }
        /// <summary>
        /// Can also be set from outside, which changes whether AppWriteSongHead enriches rows on
        /// demand.
        /// </summary>
        public bool IsInitBD//DB是否初始化
        {
            get { return isInitBD; }
            set { isInitBD = value; }
        }
        /// <summary>
        /// True only before any enrichment has happened. It becomes false once UpdateBD has
        /// finished or once the sequential pass has recorded its first position.
        /// </summary>
        public bool IsShouldInitBD //是否需要初始化数据、
        {
            get
            {
                if (isInitBD)
                {
                    return false;
                }
                //如果当前位置不为空,不需要初始化数据
                if (_postionID != "")
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Guards the row writes in UpdateRow and the SongRows selects in AppWriteSongHead, so the
        /// background pass and header writers do not touch the table at the same moment.
        /// </summary>
        private object lockObj = new object();
        /// <summary>
        /// ID of the last row the sequential pass enriched. SongRows is in ascending numeric ID
        /// order, so any ID at or below this value has already been enriched. It stays empty until
        /// the first row is done.
        /// </summary>
        private string _postionID = "";//当前位置，ID


        /// <summary>
        /// 构造函数
        /// </summary>
        public cls_Song()
        {

        }

        /// <summary>
        /// 数据库初始化
        /// </summary>
        /// <param name="path">数据库路径</param>
        public cls_Song(string path)
        {
            // Only starts the thread that loads table 90006 into ActorTable. SongRows stays null
            // until Init90005 or one of the InitDB methods runs.
            sServer = "";
            sDataBase = "";
            sUser = "";
            sPwd = "";
            accessPath = path;
            //数据库初始化并读取数据
            Init(path);
        }

        /// <summary>
        /// SQLServer数据的连接初始化
        /// </summary>
        /// <param name="server">服务器</param>
        /// <param name="dataBase">数据库</param>
        /// <param name="user">用连户名</param>
        /// <param name="pwd">用户密码</param>
        /// <param name="path">数据表</param>
        public cls_Song(string server, string dataBase, string user, string pwd, string path)
        {
            // Stores the connection settings and nothing else. Nothing is opened or read here, so
            // one of the Init methods must be called afterwards.
            sServer = server;
            sDataBase = dataBase;
            sUser = user;
            sPwd = pwd;
            accessPath = path;
        }

        /// <summary>
        /// 数据初始化(连接+读取数据)
        /// </summary>
        /// <param name="path"></param>
        private void Init(string path)
        {
            //线程执行具体过程
            ParameterizedThreadStart pt = new ParameterizedThreadStart(Init90006);
            // Init90006 receives the path as its object argument. The thread is not joined, so
            // GetStar can run before ActorTable is filled; it then returns its placeholder star.
            Thread thead = new Thread(pt);
            thead.Start(path);
        }

        /// <summary>
        /// 把歌曲的信息和表格添加到Song类中
        /// 过滤器保存
        /// </summary>
        /// <param name="tsongFilterPath">歌曲过滤器保存路径</param>
        /// <param name="tsingerFilterPath">歌星过滤器保存路径</param>
        public void InitFilter(string tsongFilterPath, string tsingerFilterPath)//歌曲过滤器
        {
            // The filter tables must be created before ReadCondition fills them. UpdateRow later
            // passes both tables to cls_cult.GetGlodID.
            cls_file = new cls_File(tsongFilterPath, tsingerFilterPath);//创建file类
            //英歌曲和歌星可视化表格一一对应,
            DTSong = cls_file.CreateSong();
            DTSinger = cls_file.CreateSinger();
            cls_file.ReadCondition(DTSong, DTSinger);
        }

        /// <summary>
        /// 初始化操作函数，主要用于外面调用
        /// 初始化90005，读取词典、歌曲公布时间和过滤器，并开线程读取90006
        /// </summary>
        /// <param name="path">数据库的路径</param>
        /// <param name="tableName">数据表名</param>
        /// <param name="songGuidPath">GUID文件路径</param>
        /// <param name="correctGuidPath">校正文件路径</param>
        /// <returns>0:初始化成功;其他:初始化失败</returns>
        public int InitDBNotUpdate(string path, string tableName, string songGuidPath, string correctGuidPath)
        {
            // The data files are looked up next to the executing assembly, not in the current
            // directory.
            string location = Assembly.GetExecutingAssembly().Location;

            string songDateSql = "";//歌曲公布日期
            int s = 0;
            //初始化90005.mdb表，创建DT表，
            s = Init90005(path, tableName);
            // On a non-zero code from Init90005 nothing else is loaded, and that code is returned
            // to the caller unchanged.
            if (s == 0)
            {
                // Cuts the path at its last directory separator to keep only the folder. For
                // example, "C:\app\lib.dll" becomes "C:\app", and the dictionary path becomes
                // "C:\app\Word.db".
                int subI = location.LastIndexOf(Path.DirectorySeparatorChar);
                location = location.Substring(0, subI);
                dwPath = location + Path.DirectorySeparatorChar + "Word.db";
                songDateSql = location + Path.DirectorySeparatorChar + "SongDate.txt";
                songFilterPath = location + Path.DirectorySeparatorChar + "Song.ini";
                singerFilterPath = location + Path.DirectorySeparatorChar + "Singer.ini";
                //初试化GUID文件ID对应的cls_culture
                InitClture(songGuidPath, correctGuidPath);
                // cls_cult, created just above, and these dictionaries must exist before any row
                // is enriched, because UpdateRow reads them. A missing SongDate.txt only leaves
                // DTSongPublicDate empty.
                DTWord = GetDWdateBySQLite(DWPath);//汉字文字表
                DTSongPublicDate = GetSongPublicDate(songDateSql);//读取歌曲公布时间表
                InitFilter(songFilterPath, singerFilterPath);//创建歌曲，歌星表，供恢复歌曲过滤歌星过滤使用
                // Unlike InitDB, this path does not start UpdateBD, so each row is enriched on
                // demand inside AppWriteSongHead. The thread also assigns a new cls_Access to
                // accessDb, replacing the one Init90005 created.
                Init(path);//开线程初始化90006表
            }
            return s;
        }

        /// <summary>
        /// The second path may be empty, as InitDB passes "".
        /// </summary>
        public void InitClture(string guidIdPath, string rightpath)
        {
            //初试化GUID文件ID对应的cls_culture
            cls_cult = new cls_Culture(guidIdPath, rightpath);//ID文字转换            
        }
        /// <summary>
        /// 初始化90005
        /// </summary>
        /// <param name="path"></param>
        /// <param name="tableName"></param>
        public int Init90005(string path, string tableName)
        {
            // Return codes are 0 for success, 1 when the database cannot be initialised, 2 when
            // the extra column cannot be added, and 5 when the query returns null. In each failing
            // case Message holds the reason.
            string sCols = "";
            string sTypes = "";
            string sCmd = null;
            int s = 0;
            // Each call creates a new cls_Access over the path, so later queries go to the file
            // initialised most recently.
            accessDb = new cls_Access(path);//创建Access类对象，用于连接和查询数据
            IsNewTable = accessDb.IsNewTable(tableName);//赋值数据库中的表是否是伴唱机数据
            if (!accessDb.InitializeDatabase(tableName))//初始化Access数据库
            {
                Message = "数据库初始化失败！";
                s = 1;
                return s;
            }
            #region
            if (IsNewTable)//增加音频编码、图像编码以及音频和图像的信息
            {


                // [G.ID]*1 is aliased as ID so that rows sort by number rather than text, and rows
                // whose id is not numeric are left out. The comparisons with _postionID in
                // AppWriteSongHead depend on this ascending order.
                sCmd = "select [G.ID]*1 as ID,[G.NAME],[G.TYPE],[G.ACTOR],[G.SEX],[G.LANGUAGE],[G.MTVORVCD],[G.LENGTHES],[G.QINDEX],[G.FILE_LOCA],[G.DISKNAME],[G.HOTHIT],[G.BIHUA],[G.AREA],[G.TEMP],[G.DATE],";
                sCmd += "[G.Anlog],[G.Digital],[G.CodeFormat],[G.Programbitrate],[G.VIDEOResolution],[G.VIDEOFORMAT],[G.AUDIOFORMAT],[G.AUDIOCHANEL],";
                sCmd += "[G.AUDIOBITS],[G.AUDIOSAMPLE],[G.UNCPATH],[G.belongingIp]  FROM " + tableName + " as  G where  IsNumeric(id)  order by [ID]*1 ASC ";

                // sCols and sTypes are matched by position: 28 names to 28 types here and 16 to 16
                // below. Adding a name to one list without the other shifts every later type.
                // BIHUA is varchar(5), the width GetBiHua produces.
                sCols = "ID,NAME,TYPE,ACTOR,SEX,LANGUAGE,MTVORVCD,LENGTHES,QINDEX,FILE_LOCA,DISKNAME,HOTHIT,BIHUA,AREA,TEMP,DATE,";
                sCols += "Anlog,Digital,CodeFormat,Programbitrate,VIDEOResolution,VIDEOFORMAT,AUDIOFORMAT,AUDIOCHANEL,";
                sCols += "AUDIOBITS,AUDIOSAMPLE,UNCPATH,belongingIp ";

                sTypes = "varchar(20),varchar(60),varchar(20),varchar(28),varchar(16),varchar(20),varchar(16),varchar(12),varchar(16),varchar(20),";
                sTypes += "varchar(12),varchar(40),varchar(5),varchar(12),varchar(36),varchar(12),";
                sTypes += "varchar(20),varchar(20),varchar(20),varchar(20),varchar(20),varchar(20),varchar(20),varchar(10),";
                sTypes += "varchar(20),varchar(10),varchar(50),varchar(20) ";



            }
            else//不增加音频编码、图像编码以及音频和图像的信息
            {
                // Without the extra columns only the 16 base columns are selected, and headers are
                // later written as SKYCV2.
                sCmd = "select  [G.ID]*1 as ID,[G.NAME],[G.TYPE],[G.ACTOR],[G.SEX],[G.LANGUAGE],[G.MTVORVCD],[G.LENGTHES],[G.QINDEX],[G.FILE_LOCA],[G.DISKNAME],[G.HOTHIT],[G.BIHUA],[G.AREA],[G.TEMP],[G.DATE] ";

                sCmd += "FROM " + tableName + " as  G where  IsNumeric(id)  order by  [ID]*1 ASC";
                sCols = "ID,NAME,TYPE,ACTOR,SEX,LANGUAGE,MTVORVCD,LENGTHES,QINDEX,FILE_LOCA,DISKNAME,HOTHIT,BIHUA,AREA,TEMP,DATE";

                sTypes = "varchar(20),varchar(60),varchar(20),varchar(28),varchar(16),varchar(20),varchar(16),varchar(12),varchar(16),varchar(20),";
                sTypes += "varchar(12),varchar(40),varchar(5),varchar(12),varchar(36),varchar(12)";
            }
            #endregion
            // Missing columns are added before the query runs, so a table lacking some selected
            // columns can still be queried. The boolean result is not checked here.
            InitColumn(tableName, sCols, sTypes);//初始化数据库的列
            SongRows = accessDb.ExceCammand(sCmd);//执行sql命令后返回的结果集
            // A null result means the query failed. Code 5 is returned with the access layer's own
            // message.
            if (SongRows != null)
            {
                try
                {

                    // The column is added to the in-memory table only, not to the Access table.
                    // UpdateRow fills it with the GlodID, and AppWriteSongHead reads it back for
                    // the header.
                    DataColumn col = new DataColumn();
                    col.DataType = System.Type.GetType("System.String");//定义列的类型
                    col.ColumnName = "G.SongGlodID";//定义当前列的列名
                    SongRows.Columns.Add(col);//为表新添加一列，用来保存Guid空间中的Guid值
                }
                catch (Exception er)
                {
                    // Code 2 also sets SongRows to null, so AppWriteSongHead later reports that
                    // the database failed to load.
                    Message = er.Message;
                    SongRows = null;
                    s = 2;
                    return s;
                }
            }
            else
            {
                s = 5;
                Message = accessDb.Message;
                return s;
            }
            return s;
        }

        /// <summary>
        /// 调用90006数据
        /// </summary>
        public void Init90006(object obj)
        {
            //读取歌星对应表
            string path = (string)obj;
            // Runs on the thread started by Init. It opens its own cls_Access and stores it in the
            // shared accessDb field while other code may be using that field.
            string csql = "select ACTOR ,SEX,AREA,HOTHIT,BIHUA,QINDEX from [90006]";
            accessDb = new cls_Access(path);
            try
            {
                ActorTable = accessDb.ExceCammand(csql);
            }
            catch (Exception er)
            {
                Message = er.Message;
            }
            finally
            {
                _IsInit90006 = true;
            }
        }

        /// <summary>
        /// 初始化数据表的列
        /// </summary>
        /// <param name="tableName">数据库表名</param>
        /// <param name="cols">列名  例：ID,NAME,，，，，，，，，</param>
        /// <param name="types">列的数据类型 例：varchar(),varchar()，，，，，，，，，，，</param>
        /// <returns></returns>
        private bool InitColumn(string tableName, string cols, string types)
        {
            // Splitting on commas gives one entry per column. The loop index is declared outside
            // the try so the catch can name the column where the check or add failed, for example
            // "DATE" followed by the error text. True is returned only when every column passed.
            string[] strColumn = cols.Split(',');
            string[] strTypes = types.Split(',');
            int i = 0;
            bool b = false;
            try
            {
                for (; i < strColumn.Length; i++)
                {
                    if (!accessDb.HasColumn(tableName, strColumn[i]))//如果数据表没有相应的列
                    {
                        accessDb.AddColumn(tableName, strColumn[i], strTypes[i]);//为数据表增加相应的列
                    }
                }
                b = true;
            }
            catch (Exception er)
            {
                Message = strColumn[i] + er.Message;
            }
            return b;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="path">sdk路径</param>
        /// <param name="tableName">数据表名</param>
        /// <param name="wordPath">单字词典路径</param>
        /// <param name="glodIdPath">GolodID路径</param>
        /// <param name="publicSongDatePath">歌曲发布时间路径</param>
        /// <returns></returns>
        public int InitDB(string path, string tableName, string wordPath, string glodIdPath, string publicSongDatePath)
        {
            // The GlodID source and the dictionaries are loaded before Init90005 and the
            // background pass, so the pass can use them. An empty path skips that step, and
            // UpdateRow then falls back to an empty GlodID, "00000" stroke codes and the default
            // date. InitFilter is not called here, so DTSong and DTSinger are passed to GetGlodID
            // as an earlier call left them.
            int s = 0;
            // This connection is replaced as soon as Init90005 creates its own for the same path.
            accessDb = new cls_Access(path);//创建Access类对象
            //初始化歌曲的SongGlodID(使用Guid给歌曲进行编码)
            if (glodIdPath != "")
            {
                InitClture(glodIdPath, "");
            }
            if (wordPath != "")
            {
                //读取文字表
                DTWord = GetDWdateBySQLite(wordPath);
            }
            if (publicSongDatePath != "")
            {
                //读取歌曲公布时间表
                DTSongPublicDate = GetSongPublicDate(publicSongDatePath);
            }
            s = Init90005(path, tableName);//初始化90005.mdb表，创建DT表，并给DT表中增加一列SongGlodID列
            if (s == 0)//打开数据库成功
            {
                // Returns as soon as the pass has started. IsInitBD turns true when the pass ends,
                // and AppWriteSongHead may be called in the meantime.
                UpdateBDThread();
            }
            return s;
        }

        /// <summary>
        /// 开线程更新数据表
        /// </summary>
        private void UpdateBDThread()
        {
            // The thread is not joined. Callers can poll IsInitBD to learn when every row has been
            // processed.
            Thread t = new Thread(new ThreadStart(UpdateBD));
            t.Start();
        }

        /// <summary>
        /// 新建Guid
        /// 执行后自动将GID改变
        /// </summary>
        public void UpdateBD()
        {

            // Rows are handled in table order with isSequence true, so _postionID moves through
            // ascending IDs. A row whose UpdateRow fails is skipped, the pass continues, and
            // IsInitBD is still set at the end. The enumeration itself does not hold lockObj; only
            // each row's writes are locked.
            foreach (DataRow row in SongRows.Rows)
            {
                UpdateRow(row, true);
            }
            IsInitBD = true;
        }

        /// <summary>
        /// 更新DataRow
        /// </summary>
        /// <param name="trow">记录</param>
        /// <returns></returns>
        //这是对90005表的一行数据的GID、名称、Actor处理的函数
        public bool UpdateRow(DataRow trow, bool isSequence)
        {

            // Returns false for a null row, and also when anything inside the try throws. In that
            // case no field of the row has been written, because all derived values are computed
            // before the locked block.
            string sID = "";
            string sGid = "";
            string sBiHua = "";
            string sQindex = "";
            string sLengthes = "";
            string sLanguage = "";
            string sName = "";
            string sActor = "";
            string sFilterName = "";
            string songDate = "";


            DataRow row = null;
            bool bReturn = false;
            if (trow != null)
            {
                row = trow;//获取对应单行
            }
            else
            {
                Message = "Row不能为空！";
                return bReturn;
            }
            try
            {
                // A DBNull field becomes "" through ToString, so blank and missing values are
                // treated the same in the checks below.
                sID = row["ID"] == null ? "" : row["ID"].ToString();//获取行的ID，若为null则为空
                sName = row["G.NAME"] == null ? "" : row["G.NAME"].ToString();//获取行的Name，若为null则为空
                sActor = row["G.ACTOR"] == null ? "" : row["G.ACTOR"].ToString();//获取行的Actor，若为null则为空
                sBiHua = row["G.BIHUA"] == null ? "" : row["G.BIHUA"].ToString();//获取行的BiHau，若为null则为空
                sQindex = row["G.QINDEX"] == null ? "" : row["G.QINDEX"].ToString();//获取行的Qindex，若为null则为空
                sLengthes = row["G.LENGTHES"] == null ? "" : row["G.LENGTHES"].ToString();//获取行的Lengthes，若为null则为空
                sLanguage = row["G.LANGUAGE"] == null ? "" : row["G.LANGUAGE"].ToString();//获取行的Language，若为null则为空
                songDate = row["G.DATE"] == null ? "" : row["G.DATE"].ToString();//获取歌曲发行时间
                // A missing singer becomes "佚名" before filtering and the GlodID lookup, so that
                // name is stored in the row and written to the header.
                if (string.IsNullOrEmpty(sActor))
                {
                    sActor = "佚名";
                }
                //获得正确的歌名和歌手
                sName = Utils.FilterSQL(sName);//过滤数据库非法字符（‘以及[号）
                sActor = Utils.FilterSQL(sActor);//‘以及[
                // GetGlodID may rewrite sName and sActor through ref, so every value derived
                // below, and the names stored in the row, come from the names it returns.
                if (cls_cult != null)//因为这里cls_cult已经进行了Init的读取
                {
                    // 转化Guid非法的字符(可能会涉及到歌曲和歌星的屏蔽过滤操作，顺便注意操作，
                    //所以最后数据表返回的歌曲和歌手是读取文件的真正名字）
                    sGid = cls_cult.GetGlodID(ref sName, ref sActor, sID, DTSong, DTSinger);
                }
                // The stroke code is always recomputed. Qindex, Lengthes and the date are only
                // derived when the row has none, so values already in the database win.
                sFilterName = Utils.FilterString(sName);
                sBiHua = GetBiHua(sFilterName);//获得歌曲拼音码
                if (sQindex == "")
                {
                    //歌名类型
                    sQindex = GetQindexBySName(sFilterName);
                }
                if (sLengthes == "")
                {
                    sLengthes = GetLength(sFilterName, sLanguage);
                }
                if (songDate == "")
                {
                    //再次获取目录功歌手和歌名在【SongDate.txt】
                    songDate = GetPublicDate(sName, sActor);
                }
                //线程互斥
                lock (lockObj)
                {
                    //将真正的歌和歌手赋值给数据表
                    row["G.NAME"] = sName;
                    row["G.ACTOR"] = sActor;
                    row["G.DATE"] = songDate;
                    row["G.LENGTHES"] = sLengthes;
                    row["G.QINDEX"] = sQindex;
                    row["G.SongGlodID"] = sGid;
                    row["G.BIHUA"] = sBiHua;
                    // Only the sequential pass records its position. AppWriteSongHead passes false
                    // for on-demand rows: if an on-demand call for ID 800 set the position while
                    // the pass was at 500, rows 501 to 799 would later be treated as already
                    // enriched.
                    if (isSequence)//isNewTable,显示是初始化没有问题，不是查询或者删除打的Guid
                    {
                        _postionID = sID;
                    }

                    bReturn = true;
                }
            }
            catch (Exception er)
            {
                Message = "出错：" + er.Message;
            }
            return bReturn;
        }

        /// <summary>
        /// 获取歌名首字母
        /// </summary>
        /// <param name="songName"></param>
        /// <returns></returns>
        public string GetQindexBySName(string songName)
        {
            string sQindex = "";
            // Both patterns must match the whole token, and the letter pattern only accepts ASCII
            // letters. A mixed token such as "AB1" therefore goes to the dictionary lookup.
            Regex reg = new Regex(@"^[0-9]+$");//数字
            Regex reg2 = new Regex(@"^[A-Za-z]+$");//字母
            char[] cs = { ' ', '-', '~' };
            // Splits on space, '-' and '~'. A numeric token is kept whole and a letter token gives
            // its first letter in upper case, so "ABC 123" gives "A123". Any other token,
            // including an empty one from doubled separators, appends its own dictionary
            // spelling.
            string[] sNameLetter = songName.Split(cs);
            if (songName == "")//如果为空
            {
                return "";
            }
            foreach (string s in sNameLetter)
            {
                if (reg.IsMatch(s))//如果是数字
                {
                    sQindex += s;
                }
                else if (reg2.IsMatch(s))//如果是字母
                {
                    sQindex += s.ToUpper()[0];//取最开头一个字母
                }
                else
                {
                    sQindex += GetQindex(s);
                }
            }
            return sQindex;
        }


        /// <summary>
        /// 取得汉字拼音首字母的组合
        /// </summary>
        /// <param name="info">要进行转换的汉字</param>
        /// <returns>汉字拼音首字母的组合</returns>
        public string GetBiHua(string info)
        {
            // Builds one character for each of the first five positions. It takes the first
            // character of that character's Codes entry, or "0" when the entry, the dictionary or
            // the character is missing. A two-character name with no dictionary hits gives
            // "00000".
            DataRow[] firstRow = null;
            string sSql = "";
            string sReturn = "";
            for (int i = 0; i < 5; i++)
            {
                //只取前五个汉字，如果不到五个就空白
                if (i < info.Length)//汉字长度小于五
                {
                    if (!string.IsNullOrEmpty(info) && DTWord != null && DTWord.Rows.Count > 0)//字符串不空，数据表不空
                    {
                        try
                        {
                            // Looks for rows whose Chiese column equals this single character;
                            // only the first match is used below.
                            sSql = "Chiese='" + info[i] + "'";//取得该行的汉字拼音码
                            firstRow = DTWord.Select(sSql);//拼音表中存在此汉字
                        }
                        catch (Exception er)
                        {
                            //错误处理
                            Message = er.Message;
                        }
                        if (firstRow != null && firstRow.Length > 0)//拼音表中存在此汉字
                        {
                            // Keeping only the first character of Codes holds the result to five
                            // characters, which fits the 5-wide BIHUA column and the header's
                            // 7-byte field.
                            sReturn += firstRow[0]["Codes"].ToString()[0].ToString();//将对应的拼音码加入字符串中
                        }
                        else
                        {
                            sReturn += "0";
                        }
                    }
                    else
                    {
                        sReturn += "0";
                    }
                }
                else
                {
                    sReturn += "0";
                }
            }
            return sReturn;
        }

        /// <summary>
        /// 在词典中查找歌曲的拼音码
        /// </summary>
        /// <param name="songName">歌名</param>
        /// <returns></returns>
        public string GetQindex(string songName)
        {
            // Joins the full Spell value of every character found in the dictionary and drops
            // characters that are not found, so the result length varies. A Select error ends the
            // whole lookup and returns "". Empty input or a missing dictionary also gives "".
            DataRow[] firstRow = null;
            string sSql = "";
            string sReturn = "";
            if (!string.IsNullOrEmpty(songName) && DTWord != null && DTWord.Rows.Count > 0)//字符串不空，数据表不空
            {
                for (int i = 0; i < songName.Length; i++)//保存歌曲的拼音码
                {
                    try
                    {
                        sSql = "Chiese='" + songName[i] + "'";//取得一行汉字对应的拼音码
                        firstRow = DTWord.Select(sSql);//拼音表中存在此汉字
                    }
                    catch (Exception er)
                    {
                        Message = er.Message;
                        return "";
                    }
                    if (firstRow != null && firstRow.Length > 0)
                    {
                        sReturn += firstRow[0]["Spell"].ToString();
                    }
                }
            }

            return sReturn;
        }

        /// <summary>
        /// 取得歌曲的发布日期
        /// </summary>
        /// <param name="songName">歌曲</param>
        /// <param name="actor">歌手</param>
        /// <returns>歌曲的发布日期</returns>
        public string GetPublicDate(string songName, string actor)
        {
            // Matches the song name first and then the exact actor, and the first row whose actor
            // matches wins. An empty name, no match, or a failed select gives "1900-1-1"; a table
            // that was never loaded makes Select throw inside the try. GetSongPublicDate and
            // UpdateRow both apply FilterSQL, so the names compare in the same form.
            DataRow[] rows = null;
            string strSql = "";
            string publicDate = "1900-1-1";
            if (!string.IsNullOrEmpty(songName))
            {
                try
                {
                    strSql = "SongName='" + songName + "'";
                    rows = DTSongPublicDate.Select(strSql);
                }
                catch (Exception er)
                {
                    Message = er.Message;
                    return publicDate;
                }
                foreach (DataRow row in rows)
                {
                    if (row["Actor"].ToString() == actor)
                    {
                        publicDate = row["PublicDate"].ToString();
                        break;
                    }
                }
            }
            return publicDate;
        }

        /// <summary>
        /// 获取歌曲的时间
        /// </summary>
        /// <param name="songName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public string GetLength(string songName, string language)
        {
            // Derives a length code from the name's tokens. Each all-digit or all-ASCII-letter
            // token adds one, and any other token sets the count to the full name length. "Hello
            // World" gives "002", "我爱你" gives "003", and "我 A" gives 3 + 1 = "004".
            string s = "";
            Regex reg = new Regex(@"^[0-9]+$");//数字
            Regex reg2 = new Regex(@"^[A-Za-z]+$");//字母
            char[] cs = { ' ', '-', '~' };
            string[] sNameLetter = songName.Split(cs);
            int sCount = 0;
            if (songName == "")
            {
                return "";
            }
            foreach (string str in sNameLetter)
            {
                if (reg.IsMatch(str))
                {
                    sCount = sCount + 1;
                    // A name made of a single all-digit token, such as "520", gets "Digit" instead
                    // of a count.
                    if (sNameLetter.Length == 1)
                    {
                        s = "Digit";
                    }
                }
                else if (reg2.IsMatch(str))
                {
                    sCount = sCount + 1;
                }
                else
                {
                    sCount = songName.Length;
                }
            }
            // For English songs the first letter of the upper-cased name replaces any earlier
            // result, including "Digit". For example, "hello" gives "H".
            if (language.ToLower() == "english")
            {
                s = songName.ToUpper()[0].ToString();//显示第一个字母
            }
            if (s == "")
            {
                // "{0:000}" pads to three digits, so counts 0 to 8 give "000" to "008". A count of
                // 9 or more is capped at "009".
                if (sCount < 9)
                {
                    s = string.Format("{0:000}", sCount);
                }
                else
                {
                    s = "009";
                }
            }
            return s;
        }

        /// <summary>
        /// 查找出歌星
        /// </summary>
        /// <param name="songName"></param>
        /// <returns></returns>
        public Star GetStar(string songName)
        {
            // Looks up the name in ActorTable; WriteFileByRow passes the singer here. It returns
            // Actor "nobody" with empty fields when 90006 is not loaded yet, the name is empty or
            // nothing matches. Because that Actor is not empty, WriteFile still writes a star
            // block for it.
            DataRow[] rows = null;
            Star tStar;
            string strSql = "";
            tStar.Actor = "nobody";
            tStar.Sex = "";
            tStar.Area = "";
            tStar.Hothit = "";
            tStar.BiHua = "";
            tStar.Qindex = "";
            if (_IsInit90006 && !string.IsNullOrEmpty(songName) && ActorTable != null && ActorTable.Rows.Count > 0)
            {
                try
                {
                    strSql = "ACTOR='" + songName + "'";
                    rows = ActorTable.Select(strSql);
                }
                catch (Exception er)
                {
                    Message = er.Message;
                }
                if (rows != null && rows.Length > 0)
                {
                    tStar.Actor = rows[0]["Actor"].ToString();
                    tStar.Sex = rows[0]["Sex"].ToString();
                    tStar.Area = rows[0]["Area"].ToString();
                    tStar.Hothit = rows[0]["Hothit"].ToString();
                    tStar.BiHua = rows[0]["BiHua"].ToString();
                    tStar.Qindex = rows[0]["Qindex"].ToString();
                    // The Qindex read from the table is replaced with the five-character GetBiHua
                    // code of the name that was looked up.
                    tStar.Qindex = GetBiHua(songName);
                }
            }
            return tStar;
        }

        /// <summary>
        /// 把歌曲信息写入歌曲
        /// </summary>
        /// <param name="songPath"></param>
        /// <param name="songid"></param>
        /// <returns></returns>
        public bool AppWriteSongHead(string songPath, string songid)
        {
            // Returns true only when the row was found and its header written. A table that failed
            // to load, a missing row or a failed write gives false with Message set. An invalid ID
            // gives false without touching Message.
            DataRow[] rows = null;
            DataRow row = null;

            string sGlodID = "";
            string sBiHua = "";
            string sSinger = null;
            string sName = null;
            // Accepts digit strings that contain at least one non-zero digit, so "0" and "000" are
            // rejected and "007" is accepted.
            Regex reg = new Regex(@"^[0-9]*[1-9][0-9]*$");//正则表达式，判断非零数字
            string retMsg = "";

            //非零数字返回真
            if (!reg.IsMatch(songid))//如果不是数字
            {
                return false;
            }

            if (SongRows == null)
            {
                Message = "数据库的载入失败！";
                return false;
            }
            // While the background pass runs, rows beyond _postionID are not enriched yet, so such
            // a row is enriched here. With the pass at ID 500, ID 800 is enriched now and ID 300
            // is used as already done. When no pass has run, _postionID stays empty and every
            // requested row is enriched here.
            if (!IsInitBD)
            {
                //当前位置为空或者要写入的音频编号>当前位置,就需要过滤读取
                if (_postionID == "" || Int64.Parse(songid) > Int64.Parse(_postionID))
                {
                    lock (lockObj)
                    {
                        rows = SongRows.Select(" ID= '" + songid + "'");
                    }
                    if (rows != null && rows.Length > 0)//行数大于0
                    {
                        row = rows[0];
                    }
                    else
                    {
                        Message = "在数据库找不到[" + songPath + "]的记录,扫描时间:" + DateTime.Now.ToString();
                        return false;//写入文件失败
                    }
                    // isSequence false keeps _postionID where the background pass left it.
                    if (!UpdateRow(row, false))//新建Guid和更新row
                    {
                        return false;
                    }
                }
            }
            // The row is looked up again because the branch above is skipped when the pass has
            // finished or has already passed this ID.
            lock (lockObj)
            {
                rows = SongRows.Select(" ID= '" + songid + "'");
            }
            if (rows != null && rows.Length > 0)
            {
                row = rows[0];
            }
            else
            {
                Message = "在数据库找不到[" + songPath + "]的记录,扫描时间:" + DateTime.Now.ToString();
                return false;
            }
            sName = row["G.NAME"] == null ? "" : row["G.NAME"].ToString();//获取歌曲名称
            sBiHua = row["G.BIHUA"] == null ? "" : row["G.BIHUA"].ToString();//获取歌曲拼音首字母
            sSinger = row["G.ACTOR"] == null ? "" : row["G.ACTOR"].ToString();//获取歌手名称
            // These values come from the enriched row. The isNewTable field decides whether the
            // audio and video fields are written.
            sGlodID = row["G.SongGlodID"] == null ? "" : row["G.SongGlodID"].ToString();//就是FileID的ID+"_"+DataBaseID
            //写入文件失败
            if (!WriteFileByRow(songPath, row, sBiHua, sGlodID, sName, sSinger, isNewTable, out retMsg))
            {
                Message = "写入[" + songPath + "]文件失败:" + retMsg + ",写入时间:" + DateTime.Now.ToString();
                return false;
            }
            return true;//写入文件成功
        }

        /// <summary>
        /// 将尾信息写入头
        /// </summary>
        /// <param name="songPath"></param>
        /// <returns></returns>
        public bool FileTopToFood(string songPath)
        {
            // Reads the header from wherever ReadFile finds it, first near the tail and then at
            // offset 532, and writes it back through WriteFile. WriteFile places it 1024 bytes
            // before the padded end as SKYCV3, because the local isNewTable hides the field. The
            // Star is default with a null Actor, so no star block is written. The result is false
            // when no ID was read.
            SongHead head = ReadFile(songPath);
            Star star;
            star = new Star();
            bool isNewTable = true;
            bool state = false;
            if (!string.IsNullOrEmpty(head.ID))
            {
                state = WriteFile(songPath, head, star, isNewTable);
            }
            else
            {
                Message = songPath + "信息不存在！";
            }
            return state;
        }

        /// <summary>
        /// 把歌曲信息写在头里
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="row"></param>
        /// <param name="sBiHai"></param>
        /// <param name="sGlodID"></param>
        /// <param name="sName"></param>
        /// <param name="sSinger"></param>
        /// <param name="isNewTable"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool WriteFileByRow(string sPath, DataRow row, string sBiHai, string sGlodID, string sName, string sSinger, bool isNewTable, out string msg)
        {
            // Copies the row into a SongHead, using the stroke code, GlodID, name and singer
            // passed in. Some column names differ in case from the query, such as "G.Language";
            // DataTable column lookup falls back to a case-insensitive match, so these still
            // resolve. Any exception gives false with msg set.
            bool b = false;
            msg = "";
            try
            {
                SongHead Song;
                Song = new SongHead();
                Star star;
                star = new Star();
                Song.ID = row["ID"] == DBNull.Value ? "" : row["ID"].ToString();
                Song.GlodID = sGlodID;
                Song.SingName = sName;
                Song.Singer = sSinger;
                Song.Language = row["G.Language"] == DBNull.Value ? "" : row["G.Language"].ToString();
                Song.LengThes = row["G.Lengthes"] == DBNull.Value ? "" : row["G.Lengthes"].ToString();
                Song.TYpe = row["G.Type"] == DBNull.Value ? "" : row["G.Type"].ToString();
                Song.DiskName = row["G.DiskName"] == DBNull.Value ? "" : row["G.DiskName"].ToString();
                Song.File_Loca = row["G.File_Loca"] == DBNull.Value ? "" : row["G.File_Loca"].ToString();
                Song.Area = row["G.Area"] == DBNull.Value ? "" : row["G.Area"].ToString();
                Song.MtvOrVcd = row["G.MtvOrVcd"] == DBNull.Value ? "" : row["G.MtvOrVcd"].ToString();
                Song.sex = row["G.Sex"] == DBNull.Value ? "" : row["G.Sex"].ToString();
                Song.temp = row["G.Temp"] == DBNull.Value ? "" : row["G.Temp"].ToString();
                Song.Qindex = row["G.Qindex"] == DBNull.Value ? "" : row["G.Qindex"].ToString();
                Song.Hothit = row["G.Hothit"] == DBNull.Value ? "" : row["G.Hothit"].ToString();
                Song.BiHuai = sBiHai;
                try
                {
                    // "1900-1-1" from GetPublicDate parses and becomes "1900-01-01". An empty or
                    // unreadable date also becomes "1900-01-01".
                    Song.data = DateTime.Parse(row["G.date"].ToString()).ToString("yyyy-MM-dd");
                }
                catch
                {
                    Song.data = "1900-01-01";
                }
                // Audio and video fields are only copied for the longer table. FileLeng is never
                // set here, so WriteFile writes it as an empty field.
                if (isNewTable)
                {
                    Song.Anlog = row["G.Anlog"] == DBNull.Value ? "" : row["G.Anlog"].ToString();
                    Song.Digital = row["G.Digital"] == DBNull.Value ? "" : row["G.Digital"].ToString();
                    Song.CodeFormat = row["G.CodeFormat"] == DBNull.Value ? "" : row["G.CodeFormat"].ToString();
                    Song.Programbitrate = row["G.Programbitrate"] == DBNull.Value ? "" : row["G.Programbitrate"].ToString();
                    Song.VIDEOResolution = row["G.VIDEOResolution"] == DBNull.Value ? "" : row["G.VIDEOResolution"].ToString();
                    Song.VIDEOFORMAT = row["G.VIDEOFORMAT"] == DBNull.Value ? "" : row["G.VIDEOFORMAT"].ToString();
                    Song.AUDIOFORMAT = row["G.AUDIOFORMAT"] == DBNull.Value ? "" : row["G.AUDIOFORMAT"].ToString();
                    Song.AUDIOCHANEL = row["G.AUDIOCHANEL"] == DBNull.Value ? "" : row["G.AUDIOCHANEL"].ToString();
                    Song.AUDIOBITS = row["G.AUDIOBITS"] == DBNull.Value ? "" : row["G.AUDIOBITS"].ToString();
                    Song.AUDIOSAMPLE = row["G.AUDIOSAMPLE"] == DBNull.Value ? "" : row["G.AUDIOSAMPLE"].ToString();
                    Song.UNCPATH = row["G.UNCPATH"] == DBNull.Value ? "" : row["G.UNCPATH"].ToString();
                    Song.belongingIp = row["G.belongingIp"] == DBNull.Value ? "" : row["G.belongingIp"].ToString();
                }
                // This may be the "nobody" placeholder when 90006 is not loaded yet. It is written
                // as the star block anyway.
                star = GetStar(sSinger);
                //调用写文件的函数
                b = WriteFile(sPath, Song, star, isNewTable);
                if (b)
                {
                    // On success msg takes whatever Message holds at that moment, which may be
                    // text left by an earlier call.
                    msg = Message;
                }
            }
            catch (Exception er)
            {
                msg = er.Message;
                b = false;
            }
            return b;
        }

        /// <summary>
        /// 将歌曲的头信息写入文件
        /// </summary>
        /// <returns></returns>
        public bool WriteFile(
             string sPath,       //文件路径
             SongHead Song,      //歌曲编码结构体,  要写入头文件的信息的结构体
             Star star,          //歌星编码结构体,  要写入头文件的信息
             bool isNewTable      //是否是新的伴唱机表--->是的话音频编码、图像编码等均项也得写入

         )
        {
            FileStream fs = null;
            FileInfo fi = null;
            byte[] space = null;
            string title = null;
            long flength = 0;

            try
            {
                //编号为空
                if (string.IsNullOrEmpty(Song.ID))
                {
                    return false;
                }
                // FileMode.Open needs an existing file; a missing file throws and ends up as false
                // with Message set.
                fs = System.IO.File.Open(sPath, FileMode.Open, FileAccess.ReadWrite);
                fi = new FileInfo(sPath);
                // The header is placed 1024 bytes before the end of the file after the file is
                // padded with zero bytes to a multiple of 512. It overwrites what was there. A
                // 1000-byte file gets 24 zero bytes, giving 1024; flength becomes 488 + 512 =
                // 1000, and the seek goes to 1000 - 1000 = 0. A 2048-byte file needs no padding;
                // flength is 512 + 512 and the header starts at 1024.
                flength = fi.Length % 512;
                if (flength > 0)//如果文件大小与512不匹配
                {
                    //将数据写文件尾
                    fs.Seek(0, SeekOrigin.End);
                    // Padding is written before the seek. A 500-byte file is padded to 512, then
                    // the seek to 500 - 1012 is negative, throws, and false is returned with the
                    // padding kept.
                    space = new byte[512 - flength];
                    fs.Write(space, 0, space.Length);
                }
                else
                {
                    flength = 512;
                }
                flength += 512;//头信息占512
                //判断是否是新表
                if (isNewTable)
                {
                    // The marker tells readers whether the 270 bytes of audio and video fields
                    // follow the date.
                    title = "SKYCV3";
                }
                else
                {
                    title = "SKYCV2";
                }
                Song.SingName = Utils.FilterSQL(Song.SingName);//过滤sql非法字符
                Song.Qindex = Utils.FilterString(Song.Qindex);//过滤sql非法字符
                // fi.Length still holds the length from before padding, because FileInfo caches
                // the value on first access. The offset arithmetic above depends on this.
                fs.Seek(fi.Length - flength, SeekOrigin.Begin);//设置目标文件的读写指针位置
                // Fields are fixed-width and written in exactly this order. ReadFile and
                // ReadFileToSongStar read the same widths in the same order, so any change must be
                // made there too. The common part is 379 bytes including the marker, SKYCV3 adds
                // 270, and the star block adds 64, so the largest header of 713 bytes fits in the
                // 1024 reserved.
                WriteByFileStream(fs, title, 12);
                WriteByFileStream(fs, Song.ID, 20);
                WriteByFileStream(fs, Song.GlodID, 20);
                WriteByFileStream(fs, Utils.FilterSQL(Song.SingName), 60);
                WriteByFileStream(fs, Song.Singer, 28);
                WriteByFileStream(fs, Song.Language, 20);
                WriteByFileStream(fs, Song.LengThes, 12);
                WriteByFileStream(fs, Song.TYpe, 20);
                WriteByFileStream(fs, Song.DiskName, 12);
                WriteByFileStream(fs, Song.File_Loca, 20);
                WriteByFileStream(fs, Song.Area, 12);
                WriteByFileStream(fs, Song.MtvOrVcd, 16);
                WriteByFileStream(fs, Song.sex, 16);
                WriteByFileStream(fs, Song.temp, 36);
                WriteByFileStream(fs, Utils.FilterString(Song.Qindex), 16);//过滤掉非拼音字符和数字
                WriteByFileStream(fs, Song.Hothit, 40);
                WriteByFileStream(fs, Song.BiHuai, 7);
                // The date is normalised to yyyy-MM-dd, with empty or unparsable text becoming
                // "1900-01-01". It takes 12 bytes, matching the readers.
                if (Song.data != null)
                {
                    title = Song.data;
                    if (title == "")
                    {
                        title = "1900-01-01";
                    }
                    else
                    {
                        try
                        {
                            title = DateTime.Parse(title).ToString("yyyy-MM-dd");
                        }
                        catch
                        {
                            title = "1900-01-01";
                        }
                    }
                    space = Utils.ByteToLength(title, 11);
                    fs.Write(space, 0, 12);
                }
                if (isNewTable)
                {
                    WriteByFileStream(fs, Song.Anlog, 20);
                    WriteByFileStream(fs, Song.Digital, 20);
                    WriteByFileStream(fs, Song.CodeFormat, 20);
                    WriteByFileStream(fs, Song.Programbitrate, 20);
                    WriteByFileStream(fs, Song.VIDEOResolution, 20);
                    WriteByFileStream(fs, Song.VIDEOFORMAT, 20);
                    WriteByFileStream(fs, Song.AUDIOFORMAT, 20);
                    WriteByFileStream(fs, Song.AUDIOCHANEL, 10);
                    WriteByFileStream(fs, Song.AUDIOBITS, 20);
                    WriteByFileStream(fs, Song.AUDIOSAMPLE, 10);
                    WriteByFileStream(fs, Song.UNCPATH, 50);
                    WriteByFileStream(fs, Song.belongingIp, 20);
                    WriteByFileStream(fs, Song.FileLeng, 20);
                }
                // The star block is skipped when Actor is null or empty, as with the default Star
                // from FileTopToFood. ReadFileToSongStar then reads whatever bytes lie in those 64
                // positions.
                if (star.Actor != null && star.Actor != "")
                {
                    WriteByFileStream(fs, star.Actor, 16);
                    WriteByFileStream(fs, star.Sex, 4);
                    WriteByFileStream(fs, star.Area, 8);
                    WriteByFileStream(fs, star.Hothit, 12);
                    WriteByFileStream(fs, star.BiHua, 8);
                    WriteByFileStream(fs, star.Qindex, 16);
                }

                // The stream is closed here on success and in the catch on failure; the early
                // return above happens before anything is opened.
                fs.Close();
                fs.Dispose();
                fs = null;
            }
            catch (Exception er)
            {
                Message = er.Message;
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 底层写文件流操作
        /// </summary>
        /// <param name="fs"></param>
        /// <param name="sInit">一条数据</param>
        /// <param name="length">数据的长度</param>
        /// <returns></returns>
        private bool WriteByFileStream(FileStream fs, string sInit, int length)
        {
            // Writes exactly length bytes from Utils.ByteToLength, treating null text as empty. A
            // null stream or a non-positive length writes nothing and returns false. If the buffer
            // were shorter than length, FileStream.Write would throw, and WriteFile's catch would
            // turn that into false.
            byte[] buf = null;
            if (fs == null || length <= 0)//流为空或者要写入的东西长度小于零
            {
                return false;
            }
            if (sInit == null)//如果字符串为空
            {
                sInit = "";
            }
            //字符为byte[]
            buf = Utils.ByteToLength(sInit, length);
            fs.Write(buf, 0, length);//写入
            return true;
        }

        /// <summary>
        /// 获取歌曲文件头关键信息
        /// </summary>
        /// <returns>头文件</returns>
        public SongHead ReadFile(string sPath)
        {
            // Looks for the marker 1024 bytes before the end, where WriteFile puts it, and
            // otherwise at 532 bytes from the start. The remaining fields are read only after one
            // of the two markers is found. A missing file, no marker or a read error returns a
            // default SongHead with Message set.
            SongHead retHead;
            retHead = new SongHead();
            FileStream fs = null;
            // 250 bytes is more than the widest field of 60. Clearing 249 bytes after each read
            // keeps bytes of a longer earlier field from being left over behind a shorter one.
            byte[] buf = new byte[250];//读取缓冲区
            string readStr = "";        //用来保存，回传读出的信息-------回传使用    
            FileInfo fi = null;
            if (!File.Exists(sPath))//判断文件是否存在
            {
                Message = "找不到[" + sPath + "]文件";//文件不存在
                return retHead;
            }
            // The open is outside the try, so an open failure reaches the caller instead of
            // setting Message.
            fs = File.Open(sPath, FileMode.Open, FileAccess.Read);//以只读方式Open File
            fi = new FileInfo(sPath);
            try
            {
                // For a file shorter than 1024 bytes the offset is negative. Seek throws, the
                // catch records the error, and the default head is returned without trying offset
                // 532.
                fs.Seek(fi.Length - 1024, SeekOrigin.Begin);//设置文件尾部指针
                fs.Read(buf, 0, 12);//读出12位的数据      //这时是尾部的头
                readStr = Utils.ByteToString(buf);
                //判断读出的信息是否是已经写入该头信息
                if (!readStr.StartsWith("SKYCV2") && !readStr.StartsWith("SKYCV3"))
                {
                    // The fallback position is fixed at 532 bytes from the start; every later
                    // field is read onward from there.
                    fs.Seek(532, SeekOrigin.Begin);//如果不是则置位指针
                    fs.Read(buf, 0, 12);//读出12位的数据
                    readStr = Utils.ByteToString(buf);//读出来的数据放入readStr中
                }
                // MagicID keeps the 12 bytes read last, with NUL characters removed, even when
                // they are not a marker.
                retHead.MagicID = readStr.Replace("\0", "");
                //判断是否是写入，开头字符的判断
                if (readStr.StartsWith("SKYCV2") || readStr.StartsWith("SKYCV3"))
                {
                    // No further seeks follow, so each field starts right after the previous one
                    // and the widths must match WriteFile exactly.
                    fs.Read(buf, 0, 20);
                    //ID
                    retHead.ID = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);//清空buf的数据，为下次使用选准备
                    //
                    fs.Read(buf, 0, 20);           //序号
                    retHead.GlodID = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);

                    fs.Read(buf, 0, 60);         //歌名
                    retHead.SingName = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 28);
                    retHead.Singer = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 20);
                    retHead.Language = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 12);
                    retHead.LengThes = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 20);
                    retHead.TYpe = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 12);
                    retHead.DiskName = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 20);
                    retHead.File_Loca = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 12);
                    retHead.Area = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 16);
                    retHead.MtvOrVcd = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 16);
                    retHead.sex = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 36);
                    retHead.temp = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 16);
                    retHead.Qindex = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 40);
                    retHead.Hothit = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 7);
                    retHead.BiHuai = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 12);
                    retHead.data = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);

                    //判断是否是新表
                    if (readStr.StartsWith("SKYCV3"))
                    {
                        // Audio and video fields exist only after an SKYCV3 marker. The star block
                        // that WriteFile may append after them is not read by this method.
                        fs.Read(buf, 0, 20);
                        retHead.Anlog = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        retHead.Digital = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        retHead.CodeFormat = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        retHead.Programbitrate = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        retHead.VIDEOResolution = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        retHead.VIDEOFORMAT = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        retHead.AUDIOFORMAT = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 10);
                        retHead.AUDIOCHANEL = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        retHead.AUDIOBITS = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 10);
                        retHead.AUDIOSAMPLE = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 50);
                        retHead.UNCPATH = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        retHead.belongingIp = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        retHead.FileLeng = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                    }
                }
                else
                {
                    Message = "此文件还没有写放头文件，请先写入头文件";
                }
            }
            catch (Exception er)
            {
                Message = er.Message;
            }
            finally
            {
                fs.Close();
                fs.Dispose();
                fs = null;
            }
            return retHead;
        }

        /// <summary>
        /// 读取文件写入SongHead
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public bool ReadFileToSongStar(string sPath, out SongHead Head, out Star star)
        {
            // Uses the same layout and fallback as ReadFile, plus the 64-byte star block after the
            // song fields. It returns false only for a missing file or a read error. A file
            // without a marker returns true with default Head and star and Message set, so check
            // Head.MagicID or Head.ID.
            FileStream fs = null;
            byte[] buf = new byte[250];//读取缓冲区
            string readStr = "";        //用来保存，回传读出的信息-------回传使用    
            FileInfo fi = null;
            Head = new SongHead();
            star = new Star();
            if (!File.Exists(sPath))//判断文件是否存在
            {
                Message = "找不到[" + sPath + "]文件";//文件不存在
                return false;
            }
            fs = File.Open(sPath, FileMode.Open, FileAccess.Read);//以只读方式Open File
            fi = new FileInfo(sPath);
            try
            {
                fs.Seek(fi.Length - 1024, SeekOrigin.Begin);//设置文件尾部指针
                fs.Read(buf, 0, 12);//读出12位的数据      //这时是尾部的头
                readStr = Utils.ByteToString(buf);
                //判断读出的信息是否是已经写入该头信息
                if (!readStr.StartsWith("SKYCV2") && !readStr.StartsWith("SKYCV3"))
                {
                    fs.Seek(532, SeekOrigin.Begin);//如果不是则置位指针
                    fs.Read(buf, 0, 12);//读出12位的数据
                    readStr = Utils.ByteToString(buf);//读出来的数据放入readStr中
                }
                Head.MagicID = readStr.Replace("\0", "");
                //判断是否是写入，开头字符的判断
                if (readStr.StartsWith("SKYCV2") || readStr.StartsWith("SKYCV3"))
                {
                    //ID
                    fs.Read(buf, 0, 20);
                    Head.ID = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);//清空buf的数据，为下次使用选准备
                    //
                    fs.Read(buf, 0, 20);           //序号
                    Head.GlodID = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);

                    fs.Read(buf, 0, 60);         //歌名
                    Head.SingName = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 28);
                    Head.Singer = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 20);
                    Head.Language = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 12);
                    Head.LengThes = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 20);
                    Head.TYpe = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 12);
                    Head.DiskName = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 20);
                    Head.File_Loca = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 12);
                    Head.Area = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 16);
                    Head.MtvOrVcd = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 16);
                    Head.sex = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 36);
                    Head.temp = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 16);
                    Head.Qindex = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 40);
                    Head.Hothit = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 7);
                    Head.BiHuai = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 12);
                    Head.data = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);

                    //判断是否是新表
                    if (readStr.StartsWith("SKYCV3"))
                    {
                        fs.Read(buf, 0, 20);
                        Head.Anlog = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        Head.Digital = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        Head.CodeFormat = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        Head.Programbitrate = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        Head.VIDEOResolution = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        Head.VIDEOFORMAT = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        Head.AUDIOFORMAT = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 10);
                        Head.AUDIOCHANEL = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        Head.AUDIOBITS = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 10);
                        Head.AUDIOSAMPLE = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 50);
                        Head.UNCPATH = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        Head.belongingIp = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                        fs.Read(buf, 0, 20);
                        Head.FileLeng = Utils.ByteToString(buf);
                        Array.Clear(buf, 0, 249);
                    }
                    // For SKYCV3 the star block follows the audio and video fields, and for SKYCV2
                    // it follows the date, matching the order WriteFile uses.
                    fs.Read(buf, 0, 16);//读取歌星名称
                    star.Actor = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 4);//歌星性别
                    star.Sex = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 8);//歌星地区
                    star.Area = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 12);//歌星等级
                    star.Hothit = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 8);//歌星笔画对等格
                    star.BiHua = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                    fs.Read(buf, 0, 16);//歌星歌手的快捷键索引
                    star.Qindex = Utils.ByteToString(buf);
                    Array.Clear(buf, 0, 249);
                }
                else
                {
                    Message = "此文件还没有写放头文件，请先写入头文件";
                }
            }
            catch (Exception er)
            {
                Message = er.Message;
                return false;
            }
            finally
            {
                fs.Close();
                fs.Dispose();
                fs = null;
            }

            return true;
        }

        /// <summary>
        /// 判断文件是否已经写入
        /// 通过读取文件，判断是否有SKY开头标识
        /// </summary>
        /// <param name="sFile">文件路径</param>
        /// <returns>true：已经写 false：没有写</returns>
        public bool IsWriten(string sFile)
        {
            // Checks only the tail location, ignoring case. A header at offset 532 that ReadFile
            // would accept still gives false here. The open is inside the try, so any failure
            // returns false with Message set.
            bool retValue = false;
            FileInfo fi = null;
            FileStream fs = null;
            byte[] buf = new byte[250];
            string readStr = "";        //用来保存，回传读出的信息-------回传使用    
            if (!File.Exists(sFile))//判断文件是否存在
            {
                Message = "找不到[" + sFile + "]文件";//文件不存在
                return false;
            }
            try
            {
                fs = File.Open(sFile, FileMode.Open, FileAccess.Read);//以只读方式Open File
                fi = new FileInfo(sFile);//创建FileInfo对象，可以得到File的各种信息
                fs.Seek(fi.Length - 1024, SeekOrigin.Begin);//设置文件尾部指针
                fs.Read(buf, 0, 12);//读出12位的数据      //这时是尾部的头
                readStr = Utils.ByteToString(buf);
                if (readStr.ToUpper().StartsWith("SKYCV2") || readStr.ToUpper().StartsWith("SKYCV3"))
                {
                    retValue = true;
                }
            }
            catch (Exception er)
            {
                Message = er.Message;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return retValue;
        }

        /// <summary>
        /// 读取单子库，
        /// </summary>
        ///<param name="path">词典路径</param>
        /// <returns>单子词典</returns>
        public DataTable GetDWdateBySQLite(string path)
        {
            // The table created here is replaced by whatever GetAllWord returns. GetBiHua and
            // GetQindex then read its Chiese, Codes and Spell columns.
            DataTable DWDT = new DataTable("Word");
            SQLiteDBManager sqlManager = new SQLiteDBManager(path, "");//汉字拼音文件
            DWDT = sqlManager.GetAllWord();
            return DWDT;
        }

        /// <summary>
        /// 读取XML格式的词典
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public DataTable GetDWdate(string path)
        {
            // Reads the XML file when it exists, and otherwise the embedded DaldeZo.Word.xml
            // resource. If neither is available, the table comes back with only its two columns
            // and no rows. The stream is closed even when ReadXml throws, but the exception still
            // reaches the caller.
            DataTable DWDT = new DataTable("Word");
            Stream xmlStream = null;
            DWDT.Columns.Add("codes");
            DWDT.Columns.Add("Chiese");
            if (File.Exists(path))//判断指定路径下该文件是否真实存在
            {
                xmlStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            }
            else//如果不存在就用自己的词典
            {
                xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("DaldeZo.Word.xml");
            }
            if (xmlStream != null)
            {
                try
                {
                    DWDT.ReadXml(xmlStream);//读取自己的词典文件Word.xml
                }
                finally
                {
                    xmlStream.Close();
                }
                xmlStream = null;
            }
            return DWDT;
        }

        /// <summary>
        /// 获取歌曲发布日期文件的内容
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public DataTable GetSongPublicDate(string path)
        {
            // Reads UTF-8 lines of the form name,actor,date. Lines that do not split into exactly
            // three parts are skipped, including names that contain a comma. A missing file gives
            // an empty table, and a read error keeps the rows read so far.
            DataTable Songdate = new DataTable("SongDate");
            DataRow dr = null;
            string sline = "";
            Songdate.Columns.Add("SongName");
            Songdate.Columns.Add("Actor");
            Songdate.Columns.Add("PublicDate");
            Songdate.Rows.Clear();
            if (File.Exists(path))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                    {
                        while (true)
                        {
                            sline = sr.ReadLine();//读取每一行数据
                            if (sline == null)
                            {
                                break;
                            }
                            string[] songs = sline.Split(',');
                            if (songs.Length == 3)
                            {
                                dr = Songdate.NewRow();
                                // Names are filtered the same way UpdateRow filters row names, so
                                // GetPublicDate compares like with like. The date stays as text
                                // and is parsed only when a header is written.
                                dr["SongName"] = Utils.FilterSQL(songs[0]);
                                dr["Actor"] = Utils.FilterSQL(songs[1]);
                                dr["PublicDate"] = songs[2];
                                Songdate.Rows.Add(dr);
                            }
                        }
                    }
                }
                catch (Exception er)
                {
                    Message = er.Message;
                }
            }
            return Songdate;
        }

        /// <summary>
        /// 找到该盘路径下的所有的文件
        /// </summary>
        /// <param name="disk">路径</param>
        /// <returns>路径和歌曲名编号</returns>
        public DataTable GetAllSongByDisk(string disk)
        {
            // Lists only *.mpg files directly inside the folder, not in its subfolders. A missing
            // folder gives an empty table that has just the ID and PATH columns.
            DataTable data = new DataTable("Song");
            data.Columns.Add("ID");//列出歌曲的编号
            data.Columns.Add("PATH");//列出歌曲的路径
            string[] files = null;
            string sid = null;
            int index = 0;
            int count = 0;
            DirectoryInfo dir = new DirectoryInfo(disk);
            if (!dir.Exists)//如果不存在就返回一个空的表（里面也没有内容，只有两个初始化的参数ID和PATH）
            {
                return data;
            }
            //获取目录下所有mpg文件
            files = Directory.GetFiles(disk, "*.mpg");
            foreach (string path in files)//对每一个歌曲操作
            {
                // The ID is the file name without its extension: with the platform's directory
                // separator, "D:\songs\12345.mpg" gives index 9 and count 5, so "12345". It is not
                // checked here; AppWriteSongHead rejects IDs that are not digits.
                index = path.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                count = path.LastIndexOf(".") - index;
                // Paths with an empty file name, or with no dot after the last separator, are
                // dropped. For example, "D:\songs\readme" gives a negative count.
                if (index > 1 && count > 0)
                {
                    sid = path.Substring(index, count);
                    DataRow dr = data.NewRow();
                    dr["ID"] = sid;
                    dr["PATH"] = path;
                    data.Rows.Add(dr);
                }
            }
            return data;
        }
        /// <summary>
        /// 释放托管的和非托管的变量和数据链接，这要方法可以在垃圾回收之前显示的回收资源
        /// </summary>
        public void Dispose()
        {
            // Disposes cls_cult and every DataTable field through Dispose(true). SuppressFinalize
            // then stops the finalizer from running later.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放方法
        /// </summary>
        /// <param name="disposting"></param>
        protected virtual void Dispose(bool disposting)
        {
            //释放受控的方法
            if (disposting)
            {
                // Managed objects are only touched when called from Dispose(); the finalizer
                // passes false and releases nothing. Fields are not set to null afterwards, so the
                // disposed tables stay referenced.
                if (cls_cult != null)
                {
                    cls_cult.Dispose();
                }
                if (DTWord != null)
                {
                    DTWord.Dispose();
                }
                if (DTSong != null)
                {
                    DTSong.Dispose();
                }
                if (DTSinger != null)
                {
                    DTSinger.Dispose();
                }
                if (DTSongPublicDate != null)
                {
                    DTSongPublicDate.Dispose();
                }
                if (SongRows != null)
                {
                    SongRows.Dispose();
                }
                if (ActorTable != null)
                {
                    ActorTable.Dispose();
                }
            }
        }

        ~cls_Song() //加析构函数
       {
           // Runs only when Dispose was never called, and does no cleanup of its own because
           // Dispose(false) skips everything.
           Dispose(false);
       }

    }
}
