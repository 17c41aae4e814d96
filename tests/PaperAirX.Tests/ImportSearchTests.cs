extern alias ocr;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LibLucene;
using LibMyType;
using MyControlLib;
using PaperAirX.V2;
using Xunit;
using static PaperAirX.Tests.PaperAirXStartTests;
using MyKernel = ocr::PaperAirX.MyKernel;

namespace PaperAirX.Tests
{
    /// <summary>
    /// Import, search and details through the main window, on pictures of words.
    /// </summary>
    [Collection("PaperAirX start")]
    public class ImportSearchTests
    {
        private readonly string m_Dir;

        public ImportSearchTests()
        {
            StartOnEmptyDataFolder();
            // A fresh temp folder per test for the source pictures, outside the data folder.
            m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        private string Picture(string name, string words, string dir = null)
        {
            string path = Path.Combine(dir ?? m_Dir, name);
            using (Bitmap bm = LibCSDKTests.Words(words))
            {
                bm.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        private static void Raise(Control c, string handler, EventArgs e)
        {
            // Looked up on Control by name alone, so one lookup serves the form and the list. A
            // handler name with overloads would make GetMethod throw.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        /// <summary>
        /// Drags the files over the window and drops them there, as the desktop does.
        /// </summary>
        private static DragEventArgs DropOnWindow(FormV2_FileManager form, params string[] files)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, files);
            // DragEnter runs first so the form sets Effect, which the import test checks.
            DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
            Raise(form, "OnDragEnter", e);
            Raise(form, "OnDragDrop", e);
            return e;
        }

        private static string[] Listed(FormV2_FileManager form)
        {
            return Field<ListView>(form, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray();
        }

        private static string[] Search(FormV2_FileManager form, string text)
        {
            Field<MyTextBoxControl>(form, "myTextBoxControl1").textBox.Text = text;
            Button search = Field<Button>(form, "button3");
            search.PerformClick();
            Assert.True(search.Enabled);
            // The thread field may be null or finished. Once it is, DoEvents runs the list updates
            // it posted.
            WaitFor(() => Field<System.Threading.Thread>(form, "listviewThread")?.IsAlive != true);
            Application.DoEvents();
            return Listed(form);
        }

        private static string FolderPath(int i)
        {
            return JsonData.UserDocument.Items[i].Path;
        }

        [Fact]
        public void Import_DropsOnTheWindowAndTheList_CopyIntoTheCurrentFolder_ASameNamedFileReplaced_WithThumbnailAndText_AFileOfTheFolderKept_AJpgWithoutExtensionTaken()
        {
            string memo = Picture("memo.jpg", "INVOICE ALPHA");
            // Same name, other text, other folder, so the second drop replaces memo.jpg instead of
            // adding a file.
            string again = Picture("memo.jpg", "RECEIPT BRAVO", Directory.CreateDirectory(Path.Combine(m_Dir, "again")).FullName);
            RunWindow(form =>
            {
                TreeView tree = Field<TreeView>(form, "treeView1");
                ListView list = Field<ListView>(form, "listView1");
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                Assert.Equal(DragDropEffects.Copy, DropOnWindow(form, memo).Effect);
                WaitFor(() => Listed(form).Length == 1);
                // The replacement gets a new RandomCode, and the wait is on that change.
                string first = ((LuData)list.Items[0].Tag).RandomCode;
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { again });
                Raise(list, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                WaitFor(() => list.Items.Count == 1 && ((LuData)list.Items[0].Tag).RandomCode != first);
                Assert.EndsWith("(1)", tree.Nodes[0].Nodes[1].Text);

                Assert.Equal(new[] { "memo.jpg" }, Listed(form));
                LuData row = (LuData)list.Items[0].Tag;
                Assert.Equal(Path.Combine(FolderPath(1), "memo.jpg"), row.FilePath);
                Assert.True(File.Exists(Path.Combine(JsonData.Config.ScanDataThumbnail, row.RandomCode)));
                Assert.Equal(new[] { "memo.jpg" }, Search(form, "bravo"));
                // The replaced file's text is no longer found.
                Assert.Empty(Search(form, "alpha"));

                // The folder's own file, dropped again, stays and is indexed once.
                string inFolder = Path.Combine(FolderPath(1), "memo.jpg");
                // "scan" has no extension but is a JPG.
                data = new DataObject(DataFormats.FileDrop, new[] { inFolder, Picture("scan", "INVOICE CHARLIE") });
                Raise(list, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                WaitFor(() => list.Items.Count == 2);
                Assert.Equal(new[] { "memo.jpg", "scan" }, Listed(form));
                Assert.True(File.Exists(inFolder));
                Assert.Equal(new[] { "memo.jpg" }, Search(form, "bravo"));
                Assert.Equal(new[] { "scan" }, Search(form, "charlie"));
            });
            // Import copies; the source stays.
            Assert.True(File.Exists(memo));
        }

        [Fact]
        public void Search_WordsAndCommandsNarrowTheHits_AnEmptyBoxListsAll()
        {
            string alpha = Picture("alpha.jpg", "INVOICE ALPHA"), bravo = Picture("bravo.jpg", "RECEIPT BRAVO");
            // Set old enough that the after: search below drops alpha.
            File.SetLastWriteTime(alpha, new DateTime(2001, 5, 5));
            RunWindow(form =>
            {
                DropOnWindow(form, alpha, bravo);
                WaitFor(() => Listed(form).Length == 2);

                Assert.Equal(new[] { "alpha.jpg" }, Search(form, "invoice"));
                Assert.Equal(new[] { "bravo.jpg" }, Search(form, "ff:jpg -invoice"));
                Assert.Equal(new[] { "bravo.jpg" }, Search(form, "after:2010"));
                Assert.Equal(new[] { "alpha.jpg" }, Search(form, "ff:jpg \"invoice alpha\""));
                Assert.Empty(Search(form, "ff:pdf"));
                // Words must all match, and no file holds both.
                Assert.Empty(Search(form, "invoice bravo"));
                Assert.Equal(new[] { "alpha.jpg", "bravo.jpg" }, Search(form, "FilePath[My Documents]"));
                Assert.Equal(new[] { "alpha.jpg", "bravo.jpg" }, Search(form, ""));
            });
        }

        [Fact]
        public void Details_ShowTheSelectedFileAndItsText_DoubleClickOnThePathShowsItsFolder_ANewTagIsSavedAndFoundWithTheTextKept()
        {
            string memo = Picture("memo.jpg", "INVOICE ALPHA");
            RunWindow(form =>
            {
                ListView list = Field<ListView>(form, "listView1");
                DataGridView grid = Field<DataGridView>(form, "dataGridView1");
                RichTextBox text = Field<RichTextBox>(form, "richTextBox1");
                Button save = Field<Button>(form, "button1");
                DropOnWindow(form, memo);
                WaitFor(() => list.Items.Count == 1);

                list.Items[0].Selected = true;
                WaitFor(() => grid.Tag != null);
                Assert.Equal("memo.jpg", grid.Rows[0].Cells[1].Value);
                Assert.Equal("Path", grid.Rows[1].Cells["Name"].Tag);
                // With no folder selected, the drop lands in the first folder.
                Assert.Equal(Path.Combine(FolderPath(0), "memo.jpg"), grid.Rows[1].Cells[1].Value);
                Assert.Contains("INVOICE ALPHA", text.Text);
                Assert.NotNull(text.Tag);
                Assert.False(save.Visible);
                Assert.True(grid.Rows[1].Cells[1].ReadOnly);
                string explorerLog = FoldersTests.ExplorerStandIn();
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, 1) });
                WaitFor(() => File.Exists(explorerLog));
                Assert.Equal(FolderPath(0), File.ReadAllText(explorerLog).Trim());

                // The tag cell opens for editing as it is entered, which shows the Save button.
                grid.CurrentCell = grid.Rows[4].Cells[1];
                Assert.True(grid.IsCurrentCellInEditMode);
                grid.EditingControl.Text = "Blue Folder";
                grid.EndEdit();
                Assert.True(save.Visible);
                // Armed before Save because the message box it shows blocks.
                CloseMessageBoxes();
                save.PerformClick();
                Assert.False(save.Visible);
                Assert.Equal("Blue Folder", ((LuData)list.Items[0].Tag).Tag);

                Assert.Equal(new[] { "memo.jpg" }, Search(form, "\"blue folder\""));
                list.Items[0].Selected = true;
                WaitFor(() => grid.Tag != null);
                Assert.Equal("Blue Folder", grid.Rows[4].Cells[1].Value);
                Assert.Contains("INVOICE ALPHA", text.Text);
                list.Items[0].Selected = false;
                // Deselecting clears the grid and its tag.
                Assert.Null(grid.Tag);
                Assert.Equal(0, grid.Rows.Count);
            });
        }

        [Fact]
        public void ImportFolder_AFileWaitingAtStartOrAppearingThereIsImportedAndRemoved_AFileThatFailsStays()
        {
            string waiting = Picture("waiting.jpg", "RECEIPT BETA", JsonData.Config.ImportFiles);
            RunWindow(form =>
            {
                // A file already waiting at start is imported and removed from the import folder.
                WaitFor(() => !File.Exists(waiting) && Listed(form).Length == 1);
                WaitFor(() => Field<System.Threading.Thread>(form, "listviewThread")?.IsAlive != true);
                Application.DoEvents();
                // The active folder's count is read when it is shown, after the start's import.
                Assert.EndsWith("(1)", Field<TreeView>(form, "treeView1").Nodes[0].Nodes[0].Text);
                Assert.Equal(1, FoldersTests.SavedUserDocument().Items[0].FileCount);

                string broken = Path.Combine(JsonData.Config.ImportFiles, "broken.jpg");
                // Only a JPEG header, so the import fails and the file stays.
                File.WriteAllBytes(broken, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0, 0 });
                string scan = Picture("scan.jpg", "INVOICE ALPHA", JsonData.Config.ImportFiles);
                WaitFor(() => !File.Exists(scan));
                WaitFor(() => Listed(form).Length == 2);

                Assert.Equal(new[] { "scan.jpg", "waiting.jpg" }, Listed(form));
                Assert.True(File.Exists(Path.Combine(FolderPath(0), "scan.jpg")));
                Assert.True(File.Exists(broken));
                Assert.Equal(new[] { "scan.jpg" }, Search(form, "invoice"));
            });
        }

