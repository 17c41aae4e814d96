/*
 * Handles the file manager window's mouse, keyboard, drag-and-drop, timer and file-watcher events,
 * all attached as anonymous handlers inside one method. List items carry a LuData record in their
 * Tag. An Alt+left press on a JPG shows it in m_OrgImgPB and opens the companion form
 * m_FormV2_OrgImg; later mouse moves send image coordinates to that form, and the release hides
 * it. Dragging list items onto a tree node moves the files on disk and rewrites their database
 * records. Files dropped on the form or list go to RunImport. Tree selection sets
 * JsonData.UserDocument.TreeActive, a JSON path into userDocumentJsonObject whose "Path" names a
 * folder; it also stops the thumbnail thread listviewThread and reloads the list.
 */
using LibLucene;
using LibMyType;
using MyControlLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PaperAirX.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        /// <summary>
        /// Each call adds one more copy of every handler below, so a second call on the same form
        /// would make every event do its work twice.
        /// </summary>
        private void MyDelegateEvent()
        {
            // ==========
            // 清單檢視
            // ==========

            // 在<清單>裡放開滑鼠按鍵
            this.listView1.MouseUp += delegate (object s, MouseEventArgs e)
            {
                // Ends the recognition view opened by an Alt+left press in MouseDown. The loaded
                // bitmap is disposed before the reference is cleared, so the image from
                // GetFileImage is released. The companion form is then hidden and the cursor
                // reset.
                if (this.m_FormV2_OrgImg.Visible)
                {
                    //辨識
                    this.m_OrgImgPB.Image.Dispose();
                    this.m_OrgImgPB.Image = null;
                    this.m_FormV2_OrgImg.Hide();
                    this.listView1.Cursor = Cursors.Default;
                }
            };

            // 在<清單>裡移動滑鼠
            this.listView1.MouseMove += delegate (object s, MouseEventArgs e)
            {
                // Mono's HitTest throws outside the list (the pointer leaves it while dragging);
                // .NET's gives no item there.
                ListViewHitTestInfo hit = (s as ListView).ClientRectangle.Contains(e.Location) ? (s as ListView).HitTest(e.Location) : new ListViewHitTestInfo(null, null, ListViewHitTestLocations.None);

                // While the companion form is visible, each move maps the pointer into image
                // coordinates the same way MouseDown does and passes the point on. Any conversion
                // error is swallowed, so a bad move cannot stop later ones.
                if (this.m_FormV2_OrgImg.Visible)
                {
                    try
                    {
                        // The pointer is first made relative to the item's top-left corner. An
                        // item at Bounds (120, 40) with the pointer at (150, 70) gives (30, 30)
                        // before UnScale and ConvertToImgPT turn it into an image point.
                        if (hit.Item != null)
                        {
                            // 計算游標在PictureBox裡的相對座標
                            Point boxPoint = MyPublic.UnScale(this.m_OrgImgPB, new Point(e.X - hit.Item.Bounds.X, e.Y - hit.Item.Bounds.Y));

                            // 通知換算PictureBox裡的相對座標到影像裡的相對座標
                            Point imgPt = MyPublic.ConvertToImgPT(this.m_OrgImgPB, boxPoint);

                            //辨識
                            this.m_FormV2_OrgImg.UpdateNewImgPt(imgPt);

                            // The cross cursor marks that the pointer is being tracked over the
                            // image.
                            this.listView1.Cursor = Cursors.Cross;
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
                else if (ModifierKeys.HasFlag(Keys.Alt) && hit.Item != null)
                {
                    // With Alt held and no view open, the cursor hints whether an Alt+left press
                    // would open one: a cross for a ".jpg" extension in any letter case, the
                    // default otherwise. A Tag that is not a LuData throws, and the catch ignores
                    // it.
                    try
                    {
                        if (Path.GetExtension(((LuData)hit.Item.Tag).FilePath).ToLower() == ".jpg")
                        {
                            this.listView1.Cursor = Cursors.Cross;
                        }
                        else
                        {
                            this.listView1.Cursor = Cursors.Default;
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
                else if (this.listView1.Cursor != Cursors.Default)
                {
                    // The cursor is reassigned only when it differs, so plain moves over the list
                    // do not reset it on every event.
                    this.listView1.Cursor = Cursors.Default;
                }
            };

            // 在<清單>裡按下滑鼠按鍵
            this.listView1.MouseDown += delegate (object s, MouseEventArgs e)
            {
                // m_DragItems is filled here and read by ItemDrag. A press on empty space, on an
                // unselected item, or with any modifier key stores null, and ItemDrag then drags
                // whatever the list itself has selected.
                ListViewHitTestInfo hit = (s as ListView).HitTest(e.Location);
                // A plain press on a selected item keeps the selection for a drag (see ItemDrag).
                this.m_DragItems = (hit.Item != null && hit.Item.Selected && ModifierKeys == Keys.None) ? (s as ListView).SelectedItems.Cast<ListViewItem>().ToArray() : null;

                try
                {
                    if (hit.Item != null)
                    {
                        // Only Alt with the left button opens the view; Alt with another button
                        // does nothing here.
                        if (ModifierKeys.HasFlag(Keys.Alt) & e.Button == MouseButtons.Left)
                        {
                            // For a JPG, the companion form's height is set to 0.618 of its
                            // configured width and truncated by the int cast, so a width of 800
                            // gives 494.
                            if (MyPublic.GetImageType(((LuData)hit.Item.Tag).FilePath) == "JPG")
                            {
                                // 辨識校正表單
                                this.m_FormV2_OrgImg.Size = new Size(this.m_FormV2_OrgImgWidth, (int)(this.m_FormV2_OrgImgWidth * 0.618));

                                // 轉換成<清單>裡的座標系統
                                this.m_OrgImgPB.Size = new Size(hit.Item.Bounds.Width, JsonData.Setting.LvThumbnailHeight);
                                // The box takes the item's width and the configured thumbnail
                                // height. Its location is the item's Position converted through
                                // the form's PointToScreen. Zoom fits the whole image into the box
                                // and keeps its aspect ratio.
                                this.m_OrgImgPB.Location = this.PointToScreen(hit.Item.Position);
                                this.m_OrgImgPB.SizeMode = PictureBoxSizeMode.Zoom;

                                // 讀取影像
                                MyImgDescript myImgDescript = new MyImgDescript();
                                // GetFileImage fills myImgDescript through the ref argument. The
                                // box then keeps the image, the LuData record in Tag and the
                                // description as indented JSON in AccessibleDescription.
                                this.m_OrgImgPB.Image = MyPublic.GetFileImage(((LuData)hit.Item.Tag).FilePath, null, ref myImgDescript, null, -1, -1);
                                this.m_OrgImgPB.Tag = (LuData)hit.Item.Tag;
                                this.m_OrgImgPB.AccessibleDescription = JsonConvert.SerializeObject(myImgDescript, Formatting.Indented);

                                // 計算游標在PictureBox裡的相對座標
                                Point boxPoint = MyPublic.UnScale(this.m_OrgImgPB, new Point(e.X - hit.Item.Bounds.X, e.Y - hit.Item.Bounds.Y));

                                // 通知換算PictureBox裡的相對座標到影像裡的相對座標
                                Point imgPt = MyPublic.ConvertToImgPT(this.m_OrgImgPB, boxPoint);

                                // 通知辨識校正表單
                                var p = this.listView1.PointToScreen(new Point(hit.Item.Bounds.X, hit.Item.Bounds.Y));
                                // The form is placed 5 pixels right of the box, measured from the
                                // item's screen corner, and centred vertically on the box. For an
                                // item at screen (300, 200), a 160x120 box and a form height of
                                // 494, integer division gives (300+160+5, 200-374/2) = (465, 13).
                                this.m_FormV2_OrgImg.Location = new Point(p.X + this.m_OrgImgPB.Width + 5, p.Y - ((this.m_FormV2_OrgImg.Height - this.m_OrgImgPB.Height) / 2));
                                // The record and starting point are handed over before Show, so
                                // the form has both when it appears.
                                this.m_FormV2_OrgImg.m_LuData = (LuData)this.m_OrgImgPB.Tag;
                                this.m_FormV2_OrgImg.m_ImgPt = imgPt;
                                this.m_FormV2_OrgImg.Show();

                                // The cross cursor matches the one MouseMove keeps while tracking.
                                this.listView1.Cursor = Cursors.Cross;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // A failure anywhere in the opening sequence, such as an unreadable file or a
                    // Tag that is not a LuData, only resets the cursor.
                    this.listView1.Cursor = Cursors.Default;
                }
            };

            // Runs only while the list is owner-drawn. Selected items get an orange background and
            // all others a white one.
            this.listView1.DrawItem += delegate (object sender, DrawListViewItemEventArgs e)
            {
                ListView listView = sender as ListView;

                // 繪製底色
                if (e.Item.Selected)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.Orange), e.Bounds);
                }
                else
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.White), new Rectangle(e.Bounds.Location, e.Bounds.Size));
                }

                // 消除 【Label 元件直接將文字繪製到影像中有鋸齒的現象】
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                // In List view every item draws the first small image, with the icon at x+4 and
                // the text at x+22. In LargeIcon view the image at the item's own index is centred
                // on an assumed 64-pixel width; a 100-pixel-wide cell puts it 18 pixels in. The
                // text starts 66 pixels below the top. Other views draw only the background.
                if (listView.View == View.List)
                {
                    e.Graphics.DrawImage(listView.SmallImageList.Images[0], new Point(e.Bounds.Left + 4, e.Bounds.Top));
                    e.Graphics.DrawString(e.Item.Text, listView.Font, new SolidBrush(Color.Black), new PointF(e.Bounds.Left + 22, e.Bounds.Top + 1));
                }
                else if (listView.View == View.LargeIcon)
                {
                    // LargeImageList is indexed by ItemIndex, so it must hold one image per item
                    // in list order.
                    e.Graphics.DrawImage(listView.LargeImageList.Images[e.ItemIndex], new Point(e.Bounds.Left + (e.Bounds.Width - 64) / 2, e.Bounds.Top));
                    e.Graphics.DrawString(e.Item.Text, listView.Font, new SolidBrush(Color.Black), new RectangleF(new PointF(e.Bounds.Left, e.Bounds.Top + 66), new SizeF(e.Bounds.Width, e.Bounds.Height - 34)), new StringFormat
                    {
                        Alignment = StringAlignment.Near
                    });
                }
            };

            // ==========
            // 最上方
            // ==========

            // 在<最上方>變更大小
            this.splitContainer2.Resize += delegate (object s, EventArgs e)
            {
                // The three picture-box buttons are repainted when the top split area resizes; the
                // form's own resize and move handlers below do the same.
                try
                {
                    this.pictureBoxControl3.Invalidate();
                    this.pictureBoxControl1.Invalidate();
                    this.pictureBoxControl2.Invalidate();
                }
                catch (Exception)
                {
                    // ignored
                }
            };
            // Form resize triggers the same repaint.
            this.Resize += delegate (object s, EventArgs e)
            {
                try
                {
                    this.pictureBoxControl3.Invalidate();
                    this.pictureBoxControl1.Invalidate();
                    this.pictureBoxControl2.Invalidate();
                }
                catch (Exception)
                {
                    // ignored
                }
            };
            // Moving the form triggers the same repaint.
            this.LocationChanged += delegate (object s, EventArgs e)
            {
                try
                {
                    this.pictureBoxControl3.Invalidate();
                    this.pictureBoxControl1.Invalidate();
                    this.pictureBoxControl2.Invalidate();
                }
                catch (Exception)
                {
                    // ignored
                }
            };

            // 當 Listview 的縮圖繪製完成時
            this.listView1.MyEvent += (s, e) =>
            {
                try
                {
                    // MyEvent fires when the list finishes drawing its thumbnails. A suspended
                    // loader thread is resumed here, so loading continues after each drawing pass.
                    // If the thread state changes between the check and Resume, the catch absorbs
                    // the ThreadStateException.
                    if ((this.listviewThread != null) && this.listviewThread.ThreadState.HasFlag(ThreadState.Suspended))
                    {
                        this.listviewThread.Resume();
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            };
            // The clear button is shown only while the search box has text. The Visible check
            // avoids setting it again on every keystroke.
            this.myTextBoxControl1.textBox.TextChanged += delegate (object s, EventArgs e)
            {
                // 有輸入值
                if (!string.IsNullOrEmpty(this.myTextBoxControl1.textBox.Text))
                {
                    if (!this.m_ClearStringBT.Visible)
                    {
                        this.m_ClearStringBT.Visible = true;
                    }
                }
                else
                {
                    // 沒有輸入值
                    this.m_ClearStringBT.Visible = false;
                }
            };
            // Over the clear button the form cursor is forced back to default, on each move as
            // well as on entry.
            this.m_ClearStringBT.MouseMove += delegate (object s, MouseEventArgs e)
            {
                this.Cursor = Cursors.Default;
            };
            // Entering the clear button resets the cursor the same way.
            this.m_ClearStringBT.MouseEnter += delegate (object s, EventArgs e)
            {
                this.Cursor = Cursors.Default;
            };
            this.m_ClearStringBT.Click += delegate (object s, EventArgs e)
            {
                // Clearing the text raises TextChanged above, which hides this button.
                this.myTextBoxControl1.textBox.Text = "";
            };

            // 在<我的匯入檔案資料夾>建立時
            this.m_ImportFilesWF.Created += delegate (object s, FileSystemEventArgs e)
            {
                // One thread is started per created file. Invoke marshals RunImportFiles onto the
                // form's UI thread and blocks that thread until the import returns, so the import
                // itself runs on the UI thread.
                try
                {
                    Thread thread = new Thread(delegate ()
                    {
                        // 從其它執行緒中, 只有當前正在交談的執行緒才具有控制權, 必須使用<Invoke>
                        this.Invoke(new PaperAirX.V2.FormV2_FileManager.Action(delegate ()
                        {
                            this.RunImportFiles();
                        }));
                    });
                    thread.Start();
                }
                catch (Exception)
                {
                    // ignored
                }
            };
            this.m_iScanTimer.Tick += delegate (object s, EventArgs e)
            {
                // The timer is stopped first, so each tick handles one batch in m_iScanFiles. The
                // whole batch, non-JPG files included, is imported only if at least one file has a
                // ".jpg" extension in any case. With {a.pdf, b.JPG}, both files go to RunImport;
                // with {a.pdf} nothing is imported.
                this.m_iScanTimer.Stop();

                bool hasJpg = false;
                try
                {
                    foreach (string file in this.m_iScanFiles)
                    {
                        if (Path.GetExtension(file).ToLower() == ".jpg")
                        {
                            hasJpg = true;
                        }
                    }

                    if (hasJpg)
                    {
                        // RunImport receives the shared buffer itself, and the finally block
                        // clears it after the call returns.
                        this.RunImport(this.m_iScanFiles, false, "");
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
                finally
                {
                    // Whether or not the import ran or threw, the clipboard is emptied in every
                    // format and the buffer cleared, so a batch without a JPG is discarded.
                    Clipboard.Clear();        //清除剪貼簿(所有格式)
                    this.m_iScanFiles.Clear();//清除緩衝
                }
            };

            // 在<清單>裡鍵盤按下按鍵
            this.listView1.KeyDown += delegate (object s, KeyEventArgs e)
            {
                // 按下刪除鍵
                if (e.KeyData == Keys.Delete)
                {
                    // KeyData must equal Delete alone, so Shift+Delete or Ctrl+Delete do nothing.
                    // The records of every selected item are collected before the prompt, and on
                    // Yes all of them go to PopMenu_Delete in one call.
                    var luDataList = new List<LuData>();
                    foreach (ListViewItem item in this.listView1.SelectedItems)
                    {
                        luDataList.Add((LuData)item.Tag);
                    }

                    if (MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Delete Files?"), JsonData.Config.ApName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        this.PopMenu_Delete(luDataList);
                    }
                }
            };
            this.richTextBox1.MouseDown += delegate (object s, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Right)
                {
                    // The menu is rebuilt on each right click and also set as the box's
                    // ContextMenu. Paste and Delete show the save button; Copy does not. Paste and
                    // Delete are off while the text is locked (Tag null), as the keys are.
                    ContextMenu contextMenu = new ContextMenu();
                    // Copy puts the selected text on the clipboard as Unicode text.
                    MenuItem menuItem = new MenuItem();
                    menuItem.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Copy");
                    menuItem.Click += delegate (object s1, EventArgs e1)
                    {
                        Clipboard.SetText(this.richTextBox1.SelectedText, TextDataFormat.UnicodeText);
                    };
                    contextMenu.MenuItems.Add(menuItem);
                    menuItem = new MenuItem();
                    menuItem.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Paste");
                    menuItem.Enabled = this.richTextBox1.Tag != null;
                    menuItem.Click += delegate (object s2, EventArgs e2)
                    {
                        this.richTextBox1.Paste();
                        // A paste is an edit, so the save button appears for it.
                        this.button1.Visible = true;
                    };
                    contextMenu.MenuItems.Add(menuItem);
                    menuItem = new MenuItem();
                    menuItem.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Delete");
                    menuItem.Enabled = this.richTextBox1.Tag != null;
                    menuItem.Click += delegate (object s3, EventArgs e3)
                    {
                        this.richTextBox1.SelectedText = "";
                        // Deleting the selection is also an edit and shows the save button.
                        this.button1.Visible = true;
                    };
                    contextMenu.MenuItems.Add(menuItem);
                    ((RichTextBox)s).ContextMenu = contextMenu;
                    // The menu opens at the press point, in the box's own coordinates.
                    contextMenu.Show((RichTextBox)s, e.Location);
                }
            };
            this.flowLayoutPanel1.SizeChanged += delegate (object s, EventArgs e)
            {
                // Every Button child is stretched to the panel's client width. Layout is suspended
                // around the loop so the panel reflows once, not once per button.
                this.flowLayoutPanel1.SuspendLayout();
                foreach (System.Windows.Forms.Control control in this.flowLayoutPanel1.Controls)
                {
                    if (control is Button)
                    {
                        control.Width = this.flowLayoutPanel1.ClientSize.Width;
                    }
                }
                this.flowLayoutPanel1.ResumeLayout();
            };

            this.DragDrop += delegate (object s, DragEventArgs e)
            {
                // A file drop on the form imports all dropped paths as one list. Other data
                // formats are ignored, and so is any exception from the import.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    try
                    {
                        List<string> files = new List<string>((string[])e.Data.GetData(DataFormats.FileDrop));
                        if (files.Count > 0)
                        {
                            this.RunImport(files, false, "");
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
            };
            // Files dragged over the window may be dropped (imported) there.
            this.DragEnter += delegate (object s, DragEventArgs e)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            };

            // This KeyDown handler and the one added below both run for Escape, in the order they
            // were attached: this one clears the text first.
            this.myTextBoxControl1.textBox.KeyDown += delegate (object s, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.myTextBoxControl1.textBox.Text = "";
                }
            };

            this.myTextBoxControl1.SizeChanged += delegate (object s, EventArgs e)
            {
                // A width of 10 pixels or less hides the search control and 11 or more shows it,
                // so a squeezed control takes no visible space.
                if (this.myTextBoxControl1.Width <= 10)
                {
                    this.myTextBoxControl1.Visible = false;
                }
                else
                {
                    this.myTextBoxControl1.Visible = true;
                }
            };
            this.myTextBoxControl1.textBox.KeyDown += delegate (object s, KeyEventArgs e)
            {
                // Enter and Escape are marked handled and their key press suppressed, so neither
                // reaches the text box as input.
                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            };

            // 點擊<確認>按鈕
            this.button1.Click += delegate (object s, EventArgs e)
            {
                try
                {
                    string tag;
                    // Row 4, column 1 holds the tag text. A null value abandons the save with no
                    // message, and the save button stays visible.
                    if (this.dataGridView1.Rows[4].Cells[1].Value == null)
                    {
                        return;
                    }
                    tag = this.dataGridView1.Rows[4].Cells[1].Value.ToString();

                    // dataGridView1.Tag holds the LuData shown in the panel, and this save writes
                    // to that record.
                    LuData luData = (LuData)this.dataGridView1.Tag;
                    // UpdatePageDataEx stores the tag and the full rich text box text for the
                    // record. A false result is reported as too many characters, and the save
                    // button then stays visible. On success the button hides and no grid cell
                    // stays current.
                    if (MyKernel.UpdatePageDataEx(JsonData.Config.dbPath, luData, null, tag, this.richTextBox1.Text))
                    {
                        MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Update completed."));
                        this.button1.Visible = false;
                        this.dataGridView1.CurrentCell = null;
                        // The list item takes the saved row, so a later re-recognition keeps the new tag.
                        RefreshLuData(new List<LuData> { luData });
                    }
                    else
                    {
                        MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Too many characters."), JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            };

            // 在表格元件裡儲存格開始編輯時
            this.dataGridView1.CellBeginEdit += delegate (object s, DataGridViewCellCancelEventArgs e)
            {
                // Starting an edit in any cell shows the save button.
                this.button1.Visible = true;
            };

            // 在表格元件裡儲存格結束編輯時
            this.dataGridView1.CellEndEdit += delegate (object s, DataGridViewCellEventArgs e)
            {
                // Clearing the selection and the active control ends the edit visually, so no cell
                // stays highlighted and keys stop going to the grid.
                this.dataGridView1.ClearSelection();
                this.ActiveControl = null;
            };

            // 在表格元件裡儲存格內容滑鼠雙按兩下
            // Mono never raises CellContentDoubleClick; it raises CellDoubleClick for the same
            // double-click.
            this.dataGridView1.CellDoubleClick += delegate (object s, DataGridViewCellEventArgs e)
            {
                DataGridView dataGridView = (DataGridView)s;

                try
                {
                    // Only a row whose Name cell has the Tag "Path" opens the file's location
                    // through ExploreFile, using the LuData in the grid's Tag. Double-clicks on
                    // other rows do nothing.
                    if ((dataGridView.Rows[e.RowIndex].Cells["Name"].Tag != null) && ((dataGridView.Rows[e.RowIndex].Cells["Name"].Tag.ToString() == "Path") && e.RowIndex >= 0))
                    {
                        try
                        {
                            MyPublic.ExploreFile(((LuData)dataGridView.Tag).FilePath);
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            };

            this.richTextBox1.GotFocus += delegate (object s, EventArgs e)
            {
                // A null Tag marks the text as locked, and focus is taken away so the box cannot
                // hold a caret.
                if (this.richTextBox1.Tag == null)
                {
                    this.ActiveControl = null;
                }
            };
            this.richTextBox1.KeyUp += delegate (object s, KeyEventArgs e)
            {
                try
                {
                    // Paste and cut shortcuts count as edits: Ctrl+V, Shift+Insert and Ctrl+X.
                    // Modifiers must equal the single key exactly, so Ctrl+Shift+V does not count.
                    // The save button is shown once, and the grid's current cell is dropped.
                    bool ctrlV = e.Modifiers == Keys.Control && e.KeyCode == Keys.V;
                    bool shiftInsert = e.Modifiers == Keys.Shift && e.KeyCode == Keys.Insert;
                    bool ctrlX = e.Modifiers == Keys.Control && e.KeyCode == Keys.X;
                    if ((ctrlV | shiftInsert | ctrlX) && !this.button1.Visible)
                    {
                        this.button1.Visible = true;
                        this.dataGridView1.CurrentCell = null;
                    }
                }
                catch (Exception)
                {

                }
            };
            this.richTextBox1.KeyDown += delegate (object s, KeyEventArgs e)
            {
                // A locked box swallows every key press. In an unlocked box any key without Ctrl
                // or Alt counts as an edit, including arrows and Shift alone, and shows the save
                // button.
                if (this.richTextBox1.Tag == null)
                {
                    e.SuppressKeyPress = true;
                }
                else if (this.richTextBox1.Tag != null)
                {
                    // Ctrl and Alt combinations return early, so shortcuts such as copy or
                    // select-all do not count as edits; paste and cut are caught by KeyUp instead.
                    if (ModifierKeys.HasFlag(Keys.Control))
                    {
                        return;
                    }
                    if (ModifierKeys.HasFlag(Keys.Alt))
                    {
                        return;
                    }

                    if (!this.button1.Visible)
                    {
                        this.button1.Visible = true;
                        this.dataGridView1.CurrentCell = null;
                    }
                }
            };
            this.richTextBox1.MouseDown += delegate (object s, MouseEventArgs e)
            {
                // This is the second MouseDown handler on the box. When the box is unlocked, any
                // press also drops the grid's current cell.
                if (this.richTextBox1.Tag != null)
                {
                    this.dataGridView1.CurrentCell = null;
                }
            };
            this.richTextBox1.PreviewKeyDown += delegate (object s, PreviewKeyDownEventArgs e)
            {
                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.A:
                            break;
                        case Keys.C:
                            break;
                        case Keys.Z:
                            break;
                        case Keys.Y:
                            break;
                        case Keys.F:
                            break;
                    }
                }
            };

            // 設定, 資料夾, 複合動作
            this.pictureBox4.Click += delegate (object s, EventArgs e)
            {
                // pictureBox4 opens the settings, pictureBox5 adds a folder node and pictureBox6
                // deletes the active one.
                this.OpenSetting();
            };
            this.pictureBox5.Click += delegate (object s, EventArgs e)
            {
                this.TreeviewAdd();
            };
            this.pictureBox6.Click += delegate (object s, EventArgs e)
            {
                this.TreeviewDelete();
            };

            // 快速影掃描
            this.pictureBoxControl3.pictureBox.MouseEnter += delegate (object s, EventArgs e)
            {
                // The quick-scan button swaps hover and normal images from m_MyQuickScanImageList.
                this.pictureBoxControl3.pictureBox.Image = this.m_MyQuickScanImageList.Images["quickscan_hover.png"];
            };
            this.pictureBoxControl3.pictureBox.MouseLeave += delegate (object s, EventArgs e)
            {
                this.pictureBoxControl3.pictureBox.Image = this.m_MyQuickScanImageList.Images["quickscan_normal.png"];
            };
            this.pictureBoxControl3.pictureBox.MouseDown += delegate (object s, MouseEventArgs e)
            {
                // Quick scan starts on the press and receives the mouse arguments; the ordinary
                // scan below runs on release.
                this.QuickScan(e);
            };
            this.pictureBoxControl3.pictureBox.MouseUp += delegate (object s, MouseEventArgs e)
            {
            };

            // 掃描
            this.pictureBoxControl1.pictureBox.MouseEnter += delegate (object s, EventArgs e)
            {
                this.pictureBoxControl1.pictureBox.Image = this.m_MyScanImportImageList.Images["scan_hover.png"];
            };
            this.pictureBoxControl1.pictureBox.MouseLeave += delegate (object s, EventArgs e)
            {
                this.pictureBoxControl1.pictureBox.Image = this.m_MyScanImportImageList.Images["scan_normal.png"];
            };
            this.pictureBoxControl1.pictureBox.MouseDown += delegate (object s, MouseEventArgs e)
            {
                // The scan button shows its pressed image while the button is down.
                this.pictureBoxControl1.pictureBox.Image = this.m_MyScanImportImageList.Images["scan_click.png"];
            };
            this.pictureBoxControl1.pictureBox.MouseUp += delegate (object s, MouseEventArgs e)
            {
                this.pictureBoxControl1.pictureBox.Image = this.m_MyScanImportImageList.Images["scan_normal.png"];
                // The normal image is restored before RunScan, so it shows while the scan runs.
                this.RunScan();
            };

            // 匯入
            this.pictureBoxControl2.pictureBox.MouseEnter += delegate (object s, EventArgs e)
            {
                this.pictureBoxControl2.pictureBox.Image = this.m_MyScanImportImageList.Images["import_hover.png"];
            };
            this.pictureBoxControl2.pictureBox.MouseLeave += delegate (object s, EventArgs e)
            {
                this.pictureBoxControl2.pictureBox.Image = this.m_MyScanImportImageList.Images["import_normal.png"];
            };
            this.pictureBoxControl2.pictureBox.MouseDown += delegate (object s, MouseEventArgs e)
            {
                // Import starts on the press with a null file list, unlike drops, which pass the
                // dropped paths. The pressed image stays until RunImport returns and the release
                // is handled.
                this.pictureBoxControl2.pictureBox.Image = this.m_MyScanImportImageList.Images["import_click.png"];
                this.RunImport(null, false, "");
            };
            this.pictureBoxControl2.pictureBox.MouseUp += delegate (object s, MouseEventArgs e)
            {
                // Releasing the button restores the normal import image.
                this.pictureBoxControl2.pictureBox.Image = this.m_MyScanImportImageList.Images["import_normal.png"];
            };

            // 當內容視窗大小變更時
            this.listView1.Resize += delegate (object s, EventArgs e)
            {
            };

            // 當拖曳物件進入目標時
            this.treeView1.DragEnter += delegate (object s, DragEventArgs e)
            {
                // 只允許接受特定類型的物件, 這裡允許列表物件
                if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                {
                    // 設定游標作用成搬移
                    e.Effect = DragDropEffects.Move;
                }
            };
            // 當拖曳物件位在目標時
            this.treeView1.DragDrop += delegate (object s, DragEventArgs e)
            {
                // The format is queried by the collection's type name with autoConvert off. This
                // matches the Type-based check in DragEnter, which set the Move effect.
                if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection).ToString(), false))
                {
                    // The screen point from the drag is converted to tree coordinates to find the
                    // target node. Drops off any node, on a node with an empty Tag, or on the
                    // currently active folder are ignored.
                    TreeNode treeNode = (s as TreeView).GetNodeAt((s as TreeView).PointToClient(new Point(e.X, e.Y)));
                    if(treeNode == null || string.IsNullOrEmpty(treeNode.Tag.ToString())) { return; }
                    if(JsonData.UserDocument.TreeActive== treeNode.Tag.ToString()) { return; }
                    // A node's Tag is a JSON path into userDocumentJsonObject, and that entry's
                    // "Path" names the folder on disk. An empty Path stops the drop with a
                    // message; a missing folder is created.
                    string foldername = ((userDocumentJsonObject.SelectToken(treeNode.Tag.ToString()))["Path"]).ToString();
                    if (string.IsNullOrEmpty(foldername))
                    {
                        MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Directory do not exist.")), JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (Directory.Exists(foldername) == false)
                    {
                        Directory.CreateDirectory(foldername);
                    }

                    // The form is disabled with a wait cursor for the whole move. The one return
                    // inside the loop below restores both before leaving.
                    this.Cursor = Cursors.WaitCursor;
                    this.Enabled = false;

                    foreach (ListViewItem item in (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection)))
                    {
                        try
                        {
                            LuData luData = (LuData)item.Tag;
                            string folderPath = ((userDocumentJsonObject.SelectToken(treeNode.Tag.ToString()))["Path"]).ToString();
                            // A name clash is resolved with a " (n)" suffix counting up from 1.
                            // Moving scan.jpg where scan.jpg and "scan (1).jpg" already exist
                            // tries "scan (1).jpg", then settles on "scan (2).jpg".
                            string destFile = Path.Combine(folderPath, Path.GetFileName(luData.FilePath));
                            var copyNumber = 1;
                            while (File.Exists(destFile))
                            {
                                destFile = Path.Combine(folderPath, string.Format("{0} ({1}){2}", Path.GetFileNameWithoutExtension(luData.FilePath), copyNumber.ToString(), Path.GetExtension(luData.FilePath)));
                                copyNumber++;
                            }

                            // 搜尋關鍵字查詢主檔
                            List<string> queryStrings = new List<string>();
                            // BindFile[0] is added to the query for this file's FilePath.
                            queryStrings.Clear();
                            queryStrings.Add(string.Format("FilePath[{0}]", luData.FilePath));
                            queryStrings.Add("BindFile[0]");
                            // Looks up the stored records of this file by FilePath with
                            // BindFile[0], one per page, and every one gets the new path below.
                            List<LuData> records = MyKernel.SearchData(queryStrings, JsonData.Config.dbPath, true);
                            // A file with no stored record stops the drop. The remaining items are
                            // skipped and the method returns before the list refresh below.
                            if (records.Count == 0)
                            {
                                System.Windows.Forms.MessageBox.Show("Not found data!", JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                this.Enabled = true;
                                this.Cursor = Cursors.Default;
                                return;
                            }

                            // 搬移影像檔到資料夾
                            File.Move(luData.FilePath, destFile);
                            // The file is moved before its records are rewritten. Every record
                            // found gets the new path and file name.
                            for (var i = 0; i < records.Count; i++)
                            {
                                // 更新影像檔路徑
                                records[i].FilePath = destFile;
                                records[i].FileName = Path.GetFileName(destFile);
                            }

                            // 從資料庫中移除資料
                            try
                            {
                                // Records are replaced, not edited. Each old record is deleted by
                                // a query built from its RandomCode, and the modified objects are
                                // added back with the same RandomCode. Two records with codes A1
                                // and B2 give two delete queries.
                                queryStrings.Clear();
                                foreach (LuData record in records)
                                {
                                    queryStrings.Add(string.Format("1::RandomCode::{0}", (record.RandomCode)));
                                }
                                MyKernel.Delete(queryStrings, JsonData.Config.dbPath);
                            }
                            catch (Exception ex)
                            {
                                // A failed delete shows its message, and the add below is still
                                // attempted.
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }

                            // 寫回資料庫
                            try
                            {
                                MyKernel.AddData(records, JsonData.Config.dbPath);
                            }
                            catch (Exception ex)
                            {
                                // A failed add also shows its message. Any other failure for an
                                // item is swallowed, and the next item is tried.
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                    }

                    // 更新目前資料夾的清單
                    // At Home (an empty TreeActive) the list holds search hits, so the search runs again.
                    if (string.IsNullOrEmpty(JsonData.UserDocument.TreeActive))
                    {
                        // With no active folder, the search runs again on the current search text
                        // to rebuild the list.
                        this.MySearch(this.myTextBoxControl1.textBox.Text);
                    }
                    else
                    {
                        // Otherwise the active folder's "Path" is loaded again, so moved files
                        // drop out of the view.
                        this.UpdateTreeViewData(((userDocumentJsonObject.SelectToken(JsonData.UserDocument.TreeActive))["Path"]).ToString());
                    }
                    // Folder counts are refreshed before the form is enabled again.
                    this.UpdateFolderCounts();

                    this.Enabled = true;
                    this.Cursor = Cursors.Default;
                }
            };

            this.listView1.ItemDrag += delegate (object s, ItemDragEventArgs e)
            {
                // 檢查是否觸發瀏覽校正表單
                if (this.m_FormV2_OrgImg.Visible)
                {
                    // Returning here leaves ItemDrag without calling DoDragDrop.
                    return;
                }

                // No drag starts while m_FormV2_OrgImg is shown. An Alt+left press opens it, and
                // the same press could otherwise begin a drag.
                // Mono left only the pressed item selected as it was pressed; the drag takes all
                // that were selected, as it does on Windows.
                foreach (ListViewItem item in this.m_DragItems ?? new ListViewItem[0])
                {
                    // The group captured at MouseDown is selected again. When m_DragItems is null,
                    // the empty array leaves the current selection as it is.
                    item.Selected = true;
                }
                // DoDragDrop blocks until the drop ends. The data is the list's live SelectedItems
                // collection, which the DragEnter handlers of treeView1 and listView1 look for by
                // type.
                this.listView1.DoDragDrop((s as ListView).SelectedItems, DragDropEffects.Move);
                // Mono's drag loop takes the button release, so Mono's list (its item_control)
                // keeps the pressed item, which the move's refresh removes, and the next press on
                // empty space throws on it; ResetMouseState, which that release runs, lets it go.
                // .NET's ListView has no item_control.
                object items = typeof(ListView).GetField("item_control", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(this.listView1);
                // Where ListView has no item_control field, GetField returns null, so items stays
                // null and the ?. calls invoke nothing.
                items?.GetType().GetMethod("ResetMouseState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(items, null);
            };
            // 當拖曳物件位於目標時
            this.listView1.DragOver += delegate (object s, DragEventArgs e)
            {
            };
            // 當拖曳物件位在目標時
            this.listView1.DragDrop += delegate (object s, DragEventArgs e)
            {
                // The list imports only file drops. A dragged item collection gets the Move effect
                // in DragEnter but does nothing when dropped here.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    try
                    {
                        List<string> files = new List<string>((string[])e.Data.GetData(DataFormats.FileDrop));
                        if (files.Count > 0)
                        {
                            this.RunImport(files, false, "");
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
            };
            // 當拖曳物件進入目標時
            this.listView1.DragEnter += delegate (object s, DragEventArgs e)
            {
                // Items dragged from the list get Move and files from outside get Copy; anything
                // else keeps the default effect and cannot be dropped.
                if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            };

            // 按下滑鼠
            this.listView1.MouseClick += delegate (object s, MouseEventArgs e)
            {
                // No popup menu appears while the companion form is visible. Left clicks do
                // nothing here; a right click passes the records of all selected items to PopMenu.
                if (this.m_FormV2_OrgImg.Visible)
                {
                    return;
                }

                if (e.Button == MouseButtons.Left)
                {
                }
                else if (e.Button == MouseButtons.Right)
                {
                    var luDataList = new List<LuData>();
                    foreach (ListViewItem item in this.listView1.SelectedItems)
                    {
                        luDataList.Add((LuData)item.Tag);
                    }
                    this.PopMenu(luDataList);
                }
            };

            // 按下滑鼠兩下
            this.listView1.MouseDoubleClick += delegate (object s, MouseEventArgs e)
            {
                // The item under the pointer is opened with ApOpenFile. On empty space HitTest has
                // no item, the resulting exception is swallowed, and the cursor is restored either
                // way.
                this.Cursor = Cursors.WaitCursor;

                try
                {
                    this.ApOpenFile((((ListView)s).HitTest(e.X, e.Y).Item.Tag as LuData).FilePath);
                }
                catch (Exception)
                {
                    // ignored
                }

                this.Cursor = Cursors.Default;
            };

            this.listView1.SelectedIndexChanged += delegate (object s, EventArgs e)
            {
                ListView.SelectedListViewItemCollection collection = (s as ListView).SelectedItems;

                // Exactly one selected item shows its details. Zero or several clear the panel
                // through LoadInformation(null).
                if (collection.Count == 1)
                {
                    UpdateListViewInfo((LuData)collection[0].Tag);
                }
                else
                {
                    this.LoadInformation(null);
                }
            };

            // 在 TreeView 裡指標進入 Tree 控制項的範圍內
            this.treeView1.MouseEnter += delegate (object s, EventArgs e)
            {
                // Focus follows the pointer into the tree without needing a click.
                this.treeView1.Focus();
            };

            // 當樹狀視圖顯示時
            this.treeView1.DrawNode += new DrawTreeNodeEventHandler(this.TreeDir_DrawNode);

            // 放開滑鼠按鍵
            this.treeView1.MouseUp += delegate (object s, MouseEventArgs e)
            {

            };
            // 按下滑鼠按鍵
            this.treeView1.MouseDown += delegate (object s, MouseEventArgs e)
            {
                // GetNodeAt finds the node on the pressed row. The press selects it only when it
                // also falls inside NodeBounds.
                TreeNode foundNode = (s as TreeView).GetNodeAt(e.X, e.Y);
                if (foundNode != null)
                {
                    if (NodeBounds(foundNode).Contains(e.X, e.Y))
                    {
                        (s as TreeView).SelectedNode = foundNode;
                    }
                }

                // Setting SelectedNode above raises AfterSelect at once, so when the selection
                // changes TreeActive already names the pressed folder here. An empty TreeActive
                // gets no menu.
                if (e.Button == MouseButtons.Right)
                {
                    if (string.IsNullOrEmpty(JsonData.UserDocument.TreeActive))
                    {
                        return;
                    }
                    ContextMenu contextMenu = new ContextMenu();
                    MenuItem menuItem = new MenuItem();

                    // 新增節點
                    menuItem.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Add");
                    menuItem.Click += delegate (object s1, EventArgs e1)
                    {
                        this.TreeviewAdd();
                    };
                    contextMenu.MenuItems.Add(menuItem);

                    // 移除節點
                    if (JsonData.UserDocument.TreeActive != "Items[0]")
                    {
                        menuItem = new MenuItem();
                        menuItem.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Delete");
                        menuItem.Click += delegate (object s2, EventArgs e2)
                        {
                            this.TreeviewDelete();
                        };
                        contextMenu.MenuItems.Add(menuItem);
                    }

                    // 顯示目錄儲存位置
                    if (!string.IsNullOrEmpty(JsonData.UserDocument.TreeActive))
                    {
                        menuItem = new MenuItem();
                        menuItem.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Show Storage Path");
                        menuItem.Click += delegate (object s3, EventArgs e3)
                        {
                            try
                            {
                                JToken jToken = userDocumentJsonObject.SelectToken(JsonData.UserDocument.TreeActive);
                                // explorer.exe opens the folder only if it exists on disk;
                                // otherwise a message is shown.
                                if (Directory.Exists(((jToken["Path"]).ToString())))
                                {
                                    System.Diagnostics.Process.Start("explorer.exe", (jToken["Path"]).ToString());
                                }
                                else
                                {
                                    MessageBox.Show(MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Folder does not exist."), JsonData.Config.ApName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                            catch (Exception)
                            {
                                // ignored
                            }
                        };
                        contextMenu.MenuItems.Add(menuItem);
                    }

                    contextMenu.MenuItems.Add(menuItem);
                    contextMenu.Show((s as TreeView), e.Location);
                }
            };

            // 點擊<取回資料>按鈕
            this.button3.Click += delegate (object s, EventArgs e)
            {
                // button3 disables itself, clears the detail panel and runs the search again with
                // the current search text.
                this.button3.Enabled = false;
                this.LoadInformation(null);
                this.MySearch(this.myTextBoxControl1.textBox.Text);
            };

            // 當視窗尚未被關閉時
            this.FormClosing += delegate (object s, FormClosingEventArgs e)
            {
                // A suspended thread is resumed before Abort, because aborting a suspended thread
                // throws ThreadStateException. The OCR process is then killed and the data saved.
                if (this.listviewThread != null)
                {
                    try
                    {
                        if (this.listviewThread.ThreadState.HasFlag(ThreadState.Suspended))
                        {
                            this.listviewThread.Resume();
                        }
                        this.listviewThread.Abort();
                        this.listviewThread = null;
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
                MyPublic.KillPaperAirXOCR();
                this.QuitSaveData();
            };

            // 在 TreeView 裡面選取節點前
            this.treeView1.MouseDown += delegate (object s, MouseEventArgs e)
            {
                // This second MouseDown handler runs after the first one. It sets TreeActive from
                // the selected node and invalidates the tree, so the owner-drawn nodes repaint
                // with the new active folder.
                JsonData.UserDocument.TreeActive = this.treeView1.SelectedNode.Tag.ToString();
                (s as TreeView).Invalidate();
            };

            // 在 TreeView 裡面選取節點後
            this.treeView1.AfterSelect += delegate (object s, TreeViewEventArgs e)
            {
                try
                {
                    // Selections made before the form finishes loading are ignored, so building
                    // the tree does not load lists.
                    if (!this.m_LoadFormFinish)
                    {
                        return;
                    }

                    this.SetStatusBarText("");

                    // 中斷讀取縮圖
                    try
                    {
                        // Any running loader thread is stopped before the folder changes, and a
                        // suspended one is resumed first so Abort can proceed.
                        if ((this.listviewThread != null) && (this.listviewThread.ThreadState != ThreadState.Stopped))
                        {
                            if (this.listviewThread.ThreadState.HasFlag(ThreadState.Suspended))
                            {
                                this.listviewThread.Resume();
                            }
                            this.listviewThread.Abort();
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }

                    // 數位資料
                    this.LoadInformation(null);

                    // 啟動欄位變數
                    JsonData.UserDocument.TreeActive = this.treeView1.SelectedNode.Tag.ToString();

                    // 更新 Listview 與 TextBox
                    if (JsonData.UserDocument.TreeActive == "")
                    {
                        // An empty Tag marks the Home entry. The list and its large image list are
                        // cleared and no folder is loaded.
                        this.listView1.Items.Clear();
                        this.listView1.LargeImageList = null;
                        this.SetStatusBarText("");
                    }
                    else
                    {
                        JToken jToken = userDocumentJsonObject.SelectToken(JsonData.UserDocument.TreeActive);
                        // Otherwise the status bar shows the folder path and UpdateTreeViewData
                        // fills the list from it.
                        this.SetStatusBarText((jToken["Path"]).ToString());

                        this.UpdateTreeViewData((jToken["Path"]).ToString());
                    }
                }
                catch (Exception)
                {
                    // Any failure, such as a node whose JSON entry has no "Path", leaves an empty
                    // list and an empty status bar.
                    this.listView1.Items.Clear();
                    this.listView1.LargeImageList = null;
                    this.SetStatusBarText("");
                }
            };
        }
    }
}
