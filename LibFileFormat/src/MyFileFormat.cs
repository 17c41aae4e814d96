using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace LibFileFormat
{
    /// <summary>
    /// Reads and writes the .melrovik scan container: a 4-byte header length, the header (the
    /// UTF-8 JSON of FileListInfo), then the page image bytes. Each page's Address is the offset of
    /// its bytes from the end of the header and Size their length.
    /// </summary>
    public partial class MyFileFormat
    {
        public static string FileExt = ".melrovik";

        /// <summary>
        /// The header of a container, or null for a file that is not one.
        /// </summary>
        public FileListInfo GetHeadInfo(string path)
        {
            try
            {
                using (FileStream fs = File.OpenRead(path))
                {
                    return ReadHead(fs);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The image bytes of page index (0-based).
        /// </summary>
        public MemoryStream GetPageRawData(string path, int index)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                FileListInfo head = ReadHead(fs);
                return new MemoryStream(ReadPage(fs, head.Items[index]));
            }
        }

        public MyFileInfo GetPageInfo(string path, string randomCode)
        {
            FileListInfo head = GetHeadInfo(path);
            return head?.Items.Find(x => x.RandomCode == randomCode);
        }

        /// <summary>
        /// The page number (1-based) of the page with randomCode, 0 when it is not there.
        /// </summary>
        public int GetPageNumber(string path, string randomCode)
        {
            FileListInfo head = GetHeadInfo(path);
            return head == null ? 0 : head.Items.FindIndex(x => x.RandomCode == randomCode) + 1;
        }

        /// <summary>
        /// Swaps the places of two pages.
        /// </summary>
        public bool SwitchPage(string path, string randomCodeA, string randomCodeB)
        {
            return Reorder(path, randomCodeA, randomCodeB, (items, a, b) =>
            {
                MyFileInfo t = items[a];
                items[a] = items[b];
                items[b] = t;
            });
        }

        /// <summary>
        /// Moves page A to the place of page B; the pages between shift by one.
        /// </summary>
        public bool MovePage(string path, string randomCodeA, string randomCodeB)
        {
            return Reorder(path, randomCodeA, randomCodeB, (items, a, b) =>
            {
                MyFileInfo t = items[a];
                items.RemoveAt(a);
                items.Insert(b, t);
            });
        }

        /// <summary>
        /// Writes a container with the given header and page bytes (in the order of head.Items),
        /// setting each page's Address and Size.
        /// </summary>
        public void Write(string path, FileListInfo head, List<byte[]> pages)
        {
            long address = 0;
            for (int i = 0; i < head.Items.Count; i++)
            {
                head.Items[i].Address = address.ToString();
                head.Items[i].Size = pages[i].Length.ToString();
                address += pages[i].Length;
            }
            byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(head));
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                fs.Write(BitConverter.GetBytes(json.Length), 0, 4);
                fs.Write(json, 0, json.Length);
                foreach (byte[] page in pages)
                {
                    fs.Write(page, 0, page.Length);
                }
            }
        }

        private bool Reorder(string path, string randomCodeA, string randomCodeB, Action<List<MyFileInfo>, int, int> change)
        {
            FileListInfo head;
            List<byte[]> pages = new List<byte[]>();
            using (FileStream fs = File.OpenRead(path))
            {
                head = ReadHead(fs);
                foreach (MyFileInfo item in head.Items)
                {
                    pages.Add(ReadPage(fs, item));
                }
            }
            int a = head.Items.FindIndex(x => x.RandomCode == randomCodeA);
            int b = head.Items.FindIndex(x => x.RandomCode == randomCodeB);
            if (a < 0 || b < 0)
            {
                return false;
            }
            List<MyFileInfo> items = new List<MyFileInfo>(head.Items);
            change(items, a, b);
            List<byte[]> newPages = items.ConvertAll(x => pages[head.Items.IndexOf(x)]);
            head.Items = items;
            Write(path, head, newPages);
            return true;
        }

        private static FileListInfo ReadHead(FileStream fs)
        {
            byte[] len = new byte[4];
            if (fs.Read(len, 0, 4) != 4)
            {
                return null;
            }
            int n = BitConverter.ToInt32(len, 0);
            if (n <= 0 || n > fs.Length - 4)
            {
                return null;
            }
            byte[] json = ReadExactly(fs, n);
            FileListInfo head = JsonConvert.DeserializeObject<FileListInfo>(Encoding.UTF8.GetString(json));
            return head?.Items == null ? null : head;
        }

        private static byte[] ReadPage(FileStream fs, MyFileInfo item)
        {
            fs.Position = 4 + BitConverter.ToInt32(ReadAt(fs, 0, 4), 0) + long.Parse(item.Address);
            return ReadExactly(fs, int.Parse(item.Size));
        }

        private static byte[] ReadAt(FileStream fs, long position, int count)
        {
            fs.Position = position;
            return ReadExactly(fs, count);
        }

        private static byte[] ReadExactly(Stream s, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int r = s.Read(buffer, read, count - read);
                if (r <= 0)
                {
                    throw new EndOfStreamException();
                }
                read += r;
            }
            return buffer;
        }
    }
}
