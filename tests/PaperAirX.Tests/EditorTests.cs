using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LibCSDK;
using LibLucene;
using LibMyType;
using PaperAirX.V2;
using Xunit;
using static PaperAirX.Tests.PaperAirXStartTests;

namespace PaperAirX.Tests
{
    /// <summary>
    /// The image editor and the OCR-language dialog, opened from the main window on files indexed
    /// in the first folder of the user document.
    /// </summary>
    [Collection("PaperAirX start")]
    public class EditorTests
    {
        private readonly MyCSDK m_CSDK = new MyCSDK("", "");
        private string m_Folder;
        private bool m_Undone;

        /// <summary>
        /// The words drawn sideways (a quarter turn anticlockwise) into a JPG or an image-only
        /// PDF, indexed with English under the name of its thumbnail.
        /// </summary>
        private LuData Index(string name, string words, string type = "")
        {
            string path = Path.Combine(m_Folder, name);
            Jpeg(path, words, RotateFlipType.Rotate270FlipNone);
            string code = Path.GetRandomFileName();
            File.WriteAllBytes(Path.Combine(JsonData.Config.ScanDataThumbnail, code), new byte[] { 1 });
            Assert.True(MyKernel.AddOrgData(path, code, JsonData.Setting.OcrLanguage, type, "", JsonData.Config.dbPath));
            return Row(path);
        }

        /// <summary>
        /// A JPG with no density, as Mono and ImageMagick write it, or a PDF of it.
        /// </summary>
        private void Jpeg(string path, string words, RotateFlipType turn)
        {
            string jpg = path.EndsWith(".pdf") ? Path.GetTempFileName() + ".jpg" : path;
            // A 32-bit copy: Mono's RotateFlip can fail on 24-bit images.
            using (Bitmap bm = new Bitmap(LibCSDKTests.Words(words)))
            {
                bm.RotateFlip(turn);
                bm.Save(jpg, ImageFormat.Jpeg);
            }
            if (jpg != path)
            {
                m_CSDK.MelrovikPDF(jpg, path);
            }
        }

        private static LuData Row(string path)
        {
            return Assert.Single(MyKernel.SearchData(new List<string> { "FilePath[" + path + "]" }, JsonData.Config.dbPath));
        }

