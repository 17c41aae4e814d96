/*
 * Builds and drives a single-column list inside a TableLayoutPanel. Each LuData becomes a date
 * header, a folder header or a 90-pixel item row; an item row holds a thumbnail, a title link, its
 * folder path, a highlighted text snippet, and tag, type and timestamp labels. The constructor
 * disposes whatever rows the panel held, and DisplayTableLayout then fills it, storing the mode,
 * highlight terms and focus list that later handlers read. The selection lives in
 * tableLayoutPanel.Tag: mouse presses and DetectKeyDown set it to a row's LuData, ChangeSelectItem
 * repaints every row against it, and SelectItemEventCallback reports it to the owner. Pressing a
 * thumbnail opens one shared magnifier form, which follows the cursor through unScale and
 * ConvertToImgPT.
 */
using LibFileFormat;
using LibLucene;
using LibMyType;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

namespace PaperAirX
{
    /// <summary>
    /// The colour fields below are read from the active colour template once, when the renderer is
    /// created, so a template change shows only in rows built by a new renderer.
    /// </summary>
    class MyTableLayoutPanelRenderer
    {
        /// <summary>
        /// Signature the owner implements to hear of a selection. Mouse paths pass the press and a
        /// display mode of 0, 1 or 2 with a data type of 0 or 1. Arrow-key navigation passes a null
        /// MouseEventArgs and leaves both modes at their default of 0.
        /// </summary>
        public delegate void SelectItemEvent(MouseEventArgs e, LuData m_LuData, int m_DisplayMode = 0, int m_DataType = 0);

        /// <summary>
        /// MyMouseDown, DetectKeyDown and the snippet double-click invoke this with no null check,
        /// so the owner must assign it before the user can press or navigate any row.
        /// </summary>
        public SelectItemEvent SelectItemEventCallback = null;

        /// <summary>
        /// Set by each DisplayTableLayout call to 0, 1 or 2. It picks the title format (name with a
        /// count, "P.n", or name with a page number), whether RandomCode goes to thumbnail loading
        /// and which callback modes a press raises. Thumbnail threads and handlers read the current
        /// value when they run, not the value from when their row was built.
        /// </summary>
        public int viewDataMode = 0;

        /// <summary>
        /// TableLayoutPanel
        /// </summary>
        private TableLayoutPanel tableLayoutPanel { get; set; }

        private Panel parentPanel = null;

        /// <summary>
        /// Set from the constructor; when true, each item row gets a hidden "qrPB" picture box that
        /// the row's hover handler reveals.
        /// </summary>
        private bool enableQRCode = false;

