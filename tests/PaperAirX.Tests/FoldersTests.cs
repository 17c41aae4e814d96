extern alias ocr;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LibFileFormat;
using LibLucene;
using LibMyType;
using Newtonsoft.Json;
using PaperAirX.V2;
using Xunit;
using static PaperAirX.Tests.PaperAirXStartTests;
using MyKernel = ocr::PaperAirX.MyKernel;

namespace PaperAirX.Tests
{
    /// <summary>
    /// The folder tree and the file list of the main window, on JPG files indexed into the folders
    /// as the import indexes them.
    /// </summary>
    [Collection("PaperAirX start")]
    public class FoldersTests
    {
        private readonly string m_ExplorerLog = ExplorerStandIn();

        /// <summary>
        /// The Windows Explorer stand-in, on the PATH as the README's start command puts it; gives
        /// the file it logs to.
        /// </summary>
        internal static string ExplorerStandIn()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the build folder to the first folder holding stubs/explorer. Past the
            // root, GetDirectoryName gives null and Path.Combine throws, so a missing folder fails
            // the test instead of looping.
            while (!Directory.Exists(Path.Combine(dir, "stubs", "explorer")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            Environment.SetEnvironmentVariable("PATH", Path.Combine(dir, "stubs", "explorer") + ":" + Environment.GetEnvironmentVariable("PATH"));
            string log = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
            return log;
        }

        [Fact]
        public void Folders_SelectingListsItsFiles_AddAndDeleteChangeTreeAndUserDocument_ShowStoragePathOpensIt()
        {
            StartOnEmptyDataFolder();
            // Items[0] and Items[1] are the two top folders of a new data folder; the tree shows
            // them as Nodes[0].Nodes[0] and Nodes[0].Nodes[1].
            string docs = JsonData.UserDocument.Items[0].Path, scans = JsonData.UserDocument.Items[1].Path;
            Indexed(scans, "a.jpg");
            Indexed(scans, "b.jpg");
            // c.jpg lies in a subfolder that the user document doesn't hold, so the list and the
            // "(2)" below leave it out.
            Indexed(Path.Combine(scans, "Old"), "c.jpg");
            Directory.CreateDirectory(docs);

            RunWindow(form =>
            {
                TreeView tree = Field<TreeView>(form, "treeView1");
                ListView list = Field<ListView>(form, "listView1");
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                // The list fills in the background, so wait for the count before asserting.
                WaitFor(() => list.Items.Count == 2);
                Assert.Equal(new[] { "a.jpg", "b.jpg" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(s => s));
                // One thumbnail per listed file.
                Assert.Equal(2, list.LargeImageList.Images.Count);
                Assert.EndsWith("(2)", tree.Nodes[0].Nodes[1].Text);

                TreeNode docsNode = tree.Nodes[0].Nodes[0];
                // The menu runs its own loop and blocks until it closes, so the entry is clicked
                // from a timer armed before the right click.
                OnMenu(form, menu => menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Show Storage Path").PerformClick());
                // 5 px inside the node's bounds, so the hit test lands on the docs node and not on
                // the selected one.
                Raise(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, docsNode.Bounds.X + 5, docsNode.Bounds.Y + 5, 0));
                WaitFor(() => File.Exists(m_ExplorerLog));
                Assert.Equal(docs, File.ReadAllText(m_ExplorerLog).Trim());

                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                // The dialog is modal, so its answer is queued before the click that opens it.
                When(() => OpenForm<FormV2_NewDocument>() != null, () =>
                {
                    Field<TextBox>(OpenForm<FormV2_NewDocument>(), "textBox1").Text = "Bills";
                    Field<Button>(OpenForm<FormV2_NewDocument>(), "button1").PerformClick();
                });
                Raise(Field<PictureBox>(form, "pictureBox5"), "OnClick", EventArgs.Empty);
                string bills = Path.Combine(scans, "Bills");
                Assert.True(Directory.Exists(bills));
                // The new folder is saved to the user document file as a child of the selected
                // folder, not only added to the tree.
                Assert.Equal(bills, SavedUserDocument().Items[1].Items.Single().Path);
                TreeNode billsNode = tree.Nodes[0].Nodes[1].Nodes.Cast<TreeNode>().Single();
                Assert.StartsWith("Bills", billsNode.Text);
                // The tree read again keeps the count.
                Assert.EndsWith("(2)", tree.Nodes[0].Nodes[1].Text);

                tree.SelectedNode = billsNode;
                // Queued before the click for the same reason as the dialog: the confirmation
                // blocks.
                AnswerMessageBox(DialogResult.Yes);
                Raise(Field<PictureBox>(form, "pictureBox6"), "OnClick", EventArgs.Empty);
                Assert.Empty(tree.Nodes[0].Nodes[1].Nodes);
                Assert.Empty(SavedUserDocument().Items[1].Items);

                tree.SelectedNode = tree.Nodes[0];
                Assert.Empty(list.Items);
            });
        }

        [Fact]
        public void FileList_MenuAltPressMagnifierDragOntoAFolderAndDelete()
        {
            StartOnEmptyDataFolder();
            string docs = JsonData.UserDocument.Items[0].Path, scans = JsonData.UserDocument.Items[1].Path;
            string a = Indexed(scans, "a.jpg"), b = Indexed(scans, "b.jpg"), doc = Container(scans, "doc", "rcp1", "rcp2");
            // Setting the high bit (0x80) of VK_MENU in this table is what makes Alt read as down.
            byte[] keys = KeyStateTable();
            const int VK_MENU = 0x12;

            RunWindow(form =>
            {
                TreeView tree = Field<TreeView>(form, "treeView1");
                ListView list = Field<ListView>(form, "listView1");
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                // Three items: the two JPGs and the container, listed once for both its pages.
                WaitFor(() => list.Items.Count == 3);
                Assert.EndsWith("(3)", tree.Nodes[0].Nodes[1].Text);
                ListViewItem itemA = list.Items.Cast<ListViewItem>().Single(i => i.Text == "a.jpg");
                // Middle of the item, 20 px below its top. The magnifier's point must fall inside
                // the 120 px wide picture, so 1 to 119.
                Point inA = new Point(itemA.Bounds.X + itemA.Bounds.Width / 2, itemA.Bounds.Y + 20);
                itemA.Selected = true;
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "doc.melrovik").Selected = true;

                string[] entries = null;
                OnMenu(form, menu => entries = menu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray());
                Raise(list, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, inA.X, inA.Y, 0));
                Assert.Equal(new[] { "Open", "Show Storage Path", "Delete" }, entries);

                FormV2_OrgImg magnifier = Field<FormV2_OrgImg>(form, "m_FormV2_OrgImg");
                keys[VK_MENU] = 0x80;
                // The finally releases Alt even when an assertion fails, so later steps never see
                // it held.
                try
                {
                    Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, inA.X, inA.Y, 0));
                    Assert.True(magnifier.Visible);
                    Assert.Equal(a, magnifier.m_LuData.FilePath);
                    Assert.InRange(magnifier.m_ImgPt.X, 1, 119);
                    Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, inA.X, inA.Y, 0));
                    Assert.False(magnifier.Visible);
                }
                finally
                {
                    keys[VK_MENU] = 0;
                }