        /// <summary>
        /// Lists the folder, selects the file and clicks the entry of its file menu; while the
        /// dialog is up, each step is tried every 100 ms until it reports done.
        /// </summary>
        private ListViewItem Menu(FormV2_FileManager form, LuData file, string entry, params Func<bool>[] steps)
        {
            TreeView tree = Field<TreeView>(form, "treeView1");
            ListView list = Field<ListView>(form, "listView1");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            WaitFor(() => list.Items.Count == 2);
            ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.Text == file.FileName);
            foreach (ListViewItem i in list.Items)
            {
                i.Selected = i == item;
            }
            int next = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (next < steps.Length && steps[next]())
                {
                    next++;
                }
            };
            timer.Start();
            ContextMenu menu = (ContextMenu)typeof(FormV2_FileManager).GetMethod("FileMenu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new List<LuData> { (LuData)item.Tag } });
            menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == entry).PerformClick();
            timer.Dispose();
            Assert.Equal(steps.Length, next);
            return item;
        }

        private static T Dialog<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }

        /// <summary>
        /// Once a message box with that button shows: runs before, then clicks the button.
        /// </summary>
        private static Func<bool> Answer(string button, Action before = null)
        {
            return () =>
            {
                Button b = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(x => x.Text.Replace("&", "") == button);
                if (b != null)
                {
                    before?.Invoke();
                    b.PerformClick();
                }
                return b != null;
            };
        }

        /// <summary>
        /// Once the page is shown: turns it a quarter clockwise, closes the editor and answers
        /// Yes to "Save Image?".
        /// </summary>
        private static Func<bool>[] RotateAndSave()
        {
            return new Func<bool>[]
            {
                () =>
                {
                    FormV2_ImageEditor editor = Dialog<FormV2_ImageEditor>();
                    if (editor == null || Field<PictureBox>(editor, "pictureBox1").Image == null)
                    {
                        return false;
                    }
                    Field<Button>(editor, "button6").PerformClick();
                    editor.BeginInvoke(new Action(editor.Close));
                    return true;
                },
                Answer("Yes"),
            };
        }

        /// <summary>
        /// Once the page is shown: two quarter turns, then two undos clicked at once; notes
        /// whether both turns were taken back.
        /// </summary>
        private bool TurnTwiceAndUndoTwice()
        {
            FormV2_ImageEditor editor = Dialog<FormV2_ImageEditor>();
            PictureBox picture = editor == null ? null : Field<PictureBox>(editor, "pictureBox1");
            if (picture?.Image == null)
            {
                return false;
            }
            Size size = Field<Bitmap>(editor, "m_MemBitmap").Size;
            Button undo = Field<Button>(editor, "button7");
            Field<Button>(editor, "button6").PerformClick();
            Field<Button>(editor, "button6").PerformClick();
            undo.PerformClick();
            undo.PerformClick();
            WaitFor(() => !undo.Enabled && picture.Image.Size == size);
            m_Undone = Field<List<string>>(editor, "m_ImageHistory").Count == 1 && picture.Image.Size == size;
            return true;
        }

        /// <summary>
        /// Once the page is shown: actual size, then the wheel turned up over the picture where it
        /// lies over the main window's list, handed on as the message loop does; the zoom steps up.
        /// </summary>
        private static bool WheelAtActualSize(FormV2_FileManager form)
        {
            FormV2_ImageEditor editor = Dialog<FormV2_ImageEditor>();
            if (editor == null || Field<PictureBox>(editor, "pictureBox1").Image == null)
            {
                return false;
            }
            Field<Button>(editor, "button9").PerformClick();
            Control panel = Field<Panel>(editor, "panel4"), list = Field<ListView>(form, "listView1");
            Rectangle over = Rectangle.Intersect(panel.RectangleToScreen(panel.ClientRectangle), list.RectangleToScreen(list.ClientRectangle));
            Cursor.Position = new Point(over.X + over.Width / 2, over.Y + over.Height / 2);
            Message wheel = Message.Create(editor.Handle, 0x020A, (IntPtr)(120 << 16), IntPtr.Zero);
            if (!Application.FilterMessage(ref wheel))
            {
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { wheel });
            }
            Assert.Equal("120 %", Field<ToolStripStatusLabel>(editor, "toolStripStatusLabel1").Text);
            return true;
        }

        [Fact]
        public void Edit_RotatesAndSavesAJpgAndAPdfPage_ReindexesThemAndRebuildsTheThumbnail()
        {
            StartOnEmptyDataFolder();
            m_Folder = Directory.CreateDirectory(JsonData.UserDocument.Items[0].Path).FullName;
            LuData jpg = Index("Memo.jpg", "HELLO WORLD", "Memo");
            LuData pdf = Index("Letter.pdf", "DEAR SIR");
            Assert.Equal(0, m_CSDK.IsSearchPDF(pdf.FilePath));
            Bitmap page = null;
            m_CSDK.GetPDFImage(ref page, pdf.FilePath, 1);
            Size size = page.Size;

            // The JPG's folder is away while the first save runs: the error shows, the editor
            // stays open with its edit, and the next close saves it.
            string away = m_Folder + ".away";
            Func<bool> closeAgain = () =>
            {
                FormV2_ImageEditor editor = Dialog<FormV2_ImageEditor>();
                editor.BeginInvoke(new Action(editor.Close));
                return true;
            };
            RunWindow(form =>
            {
                Menu(form, jpg, "Edit", new Func<bool>[] { () => WheelAtActualSize(form), () => { Directory.Move(m_Folder, away); return true; } }
                    .Concat(RotateAndSave()).Concat(new[] { Answer("OK", () => Directory.Move(away, m_Folder)), closeAgain, Answer("Yes") }).ToArray());
                Menu(form, pdf, "Edit", new Func<bool>[] { TurnTwiceAndUndoTwice }.Concat(RotateAndSave()).ToArray());
            });
            Assert.True(m_Undone);

            using (Image image = Image.FromStream(new MemoryStream(File.ReadAllBytes(jpg.FilePath))))
            {
                Assert.Equal((new Size(392, 80), 96f), (image.Size, image.HorizontalResolution));
            }
            using (Image thumb = Image.FromStream(new MemoryStream(File.ReadAllBytes(Path.Combine(JsonData.Config.ScanDataThumbnail, jpg.RandomCode)))))
            {
                Assert.Equal(new Size(48, 48), thumb.Size);
            }
            LuData row = Assert.Single(MyKernel.SearchData(new List<string> { "hello" }, JsonData.Config.dbPath));
            Assert.Equal((jpg.RandomCode, "Memo"), (row.RandomCode, row.DocumentType));

            Assert.Equal((1, 1), (m_CSDK.GetPDFPageCount(pdf.FilePath), m_CSDK.IsSearchPDF(pdf.FilePath)));
            // The page keeps its size in points, turned.
            m_CSDK.GetPDFImage(ref page, pdf.FilePath, 1);
            Assert.Equal(new Size(size.Height, size.Width), page.Size);
            Assert.Equal(pdf.FilePath, Assert.Single(MyKernel.SearchData(new List<string> { "dear" }, JsonData.Config.dbPath)).FilePath);
            Assert.Empty(Directory.GetFiles(JsonData.Config.TempImageEditor));

            // A damaged PDF: the editor says it cannot edit the page, and closes.
            File.WriteAllBytes(pdf.FilePath, File.ReadAllBytes(pdf.FilePath).Take(100).ToArray());
            RunWindow(form => Menu(form, pdf, "Edit", () =>
            {
                if (Answer("OK")())
                {
                    return true;
                }
                Dialog<FormV2_ImageEditor>()?.Close();
                return false;
            }));
        }

        [Fact]
        public void OcrLanguage_RecognisesAgainInTheChosenLanguages_AndMakesAPdfSearchable()
        {
            StartOnEmptyDataFolder();
            m_Folder = Directory.CreateDirectory(JsonData.UserDocument.Items[0].Path).FullName;
            LuData jpg = Index("Memo.jpg", "HELLO WORLD", "Memo");
            LuData pdf = Index("Letter.pdf", "DEAR SIR", "Invoice");
            // The pages are turned upright since they were indexed.
            Jpeg(jpg.FilePath, "BRAVO", RotateFlipType.RotateNoneFlipNone);
            Jpeg(pdf.FilePath, "DEAR SIR", RotateFlipType.RotateNoneFlipNone);
            // A second page: the searchable PDF is indexed a row per page.
            string page2 = Path.GetTempFileName() + ".pdf";
            Jpeg(page2, "PAGE TWO", RotateFlipType.RotateNoneFlipNone);
            m_CSDK.PDFAppendPage(page2, pdf.FilePath);

            RunWindow(form =>
            {
                // Enter on Cancel, where Tab puts the focus, cancels what was ticked.
                ListViewItem item = Menu(form, jpg, "OCR Language", () =>
                {
                    FormV2_OcrLanguage dialog = Dialog<FormV2_OcrLanguage>();
                    CheckedListBox languages = dialog == null ? null : Field<CheckedListBox>(dialog, "checkedListBox1");
                    if (languages == null || languages.Items.Count == 0)
                    {
                        return false;
                    }
                    languages.SetItemChecked(languages.Items.Cast<KeyValuePair<string, string>>().ToList().FindIndex(x => x.Value == "German language"), true);
                    Button cancel = Field<Button>(dialog, "button2");
                    cancel.Focus();
                    Message enter = Message.Create(cancel.Handle, 0x0100, (IntPtr)Keys.Enter, IntPtr.Zero);
                    cancel.PreProcessMessage(ref enter);
                    return true;
                });
                Assert.Equal("[LANG_ENG]", ((LuData)item.Tag).OcrLang);

                item = Menu(form, jpg, "OCR Language", () =>
                {
                    FormV2_OcrLanguage dialog = Dialog<FormV2_OcrLanguage>();
                    CheckedListBox languages = dialog == null ? null : Field<CheckedListBox>(dialog, "checkedListBox1");
                    if (languages == null || languages.Items.Count == 0)
                    {
                        return false;
                    }
                    Assert.Equal(new[] { "LANG_ENG" }, languages.CheckedItems.Cast<KeyValuePair<string, string>>().Select(x => x.Key));
                    Assert.False(Field<CheckBox>(dialog, "checkBox1").Visible);
                    languages.SetItemChecked(languages.Items.Cast<KeyValuePair<string, string>>().ToList().FindIndex(x => x.Value == "German language"), true);
                    Field<Button>(dialog, "button1").PerformClick();
                    return true;
                });
                Assert.Equal("[LANG_ENG][LANG_GER]", ((LuData)item.Tag).OcrLang);
                Assert.NotSame(jpg, item.Tag);

                item = Menu(form, pdf, "OCR Language", () =>
                {
                    FormV2_OcrLanguage dialog = Dialog<FormV2_OcrLanguage>();
                    if (dialog == null || !Field<CheckBox>(dialog, "checkBox1").Visible)
                    {
                        return false;
                    }
                    Field<CheckBox>(dialog, "checkBox1").Checked = true;
                    CheckedListBox languages = Field<CheckedListBox>(dialog, "checkedListBox1");
                    languages.SetItemChecked(languages.Items.Cast<KeyValuePair<string, string>>().ToList().FindIndex(x => x.Value == "German language"), true);
                    Field<Button>(dialog, "button1").PerformClick();
                    return true;
                });
                // The item takes the new row of its page.
                Assert.Equal(("[LANG_ENG][LANG_GER]", "1"), (((LuData)item.Tag).OcrLang, ((LuData)item.Tag).Page));
            });

            LuData row = Assert.Single(MyKernel.SearchData(new List<string> { "bravo" }, JsonData.Config.dbPath));
            Assert.Equal(("[LANG_ENG][LANG_GER]", "Memo"), (row.OcrLang, row.DocumentType));
            Assert.Equal(1, m_CSDK.IsSearchPDF(pdf.FilePath));
            Assert.True(JsonData.UIData.ConvertSearchablePDF);
            row = Assert.Single(MyKernel.SearchData(new List<string> { "dear" }, JsonData.Config.dbPath));
            Assert.Equal((pdf.FilePath, "Invoice"), (row.FilePath, row.DocumentType));
        }
    }
}