        Color bgColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.Background);
        Color fileNameColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.FileName);
        Color filePathColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.FilePath);
        Color contentColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.Content);
        Color timeStampColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.TimeStamp);
        Color tagColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.Tag);
        Color typeColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.Type);
        Color selColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.SelectBackground);
        Color datePanelColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.DatePanel);
        Color keywordBackgroundColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.KeywordBackground);
        Color keywordColor = MyPublic.HexToColor(LibMyType.JsonData.ActiveColorTemplate.Keyword);
        Color pageCountColor = Color.FromArgb(220, 220, 220);

        /// <summary>
        /// Separation size
        /// </summary>
        private int gapSize = 5;

        /// <summary>
        /// UI height of a single row
        /// </summary>
        private int rowHeight = 90;

        /// <summary>
        /// Width of the right-hand block of each item row: the tag and type labels split it on the
        /// title line, and the date label spans it on the path line.
        /// </summary>
        private int rightBlockSize = 150;

        /// <summary>
        /// Base width of the magnifier form. Its height is width × 0.618, so 440 gives 271 after
        /// truncation; Ctrl and Shift presses add 200 or 400 to the width.
        /// </summary>
        private readonly int m_FormV2_OrgImgWidth = 440;

        /// <summary>
        /// One tooltip shared by all rows; only tag and type labels with non-empty text are
        /// registered with it.
        /// </summary>
        private ToolTip toolTip = new ToolTip();

        /// <summary>
        /// A single magnifier form reused by every thumbnail. The MouseDown handler opens it only
        /// while it is hidden, so only one thumbnail drives it at a time.
        /// </summary>
        private V2.FormV2_OrgImg m_FormV2_OrgImg = new V2.FormV2_OrgImg();

        /// <summary>
        /// Takes over the table: existing rows are disposed and all row and column state is reset,
        /// so each renderer starts from an empty table. The magnifier form and tooltip are prepared
        /// here, once per renderer.
        /// </summary>
        public MyTableLayoutPanelRenderer(Panel parentPanel, TableLayoutPanel tableLayoutPanel, bool enableQR = false)
        {
            this.tableLayoutPanel = tableLayoutPanel;
            this.parentPanel = parentPanel;
            this.enableQRCode = enableQR;

            // Double buffering the table, and each row control created later, reduces flicker
            // while many rows are added and repainted.
            SetDoubleBuffered(tableLayoutPanel);

            // Children of each row panel are disposed first; a PictureBox has its Image detached
            // before disposal so the box no longer refers to the bitmap.
            foreach (Control item in tableLayoutPanel.Controls)
            {
                if (item is Panel)
                {
                    foreach (var img in item.Controls)
                    {
                        if (img is PictureBox)
                        {
                            ((PictureBox)img).Image = null;
                            ((PictureBox)img).Dispose();
                        }
                        else if (img is LinkLabel)
                        {
                            ((LinkLabel)img).Dispose();
                        }
                        else if (img is Label)
                        {
                            ((Label)img).Dispose();
                        }
                        else if (img is RichTextBox)
                        {
                            ((RichTextBox)img).Dispose();
                        }
                    }
                }
            }

            // Runs from the last index down because disposing a control also removes it from its
            // parent's Controls. A forward loop would skip every other row as the indices shift.
            for (int i = tableLayoutPanel.Controls.Count - 1; i >= 0; i--)
            {
                tableLayoutPanel.Controls[i].Dispose();
            }

            System.GC.Collect();

            // After the disposals, Clear empties anything left. RowCount and both style lists are
            // reset so that DisplayTableLayout adds exactly one RowStyle per row, starting at
            // index 0.
            tableLayoutPanel.Controls.Clear();
            tableLayoutPanel.RowCount = 0;
            tableLayoutPanel.RowStyles.Clear();
            tableLayoutPanel.ColumnStyles.Clear();

            // Tooltips appear after two seconds of hovering and stay up for ten.
            toolTip.AutoPopDelay = 10000;
            toolTip.InitialDelay = 2000;

            // Only For Init Set Width
            m_FormV2_OrgImg.Visible = false;
            m_FormV2_OrgImg.Size = new Size(1, 1);
            m_FormV2_OrgImg.StartPosition = FormStartPosition.CenterParent;
            // Showing the form once at a 1×1 size and hiding it at once gets its first Show done
            // where it cannot be seen. The next line then gives it the default 440×271 magnifier
            // size.
            m_FormV2_OrgImg.Visible = true;
            m_FormV2_OrgImg.Visible = false;
            m_FormV2_OrgImg.Size = new Size(m_FormV2_OrgImgWidth, (int)(m_FormV2_OrgImgWidth * 0.618));
        }

        ~MyTableLayoutPanelRenderer()
        {
            if (m_FileFormatImageList != null)
            {
                m_FileFormatImageList = null;
            }
        }

        private void MyLinkLabelLinkClickedEventHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        public void MyMouseInEventHandler(object sender, EventArgs e)
        {
            // The test uses the live cursor position rather than the event alone, so an enter
            // event that arrives after the cursor has already left reveals nothing.
            if (((Panel)sender).ClientRectangle.Contains(((Panel)sender).PointToClient(Cursor.Position)))
            {
                foreach (var item in ((Panel)sender).Controls)
                {
                    if (((Control)item).Name == "editPB")
                    {
                        if (((Control)item).Visible == false)
                        {
                            ((Control)item).Visible = true;
                        }
                    }

                    if (((Control)item).Name == "qrPB")
                    {
                        if (((Control)item).Visible == false)
                        {
                            ((Control)item).Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Child controls forward their own enter and leave to the row panel. Because of this
        /// position check, moving from the panel onto one of its children, which raises the panel's
        /// MouseLeave, leaves the editPB and qrPB buttons visible.
        /// </summary>
        public void MyMouseOutEventHandler(object sender, EventArgs e)
        {
            if (!((Panel)sender).ClientRectangle.Contains(((Panel)sender).PointToClient(Cursor.Position)))
            {
                foreach (var item in ((Panel)sender).Controls)
                {
                    if (((Control)item).Name == "editPB")
                    {
                        if (((Control)item).Visible)
                        {
                            ((Control)item).Visible = false;
                        }
                    }

                    if (((Control)item).Name == "qrPB")
                    {
                        if (((Control)item).Visible)
                        {
                            ((Control)item).Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the table with one row per LuData, in list order, and must follow the constructor,
        /// which left the table with no rows or styles. m_HighlightString feeds snippet
        /// highlighting. When m_FocusItems holds exactly one RandomCode, the matching row is
        /// selected and scrolled to at the end.
        /// </summary>
        public void DisplayTableLayout(List<LuData> m_LuData, List<string> m_HighlightString, List<string> m_FocusItems, int viewMode = 0, int pageCount = 0)
        {
            viewDataMode = viewMode;
            highlightString = m_HighlightString;
            // Only mode 1 keeps the focus list. In other modes, the list object kept from an
            // earlier mode-1 call is emptied in place; ChangeSelectItem consults it only in mode
            // 1.
            if (viewDataMode == 1)
            {
                m_KeepFocusItems = m_FocusItems;
            }
            else
            {
                if (m_KeepFocusItems != null)
                {
                    m_KeepFocusItems.Clear();
                }
            }
            tableLayoutPanel.Invalidate(false);

            // Scrolling is vertical only: horizontal scrolling is switched off and hidden. The
            // right padding reserves the difference between the vertical scroll bar width and the
            // horizontal scroll bar height.
            tableLayoutPanel.AutoScroll = true;
            tableLayoutPanel.HorizontalScroll.Enabled = false;
            tableLayoutPanel.HorizontalScroll.Visible = false;
            tableLayoutPanel.HorizontalScroll.Maximum = 0;
            tableLayoutPanel.Padding = new Padding(0, 0, SystemInformation.VerticalScrollBarWidth - SystemInformation.HorizontalScrollBarHeight, 0);
            tableLayoutPanel.BackColor = bgColor;
            tableLayoutPanel.ColumnCount = 1;
            // RowCount equals the entry count, so each index i in the loop addresses an existing
            // LuData and its own table row.
            tableLayoutPanel.RowCount = m_LuData.Count;
            BorderStyle borderStyle = BorderStyle.None;

            tableLayoutPanel.Invalidate(true);
            for (int i = 0; i < tableLayoutPanel.RowCount; i++)
            {
                pageCount++;

                if (i < m_LuData.Count)
                {
                    // "split" entries become 25-pixel date headers whose text is MetaData. They
                    // keep the LuData in Tag, so selection repaint colours them and arrow keys can
                    // land on them.
                    if (m_LuData[i].Type == "split")
                    {
                        int infoH = 25;
                        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, infoH));

                        Panel DateInfoPanel = new Panel();
                        SetDoubleBuffered(DateInfoPanel);
                        DateInfoPanel.Margin = new Padding(0);
                        DateInfoPanel.BorderStyle = BorderStyle.None;
                        DateInfoPanel.BackColor = datePanelColor;
                        DateInfoPanel.Size = new Size(400, infoH);
                        DateInfoPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        DateInfoPanel.BorderStyle = borderStyle;
                        DateInfoPanel.Tag = m_LuData[i];

                        Label m_Label = new Label();
                        m_Label.AutoSize = false;
                        m_Label.Size = new Size(DateInfoPanel.Width, DateInfoPanel.Height);
                        m_Label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        m_Label.BackColor = Color.Transparent;
                        m_Label.ForeColor = Color.WhiteSmoke;
                        m_Label.Text = m_LuData[i].MetaData;
                        m_Label.TextAlign = ContentAlignment.MiddleLeft;
                        m_Label.Font = new Font(SystemFonts.DefaultFont.Name, 14F, FontStyle.Bold, GraphicsUnit.Point);
                        DateInfoPanel.Controls.Add(m_Label);

                        DateInfoPanel.MouseEnter += (s, e) =>
                        {
                            DateInfoPanel.Focus();
                        };

                        // The 400-pixel width only served to size the label. Shrinking the panel
                        // to 10 before adding it lets its all-side anchor in the table cell set
                        // the real width, and the label follows through its own anchors.
                        DateInfoPanel.Size = new Size(10, DateInfoPanel.Height);
                        tableLayoutPanel.Controls.Add(DateInfoPanel, 0, i);
                    }
                    else if (m_LuData[i].Type == "DocumentName")
                    {
                        // "DocumentName" entries become 30-pixel folder headers showing FileName
                        // beside a folder icon. They get no Tag, so arrow-key navigation steps
                        // over them, the focus search skips them, and a repaint with a row
                        // selected leaves their colour alone.
                        int infoH = 30;
                        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, infoH));

                        Panel FolderInfoPanel = new Panel();
                        SetDoubleBuffered(FolderInfoPanel);
                        FolderInfoPanel.Margin = new Padding(0);
                        FolderInfoPanel.BorderStyle = BorderStyle.None;
                        FolderInfoPanel.BackColor = bgColor;
                        FolderInfoPanel.Size = new Size(400, infoH);
                        FolderInfoPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        FolderInfoPanel.BorderStyle = borderStyle;

                        PictureBox _Icon = new PictureBox();
                        _Icon.SizeMode = PictureBoxSizeMode.Zoom;
                        _Icon.Size = new Size(infoH, infoH);
                        _Icon.Location = new Point(10, 0);
                        // The shared folder icon is cloned before conversion, so each header gets
                        // its own bitmap.
                        _Icon.Image = ((Icon)DefaultIcons.FolderLarge.Clone()).ToBitmap();
                        FolderInfoPanel.Controls.Add(_Icon);

                        Label m_Label = new Label();
                        m_Label.AutoSize = false;
                        m_Label.Size = new Size(FolderInfoPanel.Width, FolderInfoPanel.Height);
                        m_Label.Location = new Point(_Icon.Right + 2, 0);
                        m_Label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        m_Label.BackColor = tableLayoutPanel.BackColor;
                        m_Label.ForeColor = Color.FromArgb(255, 204, 0);
                        m_Label.Text = m_LuData[i].FileName;
                        m_Label.TextAlign = ContentAlignment.MiddleLeft;
                        m_Label.Font = new Font(SystemFonts.DefaultFont.Name, 14F, FontStyle.Bold, GraphicsUnit.Point);
                        FolderInfoPanel.Controls.Add(m_Label);

                        FolderInfoPanel.MouseEnter += (s, e) =>
                        {
                            FolderInfoPanel.Focus();
                        };

                        FolderInfoPanel.Size = new Size(10, FolderInfoPanel.Height);
                        tableLayoutPanel.Controls.Add(FolderInfoPanel, 0, i);
                    }
                    else
                    {
                        // Every other entry becomes an item row, rowHeight (90) pixels tall. Its
                        // LuData goes into the panel's Tag, which MyMouseDown copies into
                        // tableLayoutPanel.Tag as the selection.
                        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rowHeight));

                        Panel blockPanel = new Panel();
                        SetDoubleBuffered(blockPanel);
                        blockPanel.Margin = new Padding(0);
                        blockPanel.BorderStyle = BorderStyle.None;
                        blockPanel.BackColor = bgColor;
                        blockPanel.Location = new Point(0, 0);
                        // Child positions and widths below are computed against this 400-pixel
                        // width. Controls anchored to the right keep their right-hand offsets when
                        // the table later stretches the row.
                        blockPanel.Size = new Size(400, rowHeight);
                        blockPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        // These handlers show and hide the row's editPB and qrPB buttons; each
                        // child created below forwards its own enter and leave here.
                        blockPanel.MouseEnter += MyMouseInEventHandler;
                        blockPanel.MouseLeave += MyMouseOutEventHandler;
                        blockPanel.Tag = m_LuData[i];

                        PictureBox myPictureBox = new PictureBox();
                        SetDoubleBuffered(myPictureBox);
                        myPictureBox.BorderStyle = borderStyle;
                        myPictureBox.SizeMode = PictureBoxSizeMode.Zoom;

                        try
                        {
                            // The PictureBox carries its own LuData in Tag. The thumbnail thread
                            // and every picture handler read the file path from there.
                            myPictureBox.Tag = m_LuData[i];

                            string strFileExt = Path.GetExtension(((LuData)myPictureBox.Tag).FilePath).ToLower();
                            // Files with the MyFileFormat extension or .jpg get a decoded
                            // thumbnail. Any other extension takes a stock icon from
                            // m_FileFormatImageList, keyed by the lowercase extension with its
                            // dot, as Path.GetExtension returns it.
                            if (MyFileFormat.FileExt == strFileExt || ".jpg" == strFileExt)
                            {
                                // Thumbnails for these extensions are decoded on a separate thread
                                // so building the list does not wait on each file. The thread hands
                                // Image and AccessibleDescription to the table's thread to set, and
                                // any failure leaves the box empty with no description.
                                Thread thumbnailThread = new Thread(new ThreadStart(() =>
                                {
                                    try
                                    {
                                        MyImgDescript des = new MyImgDescript();
                                        Image m_Image = null;

                                        // Mode 0 asks for the file image with no RandomCode; modes
                                        // 1 and 2 pass the entry's RandomCode. In any other mode,
                                        // m_Image stays null and the box receives no image, only
                                        // the serialized default descriptor.
                                        if (viewDataMode == 0)
                                        {
                                            m_Image = MyPublic.GetFileImage(((LuData)myPictureBox.Tag).FilePath, null, ref des);
                                        }
                                        else if (viewDataMode == 1)
                                        {
                                            m_Image = MyPublic.GetFileImage(((LuData)myPictureBox.Tag).FilePath, ((LuData)myPictureBox.Tag).RandomCode, ref des);
                                        }
                                        else if (viewDataMode == 2)
                                        {
                                            m_Image = MyPublic.GetFileImage(((LuData)myPictureBox.Tag).FilePath, ((LuData)myPictureBox.Tag).RandomCode, ref des);
                                        }
                                        // Control members must be set on the thread that owns the
                                        // table, so the result is marshalled through Invoke. The
                                        // Application.DoEvents after each row in the outer loop
                                        // lets these calls run while later rows are still being
                                        // built.
                                        tableLayoutPanel.Invoke(new Action(() =>
                                        {
                                            myPictureBox.Image = m_Image;
                                            myPictureBox.AccessibleDescription = JsonConvert.SerializeObject(des, Formatting.Indented);
                                        }));
                                    }
                                    catch (Exception m_Exception)
                                    {

                                    }
                                }));

                                thumbnailThread.Start();
                            }
                            else
                            {
                                // m_FileFormatImageList must be assigned before rows are built. If
                                // it is null, the exception ends in the catch below and the box
                                // stays empty.
                                myPictureBox.Image = m_FileFormatImageList.Images[strFileExt];
                            }
                        }
                        catch (Exception m_Exception)
                        {
                        }

                        myPictureBox.Location = new Point(gapSize, gapSize);
                        // The thumbnail is square and inset by gapSize on every side: 90 − 2 × 5 =
                        // 80 pixels.
                        myPictureBox.Size = new Size(rowHeight - gapSize * 2, rowHeight - gapSize * 2);
                        myPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                        myPictureBox.MouseEnter += new EventHandler((s, e) => MyMouseInEventHandler(blockPanel, e));
                        myPictureBox.MouseLeave += new EventHandler((s, e) => MyMouseOutEventHandler(blockPanel, e));
                        // Double-clicking hands the path to Process.Start, which opens the file
                        // through the shell's association for its type.
                        myPictureBox.MouseDoubleClick += new MouseEventHandler((s, e) =>
                        {
                            try
                            {
                                // The row's own file, from Tag (AccessibleDescription holds the
                                // image-description JSON).
                                Process.Start(((LuData)myPictureBox.Tag).FilePath, "");
                            }
                            catch (Exception m_Exception)
                            {
                            }
                        });

                        myPictureBox.MouseDown += new MouseEventHandler((s, e) =>
                        {
                            try
                            {
                                // A left press opens the magnifier only while it is hidden. Ctrl
                                // and Shift choose larger sizes: 640×395 and 840×519, against the
                                // default 440×271 (width × 0.618, truncated).
                                if ((e.Button == MouseButtons.Left) && !m_FormV2_OrgImg.Visible)
                                {
                                    if (Control.ModifierKeys.HasFlag(Keys.Control))
                                    {
                                        m_FormV2_OrgImg.Size = new Size(m_FormV2_OrgImgWidth + 200, (int)((m_FormV2_OrgImgWidth + 200) * 0.618));
                                    }
                                    else if (Control.ModifierKeys.HasFlag(Keys.Shift))
                                    {
                                        m_FormV2_OrgImg.Size = new Size(m_FormV2_OrgImgWidth + 400, (int)((m_FormV2_OrgImgWidth + 400) * 0.618));
                                    }
                                    else
                                    {
                                        m_FormV2_OrgImg.Size = new Size(m_FormV2_OrgImgWidth, (int)(m_FormV2_OrgImgWidth * 0.618));
                                    }

                                    // The cursor is mapped in two steps. unScale removes the
                                    // letterbox margin of the zoomed image inside the box;
                                    // ConvertToImgPT then scales that point to the full-image size
                                    // recorded in the box's AccessibleDescription.
                                    Point scalePt = unScale(myPictureBox, myPictureBox.PointToClient(Cursor.Position));
                                    Point imgPt = ConvertToImgPT(myPictureBox, scalePt);

                                    // The form opens 5 pixels to the right of the thumbnail,
                                    // centred on it vertically. With the 80-pixel thumbnail and
                                    // the 271-pixel default height, y = top − (271 − 80) / 2 = top
                                    // − 95.
                                    Point parentPos = myPictureBox.Parent.PointToScreen(myPictureBox.Location);
                                    int x = parentPos.X + myPictureBox.Width + 5;
                                    int y = (parentPos.Y - (m_FormV2_OrgImg.Height - myPictureBox.Height) / 2);
                                    // Both coordinates are clamped so the form lies within the
                                    // bounds of the primary screen.
                                    if (x < 0)
                                    {
                                        x = 0;
                                    }
                                    else if (x + m_FormV2_OrgImg.Width > Screen.PrimaryScreen.Bounds.Width)
                                    {
                                        x = Screen.PrimaryScreen.Bounds.Width - m_FormV2_OrgImg.Width;
                                    }
                                    if (y < 0)
                                    {
                                        y = 0;
                                    }
                                    else if (y + m_FormV2_OrgImg.Height > Screen.PrimaryScreen.Bounds.Height)
                                    {
                                        y = Screen.PrimaryScreen.Bounds.Height - m_FormV2_OrgImg.Height;
                                    }
                                    m_FormV2_OrgImg.Location = new Point(x, y);
                                    // The form receives the entry and the image point before Show,
                                    // so both are set by the time it appears.
                                    m_FormV2_OrgImg.m_LuData = ((LuData)myPictureBox.Tag);
                                    m_FormV2_OrgImg.m_ImgPt = imgPt;
                                    m_FormV2_OrgImg.Show();
                                }
                            }
                            catch (Exception ex) { }
                        });

                        myPictureBox.MouseUp += new MouseEventHandler((s, e) =>
                        {
                            try
                            {
                                // Releasing the button hides the magnifier. The cursor returns to
                                // Cross if it is still over the box, as MouseEnter set it, and to
                                // Default if it is outside.
                                if (m_FormV2_OrgImg.Visible)
                                {
                                    if (myPictureBox.ClientRectangle.Contains(myPictureBox.PointToClient(System.Windows.Forms.Cursor.Position)))
                                    {
                                        myPictureBox.Cursor = Cursors.Cross;
                                    }
                                    else
                                    {
                                        myPictureBox.Cursor = Cursors.Default;
                                    }

                                    m_FormV2_OrgImg.Hide();
                                }
                            }
                            catch
                            {

                            }
                        });

                        // The Cross cursor marks thumbnails whose box carries the image descriptor
                        // that the magnifier mapping needs: MyFileFormat files and .jpg images.
                        myPictureBox.MouseEnter += new EventHandler((s, e) =>
                        {
                            try
                            {
                                string strFileExt = Path.GetExtension(((LuData)myPictureBox.Tag).FilePath).ToLower();
                                if ((MyFileFormat.FileExt == strFileExt) || (".jpg" == strFileExt))
                                {
                                    myPictureBox.Cursor = Cursors.Cross;
                                }
                            }
                            catch
                            {

                            }
                        });

                        myPictureBox.MouseLeave += new EventHandler((s, e) =>
                        {
                            try
                            {
                                if (myPictureBox.Cursor != Cursors.Default)
                                {
                                    myPictureBox.Cursor = Cursors.Default;
                                }

                                m_FormV2_OrgImg.Hide();
                            }
                            catch
                            {

                            }
                        });

                        // While the magnifier is open, each move recomputes the image point the
                        // same way as the press did and passes it to UpdateNewImgPt.
                        myPictureBox.MouseMove += new MouseEventHandler((s, e) =>
                        {
                            try
                            {
                                if (m_FormV2_OrgImg.Visible)
                                {
                                    Point scalePt = unScale(myPictureBox, myPictureBox.PointToClient(Cursor.Position));
                                    Point imgPt = ConvertToImgPT(myPictureBox, scalePt);
                                    m_FormV2_OrgImg.UpdateNewImgPt(imgPt);
                                }
                            }
                            catch
                            {

                            }
                        });

                        myPictureBox.Paint += new PaintEventHandler((s, e) =>
                        {
                            try
                            {
                                if ((viewDataMode == 0) || (viewDataMode == 1) || (viewDataMode == 2))
                                {
                                }
                            }
                            catch
                            {

                            }
                        });

                        // MyFileFormat files get a 24×24 "SysFolder" badge in the thumbnail's
                        // bottom-right corner. This must come after the thumbnail is sized, since
                        // the badge sits at (80 − 24, 80 − 24) = (56, 56). It is outside any try,
                        // so the image list must be set.
                        if (MyFileFormat.FileExt == Path.GetExtension(((LuData)myPictureBox.Tag).FilePath).ToLower())
                        {
                            PictureBox m_FilePic = new PictureBox();
                            SetDoubleBuffered(m_FilePic);
                            m_FilePic.BorderStyle = borderStyle;
                            m_FilePic.BackColor = Color.Transparent;
                            m_FilePic.SizeMode = PictureBoxSizeMode.Zoom;
                            m_FilePic.Image = m_FileFormatImageList.Images["SysFolder"];
                            m_FilePic.Size = new Size(24, 24);
                            m_FilePic.Location = new Point(myPictureBox.Width - m_FilePic.Width, myPictureBox.Height - m_FilePic.Height);
                            myPictureBox.Controls.Add(m_FilePic);
                        }

                        blockPanel.Controls.Add(myPictureBox);

                        // Create LinkLabel
                        LinkLabel m_LinkLabel = new LinkLabel();
                        SetDoubleBuffered(m_LinkLabel);
                        // MyMouseDown recognises the title link by this Name; a left press on it
                        // can open the entry instead of only selecting it.
                        m_LinkLabel.Name = "FileName";
                        m_LinkLabel.LinkColor = fileNameColor;
                        m_LinkLabel.BorderStyle = borderStyle;
                        m_LinkLabel.Tag = m_LuData[i];

                        // In mode 0, the title appends a count, e.g. "report  (3)": the number of
                        // items in the file's head info. A .jpg with no head items shows its bare
                        // name.
                        if (viewDataMode == 0)
                        {
                            MyFileFormat m_FileFormat = new MyFileFormat();

                            FileListInfo m_HeadInfo = m_FileFormat.GetHeadInfo(m_LuData[i].FilePath);
                            if ((m_HeadInfo != null) && (m_HeadInfo.Items.Count > 0))
                            {
                                m_LinkLabel.Text = string.Format("{0}  ({1})", Path.GetFileNameWithoutExtension(m_LuData[i].FileName), m_HeadInfo.Items.Count);
                            }
                            else
                            {
                                if (Path.GetExtension(m_LuData[i].FilePath).ToLower() == ".jpg")
                                {
                                    m_LinkLabel.Text = string.Format("{0}", Path.GetFileNameWithoutExtension(m_LuData[i].FileName));
                                }
                                else
                                {
                                    // With no head items, and for anything other than a .jpg, the
                                    // count is the number of records MyKernel.SearchData returns
                                    // for a query on this FilePath with BindFile 0.
                                    List<string> m_QueryParameter = new List<string>();
                                    m_QueryParameter.Clear();
                                    m_QueryParameter.Add(string.Format("{0}[{1}]", "FilePath", m_LuData[i].FilePath));
                                    m_QueryParameter.Add(string.Format("{0}[{1}]", "BindFile", "0"));

                                    List<LuData> m_BindData = MyKernel.SearchData(m_QueryParameter, JsonData.Config.dbPath);
                                    m_LinkLabel.Text = string.Format("{0}  ({1})", Path.GetFileNameWithoutExtension(m_LuData[i].FileName), m_BindData.Count);
                                }
                            }
                        }
                        else if (viewDataMode == 1)
                        {
                            // Mode 1 numbers rows by position in the whole list, so index 4 reads
                            // "P.5", and header rows ahead of it count too.
                            m_LinkLabel.Text = string.Format("P.{0}", (i + 1));
                        }
                        else if (viewDataMode == 2)
                        {
                            MyFileFormat m_FileFormat = new MyFileFormat();

                            if (Path.GetExtension(m_LuData[i].FilePath).ToLower() == MyFileFormat.FileExt)
                            {
                                m_LinkLabel.Text = string.Format("{0} - P.{1}", m_LuData[i].FileName, m_FileFormat.GetPageNumber(m_LuData[i].FilePath, m_LuData[i].RandomCode));
                            }
                            else
                            {
                                m_LinkLabel.Text = string.Format("{0}", Path.GetFileName(m_LuData[i].FileName));
                            }
                        }
                        m_LinkLabel.MouseEnter += new EventHandler((s, e) =>
                        {
                        });
                        m_LinkLabel.TextAlign = ContentAlignment.BottomLeft;
                        m_LinkLabel.Links[0].LinkData = m_LuData[i].FilePath;
                        // The title is bold and two points larger than the label's default size.
                        // The path, tag and type labels are sized from it, two points smaller.
                        m_LinkLabel.Font = new Font(tableLayoutPanel.Font.Name, m_LinkLabel.Font.Size + 2, FontStyle.Bold);
                        // The title starts at x = rowHeight (90), just right of the 80-pixel
                        // thumbnail and its 5-pixel gaps; the path label and snippet share that
                        // left edge.
                        m_LinkLabel.Location = new Point(rowHeight, gapSize);
                        m_LinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
                        // AutoSize makes Width and Height follow the text and font set above. The
                        // QR box position and size, the path label's top and the tag and type
                        // label heights are all read from them below.
                        m_LinkLabel.AutoSize = true;
                        m_LinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        m_LinkLabel.MouseEnter += new EventHandler((s, e) => MyMouseInEventHandler(blockPanel, e));
                        m_LinkLabel.MouseLeave += new EventHandler((s, e) => MyMouseOutEventHandler(blockPanel, e));

                        blockPanel.Controls.Add(m_LinkLabel);

                        #region #PictureBox2#
                        // The QR box sits 20 pixels right of the title and is a square five pixels
                        // shorter than the title. Its Tag holds the row index, and it starts
                        // hidden until the row's hover handler finds it by Name.
                        if (this.enableQRCode)
                        {
                            PictureBox qrPB = new PictureBox();
                            SetDoubleBuffered(qrPB);
                            qrPB.BorderStyle = borderStyle;
                            qrPB.SizeMode = PictureBoxSizeMode.Zoom;
                            qrPB.Location = new Point(m_LinkLabel.Left + m_LinkLabel.Width + 20, m_LinkLabel.Top);
                            qrPB.Size = new Size(m_LinkLabel.Height - 5, m_LinkLabel.Height - 5);
                            qrPB.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                            qrPB.Name = "qrPB";
                            qrPB.Tag = i;
                            qrPB.Visible = false;
                            qrPB.MouseEnter += new EventHandler((s, e) => qrPB.Cursor = Cursors.Hand);
                            qrPB.MouseLeave += new EventHandler((s, e) => qrPB.Cursor = Cursors.Default);

                            qrPB.Click += new EventHandler((s, e) =>
                            {
                                try
                                {
                                    qrPB.Cursor = Cursors.WaitCursor;

                                    string m_TempFilePath = Path.GetTempFileName();
                                    string m_QuotedTempFilePath = string.Format("\"{0}\"", m_TempFilePath);

                                    try
                                    {
                                        qrPB.Cursor = Cursors.Default;
                                    }
                                    catch (Exception m_Exception)
                                    {
                                    }
                                }
                                catch (Exception m_Exception)
                                {
                                }
                            });
                            blockPanel.Controls.Add(qrPB);
                        }

                        #endregion

                        #region #Create FilePath Label#

                        // Create Label
                        Label m_FilePathLabel = new Label();
                        SetDoubleBuffered(m_FilePathLabel);
                        m_FilePathLabel.BorderStyle = borderStyle;
                        // Shows the folder part of FilePath. Its width, 400 − 90 − 150 − the
                        // scroll bar width, keeps the right-hand block free for the date label.
                        m_FilePathLabel.Text = Path.GetDirectoryName(m_LuData[i].FilePath);
                        m_FilePathLabel.TextAlign = ContentAlignment.TopLeft;
                        m_FilePathLabel.Font = new Font(tableLayoutPanel.Font.Name, m_LinkLabel.Font.Size - 2, FontStyle.Regular);
                        m_FilePathLabel.Location = new Point(rowHeight, m_LinkLabel.Bottom);
                        m_FilePathLabel.Size = new Size(blockPanel.Width - m_FilePathLabel.Left - rightBlockSize - SystemInformation.VerticalScrollBarWidth, 20);
                        m_FilePathLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        m_FilePathLabel.ForeColor = filePathColor;
                        m_FilePathLabel.MouseEnter += new EventHandler((s, e) => MyMouseInEventHandler(blockPanel, e));
                        m_FilePathLabel.MouseLeave += new EventHandler((s, e) => MyMouseOutEventHandler(blockPanel, e));
                        blockPanel.Controls.Add(m_FilePathLabel);

                        #endregion

                        #region #RichTextBox#
                        // Create RichTextBox
                        RichTextBox myRichTextBox = new RichTextBox();
                        myRichTextBox.Parent = blockPanel;
                        SetDoubleBuffered(myRichTextBox);

                        // Double-clicking a snippet in mode 2 reports the current selection with
                        // display mode 2; the MouseDown on this box has already made its row the
                        // selection.
                        myRichTextBox.DoubleClick += new EventHandler((s, e) =>
                        {
                            if (viewDataMode == 2)
                            {
                                SelectItemEventCallback.Invoke(e as MouseEventArgs, tableLayoutPanel.Tag as LuData, 2, 0);
                            }
                        });

                        myRichTextBox.MouseLeave += new EventHandler((s, e) =>
                        {
                            myRichTextBox.Enabled = true;
                        });

                        // The snippet box would otherwise consume the wheel. This handler scrolls
                        // the list by two rows per notch instead, clamped at 0 and at Maximum.
                        myRichTextBox.MouseWheel += new MouseEventHandler((s, e) =>
                        {
                            if (tableLayoutPanel.VerticalScroll.Visible && tableLayoutPanel.VerticalScroll.Enabled)
                            {
                                if (e.Delta > 0)
                                {
                                    // For example, with Value 100 and a notch up, 100 − 180 < 0,
                                    // so the list goes to the top; from Value 500 it goes to 320.
                                    if ((tableLayoutPanel.VerticalScroll.Value - (rowHeight * 2)) < 0)
                                    {
                                        tableLayoutPanel.VerticalScroll.Value = 0;
                                    }
                                    else
                                    {
                                        tableLayoutPanel.VerticalScroll.Value -= rowHeight * 2;
                                    }
                                }
                                else
                                {
                                    if ((tableLayoutPanel.VerticalScroll.Value + (rowHeight * 2)) > tableLayoutPanel.VerticalScroll.Maximum)
                                    {
                                        tableLayoutPanel.VerticalScroll.Value = tableLayoutPanel.VerticalScroll.Maximum;
                                    }
                                    else
                                    {
                                        tableLayoutPanel.VerticalScroll.Value += rowHeight * 2;
                                    }
                                }
                            }
                        });

                        // Disabling the box on Enter and re-enabling it at once pushes focus off
                        // it, because a disabled control cannot keep focus. The read-only snippet
                        // therefore never holds the caret; MouseLeave also re-enables it.
                        myRichTextBox.Enter += new EventHandler((s, e) =>
                        {
                            ((Control)s).Enabled = false;
                            ((Control)s).Enabled = true;
                        });

                        // Links clicked in the snippet are handed to explorer.exe. The wait cursor
                        // shown during the call is restored in finally, even when starting fails.
                        myRichTextBox.LinkClicked += new LinkClickedEventHandler((s, e) =>
                        {
                            try
                            {
                                myRichTextBox.Cursor = Cursors.WaitCursor;

                                Process.Start("explorer.exe", e.LinkText);

                            }
                            catch (Exception ex)
                            {

                            }
                            finally
                            {
                                myRichTextBox.Cursor = Cursors.Default;
                            }
                        });

                        Size m_Size;
                        // Measures the snippet, flattened to one line, in the box's font before
                        // the font is enlarged two points below. Three times the measured height
                        // becomes the box height.
                        using (Graphics g = myRichTextBox.CreateGraphics())
                        {
                            m_Size = TextRenderer.MeasureText(g, m_LuData[i].MetaData.Replace(Environment.NewLine, " "), myRichTextBox.Font, myRichTextBox.ClientSize, TextFormatFlags.NoPrefix | TextFormatFlags.TextBoxControl);
                        }

                        myRichTextBox.Cursor = Cursors.Arrow;
                        myRichTextBox.TabStop = false;
                        myRichTextBox.Enabled = true;
                        myRichTextBox.ScrollBars = RichTextBoxScrollBars.None;
                        myRichTextBox.ReadOnly = true;
                        myRichTextBox.BackColor = tableLayoutPanel.BackColor;
                        myRichTextBox.ForeColor = contentColor;
                        myRichTextBox.BorderStyle = borderStyle;
                        myRichTextBox.Font = new Font(myRichTextBox.Font.Name, myRichTextBox.Font.Size + 2, myRichTextBox.Font.Style);
                        myRichTextBox.Location = new Point(rowHeight, m_FilePathLabel.Bottom);
                        myRichTextBox.Size = new Size(blockPanel.Width - myRichTextBox.Left - SystemInformation.VerticalScrollBarWidth, m_Size.Height * 3);
                        myRichTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        // Newlines are replaced by spaces so the snippet flows as running text
                        // inside the fixed-height box.
                        myRichTextBox.AppendText(m_LuData[i].MetaData.Replace(Environment.NewLine, " "));
                        // Terms are highlighted at build time only in mode 2; rows get their
                        // highlights again whenever ChangeSelectItem runs SetHighlight over every
                        // row.
                        if (viewMode == 2)
                        {
                            SetHighlight(myRichTextBox, m_HighlightString, false);
                        }
                        myRichTextBox.MouseEnter += new EventHandler((s, e) => MyMouseInEventHandler(blockPanel, e));
                        myRichTextBox.MouseLeave += new EventHandler((s, e) => MyMouseOutEventHandler(blockPanel, e));

                        blockPanel.Controls.Add(myRichTextBox);

                        #endregion

                        #region #Tag#

                        Label tagLabel = new Label();
                        SetDoubleBuffered(tagLabel);
                        tagLabel.ForeColor = tagColor;
                        // An empty tag leaves the label blank with no tooltip. Otherwise the text
                        // gets a # prefix, and the tooltip shows it in full because AutoEllipsis
                        // may cut it.
                        if (string.IsNullOrEmpty(m_LuData[i].Tag))
                        {
                            tagLabel.Text = string.Format("");
                        }
                        else
                        {
                            tagLabel.Text = string.Format("#{0}", m_LuData[i].Tag);
                            toolTip.SetToolTip(tagLabel, tagLabel.Text);
                        }
                        tagLabel.TextAlign = ContentAlignment.MiddleLeft;
                        tagLabel.Font = new Font(tableLayoutPanel.Font.Name, m_LinkLabel.Font.Size - 2, FontStyle.Regular);
                        tagLabel.AutoEllipsis = true;
                        tagLabel.AutoSize = false;
                        tagLabel.BorderStyle = borderStyle;
                        // The tag fills the left half of the right-hand block on the title line: x
                        // = 400 − 150 = 250, width 75.
                        tagLabel.Location = new Point(blockPanel.Width - rightBlockSize, gapSize);
                        tagLabel.Size = new Size(rightBlockSize / 2, m_LinkLabel.Height);
                        tagLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        tagLabel.MouseEnter += new EventHandler((s, e) => MyMouseInEventHandler(blockPanel, e));
                        tagLabel.MouseLeave += new EventHandler((s, e) => MyMouseOutEventHandler(blockPanel, e));

                        blockPanel.Controls.Add(tagLabel);

                        #endregion

                        #region #Tupe#

                        Label typeLabel = new Label();
                        SetDoubleBuffered(typeLabel);
                        typeLabel.ForeColor = typeColor;
                        if (string.IsNullOrEmpty(m_LuData[i].DocumentType))
                        {
                            typeLabel.Text = string.Format("");
                        }
                        else
                        {
                            typeLabel.Text = string.Format("#{0}", m_LuData[i].DocumentType);
                            toolTip.SetToolTip(typeLabel, typeLabel.Text);
                        }
                        typeLabel.TextAlign = ContentAlignment.MiddleRight;
                        typeLabel.Font = new Font(tableLayoutPanel.Font.Name, m_LinkLabel.Font.Size - 2, FontStyle.Regular);
                        typeLabel.AutoSize = false;
                        typeLabel.BorderStyle = borderStyle;
                        // The type label starts where the tag ends (325). Its width, 75 minus the
                        // scroll bar width, makes it end at 400 minus the scroll bar width.
                        typeLabel.Location = new Point(tagLabel.Right, gapSize);
                        typeLabel.Size = new Size(rightBlockSize / 2 - SystemInformation.VerticalScrollBarWidth, m_LinkLabel.Height);
                        typeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        typeLabel.MouseEnter += new EventHandler((s, e) => MyMouseInEventHandler(blockPanel, e));
                        typeLabel.MouseLeave += new EventHandler((s, e) => MyMouseOutEventHandler(blockPanel, e));

                        blockPanel.Controls.Add(typeLabel);

                        #endregion
                        #region #Date#

                        Label dateLabel = new Label();
                        SetDoubleBuffered(dateLabel);
                        dateLabel.BorderStyle = borderStyle;
                        dateLabel.Text = m_LuData[i].LastWrite;
                        dateLabel.TextAlign = ContentAlignment.MiddleRight;
                        // The date sits on the path line, right after the path label. It starts at
                        // 90 + (160 − scroll bar width) = 250 − scroll bar width and is 150 wide,
                        // so it ends where the type label ends.
                        dateLabel.Location = new Point(m_FilePathLabel.Right, m_FilePathLabel.Top);
                        dateLabel.Size = new Size(rightBlockSize, m_FilePathLabel.Height);
                        dateLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        dateLabel.ForeColor = timeStampColor;
                        dateLabel.MouseEnter += new EventHandler((s, e) => MyMouseInEventHandler(blockPanel, e));
                        dateLabel.MouseLeave += new EventHandler((s, e) => MyMouseOutEventHandler(blockPanel, e));



                        blockPanel.Controls.Add(dateLabel);

                        #endregion

                        // Each row draws a 1-pixel dim grey line along its top edge while it has
                        // no border, which separates adjacent rows.
                        blockPanel.Paint += new PaintEventHandler((s, e) =>
                        {
                            Panel m_Panel = s as Panel;
                            Pen myPen = new Pen(Color.DimGray, 1);

                            if (m_Panel.BorderStyle == BorderStyle.None)
                            {
                                e.Graphics.DrawLine(myPen, 0, 0, m_Panel.Width, 0);
                            }
                        });

                        // Presses on the panel and on its text controls select the row. The
                        // exact-type comparison means LinkLabel needs its own test, and
                        // PictureBoxes are left out, so a thumbnail press opens the magnifier
                        // without changing the selection.
                        blockPanel.MouseDown += MyMouseDown;

                        foreach (Control item in blockPanel.Controls)
                        {
                            if (item.GetType() == typeof(RichTextBox))
                            {
                                item.MouseDown += MyMouseDown;
                                // A snippet that gains focus passes it on to its row panel through
                                // MyGotFocus.
                                item.GotFocus += MyGotFocus;
                            }

                            if (item.GetType() == typeof(Label))
                            {
                                item.MouseDown += MyMouseDown;
                            }

                            if (item.GetType() == typeof(LinkLabel))
                            {
                                item.MouseDown += MyMouseDown;
                            }
                        }

                        blockPanel.GotFocus += (s, e) =>
                        {

                        };

                        // Losing focus clears any border, unless the cursor is still over the row,
                        // so focus moving to one of the row's own children does not count as
                        // leaving it.
                        blockPanel.LostFocus += (s, e) =>
                        {
                            if (((Panel)s).ClientRectangle.Contains(((Panel)s).PointToClient(Cursor.Position)))
                            {
                                return;
                            }

                            if (((Panel)s).BorderStyle != System.Windows.Forms.BorderStyle.None)
                            {
                                ((Panel)s).BorderStyle = System.Windows.Forms.BorderStyle.None;
                            }
                        };

                        // As with the headers, the panel shrinks before it is added, and the cell
                        // anchor then stretches it to the table width.
                        blockPanel.Size = new Size(10, blockPanel.Height);
                        tableLayoutPanel.Controls.Add(blockPanel, 0, i);
                    }
                    // Processes pending messages after each row. The list paints progressively,
                    // thumbnail threads' Invoke calls complete, and user input is also handled
                    // while the fill is still running.
                    Application.DoEvents();
                }
            }

            // Runs after all rows exist, since the hierarchy walk reaches only controls that are
            // present at that moment.
            RegMouseWheelEvent();

            tableLayoutPanel.Invalidate(false);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            tableLayoutPanel.Padding = new Padding(0, 0, SystemInformation.VerticalScrollBarWidth, 0);
            tableLayoutPanel.Padding = new Padding(0, 0, SystemInformation.VerticalScrollBarWidth - SystemInformation.HorizontalScrollBarHeight, 0);

            #region FocusItems

            // With exactly one focus item, the row whose RandomCode matches is selected and
            // scrolled to. A row within its own height of the top scrolls the table to 0;
            // otherwise its Y becomes the scroll value, so a row at Y 900 sets Value to 900. If
            // several rows match, each is selected in turn and the last one stays.
            if (m_FocusItems != null)
            {
                if (m_FocusItems.Count == 1)
                {
                    foreach (System.Windows.Forms.Panel item in tableLayoutPanel.Controls)
                    {
                        if (item.Tag != null)
                        {
                            if (((LuData)item.Tag).RandomCode == m_FocusItems[0])
                            {
                                tableLayoutPanel.Tag = item.Tag;
                                ChangeSelectItem();

                                if (tableLayoutPanel.VerticalScroll.Visible)
                                {
                                    try
                                    {
                                        if (item.Location.Y <= item.Height)
                                        {
                                            tableLayoutPanel.VerticalScroll.Value = 0;
                                        }
                                        else
                                        {
                                            tableLayoutPanel.VerticalScroll.Value = item.Location.Y;
                                        }
                                    }
                                    catch (Exception m_Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Highlight terms from the latest DisplayTableLayout call, reused by ChangeSelectItem on
        /// every repaint.
        /// </summary>
        List<string> highlightString;

        /// <summary>
        /// Focus list kept for mode 1; in that mode, ChangeSelectItem gives rows highlight terms
        /// only while this is non-null.
        /// </summary>
        private List<string> m_KeepFocusItems;

        /// <summary>
        /// Passes focus from a child, here the snippet box, to its row panel; the sender's parent
        /// must be a Panel.
        /// </summary>
        public void MyGotFocus(object sender, EventArgs e)
        {
            ((Panel)(((Control)sender).Parent)).Focus();
        }

        public void MyMouseEnter(object sender, EventArgs e)
        {
            ((Panel)(((Control)sender).Parent)).Focus();
        }

        public void MyMouseLeave(object sender, EventArgs e)
        {
            Panel m_Panel = (Panel)(((Control)sender).Parent);
            if (m_Panel.ClientRectangle.Contains(m_Panel.PointToClient(Cursor.Position)))
            {
                return;
            }

            if (m_Panel.BorderStyle != System.Windows.Forms.BorderStyle.None)
            {
                m_Panel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
        }

        public void MyDoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Selection always happens first. A left click on the FileName link of a .melrovik file
        /// outside mode 1 raises display mode 1 (mode 0) or 2 (mode 2). Any other press raises
        /// display mode 0 with data type 0 in mode 0, and 1 in the other modes.
        /// SelectItemEventCallback must be set or this throws.
        /// </summary>
        public void MyMouseDown(object sender, MouseEventArgs e)
        {
            // A press on the row panel reads its own Tag; a press on a child reads its parent
            // row's Tag.
            if (sender is Panel)
            {
                tableLayoutPanel.Tag = ((Panel)sender).Tag;
            }
            else
            {
                tableLayoutPanel.Tag = ((Panel)(((Control)sender).Parent)).Tag;
            }
            ChangeSelectItem();

            if ((sender.GetType() == typeof(LinkLabel)) && (((LinkLabel)sender).Name == "FileName") && (viewDataMode != 1) && (e.Button == MouseButtons.Left))
            {
                if (Path.GetExtension(((LuData)tableLayoutPanel.Tag).FilePath).ToLower().Equals(".melrovik"))
                {
                    if (viewDataMode == 0)
                    {
                        SelectItemEventCallback.Invoke(e, tableLayoutPanel.Tag as LuData, 1, 0);
                    }
                    else if (viewDataMode == 2)
                    {
                        SelectItemEventCallback.Invoke(e, tableLayoutPanel.Tag as LuData, 2, 0);
                    }
                }
            }
            else
            {
                SelectItemEventCallback.Invoke(e, tableLayoutPanel.Tag as LuData, 0, viewDataMode == 0 ? 0 : 1);
            }
        }

        /// <summary>
        /// Up and Down move the selection to the nearest row above or below whose Tag is set,
        /// skipping folder headers, then repaint and report it with a null MouseEventArgs and modes
        /// 0. At the first or last such row, the selection stays where it is and is still reported.
        /// Other keys are ignored.
        /// </summary>
        public void DetectKeyDown(KeyEventArgs m_KeyEventArgs)
        {
            switch (m_KeyEventArgs.KeyCode)
            {
                case Keys.Up:
                    for (int i = 0; i < tableLayoutPanel.Controls.Count; i++)
                    {
                        if (tableLayoutPanel.Tag == tableLayoutPanel.Controls[i].Tag)
                        {
                            if (i - 1 < 0)
                            {
                                break;
                            }
                            // For example, with rows [date header, folder header, item] and the
                            // item selected, j = 1 has no Tag, so the date header at 0 becomes the
                            // selection.
                            for (int j = i - 1; j >= 0; j--)
                            {
                                if (tableLayoutPanel.Controls[j].Tag != null)
                                {
                                    tableLayoutPanel.Tag = tableLayoutPanel.Controls[j].Tag;
                                    break;
                                }
                            }

                            break;
                        }
                    }

                    ChangeSelectItem();
                    SelectItemEventCallback(null, tableLayoutPanel.Tag as LuData);
                    break;

                case Keys.Down:
                    for (int i = 0; i < tableLayoutPanel.Controls.Count; i++)
                    {
                        if (tableLayoutPanel.Tag == tableLayoutPanel.Controls[i].Tag)
                        {
                            if (i >= tableLayoutPanel.Controls.Count)
                            {
                                break;
                            }
                            for (int j = i + 1; j < tableLayoutPanel.Controls.Count; j++)
                            {
                                if (tableLayoutPanel.Controls[j].Tag != null)
                                {
                                    tableLayoutPanel.Tag = tableLayoutPanel.Controls[j].Tag;
                                    break;
                                }
                            }

                            break;
                        }
                    }

                    ChangeSelectItem();
                    SelectItemEventCallback(null, tableLayoutPanel.Tag as LuData);
                    break;
            }
        }

        /// <summary>
        /// Repaints the selection: the selected row gets selColor, other non-split rows get
        /// bgColor and other split rows their date colour. Every snippet is re-highlighted; in
        /// mode 1, rows with a null Tag get no terms.
        /// </summary>
        private void ChangeSelectItem()
        {
            // Layout is suspended while every row is recoloured and re-highlighted, then resumed
            // without an immediate layout pass.
            tableLayoutPanel.SuspendLayout();
            foreach (Panel item in tableLayoutPanel.Controls)
            {
                // Mode 1 gives terms only to tagged rows while a focus list is kept; the other
                // modes give every row the current terms. A row left with an empty list gets no
                // new highlights.
                List<string> myHighlightStr = new List<string>();
                if (viewDataMode == 1)
                {
                    if ((m_KeepFocusItems != null) && (item.Tag != null))
                    {
                        myHighlightStr = highlightString;
                    }
                }
                else
                {
                    myHighlightStr = highlightString;
                }

                // Rows match the selection by reference to the same LuData object, not by
                // comparing content.
                if (item.Tag == tableLayoutPanel.Tag)
                {
                    item.BackColor = selColor;
                }
                else
                {
                    if ((item.Tag != null) && (((LuData)item.Tag).Type != "split"))
                    {
                        if (item.BackColor != bgColor)
                        {
                            item.BackColor = bgColor;
                        }
                    }
                    else if (item.Tag != null)
                    {
                        item.BackColor = datePanelColor;
                    }
                }

                // SetHighlight also sets each snippet's background to its row's new colour, which
                // is why it runs for every row and not only the selected one.
                foreach (Control myControl in item.Controls)
                {
                    if (myControl.GetType() == typeof(RichTextBox))
                    {
                        SetHighlight(((RichTextBox)myControl), myHighlightStr, true);
                    }
                }
            }
            tableLayoutPanel.ResumeLayout(false);
        }

        /// <summary>
        /// Maps a point in a Zoom-mode box to coordinates relative to the drawn image by removing
        /// the letterbox margin. Other size modes return the point unchanged, and a box with no
        /// image gives (0, 0).
        /// </summary>
        internal static Point unScale(PictureBox pBox, Point scaledP)
        {
            if (pBox.SizeMode != PictureBoxSizeMode.Zoom)
            {
                return scaledP;
            }

            Point org_p = new Point();
            if (pBox.Image == null)
            {
                return org_p;
            }

            double w_rate = System.Convert.ToDouble(pBox.Image.Width) / System.Convert.ToDouble(pBox.ClientSize.Width);
            double h_rate = System.Convert.ToDouble(pBox.Image.Height) / System.Convert.ToDouble(pBox.ClientSize.Height);
            double get_rate = System.Math.Max(w_rate, h_rate);
            Size now_size = new Size((int)(pBox.Image.Width / get_rate), (int)(pBox.Image.Height / get_rate));
            int dist = 0;

            // For example, a 200×100 image in an 80×80 box gives rates 2.5 and 1.25 and a drawn
            // size of 80×40. The margin is (80 − 40) / 2 = 20, so Y drops by 20.
            if (w_rate >= h_rate)
            {
                dist = System.Math.Abs(pBox.ClientSize.Height - now_size.Height) / 2;
                org_p.X = scaledP.X;
                org_p.Y = scaledP.Y - dist;
            }
            else
            {
                dist = System.Math.Abs(pBox.ClientSize.Width - now_size.Width) / 2;
                org_p.X = scaledP.X - dist;
                org_p.Y = scaledP.Y;
            }

            return org_p;
        }

        /// <summary>
        /// Scales a point from unScale up to image coordinates, using the Width and Height from the
        /// box's AccessibleDescription JSON rather than the thumbnail's own size. A zero image
        /// dimension or resolution returns (0, 0).
        /// </summary>
        internal static Point ConvertToImgPT(PictureBox pBox, Point m_Point)
        {
            Point m_PositionPoint = new Point();
            MyImgDescript m_ImgDescript = JsonConvert.DeserializeObject<MyImgDescript>(pBox.AccessibleDescription);

            if ((pBox.Image.Width == 0) || (pBox.Image.Height == 0) || (pBox.Image.HorizontalResolution == 0) || (pBox.Image.VerticalResolution == 0))
            {
                return m_PositionPoint;
            }

            double w_rate = System.Convert.ToDouble(m_ImgDescript.Width) / System.Convert.ToDouble(pBox.ClientSize.Width);
            double h_rate = System.Convert.ToDouble(m_ImgDescript.Height) / System.Convert.ToDouble(pBox.ClientSize.Height);
            // For example, a described size of 2000×1000 in an 80×80 box gives rates 25 and 12.5;
            // the larger rate, 25, turns (40, 20) into (1000, 500).
            double get_rate = System.Math.Max(w_rate, h_rate);

            m_PositionPoint.X = (int)(m_Point.X * get_rate);
            m_PositionPoint.Y = (int)(m_Point.Y * get_rate);

            return m_PositionPoint;
        }

        private Image GetClipboardImage()
        {
            if (Clipboard.ContainsData("PNG"))
            {
                object tmpObj = Clipboard.GetData("PNG");
                if (tmpObj is MemoryStream)
                {
                    return Image.FromStream(tmpObj as MemoryStream);
                }
            }

            if (Clipboard.ContainsImage())
            {
                return Clipboard.GetImage();
            }
            return null;

        }

        /// <summary>
        /// Colours each occurrence of every term in the snippet, case-insensitively, and sets the
        /// box background to its row's colour. Empty and "*" terms, and a null list, add no colour;
        /// the method only adds highlights and does not remove earlier ones.
        /// </summary>
        private void SetHighlight(RichTextBox richTextBox, List<string> highlightStr, bool selItem)
        {
            if (highlightStr == null)
            {
                highlightStr = new List<string>() { "" };
            }

            richTextBox.SelectAll();
            richTextBox.BackColor = richTextBox.Parent.BackColor;

            foreach (string StrWord in highlightStr)
            {
                if ((StrWord.Equals("")) || (StrWord.Equals("*")))
                {
                    continue;
                }

                // IndexOf finds each start position, and Find then selects the match at that
                // position so the colours apply to it. Searching again from sIndex + 1 also
                // catches overlapping matches: "aa" in "aaa" is coloured at 0 and at 1.
                int sIndex = richTextBox.Text.IndexOf(StrWord, StringComparison.InvariantCultureIgnoreCase);
                while (sIndex >= 0)
                {
                    richTextBox.Find(StrWord, sIndex, richTextBox.Text.Length, RichTextBoxFinds.None);
                    richTextBox.SelectionColor = keywordColor;
                    richTextBox.SelectionBackColor = keywordBackgroundColor;

                    sIndex = richTextBox.Text.IndexOf(StrWord, sIndex + 1, StringComparison.InvariantCultureIgnoreCase);
                }
            }

            // Collapsing the selection to the start leaves no visible selection after the
            // colouring.
            richTextBox.Select(0, 0);
        }

        /// <summary>
        /// Turns on the protected DoubleBuffered property through reflection, since Control does
        /// not expose it publicly. In a Terminal Services session the control is left unchanged.
        /// </summary>
        public void SetDoubleBuffered(System.Windows.Forms.Control c)
        {
            if (SystemInformation.TerminalServerSession)
                return;

            System.Reflection.PropertyInfo aProp =
                  typeof(System.Windows.Forms.Control).GetProperty(
                        "DoubleBuffered",
                        System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.Instance);

            aProp.SetValue(c, true, null);
        }

        /// <summary>
        /// Lazily walks the control tree breadth-first, root first: the table, then each row panel,
        /// then the rows' children, then their children, such as the thumbnail badge.
        /// </summary>
        IEnumerable<Control> GetControlHierarchy(Control root)
        {
            var queue = new Queue<Control>();

            queue.Enqueue(root);

            do
            {
                var control = queue.Dequeue();

                yield return control;

                foreach (var child in control.Controls.OfType<Control>())
                    queue.Enqueue(child);

            } while (queue.Count > 0);
        }

        /// <summary>
        /// Passes the table and every descendant, each paired with the table, to
        /// MyMouseWheelRedirectorEx.Attach.
        /// </summary>
        public void RegMouseWheelEvent()
        {
            foreach (Control item in GetControlHierarchy(tableLayoutPanel))
            {
                MyMouseWheelRedirectorEx.Attach(item, tableLayoutPanel);
            }
        }

        /// <summary>
        /// Stock file icons, keyed by lowercase extension with its dot, plus the "SysFolder" badge
        /// image. It must be assigned before DisplayTableLayout builds rows for MyFileFormat files
        /// or for extensions without a thumbnail.
        /// </summary>
        public ImageList m_FileFormatImageList = null;
    }
}
