using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LibLucene;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Xunit;

namespace PaperAirX.Tests
{
    public class LibLuceneTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, index and
        /// page files.
        /// </summary>
        private readonly string m_Dir = System.IO.Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly MyLucene m_Lucene = new MyLucene();

        public LibLuceneTests()
        {
            // The index sits in "db" inside the test folder, next to the page files that Page
            // writes.
            m_Lucene.Init(Path.Combine(m_Dir, "db"));
        }

        // A page row as MyKernel.AddData builds it, for a file that exists (rows of vanished files are pruned).
        private LuData Page(string name, string page, string text, string lastWrite = "2024-01-01 00:00:00", string width = "", string height = "")
        {
            string path = Path.Combine(m_Dir, name);
            File.WriteAllText(path, "");
            // The metadata is the quoted file name, type and tag, then the text, separated by
            // blank lines. A hit splits it back into DocumentType "Invoice", Tag "Q1" and
            // MetaData.
            string nl = Environment.NewLine, input = $"\"{name}\"{nl}{nl}\"Invoice\"{nl}{nl}\"Q1\"{nl}{nl}{text}";
            // MetaData is lower-cased for matching, but a hit returns the original case ("Invoice
            // Alpha"), so that comes from MetaData2. RandomCode is name plus page, e.g. "a.pdf" +
            // "2" = "a.pdf2".
            return new LuData { ID = page, FilePath = path, FileName = name, Page = page, LastWrite = lastWrite, PageWidth = width, PageHeight = height, MetaData = input.ToLower(), MetaData2 = Extensions.Compress(input), RandomCode = name + page };
        }

        private static LuData Win(LuData row)
        {
            // The stored path takes the Windows form; search and delete are expected to work with
            // it and still reach the file on disk.
            row.FilePath = row.FilePath.Replace('/', '\\');
            return row;
        }

        private List<LuData> Find(params string[] commands)
        {
            // The rows of missing files, returned through lost, are ignored here.
            return m_Lucene.Search(out int hits, out List<LuData> lost, new List<string>(), commands.ToList());
        }

        private List<LuData> Raw(string clause)
        {
            // The clause has the form "0::Field::value"; the hit count is ignored.
            return m_Lucene.Search(out int hits, new List<string> { clause });
        }

        private string[] Names(params string[] commands)
        {
            return Find(commands).Select(r => r.FileName).ToArray();
        }

        [Fact]
        public void Add_PagesAreFoundByWordRandomCodeAndBackslashPath()
        {
            LuData b = Win(Page("b.jpg", "1", "gamma"));
            m_Lucene.Add(new List<LuData> { Page("a.pdf", "1", "Invoice Alpha"), Page("a.pdf", "2", "beta"), b });

            LuData hit = Assert.Single(Find("keyword::alpha"));
            Assert.Equal(("a.pdf", "Invoice", "Q1", "Invoice Alpha"), (hit.FileName, hit.DocumentType, hit.Tag, hit.MetaData));
            // The wildcards around "a.pdf2" match the stored RandomCode of page 2 only.
            Assert.Equal("2", Assert.Single(Raw("0::RandomCode::\"*a.pdf2*\"")).Page);
            Assert.Equal("b.jpg", Assert.Single(Raw("0::FilePath::" + b.FilePath)).FileName);
        }

        [Fact]
        public void Search_FindsFilesWhosePathHasCapitals_AndDeleteTakesThatPath()
        {
            System.IO.Directory.CreateDirectory(Path.Combine(m_Dir, "Scans"));
            LuData row = Page(Path.Combine("Scans", "Note.JPG"), "1", "delta");
            string real = row.FilePath;
            m_Lucene.Add(new List<LuData> { row });

            LuData hit = Assert.Single(Find("keyword::delta"));
            Assert.Equal(real, hit.FilePath);
            m_Lucene.Delete(new List<string> { "0::FilePath::" + hit.FilePath });
            Assert.Empty(Find("keyword::delta"));
        }

        [Fact]
        public void Search_CommandsFilterByDatePeriodFormatKeywordAndPaperSize()
        {
            m_Lucene.Add(new List<LuData>
            {
                Page("old.pdf", "1", "Alpha", "2019-06-15 10:00:00", "1083", "633"),
                Page("new.jpg", "1", "beta", DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), "1800", "1200"),
            });