                TreeNode docsNode = tree.Nodes[0].Nodes[0];
                // DragEventArgs takes screen coordinates, so the node point goes through
                // PointToScreen; the mouse events above take client ones.
                Point onDocs = tree.PointToScreen(new Point(docsNode.Bounds.X + 5, docsNode.Bounds.Y + 5));
                // a.jpg and the container are selected, so both are dropped together.
                Raise(tree, "OnDragDrop", new DragEventArgs(new DataObject(list.SelectedItems), 0, onDocs.X, onDocs.Y, DragDropEffects.Move, DragDropEffects.Move));
                WaitFor(() => list.Items.Count == 1);
                string moved = Path.Combine(docs, "a.jpg");
                Assert.True(File.Exists(moved) && !File.Exists(a));
                // The index row follows the file: new path and name under the same RandomCode
                // "rca".
                LuData row = Row("rca");
                Assert.Equal(moved, row.FilePath);
                Assert.Equal("a.jpg", row.FileName);
                // Every page of a container goes with it.
                string movedDoc = Path.Combine(docs, "doc.melrovik");
                // Both page rows of the container now carry its new path.
                Assert.Equal(2, MyKernel.SearchData(new List<string> { "FilePath[" + movedDoc + "]", "BindFile[0]" }, JsonData.Config.dbPath).Count);
                Assert.Equal(movedDoc, Row("rcp2").FilePath);
                Assert.Equal("b.jpg", list.Items[0].Text);
                Assert.EndsWith("(2)", docsNode.Text);
                Assert.EndsWith("(1)", tree.Nodes[0].Nodes[1].Text);

