using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using LibFileFormat;
using Xunit;

namespace PaperAirX.Tests
{
    public class LibFileFormatTests
    {
        /// <summary>
        /// A one-colour image 10px high, whose width marks which page it is.
        /// </summary>
        internal static byte[] PngBytes(int width, Color color)
        {
            using (Bitmap bmp = new Bitmap(width, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(color);
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        internal static string WriteContainer(string path, params string[] codes)
        {
            FileListInfo head = new FileListInfo { RealFilePath = path };
            List<byte[]> pages = new List<byte[]>();
            for (int i = 0; i < codes.Length; i++)
            {
                head.Items.Add(new MyFileInfo { RandomCode = codes[i], Tag = "tag" + i });
                // Widths are 10 + index: a=10, b=11, c=12.
                pages.Add(PngBytes(10 + i, Color.Red));
            }
            new MyFileFormat().Write(path, head, pages);
            return path;
        }

        [Fact]
        public void Container_RoundTripsHeadAndPages_AndObeysSwitchAndMove()
        {
            string path = WriteContainer(Path.GetTempFileName() + MyFileFormat.FileExt, "a", "b", "c");
            MyFileFormat ff = new MyFileFormat();

            FileListInfo head = ff.GetHeadInfo(path);
            Assert.Equal(path, head.RealFilePath);
            Assert.Equal(new[] { "a", "b", "c" }, head.Items.Select(x => x.RandomCode));
            // GetPageRawData takes a 0-based index (2 is c, 12px), while GetPageNumber below is
            // 1-based (c is 3).
            using (Bitmap page = new Bitmap(ff.GetPageRawData(path, 2)))
            {
                Assert.Equal(12, page.Width);
            }
            Assert.Equal("tag1", ff.GetPageInfo(path, "b").Tag);
            Assert.Equal(3, ff.GetPageNumber(path, "c"));

            ff.SwitchPage(path, "a", "c");
            Assert.Equal(new[] { "c", "b", "a" }, ff.GetHeadInfo(path).Items.Select(x => x.RandomCode));
            // After the swap, index 0 holds c's image, so the page data moved along with the head.
            using (Bitmap page = new Bitmap(ff.GetPageRawData(path, 0)))
            {
                Assert.Equal(12, page.Width);
            }

            ff.MovePage(path, "a", "c");
            Assert.Equal(new[] { "a", "c", "b" }, ff.GetHeadInfo(path).Items.Select(x => x.RandomCode));
            // MovePage puts a before c, leaving b last at index 2 (11px).
            using (Bitmap page = new Bitmap(ff.GetPageRawData(path, 2)))
            {
                Assert.Equal(11, page.Width);
            }
        }

        [Fact]
        public void GetHeadInfo_IsNullForFilesThatAreNoContainer()
        {
            string jpg = Path.GetTempFileName();
            File.WriteAllBytes(jpg, PngBytes(5, Color.Blue));
            string empty = Path.GetTempFileName();
            // PNG bytes, an empty file and a missing file all give null rather than an exception.
            Assert.Null(new MyFileFormat().GetHeadInfo(jpg));
            Assert.Null(new MyFileFormat().GetHeadInfo(empty));
            Assert.Null(new MyFileFormat().GetHeadInfo(jpg + ".missing"));
        }

        [Fact]
        public void SemiNumericComparer_PutsNumbersFirstInNumericOrder()
        {
            List<string> ids = new List<string> { "b", "10", "A", "2" };
            ids.Sort(new SemiNumericComparer());
            // Numeric strings come first, compared as numbers (2 before 10), then the other
            // strings.
            Assert.Equal(new[] { "2", "10", "A", "b" }, ids);
        }

        [Fact]
        public void ZipUnZip_RoundTripsUnicodeText()
        {
            // 40000 characters mixing non-ASCII and ASCII text, so the zip round trip must keep
            // the encoding.
            string text = string.Concat(Enumerable.Repeat("掃描 scan ", 5000));
            Assert.Equal(text, SemiNumericComparer.UnZip(SemiNumericComparer.Zip(text)));
        }
    }
}