            Assert.Equal(new[] { "new.jpg" }, Names("after:2019"));
            Assert.Equal(new[] { "old.pdf" }, Names("b:2019-06-16"));
            Assert.Equal(new[] { "new.jpg" }, Names("pp:d"));
            Assert.Equal(new[] { "old.pdf" }, Names("ff:PDF,tif"));
            Assert.Equal(new[] { "old.pdf" }, Names("kw:ALPHA"));
            // Several commands must all match, and no page holds both words.
            Assert.Empty(Names("kw:alpha", "kw:beta"));
            Assert.Equal(new[] { "new.jpg" }, Names("ps:photo"));
            Assert.Equal(new[] { "old.pdf" }, Names("papersize:bc"));
            // A command with nothing after the colon is not a search command.
            Assert.False(MyLucene.IsSearchingCommand("kw:"));
        }

        [Fact]
        public void Search_GivesOneRowPerFileUnlessBindFileIsZero_NewestFirst()
        {
            // Ids "9" and "10" sort one way as strings and the other as numbers. The row kept for
            // a.pdf must be "10", and b.pdf comes first because its LastWrite is newer.
            m_Lucene.Add(new List<LuData> { Page("a.pdf", "9", "x", "2020-01-01 00:00:00"), Page("a.pdf", "10", "x", "2020-01-01 00:00:00"), Page("b.pdf", "1", "x", "2021-01-01 00:00:00") });

            Assert.Equal(new[] { "b.pdf/1", "a.pdf/10" }, Find().Select(r => r.FileName + "/" + r.ID));
            // With 0 as the bind-file argument, every page row comes back: 3 rather than 2.
            Assert.Equal(3, m_Lucene.Search(out int hits, out List<LuData> lost, new List<string>(), new List<string>(), 0).Count);
        }

        [Fact]
        public void Search_DropsAndDeletesRowsWhoseFileIsGone()
        {
            m_Lucene.Add(new List<LuData> { Page("a.pdf", "1", "x"), Win(Page("b.pdf", "1", "x")), Win(Page("c.pdf", "1", "x")) });

            File.Delete(Path.Combine(m_Dir, "b.pdf"));
            // b.pdf is gone from disk, so its row is left out and returned through lost.
            Assert.Equal(2, m_Lucene.Search(out int hits, out List<LuData> lost, new List<string>(), new List<string>()).Count);
            Assert.Equal("b.pdf1", Assert.Single(lost).RandomCode);
            File.Delete(Path.Combine(m_Dir, "c.pdf"));
            // b.pdf's row was dropped by the search above, and c.pdf's is dropped by this one.
            // Only a.pdf is left.
            Assert.Equal("a.pdf", Assert.Single(Raw("0::Page::1")).FileName);

            m_Lucene.Search(out hits, new List<string> { "0::Page::1" });
            // The count covers only the rows that remain.
            Assert.Equal(1, hits);
        }

        [Fact]
        public void Delete_RemovesMatchingRows_OptimizeMergesSegments()
        {
            m_Lucene.Add(new List<LuData> { Win(Page("a.pdf", "1", "x")), Win(Page("a.pdf", "2", "x")) });
            // Two separate Add calls, so the index starts with more than one segment.
            m_Lucene.Add(new List<LuData> { Page("b.pdf", "1", "x") });

            m_Lucene.Optimize();
            using (DirectoryReader reader = DirectoryReader.Open(FSDirectory.Open(Path.Combine(m_Dir, "db"))))
            {
                Assert.Single(reader.Leaves);
            }
            // The delete clause uses the backslash path as stored, and removes both pages of
            // a.pdf.
            m_Lucene.Delete(new List<string> { "0::FilePath::" + Path.Combine(m_Dir, "a.pdf").Replace('/', '\\') });
            Assert.Equal("b.pdf", Assert.Single(Find()).FileName);
        }

        [Fact]
        public void Init_OnAFileGivesTheFailure()
        {
            string file = Path.Combine(m_Dir, "a.pdf");
            File.WriteAllText(file, "");
            // An existing file cannot hold the index folder, so Init must throw.
            Assert.ThrowsAny<Exception>(() => new MyLucene().Init(file));
        }

        [Fact]
        public void Search_SnippetWithCommandsShowsTheMatchedWord()
        {
            // "zeta" starts after 100 × 5 = 500 characters. The snippet is expected to begin four
            // words (20 characters) before it and to run 200 characters.
            string text = string.Concat(Enumerable.Repeat("word ", 100)) + "zeta " + string.Concat(Enumerable.Repeat("word ", 300));
            m_Lucene.Add(new List<LuData> { Page("a.pdf", "1", text) });

            LuData hit = Assert.Single(m_Lucene.Search(out int hits, out List<LuData> lost, new List<string> { "0::MetaData::*zeta*" }, new List<string>()));
            Assert.StartsWith("word word word word zeta word", hit.MetaData);
            Assert.Equal(200, hit.MetaData.Length);
        }

        [Fact]
        public void Add_CutsTextOverTheTermLimitAndKeepsTheBatch()
        {
            // 20000 such characters take 60000 bytes in UTF-8, more than Lucene's 32766-byte term
            // limit. The page must still be stored whole, and the rest of the batch too.
            string text = new string('頁', 20000);
            m_Lucene.Add(new List<LuData> { Page("a.pdf", "1", text), Page("b.pdf", "1", "x") });

            Assert.Equal(text, Assert.Single(m_Lucene.Search(out int hits, out List<LuData> lost, new List<string>(), new List<string> { "kw:頁" }, 1, 1)).MetaData);
            Assert.Equal(2, Find().Count);
        }
    }
}