                list.Items[0].Selected = true;
                // An empty thumbnail named by b.jpg's RandomCode, so the check below can see the
                // delete removes it too.
                File.WriteAllText(Path.Combine(JsonData.Config.ScanDataThumbnail, "rcb"), "");
                AnswerMessageBox(DialogResult.Yes);
                Raise(list, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.False(File.Exists(b) || File.Exists(Path.Combine(JsonData.Config.ScanDataThumbnail, "rcb")));
                Assert.Null(Row("rcb"));
                Assert.Empty(list.Items);
                Assert.EndsWith("(0)", tree.Nodes[0].Nodes[1].Text);
                // FileCount is saved per top folder: docs has a.jpg and the container (2), scans
                // has none.
                Assert.Equal(new[] { 2, 0 }, SavedUserDocument().Items.Select(i => i.FileCount));
            });
        }

        [Fact]
        public void Rules_LockedFolderStays_NameBesideItRefused_LinkedProgramOpensTheFile_DropOnEmptySpaceIgnored_AHitMovedAtHome()
        {
            string home = StartOnEmptyDataFolder();
            string a = Indexed(JsonData.UserDocument.Items[1].Path, "a.jpg");
            string viewer = Path.Combine(home, "viewer"), opened = Path.Combine(home, "opened");
            // A shell script that writes its arguments to the file named by opened. Linked to JPG,
            // it shows which path a double click opens.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + opened + "\n");
            // Without the execute bit the script can't be started directly.
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            JsonData.Setting.FileLink.JPG = viewer;

            RunWindow(form =>
            {
                TreeView tree = Field<TreeView>(form, "treeView1");
                ListView list = Field<ListView>(form, "listView1");

                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                // OK to the message that refuses the delete; both folders stay.
                AnswerMessageBox(DialogResult.OK);
                Raise(Field<PictureBox>(form, "pictureBox6"), "OnClick", EventArgs.Empty);
                Assert.Equal(2, tree.Nodes[0].Nodes.Count);

                tree.SelectedNode = tree.Nodes[0];
                bool refused = false;
                When(() => OpenForm<FormV2_NewDocument>() != null, () =>
                {
                    FormV2_NewDocument dialog = OpenForm<FormV2_NewDocument>();
                    Field<TextBox>(dialog, "textBox1").Text = "scans";
                    AnswerMessageBox(DialogResult.OK);
                    Field<Button>(dialog, "button1").PerformClick();
                    // Read while the dialog is still up: a refused name leaves it open with no
                    // item, and button2 then closes it.
                    refused = dialog.Visible && dialog.m_JsonUserDocumentItem == null;
                    Field<Button>(dialog, "button2").PerformClick();
                });
                Raise(Field<PictureBox>(form, "pictureBox5"), "OnClick", EventArgs.Empty);
                Assert.True(refused);
                Assert.Equal(2, tree.Nodes[0].Nodes.Count);

                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                WaitFor(() => list.Items.Count == 1);
                Point inA = new Point(list.Items[0].Bounds.X + 10, list.Items[0].Bounds.Y + 10);
                Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, inA.X, inA.Y, 0));
                WaitFor(() => File.Exists(opened));
                Assert.Equal(a, File.ReadAllText(opened).Trim());

                list.Items[0].Selected = true;
                // Near the tree's bottom edge, where no node lies, so the drop hits no folder and
                // the file stays.
                Point below = tree.PointToScreen(new Point(5, tree.ClientSize.Height - 5));
                Raise(tree, "OnDragDrop", new DragEventArgs(new DataObject(list.SelectedItems), 0, below.X, below.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.True(File.Exists(a));

                // At Home the list holds search hits; one dragged onto a folder moves there and
                // the hits are listed again.
                tree.SelectedNode = tree.Nodes[0];
                Field<Button>(form, "button3").PerformClick();
                WaitFor(() => list.Items.Count == 1);
                list.Items[0].Selected = true;
                TreeNode docsNode = tree.Nodes[0].Nodes[0];
                Point onDocs = tree.PointToScreen(new Point(docsNode.Bounds.X + 5, docsNode.Bounds.Y + 5));
                Raise(tree, "OnDragDrop", new DragEventArgs(new DataObject(list.SelectedItems), 0, onDocs.X, onDocs.Y, DragDropEffects.Move, DragDropEffects.Move));
                string moved = Path.Combine(JsonData.UserDocument.Items[0].Path, "a.jpg");
                // The count is 1 before and after the move, so the wait is on the path too.
                WaitFor(() => list.Items.Count == 1 && ((LuData)list.Items[0].Tag).FilePath == moved);
                Assert.True(form.Enabled);
                Assert.Equal(moved, ((LuData)list.Items[0].Tag).FilePath);
            });
        }

        /// <summary>
        /// A small JPG in the folder, indexed as the import indexes it, with RandomCode "rc" + its name.
        /// </summary>
        private static string Indexed(string folder, string name)
        {
            // CreateDirectory also returns a folder that already exists, so subfolders such as Old
            // are made on demand.
            string path = Path.Combine(Directory.CreateDirectory(folder).FullName, name);
            using (Bitmap bm = new Bitmap(120, 80))
            {
                using (Graphics g = Graphics.FromImage(bm))
                {
                    g.Clear(Color.White);
                }
                bm.Save(path, ImageFormat.Jpeg);
            }
            // RandomCode is "rc" plus the name without extension: a.jpg gives "rca", which
            // Row("rca") looks up.
            MyKernel.AddOrgData(path, "rc" + Path.GetFileNameWithoutExtension(name), JsonData.Setting.OcrLanguage, "", "", JsonData.Config.dbPath);
            return path;
        }

        /// <summary>
        /// A .melrovik container in the folder with a blank page per RandomCode, indexed as the
        /// OCR worker indexes scans.
        /// </summary>
        private static string Container(string folder, string name, params string[] codes)
        {
            // One page per code, in order, so two codes give two index rows.
            string path = Path.Combine(folder, name + MyFileFormat.FileExt);
            FileListInfo head = new FileListInfo { RealFilePath = path };
            List<byte[]> pages = new List<byte[]>();
            foreach (string code in codes)
            {
                head.Items.Add(new MyFileInfo { RandomCode = code });
                using (Bitmap bm = new Bitmap(120, 80))
                using (MemoryStream ms = new MemoryStream())
                {
                    bm.Save(ms, ImageFormat.Png);
                    pages.Add(ms.ToArray());
                }
            }
            new MyFileFormat().Write(path, head, pages);
            MyKernel.AddData(path, JsonData.Setting.OcrLanguage, "", "", JsonData.Config.dbPath);
            return path;
        }

        private static LuData Row(string randomCode)
        {
            // Null when the row is gone, as after a delete; it throws if two rows share the code.
            return MyKernel.SearchData(new List<string> { string.Format("RandomCode[{0}]", randomCode) }, JsonData.Config.dbPath, true).SingleOrDefault();
        }

        internal static JsonUserDocument SavedUserDocument()
        {
            // Read back from disk to check what was saved. The file is UTF-16, hence
            // Encoding.Unicode.
            return JsonConvert.DeserializeObject<JsonUserDocument>(File.ReadAllText(JsonData.Config.UserDocumentFile, Encoding.Unicode));
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // Calls the protected handler directly, picking the overload by the type of the event
            // args.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        private static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Runs act on the window's thread once ready holds; dialogs and menus run their own
        /// message loops, which fire it.
        /// </summary>
        private static void When(Func<bool> ready, Action act)
        {
            // A WinForms timer ticks through whatever message loop is running, including a modal
            // dialog's or a menu's. So act runs on the UI thread while the call that opened them
            // still blocks.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                if (ready())
                {
                    // Stopped before act, so act runs once even when it opens another loop.
                    timer.Stop();
                    act();
                }
            };
            timer.Start();
        }

        private static void AnswerMessageBox(DialogResult answer)
        {
            // Setting DialogResult on the modal box closes it with that answer.
            Func<Form> box = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            When(() => box() != null, () => box().DialogResult = answer);
        }

        /// <summary>
        /// Runs act on the context menu the window opens next (Mono keeps it in the form's
        /// ActiveTracker), then closes the menu.
        /// </summary>
        private static void OnMenu(Form form, Action<Menu> act)
        {
            PropertyInfo tracker = typeof(Control).GetProperty("ActiveTracker", BindingFlags.Instance | BindingFlags.NonPublic);
            When(() => tracker.GetValue(form) != null, () =>
            {
                object t = tracker.GetValue(form);
                act((Menu)t.GetType().GetField("TopMenu", BindingFlags.Instance | BindingFlags.Public).GetValue(t));
                // Closing the menu lets the blocking call that opened it return.
                t.GetType().GetMethod("Deactivate", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, Type.EmptyTypes, null).Invoke(t, null);
            });
        }
    }
}