        [Fact]
        public void UpdatePageDataEx_ANewTagAloneKeepsTypeAndText_TheOldTagFindsItNoMore_ATextTooLongLeavesTheRowAsItWas()
        {
            string db = JsonData.Config.dbPath;
            MyKernel.AddOrgData(Picture("memo.jpg", "INVOICE ALPHA"), "rcmemo", new List<string> { "LANG_ENG" }, "Letter", "", db);
            Func<LuData> row = () => MyKernel.SearchData(new List<string> { "RandomCode[rcmemo]" }, db).Single();

            // Null arguments keep those fields: type and text stay, only the tag changes.
            Assert.True(MyKernel.UpdatePageDataEx(db, row(), null, "Blue", null));
            Assert.Equal("Letter", row().DocumentType);
            Assert.Equal("Blue", row().Tag);
            Assert.Contains("INVOICE ALPHA", row().MetaData);
            Assert.True(MyKernel.UpdatePageDataEx(db, row(), null, "Green", null));
            Assert.Empty(MyKernel.SearchData(new List<string> { "Blue" }, db));

            Random random = new Random(1);
            // 30000 random CJK characters (0x4E00 to 0x9FFE, since the upper bound is exclusive).
            // The fixed seed repeats the same text each run.
            string noise = new string(Enumerable.Range(0, 30000).Select(i => (char)random.Next(0x4E00, 0x9FFF)).ToArray());
            Assert.False(MyKernel.UpdatePageDataEx(db, row(), null, "Red", noise));
            Assert.Equal("Green", row().Tag);
        }

        /// <summary>
        /// Closes the message box that the next step shows.
        /// </summary>
        private static void CloseMessageBoxes()
        {
            // Each tick closes every visible form but the main window; the first one found stops
            // the timer.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is FormV2_FileManager)).ToList())
                {
                    timer.Stop();
                    f.Close();
                }
            };
            timer.Start();
        }
    }
}
