/*
 * Keeps a Lucene.Net index of LuData records on disk. Init opens the analyzer and directory. Add
 * writes records as stored, unanalyzed fields. Delete removes records and Optimize merges the
 * index into one segment. The two Search overloads turn "occur::field::value" strings into
 * wildcard queries, sort hits newest first and map them back to LuData, and the second one also
 * turns commands such as "after:2021", "ff:pdf" or "ps:card" into date-range, file-type, keyword
 * and page-size clauses through the private parse and TryAdd helpers. Both searches leave out hits
 * whose file is gone from disk and remove those paths from the index through Delete. Add, Delete,
 * Optimize and each Search take their own static lock and open and dispose their own writer or
 * reader, so Init must run first and no writer or reader outlives a call.
 */
using System;
using System.Collections.Generic;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Version = Lucene.Net.Util.LuceneVersion;
using Lucene.Net.Analysis.Standard;
using System.Reflection;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace LibLucene
{
    /// <summary>
    /// An instance cannot be used until Init has set indexDirectory and analyzer, because every
    /// operation reads those two fields without a null check.
    /// </summary>
    public class MyLucene
    {
        /// <summary>
        /// Set by Init and shared by every writer and reader this instance opens. The finalizer
        /// disposes it.
        /// </summary>
        private Directory indexDirectory = null;
        /// <summary>
        /// Passed to each IndexWriterConfig. Every string field in this class is NOT_ANALYZED, so
        /// the analyzer does not split their values into words.
        /// </summary>
        private Analyzer analyzer = null;
        /// <summary>
        /// Used for the analyzer and for every IndexWriterConfig created here.
        /// </summary>
        private Version m_LuceneVersion = Version.LUCENE_48;

        /// <summary>
        /// Separates a command name from its value. IsSearchingCommand and ParseCommands split on
        /// it and then add it back, so every entry in SearchingCommands ends with it.
        /// </summary>
        public const string SearchingCommandDelimiter = ":";

        /// <summary>
        /// Each command has a long and a short spelling. GetFormalCommand maps the short one, such
        /// as "a:", to the long one, and only the long form is used as a key in ParseCommands and
        /// in Search.
        /// </summary>
        public const string SearchingCommand_After = "after:";
        public const string SearchingCommand_After2 = "a:";
        public const string SearchingCommand_Before = "before:";
        public const string SearchingCommand_Before2 = "b:";
        public const string SearchingCommand_PastPeriod = "pastperiod:";
        public const string SearchingCommand_PastPeriod2 = "pp:";
        public const string SearchingCommand_FileFormat = "fileformat:";
        public const string SearchingCommand_FileFormat2 = "ff:";
        public const string SearchingCommand_Keyword = "keyword:";
        public const string SearchingCommand_Keyword2 = "kw:";
        public const string SearchingCommand_PaperSize = "papersize:";
        public const string SearchingCommand_PaperSize2 = "ps:";

        /// <summary>
        /// Names accepted after "papersize:". TryAddPaperSizeQuery trims and lower-cases each name
        /// before comparing, so "Card" and " bc" also match.
        /// </summary>
        public const string PaperSize_Card = "card";
        public const string PaperSize_Card2 = "c";
        public const string PaperSize_Card3 = "businesscard";
        public const string PaperSize_Card4 = "bc";
        public const string PaperSize_Photo = "photo";
        public const string PaperSize_Photo2 = "p";

        /// <summary>
        /// Membership is tested on the lower-cased name with its trailing colon, such as "kw:" or
        /// "keyword:". An option whose name is not listed here is ignored.
        /// </summary>
        private static readonly List<string> SearchingCommands = new List<string> { SearchingCommand_After, SearchingCommand_After2, SearchingCommand_Before, SearchingCommand_Before2, SearchingCommand_PastPeriod, SearchingCommand_PastPeriod2, SearchingCommand_FileFormat, SearchingCommand_FileFormat2, SearchingCommand_Keyword, SearchingCommand_Keyword2, SearchingCommand_PaperSize, SearchingCommand_PaperSize2 };

        /// <summary>
        /// Tried in this order by ParseDateOption after FormatDateOption has joined the parts with
        /// "-" and zero-padded month and day. A value without a day or month parses to the first of
        /// the month or year, so "2021-03" becomes 2021-03-01 00:00.
        /// </summary>
        private static readonly string[] DateOptionFormats = new string[] { "yyyy-MM-dd", "yyyy-MM", "yyyy", "yy-MM-dd", "yy-MM", "yy" };
        /// <summary>
        /// Width and height pairs in pixels that TryAddPaperSizeQuery uses as they are for card
        /// names. Each pair is matched within 75 pixels, in either orientation.
        /// </summary>
        private static readonly List<Tuple<int, int>> BusinessCardSizeList = new List<Tuple<int, int>> { new Tuple<int, int>(1083, 633) };
        /// <summary>
        /// Pairs that TryAddPaperSizeQuery multiplies by 300 before matching, so (4, 6) is searched
        /// as 1200 by 1800 pixels, give or take 75.
        /// </summary>
        private static readonly List<Tuple<int, int>> PhotoSizeList = new List<Tuple<int, int>> { new Tuple<int, int>(3, 5), new Tuple<int, int>(4, 6), new Tuple<int, int>(5, 7), new Tuple<int, int>(8, 8) };

        /// <summary>
        /// These locks are static, so they serialize calls across every MyLucene instance. Each
        /// lock guards only its own method. An Add, a Delete, an Optimize and the two Search
        /// overloads can therefore run at once, and a writer that cannot get the index write lock
        /// goes into the retry branches.
        /// </summary>
        private static object _AddLock = new object();
        private static object _SearchLock = new object();
        private static object _DeleteLock = new object();
        private static object _OptimizeLock = new object();
        private static object _SearchLock2 = new object();

        /// <summary>
        /// Separator inside each searchData and DeleteData entry, as in "0::FileName::*.pdf".
        /// Splitting drops empty pieces, so "0::x::" has two pieces, and a value that itself
        /// contains "::" has more than three; either entry is skipped.
        /// </summary>
        private string m_TokenStr = "::";
        /// <summary>
        /// Values are cut to half of Lucene's 32766 term limit: 16383 characters, and then to 32766
        /// UTF-8 bytes. A longer value in a NOT_ANALYZED field throws on AddDocument.
        /// </summary>
        private readonly int m_FieldMaxStringLength = 16383; //OverflowException : Document contains at least one immense term in field, default MAX_STRING_LENGTH is 32766
        /// <summary>
        /// Upper bound on the length of the list either Search returns. totalHits still reports
        /// every hit Lucene found.
        /// </summary>
        private readonly int maxDataCount = 20000;
        /// <summary>
        /// Turns on snippet trimming in both Search overloads. Nothing in this class changes it.
        /// </summary>
        private bool m_Highlight = true;
        private const string DateTimeYyyyMmDd_HhMmSs = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Snippet length in characters. A tenth of it, 20, is kept in front of the match as
        /// leading context.
        /// </summary>
        private int m_HighlightContentSize = 200;

        public MyLucene()
        {
        }

        /// <summary>
        /// Runs on the finalizer thread and disposes what Init opened. Any exception is swallowed,
        /// since an exception escaping a finalizer ends the process.
        /// </summary>
        ~MyLucene()
        {
            try
            {
                if (analyzer != null)
                    analyzer.Dispose();
                if (indexDirectory != null)
                    indexDirectory.Dispose();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 根據預設位置初始化
        /// </summary>
        public void Init(string indexPath)
        {
            // Must run before any other method. No index files are written here: the first writer
            // creates the index, using CREATE mode when DirectoryReader.IndexExists finds none.
            try
            {
                analyzer = new StandardAnalyzer(m_LuceneVersion);
                indexDirectory = FSDirectory.Open(new System.IO.DirectoryInfo(indexPath));

            }
            catch (Exception ew)
            {
                // A path that cannot be opened fails again on every try, so the failure goes to
                // the caller.
                throw;
            }

        }

        /// <summary>
        /// 添加資料到索引中
        /// </summary>
        /// <param name="luDataList">實體對象</param>
        public void Add(List<LuData> luDataList)
        {
            // Only one Add runs at a time. Every record in the list goes through one writer and
            // one Commit.
            lock (_AddLock)
            {
                IndexWriter writer = null;
                try
                {
                    // add data to lucene search index.
                    bool indexFileExists = DirectoryReader.IndexExists(indexDirectory);
                    try
                    {
                        // APPEND keeps the existing documents. CREATE, which would replace an
                        // existing index, is chosen only when no index exists yet.
                        writer = new IndexWriter(indexDirectory, new IndexWriterConfig(m_LuceneVersion, analyzer) { OpenMode = indexFileExists ? OpenMode.APPEND : OpenMode.CREATE });
                    }
                    catch (System.Exception ewita)
                    {
                        // The retry calls Add again from inside the lock. A C# lock is reentrant
                        // on the same thread, so this does not deadlock, but each retry adds a
                        // stack frame.
                        System.Threading.Thread.Sleep(200);
                        Add(luDataList);
                        return;
                    }


                    // 批量添加記錄
                    foreach (LuData luData in luDataList)
                    {
                        //獲取實體對象的類
                        Type type = luData.GetType();
                        // Reflection visits every public property of LuData, so any property is
                        // defaulted and truncated the same way. Nulls become "" so that no Field
                        // below is built from a null value.
                        foreach (PropertyInfo info in type.GetProperties())
                        {
                            if (info.GetValue(luData, null) == null)
                                info.SetValue(luData, "", null);
                            // Values are written back as strings through SetValue, so this loop
                            // relies on every property accepting a string.
                            string v = info.GetValue(luData, null).ToString();
                            if (v.Length > m_FieldMaxStringLength) v = v.Substring(0, m_FieldMaxStringLength);
                            // Trims by UTF-8 size. With 16383 three-byte characters (49149 bytes),
                            // over is 16383 and n = 16383 - 16385 / 3 = 10922; 10922 such
                            // characters are 32766 bytes, so one pass fits. If the cut would fall
                            // after the high half of a surrogate pair, using n - 1 drops the whole
                            // pair.
                            for (int over, n; (over = System.Text.Encoding.UTF8.GetByteCount(v) - IndexWriter.MAX_TERM_LENGTH) > 0; v = v.Substring(0, char.IsLowSurrogate(v[n]) ? n - 1 : n))
                                n = v.Length - (over + 2) / 3; // a char is at most 3 bytes, so this never cuts too much
                            info.SetValue(luData, v, null);

                        }

                        // fix for windows case sensitive. For files lucene search will search to the filepath with lowercase as default.
                        luData.FilePath = luData.FilePath.ToLower();

                        // Every string field is stored and indexed NOT_ANALYZED, so its whole
                        // value is one case-sensitive term. A wildcard query therefore matches the
                        // entire value, which is why FilePath is lower-cased before indexing and
                        // also lower-cased in the Search and Delete queries.
                        Document doc = new Document();
                        doc.Add(new Field("Index", luData.Index, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("Type", luData.Type, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        // ID is compared as a string when Search collapses hits per file, so its
                        // text form decides which hit is kept.
                        doc.Add(new Field("ID", luData.ID, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("FilePath", luData.FilePath, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("FileName", luData.FileName, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("MD5", luData.MD5, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        // LastWrite is indexed as plain text, so sorting and the date-range
                        // queries compare it as a string. That order is chronological only for
                        // values in the fixed-width DateTimeYyyyMmDd_HhMmSs layout.
                        doc.Add(new Field("LastWrite", luData.LastWrite, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("Page", luData.Page, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        // The four page numbers are added as Int32Field so NumericRangeQuery can
                        // match them. A value int.Parse rejects, including "", leaves that field
                        // out of the document, and such a record never matches a paper-size query.
                        try
                        {
                            doc.Add(new Int32Field("PageWidth", int.Parse(luData.PageWidth), Field.Store.YES));
                        }
                        catch (System.Exception)
                        {
                        }

                        try
                        {
                            doc.Add(new Int32Field("PageHeight", int.Parse(luData.PageHeight), Field.Store.YES));
                        }
                        catch (System.Exception)
                        {
                        }

                        try
                        {
                            doc.Add(new Int32Field("PageResolution", int.Parse(luData.PageResolution), Field.Store.YES));
                        }
                        catch (System.Exception)
                        {
                        }

                        try
                        {
                            doc.Add(new Int32Field("PageSize", int.Parse(luData.PageSize), Field.Store.YES));
                        }
                        catch (System.Exception)
                        {
                        }
                        doc.Add(new Field("ModelName", luData.ModelName, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("ProfileRandomCode", luData.ProfileRandomCode, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        // MetaData and MetaData2 are single terms too, so they are cut by the
                        // length rule above. Search reads MetaData2 back through
                        // Extensions.Decompress.
                        doc.Add(new Field("MetaData", luData.MetaData, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("MetaData2", luData.MetaData2, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("DocumentType", luData.DocumentType, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("Tag", luData.Tag, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("OcrLang", luData.OcrLang, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("RandomCode", luData.RandomCode, Field.Store.YES, Field.Index.NOT_ANALYZED));
                        doc.Add(new Field("Status", luData.Status, Field.Store.YES, Field.Index.NOT_ANALYZED));

                        // An exception from here or from Commit goes to the empty catch below, so
                        // the caller gets no signal that records were not indexed.
                        writer.AddDocument(doc);

                    }

                    // Readers opened by Search see this batch only after this commit, because
                    // DirectoryReader.Open reads the last commit point.
                    writer.Commit();
                }
                catch (Exception ew)
                {
                }
                finally
                {

                    // Disposing also releases the index write lock, so a writer waiting in Delete,
                    // in Optimize or in a retry can then open.
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
            }


        }


        /// <summary>
        /// 在指定的字段中搜索特定關鍵詞，返回與key有關的實體對象集合
        /// </summary>
        /// <param name="searchData">舉例: 搜尋clientName欄位內容是否有x的關鍵字，userName.keyWords[i]=="x"---> "0::userName::x",</param>
        public List<LuData> Search(out int totalHits, List<string> searchData, int bindFile = 1, int fullData = 0, bool keepRaw = false, int topHits = int.MaxValue)
        {
            // Serializes calls to this overload only. The other overload uses _SearchLock2.
            lock (_SearchLock)
            {
                totalHits = 0;

                string path;
                List<string> deleteTempFileNames = new List<string>();
                List<LuData> returnLuDataList = new List<LuData>();

                List<string> KeywordList = new List<string>();
                // An index that was never written yields an empty list and totalHits 0, not an
                // exception from DirectoryReader.Open.
                if (!DirectoryReader.IndexExists(indexDirectory)) return returnLuDataList;
                IndexSearcher searcher = null;
                BooleanQuery query = null;
                TopDocs topDocs = null;
                try
                {
                    try
                    {
                        searcher = new IndexSearcher(DirectoryReader.Open(indexDirectory));
                    }
                    catch
                    {
                        // A failed reader open is retried at once by re-entering this method
                        // inside the same reentrant lock. There is no pause and no retry limit.
                        return Search(out totalHits, searchData, bindFile, fullData, keepRaw, topHits);
                    }


                    // The true argument turns off coord scoring. Hits are ordered by LastWrite
                    // below, so scores do not decide the order.
                    query = new BooleanQuery(true);
                    foreach (var data in searchData)
                    {
                        // Each entry is "occur::field::value", and entries without exactly three
                        // pieces are skipped. The number is cast to Lucene.Net's Occur: 0 is MUST,
                        // 1 is SHOULD and 2 is MUST_NOT. A non-numeric first piece throws, and the
                        // outer catch then returns the empty list.
                        string[] info = data.Split(new string[] { m_TokenStr }, StringSplitOptions.RemoveEmptyEntries);
                        if (info.Length != 3)
                            continue;
                        Occur occur = (Occur)int.Parse(info[0]);
                        // Surrounding quotes are trimmed, and each backslash is doubled because
                        // WildcardQuery reads a backslash as an escape. '*' and '?' in the value
                        // still act as wildcards. FilePath values are lower-cased to match how Add
                        // stored them.
                        query.Add(new WildcardQuery(new Term(info[1], (info[1] == "FilePath" ? info[2].ToLower() : info[2]).Trim('"').Replace("\\", "\\\\"))), occur);

                        // The raw MetaData values, without quotes, drive the snippet search below.
                        // The first element alone decides whether a match-all keyword skips it.
                        if (info[1] == "MetaData")
                            KeywordList.Add(info[2].Trim('"'));
                    }

                    //Search with sorting
                    Sort sort = new Sort();
                    // Reverse string order on LastWrite puts the newest records first.
                    sort.SetSort(new SortField("LastWrite", SortFieldType.STRING, true));

                    // topHits caps how many sorted hits Lucene collects. totalHits is the full
                    // match count even when fewer hits are returned.
                    topDocs = searcher.Search(query, null, topHits, sort);
                    totalHits = topDocs.TotalHits;

                    foreach (ScoreDoc scoreDoc in topDocs.ScoreDocs)
                    {
                        // The stored path goes through Extensions.RealPath before the existence
                        // check. A hit whose file is gone is queued for removal from the index and
                        // left out of the results.
                        path = Extensions.RealPath(searcher.Doc(scoreDoc.Doc).Get("FilePath"));
                        if (!System.IO.File.Exists(path))
                        {
                            deleteTempFileNames.Add(path);
                            continue;
                        }

                        LuData fdt = new LuData();

                        // keepRaw copies the stored values unchanged, including both MetaData
                        // fields. It does not set DocumentType or Tag and skips the snippet logic.
                        if (keepRaw)
                        {
                            fdt.Index = searcher.Doc(scoreDoc.Doc).Get("Index");
                            fdt.Type = searcher.Doc(scoreDoc.Doc).Get("Type");
                            fdt.ID = searcher.Doc(scoreDoc.Doc).Get("ID");
                            fdt.FilePath = path;
                            fdt.FileName = searcher.Doc(scoreDoc.Doc).Get("FileName");
                            fdt.MD5 = searcher.Doc(scoreDoc.Doc).Get("MD5");
                            fdt.LastWrite = searcher.Doc(scoreDoc.Doc).Get("LastWrite");
                            fdt.Page = searcher.Doc(scoreDoc.Doc).Get("Page");
                            fdt.PageWidth = searcher.Doc(scoreDoc.Doc).Get("PageWidth");
                            fdt.PageHeight = searcher.Doc(scoreDoc.Doc).Get("PageHeight");
                            fdt.PageResolution = searcher.Doc(scoreDoc.Doc).Get("PageResolution");
                            fdt.PageSize = searcher.Doc(scoreDoc.Doc).Get("PageSize");
                            fdt.ModelName = searcher.Doc(scoreDoc.Doc).Get("ModelName");
                            fdt.ProfileRandomCode = searcher.Doc(scoreDoc.Doc).Get("ProfileRandomCode");
                            fdt.OcrLang = searcher.Doc(scoreDoc.Doc).Get("OcrLang");
                            fdt.RandomCode = searcher.Doc(scoreDoc.Doc).Get("RandomCode");
                            fdt.Status = searcher.Doc(scoreDoc.Doc).Get("Status");
                            fdt.MetaData = searcher.Doc(scoreDoc.Doc).Get("MetaData");
                            fdt.MetaData2 = searcher.Doc(scoreDoc.Doc).Get("MetaData2");
                        }
                        else
                        {
                            try
                            {
                                string MetaData = "";
                                fdt.Index = searcher.Doc(scoreDoc.Doc).Get("Index");
                                fdt.Type = searcher.Doc(scoreDoc.Doc).Get("Type");
                                fdt.ID = searcher.Doc(scoreDoc.Doc).Get("ID");
                                fdt.FilePath = path;
                                fdt.FileName = searcher.Doc(scoreDoc.Doc).Get("FileName");
                                fdt.MD5 = searcher.Doc(scoreDoc.Doc).Get("MD5");
                                fdt.LastWrite = searcher.Doc(scoreDoc.Doc).Get("LastWrite");
                                fdt.Page = searcher.Doc(scoreDoc.Doc).Get("Page");
                                fdt.PageWidth = searcher.Doc(scoreDoc.Doc).Get("PageWidth");
                                fdt.PageHeight = searcher.Doc(scoreDoc.Doc).Get("PageHeight");
                                fdt.PageResolution = searcher.Doc(scoreDoc.Doc).Get("PageResolution");
                                fdt.PageSize = searcher.Doc(scoreDoc.Doc).Get("PageSize");
                                fdt.ModelName = searcher.Doc(scoreDoc.Doc).Get("ModelName");
                                fdt.ProfileRandomCode = searcher.Doc(scoreDoc.Doc).Get("ProfileRandomCode");
                                fdt.OcrLang = searcher.Doc(scoreDoc.Doc).Get("OcrLang");
                                fdt.RandomCode = searcher.Doc(scoreDoc.Doc).Get("RandomCode");
                                fdt.Status = searcher.Doc(scoreDoc.Doc).Get("Status");

                                // MetaData2 is decompressed and split on blank lines into at most
                                // four parts: part 1 becomes DocumentType, part 2 Tag, and part 3
                                // the body, which keeps any later blank lines. Part 0 is dropped.
                                // Fewer than four parts throws into the catch below.
                                fdt.MetaData = Extensions.Decompress(searcher.Doc(scoreDoc.Doc).Get("MetaData2"));
                                MetaData = searcher.Doc(scoreDoc.Doc).Get("MetaData");

                                var MetaDataArray = fdt.MetaData.Split(new string[] { string.Format("{0}{1}", Environment.NewLine, Environment.NewLine) }, 4, StringSplitOptions.None);
                                fdt.DocumentType = MetaDataArray[1].Trim('"');
                                fdt.Tag = MetaDataArray[2].Trim('"');
                                fdt.MetaData = MetaDataArray[3];


                                // The match position comes from part 3 of the uncompressed
                                // MetaData field but is used to cut the decompressed MetaData2
                                // body. The snippet therefore lines up only when both bodies have
                                // the same layout.
                                var stringsMetaData = MetaData.Split(new string[] { string.Format("{0}{1}", Environment.NewLine, Environment.NewLine) }, 4, StringSplitOptions.None);
                                // Any fullData other than 0 returns the whole body untrimmed.
                                if (fullData == 0)
                                {
                                    #region Highlight
                                    if (m_Highlight && KeywordList.Count > 0)
                                    {
                                        // 找第一個match
                                        int index = -1;
                                        string keyword = "";
                                        // A first keyword of "*" or "***" means match-all. index
                                        // stays -1, the trimming below is skipped, and the whole
                                        // body is returned.
                                        if (KeywordList[0] == "*")
                                        {
                                            index = -1;
                                        }
                                        else if (KeywordList[0] == "***")
                                        {
                                            index = -1;
                                        }
                                        else
                                        {
                                            string plainKeyword = "";
                                            foreach (var item in KeywordList)
                                            {
                                                // First pass: a plain substring search with stars
                                                // stripped from both ends, so "*invoice*" looks for
                                                // "invoice". The first keyword found wins.
                                                plainKeyword = item.Trim('*');
                                                index = stringsMetaData[3].IndexOf(plainKeyword);
                                                if (index != -1)
                                                {
                                                    keyword = item;
                                                    break;
                                                }
                                            }
                                            if (index == -1)
                                            {
                                                // Second pass: each keyword becomes a regex over the
                                                // whole MetaData text. When the regex finds nothing,
                                                // matches returns "", and IndexOf("") is 0, so the
                                                // first keyword ends the loop with index 0.
                                                string matchedText = "";
                                                foreach (var item in KeywordList)
                                                {
                                                    
                                                    //從來頭找到後尾
                                                    matchedText = matches(MetaData, item);
                                                    index = stringsMetaData[3].IndexOf(matchedText);

                                                    if (index != -1)
                                                    {
                                                        keyword = matchedText;
                                                        break;
                                                    }
                                                }
                                            }
  
                                        }

                                        if (m_Highlight && index != -1)
                                        {

                                            /*修剪字串到伸縮長 ex: 伸縮長200
                                              BeginIndex = 搜尋到的字串位置
                                              LENGTH = 2001
                                              if(bLenth > 200)
                                                BeginIndex + 200 < 2001
                                                {
                                                  SelectLength =200 
                                                  BeginIndex > 20(十個字)
                                                      Begindex = BeginIndex - 20(十個字)
                                                 Else                                 
                                                      BeginIndex = BeginIndex 
                                                }
                                                Else If (BeginIndex + 200) >= 2001
                                                {
                                                   SelectLength = 200
                                                   BeginIndex = 2001 - 200 
                                                }
                                              Else
                                                     BeginIndex = 0 
                                                    SelectLength = 2001
                                            */

                                            int offindex = 0;
                                            int selectLength = 0;
                                            int prevLength = m_HighlightContentSize / 10;
                                            if (index == -1)
                                                index = 0;

                                            offindex = index;
                                            // Window rules with size 200 and lead 20, for a
                                            // 1000-character body: a match at 500 gives characters
                                            // 480 to 679, and a match at 900 gives the last 200,
                                            // 800 to 999. A match at 150, or any body of 200
                                            // characters or fewer, returns the body whole, because
                                            // an early match keeps offindex 0 and the full length.
                                            if (fdt.MetaData.Length > m_HighlightContentSize)
                                            {
                                                if (offindex > m_HighlightContentSize)
                                                {
                                                    // The window starts 20 characters before the match
                                                    // only while it still ends inside the body.
                                                    // Otherwise it slides back to end at the last
                                                    // character.
                                                    if (offindex + m_HighlightContentSize < fdt.MetaData.Length)
                                                    {
                                                        selectLength = m_HighlightContentSize;
                                                        if (offindex > prevLength)
                                                            offindex -= prevLength;
                                                    }
                                                    else if (offindex + m_HighlightContentSize >= fdt.MetaData.Length)
                                                    {
                                                        offindex = fdt.MetaData.Length - m_HighlightContentSize;
                                                        selectLength = m_HighlightContentSize;
                                                    }
                                                }
                                                else
                                                {
                                                    offindex = 0;
                                                    selectLength = fdt.MetaData.Length;
                                                }
                                            }
                                            else
                                            {
                                                offindex = 0;
                                                selectLength = fdt.MetaData.Length;
                                            }

                                            // Substring stays in range in every branch, because
                                            // offindex + selectLength never passes the body
                                            // length.
                                            fdt.MetaData = fdt.MetaData.Substring(offindex, selectLength);
                                        }
                                    }
                                    #endregion
                                }
                            }
                            catch (Exception ew)
                            {
                                // Any failure while reading or splitting this hit turns the body
                                // into "# message" with an empty Tag. The hit is still added, so
                                // one bad record does not drop the rest.
                                fdt.MetaData = string.Format("# {0}", ew.Message);
                                fdt.Tag = "";
                            }
                        }


                        // bindFile 1 keeps one entry per file path. LuData's Equals decides
                        // whether fdt is already present. If it is, the entry with the same
                        // FilePath is replaced when its ID sorts after the new one as a string: an
                        // existing "9" is replaced by "10", but an existing "10" is kept over "9".
                        if (bindFile == 1)
                        {
                            if (!returnLuDataList.Contains(fdt))
                            {
                                returnLuDataList.Add(fdt);
                            }
                            else
                            {
                                //用路徑比對 舊版用ID 為路徑與索引值兩組優化 20211108
                                for (int i = 0; i < returnLuDataList.Count; i++)
                                {
                                    if (returnLuDataList[i].FilePath == fdt.FilePath)
                                    {
                                        if (returnLuDataList[i].ID.CompareTo(fdt.ID) > 0)
                                        {
                                            returnLuDataList[i] = fdt;
                                            break;
                                        }
                                    }
                                        
                                }
                            }
                        }
                        else
                        {
                            returnLuDataList.Add(fdt);
                        }

                        // Reading stops once 20000 entries are collected.
                        if (returnLuDataList.Count >= maxDataCount)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ew)
                {
                }
                finally
                {
                    // Disposing the reader releases its files before the deletes below open a
                    // writer.
                    if (searcher != null)
                        searcher.IndexReader.Dispose();

                    // Each gone path is removed by its own Delete call, so n such files cost n
                    // writer opens and n ForceMerge(1) runs. Delete takes _DeleteLock, not
                    // _SearchLock, so calling it here does not block on the lock this method
                    // holds.
                    foreach (var item in deleteTempFileNames)
                    {
                        List<string> WordList = new List<string>();
                        // A single MUST clause on the path removes only that file's documents.
                        // Delete escapes backslashes, but '*' or '?' in a path would still act as
                        // wildcards.
                        WordList.Add(string.Format("0::FilePath::{0}", item));
                        Delete(WordList);
                    }
                    deleteTempFileNames.Clear();
                }
                return returnLuDataList;
            }
        }

        /// <summary>
        /// 刪除特定的索引
        /// </summary>
        /// <param name="DeleteData">或搜尋的HashList Ex. OCR(0)&CreateTime(2) or? PdfIndex(1)</param>
        public void Delete(List<string> DeleteData)            //待移除資詢
        {
            // Serializes deletes only. A concurrent Add or Optimize that holds the index write
            // lock sends this call into the retry branch.
            lock (_DeleteLock)
            {
                IndexWriter writer = null;
                try
                {
                    // remove data to lucene search index.
                    bool indexFileExists = DirectoryReader.IndexExists(indexDirectory);
                    try
                    {
                        writer = new IndexWriter(indexDirectory, new IndexWriterConfig(m_LuceneVersion, analyzer) { OpenMode = indexFileExists ? OpenMode.APPEND : OpenMode.CREATE });
                    }
                    catch (System.Exception ewit)
                    {
                        // As in Add, opening the writer is retried every 200 ms until it opens.
                        System.Threading.Thread.Sleep(200);
                        Delete(DeleteData);
                        return;
                    }



                    // An empty list leaves the query with no clauses, which matches no documents,
                    // so nothing is deleted.
                    BooleanQuery query = new BooleanQuery();

                    //0::userName::x 0::OriginalFileName::x 0::Keywords::x  0::MetaData::x
                    foreach (string data in DeleteData)
                    {
                        try
                        {
                            // Entries use the same "occur::field::value" form as Search, but
                            // quotes are not trimmed here. An occur number that cannot be parsed
                            // stops the loop, and the delete then runs with the clauses gathered
                            // so far.
                            string[] info = data.Split(new string[] { m_TokenStr }, StringSplitOptions.RemoveEmptyEntries);
                            if (info.Length != 3)
                                continue;
                            Occur occur = (Occur)int.Parse(info[0]);
                            query.Add(new WildcardQuery(new Term(info[1], (info[1] == "FilePath" ? info[2].ToLower() : info[2]).Replace("\\", "\\\\"))), occur);
                        }
                        catch
                        {
                            break;
                        }
                    }

                    // delete 
                    writer.DeleteDocuments(query);
                    // Merging into one segment rewrites the index without the deleted documents,
                    // which can take a while on a large index. No Commit is called here; the
                    // changes are committed when the writer is disposed in finally.
                    writer.ForceMerge(1);
                }
                catch (Exception ew)
                {
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// 優化索引
        /// </summary>
        public void Optimize()
        {
            // Same open-and-retry pattern as Add and Delete, with the retry written on one line.
            lock (_OptimizeLock)
            {
                IndexWriter writer = null;
                try
                {
                    // optimize data to lucene search index.
                    bool indexFileExists = DirectoryReader.IndexExists(indexDirectory);
                    try
                    {

                        writer = new IndexWriter(indexDirectory, new IndexWriterConfig(m_LuceneVersion, analyzer) { OpenMode = indexFileExists ? OpenMode.APPEND : OpenMode.CREATE });
                    }
                    catch (System.Exception ewit) { System.Threading.Thread.Sleep(200); Optimize(); return; }

                    // Merges every segment into one. The result is committed when the writer is
                    // disposed.
                    writer.ForceMerge(1);
                }
                catch (Exception ew)
                {
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Turns a search wildcard into a regex: '?' becomes any one character and '*' a run of
        /// non-whitespace, so "inv*ce" matches "invoice" but does not reach across a space. Other
        /// regex characters keep their regex meaning, and a pattern Regex rejects returns ""
        /// through the catch. The result is the first match's text, or "" when nothing matches.
        /// </summary>
        private string matches(String text, String pattern)
        {
            string result = "";
            try
            {
                Match m = Regex.Match(text, pattern.Replace("?", ".").Replace("*", @"\S*"));

                if (m.Length > 0)
                    result = m.Value;
            }
            catch (Exception)
            {
                result = "";
            }

            return result;
        }


        #region Searching commands
        /// <summary>
        /// Accepts an option when, lower-cased and split on ':' with empty pieces dropped, it has a
        /// value piece and its first piece plus ':' is a known command. "A:2021" passes; "after:"
        /// and "x:1" do not.
        /// </summary>
        public static bool IsSearchingCommand(String option)
        {
            String[] commandArray = option.ToLower().Split(SearchingCommandDelimiter.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            return  commandArray.Length >= 2 && SearchingCommands.Contains(commandArray[0] + SearchingCommandDelimiter);
        }

        /// <summary>
        /// Maps a name to its long spelling by prefix, testing the long and short forms of each
        /// command in turn. The colon in each short form keeps "a:" from matching "after:" or "pp:"
        /// from matching "ps:". A name that matches nothing is returned unchanged.
        /// </summary>
        private static string GetFormalCommand(string command)
        {
            if (command.IndexOf(SearchingCommand_After, 0) == 0 || command.IndexOf(SearchingCommand_After2, 0) == 0)
            {
                return SearchingCommand_After;
            }
            if (command.IndexOf(SearchingCommand_Before, 0) == 0 || command.IndexOf(SearchingCommand_Before2, 0) == 0)
            {
                return SearchingCommand_Before;
            }
            if (command.IndexOf(SearchingCommand_PastPeriod, 0) == 0 || command.IndexOf(SearchingCommand_PastPeriod2, 0) == 0)
            {
                return SearchingCommand_PastPeriod;
            }
            if (command.IndexOf(SearchingCommand_FileFormat, 0) == 0 || command.IndexOf(SearchingCommand_FileFormat2, 0) == 0)
            {
                return SearchingCommand_FileFormat;
            }
            if (command.IndexOf(SearchingCommand_Keyword, 0) == 0 || command.IndexOf(SearchingCommand_Keyword2, 0) == 0)
            {
                return SearchingCommand_Keyword;
            }
            if (command.IndexOf(SearchingCommand_PaperSize, 0) == 0 || command.IndexOf(SearchingCommand_PaperSize2, 0) == 0)
            {
                return SearchingCommand_PaperSize;
            }

            return command;
        }

        /// <summary>
        /// Builds a map from long command name to value. Each option is split at its first ':'
        /// only, so "kw:a:b" keeps "a:b" as its value. The name is trimmed and lower-cased, and the
        /// value is trimmed.
        /// </summary>
        private static Dictionary<string, string> ParseCommands(List<string> commandList)
        {
            var result = new Dictionary<string, string>();
            foreach (var option in commandList)
            {
                var parts = option.Split(SearchingCommandDelimiter.ToCharArray(), 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2)
                    continue;
                parts[0] = parts[0].Trim().ToLower() + SearchingCommandDelimiter;
                parts[1] = parts[1].Trim();
                var key = parts[0];
                // Unknown names and options without a value are dropped without notice.
                if (!SearchingCommands.Contains(key))
                    continue;

                // reset to formal command
                key = GetFormalCommand(key);

                // distinct
                if (!result.ContainsKey(key))
                {
                    // Repeated commands, including mixed spellings, are joined with commas:
                    // "a:2020" then "after:2021" give "2020,2021" under "after:". The date parsers
                    // keep only the last piece, while file-format, keyword and paper-size use
                    // every piece.
                    result.Add(GetFormalCommand(key), parts[1]);
                }
                else
                {
                    string newOptionValue = result[key] + "," + parts[1];
                    result.Remove(key);
                    result.Add(key, newOptionValue);
                }
            }

            // Returns null rather than an empty map when nothing valid was found. Search checks
            // for null before reading the map.
            if (result == null || result.Count <= 0)
                return null;
            return result;
        }

        /// <summary>
        /// Keeps the last non-empty comma piece when there are at least two, so "2020,2021" gives
        /// "2021". With one piece the input is returned as it is, so "2021," keeps its comma and
        /// then fails to parse.
        /// </summary>
        private static string GetLastOption(string option)
        {
            var merges = option.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (merges.Length > 1)
            {
                option = merges[merges.Length - 1];
            }
            return option;
        }

        /// <summary>
        /// Joins the parts with "-" whether they were separated by '-', '/' or '\', and pads a
        /// one-digit month and day: "2021/3/5" becomes "2021-03-05". The year is not padded, and
        /// parts after the third are dropped. An option made only of separators leaves no parts,
        /// and dateParts[0] throws.
        /// </summary>
        private static string FormatDateOption(string option)
        {
            if (string.IsNullOrEmpty(option))
                return option;

            var dateParts = option.Split("-/\\".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var result = dateParts[0];
            if (dateParts.Length >= 2)
            {
                result += "-" + (dateParts[1].Length == 1 ? "0" : "") + dateParts[1];
            }
            if (dateParts.Length >= 3)
            {
                result += "-" + (dateParts[2].Length == 1 ? "0" : "") + dateParts[2];
            }

            return result;
        }

        /// <summary>
        /// Returns false with DateTime.MinValue when no format fits. Two-digit years follow the
        /// calendar's two-digit-year rule, so "21" parses as 2021.
        /// </summary>
        private static bool ParseDateOption(string option, out DateTime dateTime)
        {
            dateTime = DateTime.MinValue;

            var isValidDate = false;
            option = GetLastOption(option);
            option = FormatDateOption(option);
            foreach (var format in DateOptionFormats)
            {
                if (DateTime.TryParseExact(option, format, null, DateTimeStyles.None, out dateTime))
                {
                    isValidDate = true;
                    break;
                }
            }

            if (!isValidDate)
            {
                dateTime = DateTime.MinValue;
            }

            return isValidDate;
        }

        /// <summary>
        /// Moves the date to the last day of the named period, judged by the length of the
        /// normalized text: "2021" or "21" gives 2021-12-31, "2021-02" gives 2021-02-28, and a full
        /// date stays as it is. Normalizing here lets the length test see the padded form; doing it
        /// again inside ParseDateOption changes nothing.
        /// </summary>
        private static bool ParseAfterDateOption(string option, out DateTime dateTime)
        {
            option = GetLastOption(option);
            option = FormatDateOption(option);
            var isValidDate = ParseDateOption(option, out dateTime);
            if (!isValidDate)
            {
                return false;
            }

            if (option.Length == 4 || option.Length == 2)
            {
                dateTime = dateTime.AddYears(1).AddDays(-1);
            }
            else if (option.Length == 7 || option.Length == 5)
            {
                dateTime = dateTime.AddMonths(1).AddDays(-1);
            }
            else if (option.Length == 10 || option.Length == 8)
            {
            }

            return isValidDate;
        }

        /// <summary>
        /// Reads a unit letter and an optional count, counting back from now: "d3" is the last
        /// three days, "w" one week, "m2" two months (m means months), and "y1" one year. Anything
        /// else returns false with both dates MinValue, and a count too large for int makes
        /// int.Parse throw.
        /// </summary>
        private static bool ParsePastPeriodOption(string option, out DateTime startDate, out DateTime endDate)
        {
            endDate = DateTime.MinValue;
            startDate = DateTime.MinValue;
            option = GetLastOption(option).ToLower();

            var count = 0;

            if (!System.Text.RegularExpressions.Regex.IsMatch(option, @"^[hdwmy](\d*$)"))
            {
                return false;
            }

            var unit = option.Substring(0, 1);
            // A bare letter means a count of 1, and "d0" gives a range that starts and ends now.
            count = option.Length > 1 ? int.Parse(option.Substring(1)) : 1;

            // The range ends at the current local time.
            endDate = DateTime.Now;

            if (unit == "h")
            {
                startDate = endDate.AddHours(-count);
            }
            else if (unit == "d")
            {
                startDate = endDate.AddDays(-count);
            }
            else if (unit == "w")
            {
                startDate = endDate.AddDays(-count * 7);
            }
            else if (unit == "m")
            {
                startDate = endDate.AddMonths(-count);
            }
            else if (unit == "y")
            {
                startDate = endDate.AddYears(-count);
            }
            else
            {
                startDate = DateTime.MinValue;
                endDate = DateTime.MinValue;
            }

            return true;
        }

        /// <summary>
        /// Adds a required string range on the field, inclusive at both ends, where
        /// DateTime.MinValue means no bound. Two dates give a closed range, with reversed order
        /// swapped; one date gives an open-ended range; no dates add nothing.
        /// </summary>
        private void TryAddDateRangeQuery(string field, DateTime startDate, DateTime endDate, ref BooleanQuery booleanQuery)
        {
            if (string.IsNullOrEmpty(field))
                return;

            if (startDate != DateTime.MinValue && endDate != DateTime.MinValue)
            {
                if (DateTime.Compare(startDate, endDate) > 0)
                {
                    DateTime tDateTime = startDate;
                    startDate = endDate;
                    endDate = tDateTime;
                }
                // Bounds are formatted as yyyy-MM-dd HH:mm:ss and compared as strings with the
                // stored term. For example, "2022-01-01 00:00:00" to "2022-05-31 23:59:59" covers
                // that span only for values stored in the same layout.
                var rangeQuery = TermRangeQuery.NewStringRange(field, startDate.ToString(DateTimeYyyyMmDd_HhMmSs), endDate.ToString(DateTimeYyyyMmDd_HhMmSs), true, true);
                booleanQuery.Add(rangeQuery, Occur.MUST);
            }
            else if (startDate != DateTime.MinValue && endDate == DateTime.MinValue)
            {
                var rangeQuery = TermRangeQuery.NewStringRange(field, startDate.ToString(DateTimeYyyyMmDd_HhMmSs), null, true, true);
                booleanQuery.Add(rangeQuery, Occur.MUST);
            }
            else if (startDate == DateTime.MinValue && endDate != DateTime.MinValue)
            {
                var rangeQuery = TermRangeQuery.NewStringRange(field, null, endDate.ToString(DateTimeYyyyMmDd_HhMmSs), true, true);
                booleanQuery.Add(rangeQuery, Occur.MUST);
            }
        }

        /// <summary>
        /// Requires the path to end in one of the listed extensions: "pdf,JPG" becomes
        /// FilePath:*.pdf OR FilePath:*.jpg, lower-cased to match the stored paths. Pieces are not
        /// trimmed, so "pdf, jpg" searches for "*. jpg".
        /// </summary>
        private void TryAddFileTypeQuery(string field, string filetypes, ref BooleanQuery booleanQuery)
        {
            if (string.IsNullOrEmpty(field))
                return;

            if (string.IsNullOrEmpty(filetypes))
                return;

            var filetypeArray = filetypes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (filetypeArray.Length <= 0)
                return;
            var typeQuery = new BooleanQuery(true);
            foreach (var filetype in filetypeArray)
            {
                var keyString = filetype.ToLower();
                var wildcardQuery = new WildcardQuery(new Term(field, "*." + keyString));
                typeQuery.Add(wildcardQuery, Occur.SHOULD);
            }
            booleanQuery.Add(typeQuery, Occur.MUST);
        }

        /// <summary>
        /// Every keyword is required, and each may appear in any listed field. "kw:Invoice,2021"
        /// needs *Invoice* or *invoice* in MetaData, Tag or ModelName, and also *2021* in one of
        /// them. The lower-case variant is added because these terms match case-sensitively.
        /// </summary>
        private void TryAddKeywordQuery(List<string> fieldList, string keywords, ref BooleanQuery booleanQuery)
        {
            if (fieldList != null && fieldList.Count > 0)
            {
                // Blank and repeated field names are removed. fieldList must not be null, since
                // the loop below reads it.
                fieldList = fieldList.Where(s => !string.IsNullOrWhiteSpace(s)).Distinct().ToList();
                if (fieldList == null || fieldList.Count() <= 0)
                    return;
            }

            if (string.IsNullOrEmpty(keywords))
                return;

            var keywordArray = keywords.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (keywordArray.Length <= 0)
                return;

            foreach (var keyword in keywordArray)
            {
                // for field
                var fieldQuery = new BooleanQuery(true);
                foreach (var item in fieldList)
                {
                    // Backslashes are doubled, but '*' and '?' inside a keyword still act as
                    // wildcards, so the "*" keyword becomes "***" and matches any term.
                    var wildcardQuery = new WildcardQuery(new Term(item, "*" + keyword.Replace("\\", "\\\\") + "*"));
                    fieldQuery.Add(wildcardQuery, Occur.SHOULD);
                    if (keyword != keyword.ToLower())
                    {
                        wildcardQuery = new WildcardQuery(new Term(item, "*" + keyword.ToLower().Replace("\\", "\\\\") + "*"));
                        fieldQuery.Add(wildcardQuery, Occur.SHOULD);
                    }
                }

                // for keyword
                booleanQuery.Add(fieldQuery, Occur.MUST);
            }
        }

        /// <summary>
        /// Matches a page within 75 pixels of the given size in either orientation. For 1083 by 633
        /// that means width 1008 to 1158 with height 558 to 708, or width 558 to 708 with height
        /// 1008 to 1158.
        /// </summary>
        private void TryAddWidthHeightPixelsQuery(string widthField, string heightField, int widthPixels, int heightPixels, ref BooleanQuery booleanQuery)
        {
            // set wiggle 75 pixels * wiggle 75 pixels
            var horizontalQuery = new BooleanQuery(true);
            // Numeric ranges match only documents that Add gave an Int32Field, so a page whose
            // width or height failed int.Parse is never found.
            var wDownToUpQuery = NumericRangeQuery.NewInt32Range(widthField, widthPixels - 75, widthPixels + 75, true, true);
            var hDownToUpQuery = NumericRangeQuery.NewInt32Range(heightField, heightPixels - 75, heightPixels + 75, true, true);
            horizontalQuery.Add(wDownToUpQuery, Occur.MUST);
            horizontalQuery.Add(hDownToUpQuery, Occur.MUST);

            var verticalQuery = new BooleanQuery(true);
            var wUpToDownQuery = NumericRangeQuery.NewInt32Range(widthField, heightPixels - 75, heightPixels + 75, true, true);
            var hUpToDownQuery = NumericRangeQuery.NewInt32Range(heightField, widthPixels - 75, widthPixels + 75, true, true);
            verticalQuery.Add(wUpToDownQuery, Occur.MUST);
            verticalQuery.Add(hUpToDownQuery, Occur.MUST);

            var sizeQuery = new BooleanQuery(true);
            sizeQuery.Add(horizontalQuery, Occur.SHOULD);
            sizeQuery.Add(verticalQuery, Occur.SHOULD);

            booleanQuery.Add(sizeQuery, Occur.MUST);
        }

        /// <summary>
        /// Expands each size name into pixel pairs and requires the page to match one of them.
        /// "photo" yields 900x1500, 1200x1800, 1500x2100 and 2400x2400, each with 75 pixels of
        /// slack in both orientations. Unknown names are skipped, and if no name is known, no
        /// clause is added.
        /// </summary>
        private void TryAddPaperSizeQuery(string widthField, string heightField, string sizetypes, ref BooleanQuery booleanQuery)
        {
            var sizetypeArray = sizetypes.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (sizetypeArray == null || sizetypeArray.Length == 0)
                return;

            // get W/H
            var sizes = new List<Tuple<int, int>>();

            foreach (var item in sizetypeArray)
            {
                var sizetype = item.Trim().ToLower();
                if (sizetype == PaperSize_Card || sizetype == PaperSize_Card2 || sizetype == PaperSize_Card3 || sizetype == PaperSize_Card4)
                {
                    foreach (var size in BusinessCardSizeList)
                    {
                        sizes.Add(new Tuple<int, int>(size.Item1, size.Item2));
                    }
                }
                else if (sizetype == PaperSize_Photo || sizetype == PaperSize_Photo2)
                {
                    foreach (var size in PhotoSizeList)
                    {
                        sizes.Add(new Tuple<int, int>(size.Item1 * 300, size.Item2 * 300));
                    }
                }
            }

            if (sizes == null || sizes.Count <= 0)
                return;

            // gen query
            var paperSizeQuery = new BooleanQuery(true);
            foreach (var size in sizes)
            {
                var sizeQuery = new BooleanQuery(true);

                // The helper adds its either-orientation clause to sizeQuery as MUST, so each
                // sizeQuery holds one size and paperSizeQuery ORs them together.
                TryAddWidthHeightPixelsQuery(widthField, heightField, size.Item1, size.Item2, ref sizeQuery);

                paperSizeQuery.Add(sizeQuery, Occur.SHOULD);
            }
            booleanQuery.Add(paperSizeQuery, Occur.MUST);
        }
        #endregion

        /// <summary>
        /// 在指定的字段中搜索特定關鍵詞，返回與key有關的實體對象集合
        /// </summary>
        /// <param name="searchData">舉例: 搜尋clientName欄位內容是否有x的關鍵字，userName.keyWords[i]=="x"---> "0::userName::x",</param>
        public List<LuData> Search(out int totalHits, out List<LuData> lostLuDataList, List<string> searchData, List<string> commandList, int bindFile = 1, int fullData = 0, bool keepRaw = false, int topHits = int.MaxValue)
        {
            // Uses its own lock, so it can run at the same time as the other Search overload.
            lock (_SearchLock2)
            {
                totalHits = 0;

                // Assigned before any early return, so the caller always gets a list, empty when
                // no index exists.
                lostLuDataList = new List<LuData>();

                string path;
                List<LuData> returnLuDataList = new List<LuData>();

                List<string> KeywordList = new List<string>();
                if (!DirectoryReader.IndexExists(indexDirectory)) return returnLuDataList;
                IndexSearcher searcher = null;
                BooleanQuery query = null;
                TopDocs topDocs = null;
                try
                {
                    try
                    {

                        searcher = new IndexSearcher(DirectoryReader.Open(indexDirectory));
                    }
                    catch
                    {
                        // Retried at once, as in the other overload. The recursive call assigns
                        // both out parameters.
                        return Search(out totalHits, out lostLuDataList, searchData, commandList, bindFile, fullData, keepRaw, topHits);
                    }

                    query = new BooleanQuery(true);
                    foreach (var data in searchData)
                    {

                        string[] info = data.Split(new string[] { m_TokenStr }, StringSplitOptions.RemoveEmptyEntries);
                        if (info.Length != 3)
                            continue;
                        // A non-numeric occur throws into the outer catch, which returns an empty
                        // list and still runs the cleanup in finally.
                        Occur occur = (Occur)int.Parse(info[0]);
                        query.Add(new WildcardQuery(new Term(info[1], (info[1] == "FilePath" ? info[2].ToLower() : info[2]).Trim('"').Replace("\\", "\\\\"))), occur);

                        if (info[1] == "MetaData")
                            KeywordList.Add(info[2].Trim('"'));
                    }

                    // Commands add required clauses on top of the searchData clauses. A command
                    // that does not parse adds nothing.
                    var cmdOption = ParseCommands(commandList);
                    if (cmdOption != null && cmdOption.Count > 0)
                    {
                        // 過濾日期，缺正時間至小時分秒。
                        if (cmdOption.ContainsKey(SearchingCommand_After) || cmdOption.ContainsKey(SearchingCommand_Before))
                        {
                            DateTime startDate = DateTime.MinValue;
                            DateTime endDate = DateTime.MinValue;
                            if (cmdOption.ContainsKey(SearchingCommand_After))
                            {
                                // Return values are ignored: a date that does not parse leaves
                                // MinValue, which TryAddDateRangeQuery treats as no bound.
                                ParseAfterDateOption(cmdOption[SearchingCommand_After], out startDate);
                            }
                            if (cmdOption.ContainsKey(SearchingCommand_Before))
                            {
                                ParseDateOption(cmdOption[SearchingCommand_Before], out endDate);
                            }

                            DateTime start = DateTime.MinValue;
                            DateTime end = DateTime.MinValue;

                            // after should shift 1 days
                            if (startDate != DateTime.MinValue)
                            {
                                // after:2021-03-05 starts at 2021-03-06 00:00:00, because
                                // ParseAfterDateOption has already moved to the end of the named
                                // day, month or year.
                                start = startDate.AddDays(1);
                            }

                            // before should prev 1 second
                            if (endDate != DateTime.MinValue)
                            {
                                // before:2021-03 ends at 2021-02-28 23:59:59, one second before
                                // the named period starts, so that period is excluded.
                                end = endDate.AddSeconds(-1);
                            }

                            TryAddDateRangeQuery("LastWrite", start, end, ref query);
                        }

                        if (cmdOption.ContainsKey(SearchingCommand_PastPeriod))
                        {
                            DateTime startDate = DateTime.MinValue;
                            DateTime endDate = DateTime.MinValue;
                            // When after or before is given together with pastperiod, two range
                            // clauses are both required, so only records inside both ranges match.
                            ParsePastPeriodOption(cmdOption[SearchingCommand_PastPeriod], out startDate, out endDate);
                            TryAddDateRangeQuery("LastWrite", startDate, endDate, ref query);
                        }


                        if (cmdOption.ContainsKey(SearchingCommand_FileFormat))
                        {
                            var fileformat = cmdOption[SearchingCommand_FileFormat];
                            TryAddFileTypeQuery("FilePath", fileformat, ref query);
                        }

                        if (cmdOption.ContainsKey(SearchingCommand_Keyword))
                        {
                            var keyword = cmdOption[SearchingCommand_Keyword];
                            // Keywords are searched in MetaData, Tag and ModelName; FilePath is
                            // only included in the match-all case below.
                            TryAddKeywordQuery(new List<string> { "MetaData", "Tag", "ModelName" }, keyword, ref query);
                        }

                        if (cmdOption.ContainsKey(SearchingCommand_PaperSize))
                        {
                            var papersize = cmdOption[SearchingCommand_PaperSize];
                            TryAddPaperSizeQuery("PageWidth", "PageHeight", papersize, ref query);
                        }
                    }

                    //Search with sorting
                    Sort sort = new Sort();
                    sort.SetSort(new SortField("LastWrite", SortFieldType.STRING, true));

                    // A query with no clauses matches nothing and prints as an empty string. In
                    // that case a match-all "*" keyword over MetaData, Tag, FilePath and ModelName
                    // is added, which matches any document with a term in one of those fields.
                    if (string.IsNullOrEmpty(query.ToString()))
                    {
                        TryAddKeywordQuery(new List<string> { "MetaData", "Tag", "FilePath", "ModelName" }, "*", ref query);
                    }
                    topDocs = searcher.Search(query, null, topHits, sort);
                    // totalHits counts every match, including files later found gone from disk.
                    totalHits = topDocs.TotalHits;



                    foreach (ScoreDoc scoreDoc in topDocs.ScoreDocs)
                    {
                        path = Extensions.RealPath(searcher.Doc(scoreDoc.Doc).Get("FilePath"));
                        if (!System.IO.File.Exists(path))
                        {
                            // Gone files are returned to the caller with their path and
                            // RandomCode, deleted from the index in finally, and not counted
                            // against maxDataCount.
                            lostLuDataList.Add(new LuData()
                            {
                                FilePath = path,
                                RandomCode = searcher.Doc(scoreDoc.Doc).Get("RandomCode")
                            });
                            continue;
                        }
						
                        LuData fdt = new LuData();

                        if (keepRaw)
                        {
                            fdt.Index = searcher.Doc(scoreDoc.Doc).Get("Index");
                            fdt.Type = searcher.Doc(scoreDoc.Doc).Get("Type");
                            fdt.ID = searcher.Doc(scoreDoc.Doc).Get("ID");
                            fdt.FilePath = path;
                            fdt.FileName = searcher.Doc(scoreDoc.Doc).Get("FileName");
                            fdt.MD5 = searcher.Doc(scoreDoc.Doc).Get("MD5");
                            fdt.LastWrite = searcher.Doc(scoreDoc.Doc).Get("LastWrite");
                            fdt.Page = searcher.Doc(scoreDoc.Doc).Get("Page");
                            fdt.PageWidth = searcher.Doc(scoreDoc.Doc).Get("PageWidth");
                            fdt.PageHeight = searcher.Doc(scoreDoc.Doc).Get("PageHeight");
                            fdt.PageResolution = searcher.Doc(scoreDoc.Doc).Get("PageResolution");
                            fdt.PageSize = searcher.Doc(scoreDoc.Doc).Get("PageSize");
                            fdt.ModelName = searcher.Doc(scoreDoc.Doc).Get("ModelName");
                            fdt.ProfileRandomCode = searcher.Doc(scoreDoc.Doc).Get("ProfileRandomCode");
                            fdt.OcrLang = searcher.Doc(scoreDoc.Doc).Get("OcrLang");
                            fdt.RandomCode = searcher.Doc(scoreDoc.Doc).Get("RandomCode");
                            fdt.Status = searcher.Doc(scoreDoc.Doc).Get("Status");
                            // Only the MetaData pair is guarded here, so a failure reading it
                            // leaves those two fields unset while the other stored values are
                            // still returned.
                            try
                            {
                                fdt.MetaData = searcher.Doc(scoreDoc.Doc).Get("MetaData");
                                fdt.MetaData2 = searcher.Doc(scoreDoc.Doc).Get("MetaData2");
                            }
                            catch (Exception ew)
                            {
                            }
                        }
                        else
                        {
                            try
                            {
                                string MetaData = "";
                                fdt.Index = searcher.Doc(scoreDoc.Doc).Get("Index");
                                fdt.Type = searcher.Doc(scoreDoc.Doc).Get("Type");
                                fdt.ID = searcher.Doc(scoreDoc.Doc).Get("ID");
                                fdt.FilePath = path;
                                fdt.FileName = searcher.Doc(scoreDoc.Doc).Get("FileName");
                                fdt.MD5 = searcher.Doc(scoreDoc.Doc).Get("MD5");
                                fdt.LastWrite = searcher.Doc(scoreDoc.Doc).Get("LastWrite");
                                fdt.Page = searcher.Doc(scoreDoc.Doc).Get("Page");
                                fdt.PageWidth = searcher.Doc(scoreDoc.Doc).Get("PageWidth");
                                fdt.PageHeight = searcher.Doc(scoreDoc.Doc).Get("PageHeight");
                                fdt.PageResolution = searcher.Doc(scoreDoc.Doc).Get("PageResolution");
                                fdt.PageSize = searcher.Doc(scoreDoc.Doc).Get("PageSize");
                                fdt.ModelName = searcher.Doc(scoreDoc.Doc).Get("ModelName");
                                fdt.ProfileRandomCode = searcher.Doc(scoreDoc.Doc).Get("ProfileRandomCode");
                                fdt.OcrLang = searcher.Doc(scoreDoc.Doc).Get("OcrLang");
                                fdt.RandomCode = searcher.Doc(scoreDoc.Doc).Get("RandomCode");
                                fdt.Status = searcher.Doc(scoreDoc.Doc).Get("Status");

                                // Each step has its own catch, unlike the other overload. A failed
                                // decompress or split leaves the affected fields unset, and the
                                // code goes on to the snippet step, whose outer catch handles
                                // whatever fails there.
                                try
                                {
                                    fdt.MetaData = Extensions.Decompress(searcher.Doc(scoreDoc.Doc).Get("MetaData2"));
                                    MetaData = searcher.Doc(scoreDoc.Doc).Get("MetaData");
                                }
                                catch (Exception ew)
                                {
                                }

                                try
                                {
                                    var MetaDataArray = fdt.MetaData.Split(new string[] { string.Format("{0}{1}", Environment.NewLine, Environment.NewLine) }, 4, StringSplitOptions.None);
                                    fdt.DocumentType = MetaDataArray[1].Trim('"');
                                    fdt.Tag = MetaDataArray[2].Trim('"');
                                    fdt.MetaData = MetaDataArray[3];
                                }
                                catch (Exception ew)
                                {
                                }


                                // Split into 4 parts like MetaData2 above, so index 3 is the same
                                // body, lower-cased, and a match position in it is one in the
                                // snippet's text.
                                var stringsMetaData = MetaData.Split(new string[] { string.Format("{0}{1}", Environment.NewLine, Environment.NewLine) }, 4, StringSplitOptions.None);
                                if (fullData == 0)
                                {
                                    #region Highlight
                                    if (m_Highlight && KeywordList.Count > 0)
                                    {
                                        // 找第一個match
                                        int index = -1;
                                        string keyword = "";
                                        // Only a first keyword of "*" skips the position search.
                                        // index stays -1 and becomes 0 below, which keeps the
                                        // start of the body.
                                        if (KeywordList[0] == "*")
                                        {
                                            index = -1;
                                        }
                                        else
                                        {
                                            foreach (var item in KeywordList)
                                            {
                                                // Keywords are looked up literally here, stars
                                                // included, so "*inv*" is found in this pass only if
                                                // the body holds those exact characters. The regex
                                                // pass below then treats the stars as wildcards.
                                                index = stringsMetaData[3].IndexOf(item);
                                                if (index != -1)
                                                {
                                                    keyword = item;
                                                    break;
                                                }
                                            }
                                            if (index == -1)
                                            {
                                                string matchedText = "";
                                                foreach (var item in KeywordList)
                                                {
                                                    //從來頭找到後尾
                                                    matchedText = matches(MetaData, item);
                                                    index = stringsMetaData[3].IndexOf(matchedText);

                                                    if (index != -1)
                                                    {
                                                        keyword = matchedText;
                                                        break;
                                                    }
                                                }

                                            }
                                        }

                                        // Trimming runs whenever highlighting is on, even without
                                        // a match. A position of -1 counts as 0, and under the
                                        // window rules that returns the whole body.
                                        if (m_Highlight)
                                        {
                                            /*修剪字串到伸縮長 ex: 伸縮長200
                                              BeginIndex = 搜尋到的字串位置
                                              LENGTH = 2001
                                              if(bLenth > 200)
                                                BeginIndex + 200 < 2001
                                                {
                                                  SelectLength =200 
                                                  BeginIndex > 20(十個字)
                                                      Begindex = BeginIndex - 20(十個字)
                                                 Else                                 
                                                      BeginIndex = BeginIndex 
                                                }
                                                Else If (BeginIndex + 200) >= 2001
                                                {
                                                   SelectLength = 200
                                                   BeginIndex = 2001 - 200 
                                                }
                                              Else
                                                     BeginIndex = 0 
                                                    SelectLength = 2001
                                            */

                                            int offindex = 0;
                                            int selectLength = 0;
                                            int prevLength = m_HighlightContentSize / 10;
                                            if (index == -1)
                                                index = 0;

                                            offindex = index;
                                            if (fdt.MetaData.Length > m_HighlightContentSize)
                                            {
                                                if (offindex > m_HighlightContentSize)
                                                {
                                                    if (offindex + m_HighlightContentSize < fdt.MetaData.Length)
                                                    {
                                                        selectLength = m_HighlightContentSize;
                                                        if (offindex > prevLength)
                                                            offindex -= prevLength;
                                                    }
                                                    else if (offindex + m_HighlightContentSize >= fdt.MetaData.Length)
                                                    {
                                                        offindex = fdt.MetaData.Length - m_HighlightContentSize;
                                                        selectLength = m_HighlightContentSize;
                                                    }
                                                }
                                                else
                                                {
                                                    offindex = 0;
                                                    selectLength = fdt.MetaData.Length;
                                                }
                                            }
                                            else
                                            {
                                                offindex = 0;
                                                selectLength = fdt.MetaData.Length;
                                            }
                                            // Both indexes stay in range for the same reasons as
                                            // in the other overload.
                                            fdt.MetaData = fdt.MetaData.Substring(offindex, selectLength);
                                        }
                                    }
                                    #endregion
                                }
								
                            }
                            catch (Exception ew)
                            {
                                fdt.MetaData = string.Format("# {0}", ew.Message);
                                fdt.Tag = "";
                            }
                        }


                        // Same de-duplication as the other overload: one entry per FilePath,
                        // keeping the ID that sorts lower as a string.
                        if (bindFile == 1)
                        {
                            if (!returnLuDataList.Contains(fdt))
                            {
                                returnLuDataList.Add(fdt);
                            }
                            else
                            {
                                for (int i = 0; i < returnLuDataList.Count; i++)
                                {
                                    if (returnLuDataList[i].FilePath == fdt.FilePath)
                                    {
                                        if (returnLuDataList[i].ID.CompareTo(fdt.ID) > 0)
                                        {
                                            returnLuDataList[i] = fdt;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            returnLuDataList.Add(fdt);
                        }

                        if (returnLuDataList.Count >= maxDataCount)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ew)
                {
                }
                finally
                {
                    if (searcher != null)
                    {
                        // The reader is disposed before the batched deletes open a writer.
                        searcher.IndexReader.Dispose();
                    }

                    // Gone paths are deleted 1000 at a time using SHOULD clauses, so each batch
                    // removes any document that matches one of its paths. For example, 2500 such
                    // files make Delete calls of 1000, 1000 and 500.
                    if (lostLuDataList.Count > 0)
                    {
                        List<string> deleteTempFileNames = new List<string>();
                        for (int i = 0; i < lostLuDataList.Count; i++)
                        {
                            deleteTempFileNames.Add(string.Format("1::FilePath::{0}", lostLuDataList[i].FilePath));
                            if ((i + 1) % 1000 == 0)
                            {
                                Delete(deleteTempFileNames);
                                deleteTempFileNames.Clear();
                            }
                        }

                        if (deleteTempFileNames.Count > 0)
                        {
                            Delete(deleteTempFileNames);
                            deleteTempFileNames.Clear();
                        }
                    }

                }
                // Runs after finally, so the gone-file deletes have finished before the list is
                // returned.
                return returnLuDataList;
            }
        }

    }
}
