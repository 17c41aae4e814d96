/*
 * Shows one profile item as a tile that can be clicked and dragged. The tile has a picture on top,
 * a read-only text summary below, and delete and edit buttons that appear with a painted frame
 * while the pointer is over it. SetExternData fills the picture and text from a JsonProfileItem
 * and stores that item in the Tag of the panel and of each child. The mouse and drag handlers read
 * the item back from the sender's Tag, so they expect SetExternData to have run. Presses and drops
 * are reported through AddProfileEventCallback, and the two buttons report through
 * BtMenuEventCallback.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Text;
using LibMyType;
using System.Reflection;
using System.IO;

namespace PaperAirX
{
    internal class MyPanel : MyPanelShadow
    {
        /// <summary>
        /// Called with the pressed or dropped object and a button. It gets Left for a left press on
        /// an "add" tile or for any drop, and Right for a right press on any other tile. Its bool
        /// result is not read here.
        /// </summary>
        public AddProfileEvent AddProfileEventCallback;
        public delegate bool AddProfileEvent(object m_Object, MouseButtons m_MouseButtons);

        /// <summary>
        /// Called with the tile's item: 1 from the delete button and 2 from the edit button. The
        /// item is read from the button's Parent.Tag, which is this tile's Tag once SetExternData
        /// has run. It must be assigned before a button is clicked, because the click handlers do
        /// not check it for null.
        /// </summary>
        public BtMenuEvent BtMenuEventCallback;
        public delegate bool BtMenuEvent(JsonProfileItem m_JsonProfileItem, int m_Type);
        #region member variable
        private Label numLabel;
        private PictureBox pbBox;
        private RichTextBox richTextBox;
        private Button menuDeleteButton;
        private Button menuEditButton;

        private ToolTip toolTip = new ToolTip();
        /// <summary>
        /// Backing field of the painted hover frame. Only FixedSingle draws anything; None hides
        /// the frame.
        /// </summary>
        private BorderStyle m_BorderStyle = System.Windows.Forms.BorderStyle.None;
        /// <summary>
        /// Cleared just before MyMouseDown starts a drag and set by MyDragDrop. Because DoDragDrop
        /// blocks until the drag ends, MyMouseDown can tell afterwards whether a drop handler
        /// already ran.
        /// </summary>
        private bool m_Dropped;

        #endregion

        /// <summary>
        /// The hover frame, painted: under Mono a new Panel.BorderStyle remakes the window
        /// (Control.InternalBorderStyle calls RecreateHandle), and a press, a drop or a menu
        /// that meets the remade tile is lost.
        /// </summary>
        public new BorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set
            {
                m_BorderStyle = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Draws the frame after the base paint, so it lies over the background.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
            {
                // Width - 1 and Height - 1 keep the right and bottom edges of the one-pixel
                // rectangle inside the client area. On a 200 by 100 tile the frame ends at x 199
                // and y 99.
                e.Graphics.DrawRectangle(SystemPens.WindowFrame, 0, 0, Width - 1, Height - 1);
            }
        }

        #region construct destruct
        /// <summary>
        /// The image list is optional. With null, both buttons get no image through the
        /// null-conditional lookup.
        /// </summary>
        public MyPanel(ImageList m_My24ImageList = null)
        {
            toolTip.InitialDelay = 500;

            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer lets OnPaint draw the
            // frame into a buffer, so toggling the hover frame does not flicker.
            SetStyle(ControlStyles.OptimizedDoubleBuffer |
                   ControlStyles.ResizeRedraw |
                   ControlStyles.UserPaint |
                   ControlStyles.AllPaintingInWmPaint |
                   ControlStyles.SupportsTransparentBackColor, true);

            #region init
            // Goes through the new property, which only stores the value and invalidates, rather
            // than through Panel.BorderStyle.
            BorderStyle = System.Windows.Forms.BorderStyle.None;


            numLabel = new Label();
            numLabel.Size = new Size(20, 20);
            numLabel.Location = new Point(0, 0);
            // Derived from the panel's inherited font: three points larger and bold.
            numLabel.Font = new Font(Font.Name, Font.Size + 3, FontStyle.Bold);
            numLabel.TextAlign = ContentAlignment.MiddleCenter;
            numLabel.ForeColor = Color.FromArgb(30, 30, 30);
            Controls.Add(numLabel);
            // The last index moves the label to the end of the z-order, behind the others (Mono
            // rejects -1). pbBox is at 0 (front) and richTextBox at 1. The buttons sit at 2 and 3
            // behind them until MyMouseEnter brings them forward.
            Controls.SetChildIndex(numLabel, Controls.Count - 1);

            int margin = 10;//left right top margin
            pbBox = new PictureBox();
            // Layout is computed from the size the panel has at this point, and anchors carry it
            // from there. With a width of 200, the picture is 170 wide at x = (200 - 170) / 2 = 15
            // and y = 10.
            pbBox.Size = new Size(Width - margin * 3, 38);
            pbBox.Location = new Point((Width - pbBox.Size.Width) / 2, margin);
            pbBox.SizeMode = PictureBoxSizeMode.Zoom;
            pbBox.BackColor = System.Drawing.Color.Transparent;
            pbBox.Visible = true;
            pbBox.BorderStyle = BorderStyle.None;
            pbBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // After a click on the picture, MyMouseEnter shows the hover chrome again, since the
            // press path hides it. MyMouseLeave then hides the chrome only if the pointer is no
            // longer inside the tile.
            pbBox.MouseClick += (s, e) =>
            {
                MyMouseEventHandler(this, e);

                MyMouseEnter(this, e);

                MyMouseLeave(this, e);
            };
            pbBox.MouseEnter += this.MyMouseEnter;
            pbBox.MouseLeave += this.MyMouseLeave;
            Controls.Add(pbBox);
            Controls.SetChildIndex(pbBox, 0);


            richTextBox = new RichTextBox();
            richTextBox.BorderStyle = BorderStyle.None;
            // The text box fills what is left below the picture. With a 200 by 100 tile it is 170
            // by 100 - 38 - 20 = 42.
            richTextBox.Size = new Size(Width - margin * 3, Height - pbBox.Size.Height - margin * 2);
            // The top is 5 pixels closer than a full margin: 10 + 38 + 10 - 5 = 53.
            richTextBox.Location = new Point((Width - richTextBox.Width) / 2, pbBox.Location.Y + pbBox.Size.Height + margin - 5);
            richTextBox.Visible = true;
            richTextBox.ScrollBars = RichTextBoxScrollBars.None;
            richTextBox.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
            richTextBox.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            richTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            richTextBox.ReadOnly = true;
            richTextBox.TabStop = false;

            // Resetting the cursor keeps the arrow instead of the text I-beam. No capture is taken
            // here: under Mono one taken on the move that follows each release is forgotten at the
            // ungrab's crossing event while X keeps the pointer grabbed, and later presses, drops
            // and menu clicks would go to this box.
            richTextBox.MouseMove += (s, e) =>
            {
                if (richTextBox.ClientRectangle.Contains(e.Location))
                {
                    if (!richTextBox.Capture)
                    {
                        richTextBox.Cursor = Cursors.Default;
                    }
                }
                else
                {
                    richTextBox.Capture = false;
                    Cursor = Cursors.Default;
                }
            };
            // Clears any selection and hands focus to the container holding the tile (this.Parent,
            // not the panel itself), so the read-only text never keeps a caret. The panel must
            // already be parented when this fires.
            richTextBox.GotFocus += (s, e) =>
            {
                richTextBox.Select(0, 0);
                Parent.Focus();
            };
            richTextBox.MouseDown += (s, e) =>
            {
            };
            richTextBox.MouseUp += (s, e) =>
            {
                MyMouseEventHandler(this, e);
            };
            Controls.Add(richTextBox);
            Controls.SetChildIndex(richTextBox, 1);

            #region button
            // Both buttons are 22 pixels square and sit 2 pixels below the top edge.
            int buttonSize = 22;
            menuDeleteButton = new Button();
            menuDeleteButton.FlatStyle = FlatStyle.Flat;
            menuDeleteButton.FlatAppearance.BorderSize = 0;
            menuDeleteButton.FlatAppearance.BorderColor = Color.FromArgb(0, 122, 204);
            menuDeleteButton.FlatAppearance.CheckedBackColor = Color.FromArgb(0, 122, 204);
            menuDeleteButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
            menuDeleteButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
            menuDeleteButton.BackColor = Color.Transparent;
            menuDeleteButton.Image = m_My24ImageList?.Images["menu_delete.png"];
            menuDeleteButton.ImageAlign = ContentAlignment.MiddleCenter;
            menuDeleteButton.Size = new Size(buttonSize, buttonSize);
            menuDeleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Right-aligned with a 6 pixel gap. With a width of 200, the delete button is at x =
            // 200 - 22 - 6 = 172.
            menuDeleteButton.Location = new Point(this.Width - menuDeleteButton.Width - 6, 2);
            menuDeleteButton.Visible = false;
            menuDeleteButton.MouseHover += (s, e) =>
            {
                (s as Button).FlatAppearance.BorderSize = 1;
            };
            menuDeleteButton.MouseLeave += (s, e) =>
            {
                (s as Button).FlatAppearance.BorderSize = 0;
            };
            // Type 1 is sent for this button. The handler does not catch errors, so a null
            // callback or a Tag that is not a JsonProfileItem throws here.
            menuDeleteButton.Click += (s, e) =>
            {
                System.Windows.Forms.Button m_button = s as System.Windows.Forms.Button;
                BtMenuEventCallback((JsonProfileItem)m_button.Parent.Tag, 1);
            };
            // When either button loses focus, both buttons and the frame are hidden together.
            menuDeleteButton.LostFocus += (s, e) =>
            {
                menuDeleteButton.Visible = false;
                menuEditButton.Visible = false;
                BorderStyle = System.Windows.Forms.BorderStyle.None;
            };
            Controls.Add(menuDeleteButton);
            Controls.SetChildIndex(menuDeleteButton, 2);


            menuEditButton = new Button();
            menuEditButton.FlatStyle = FlatStyle.Flat;
            menuEditButton.FlatAppearance.BorderSize = 0;
            menuEditButton.FlatAppearance.BorderColor = Color.FromArgb(0, 122, 204);
            menuEditButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
            menuEditButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
            menuEditButton.FlatAppearance.CheckedBackColor = Color.FromArgb(0, 122, 204);
            menuEditButton.BackColor = Color.Transparent;
            menuEditButton.Image = m_My24ImageList?.Images["menu_edit.png"];
            menuEditButton.ImageAlign = ContentAlignment.MiddleCenter;
            menuEditButton.Size = new Size(buttonSize, buttonSize);
            menuEditButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Placed flush to the left of the delete button with no gap. With a width of 200, it
            // is at x = 200 - 22 - 22 - 6 = 150.
            menuEditButton.Location = new Point(this.Width - menuDeleteButton.Width - menuEditButton.Width - 6, 2);
            menuEditButton.Visible = false;
            menuEditButton.MouseHover += (s, e) =>
            {
                (s as Button).FlatAppearance.BorderSize = 1;
            };
            menuEditButton.MouseLeave += (s, e) =>
            {
                (s as Button).FlatAppearance.BorderSize = 0;
            };
            menuEditButton.Click += (s, e) =>
            {
                System.Windows.Forms.Button m_button = s as System.Windows.Forms.Button;
                // Type 2 is sent for this button.
                BtMenuEventCallback((JsonProfileItem)m_button.Parent.Tag, 2);
            };
            menuEditButton.LostFocus += (s, e) =>
            {
                menuDeleteButton.Visible = false;
                menuEditButton.Visible = false;
                BorderStyle = System.Windows.Forms.BorderStyle.None;
            };
            Controls.Add(menuEditButton);
            Controls.SetChildIndex(menuEditButton, 3);
            #endregion
            #endregion

            // Any data is accepted. MyDragOver always answers Move, and MyDragDrop sorts out what
            // was dropped.
            AllowDrop = true;
            DragOver += this.MyDragOver;
            DragDrop += this.MyDragDrop;
            // Mono drops only on the control under the pointer, and a press and release without
            // motion raises DragEnter but no DragOver: the children that start drags take drops.
            DragEnter += this.MyDragOver;
            foreach (Control m_Child in new Control[] { pbBox, richTextBox })
            {
                m_Child.AllowDrop = true;
                m_Child.DragEnter += MyDragOver;
                m_Child.DragOver += MyDragOver;
                m_Child.DragDrop += MyDragDrop;
            }
            // Presses on the panel and on its picture and text children all go to MyMouseDown,
            // which uses the sender's own Tag.
            MouseDown += this.MyMouseDown;
            MouseClick += MyMouseEventHandler;
            MouseEnter += MyMouseEnter;
            MouseLeave += MyMouseLeave;

            pbBox.MouseDown += MyMouseDown;
            richTextBox.MouseDown += MyMouseDown;
            pbBox.MouseEnter += MyMouseEnter;
            richTextBox.MouseEnter += MyMouseEnter;
            menuDeleteButton.MouseEnter += MyMouseEnter;
            menuEditButton.MouseEnter += MyMouseEnter;

            pbBox.MouseLeave += MyMouseLeave;
            richTextBox.MouseLeave += MyMouseLeave;
            menuDeleteButton.MouseLeave += MyMouseLeave;
            menuEditButton.MouseLeave += MyMouseLeave;

            // The panel and both content children are switched to double buffering, unless this is
            // a remote session.
            SetDoubleBuffered(this);
            SetDoubleBuffered(pbBox);
            SetDoubleBuffered(richTextBox);
        }
        ~MyPanel()
        {
        }
        /// <summary>
        /// A left press on an "add" tile reports to the callback at once. A left press on any other
        /// tile starts a move drag carrying the item. A right press on a non-add tile reports
        /// Right. Each branch first hides the hover chrome. Any exception, such as a null Tag
        /// before SetExternData, is caught and ignored.
        /// </summary>
        public void MyMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    BorderStyle = System.Windows.Forms.BorderStyle.None;
                    menuDeleteButton.Visible = false;
                    menuEditButton.Visible = false;
                    // The comparison ignores case, so "Add" and "ADD" count as an add tile. The
                    // same test appears in the right-press branch, MyMouseEnter and SetExternData.
                    if (((JsonProfileItem)(sender as Control).Tag).Type.ToLower() == "add")
                    {
                        // The wait cursor is shown only while the callback runs. If the callback
                        // throws, the catch leaves the wait cursor set.
                        Cursor = Cursors.WaitCursor;
                        AddProfileEventCallback(((JsonProfileItem)(sender as Control).Tag), MouseButtons.Left);
                        Cursor = Cursors.Default;
                        return;
                    }
                    m_Dropped = false;
                    // Mono drops nothing when the release comes before the drop target has
                    // answered the drag's first move (a click with a little motion): released on
                    // this tile, the drag is the tile's own drop.
                    if ((sender as Control).DoDragDrop((sender as Control).Tag, DragDropEffects.Move) == DragDropEffects.None && !m_Dropped && ClientRectangle.Contains(PointToClient(MousePosition)))
                    {
                        // The synthetic event carries no data, so MyDragDrop falls back to the
                        // sender's Tag. The tile's own item then reaches the callback as a Left
                        // drop.
                        MyDragDrop(sender, new DragEventArgs(null, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
                    }
                }
                catch (Exception) { }
            }
            else if (e.Button == MouseButtons.Right)
            {
                try
                {
                    BorderStyle = System.Windows.Forms.BorderStyle.None;
                    menuDeleteButton.Visible = false;
                    menuEditButton.Visible = false;
                    // An add tile ignores right presses.
                    if (((JsonProfileItem)(sender as Control).Tag).Type.ToLower() == "add")
                    {
                        return;
                    }
                    // Mono raises no MouseLeave for a control that holds the press's capture, and
                    // then no MouseEnter (no hover chrome) when the pointer comes back from the menu.
                    (sender as Control).Capture = false;
                    Cursor = Cursors.WaitCursor;
                    AddProfileEventCallback(((JsonProfileItem)(sender as Control).Tag), MouseButtons.Right);
                    Cursor = Cursors.Default;
                }
                catch (Exception) { }
            }
        }
        public void MyMouseUp(object sender, MouseEventArgs e)
        {
        }
        public void MyMouseEventHandler(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Runs as a real drop on the panel or a child, or as the synthetic drop from MyMouseDown.
        /// It sets m_Dropped first, so a drag that landed here is not reported a second time.
        /// </summary>
        public void MyDragDrop(object sender, DragEventArgs e)
        {
            m_Dropped = true;
            try
            {
                object m_Object = null;
                if (e.Data == null)
                {
                    // A drop without data is the tile's own item: Mono drops a press and release
                    // without motion so, and MyMouseDown a drag that Mono dropped nowhere.
                    m_Object = (sender as Control).Tag;
                }
                else if (e.Data.GetDataPresent(typeof(System.Windows.Forms.Button)))
                {
                    // A dropped Button is checked before a JsonProfileItem, so data carrying both
                    // is reported as the Button.
                    m_Object = (System.Windows.Forms.Button)e.Data.GetData(typeof(System.Windows.Forms.Button));
                }
                else if (e.Data.GetDataPresent(typeof(JsonProfileItem)))
                {
                    m_Object = (JsonProfileItem)e.Data.GetData(typeof(JsonProfileItem));
                }
                Cursor = Cursors.WaitCursor;
                // If the data held neither format, m_Object stays null and the callback receives
                // null.
                AddProfileEventCallback(m_Object, MouseButtons.Left);
                Cursor = Cursors.Default;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Every enter and move is answered with Move whatever the data, so each tile accepts any
        /// drop, including its own.
        /// </summary>
        public void MyDragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }
        /// <summary>
        /// The event argument is cast to MouseEventArgs, so a plain EventArgs raises
        /// InvalidCastException. Only the left button is handled.
        /// </summary>
        public void MyClick(object sender, EventArgs e)
        {
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
            {
                Cursor = Cursors.WaitCursor;
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Handles entry into the panel and into each child. For a child, the hover chrome is
        /// applied through its parent panel's Tag.
        /// </summary>
        public void MyMouseEnter(object sender, EventArgs e)
        {
            Panel m_Panel = null;
            if (sender is Panel)
            {
                m_Panel = (Panel)sender;
            }
            else
            {
                m_Panel = (Panel)((Control)sender).Parent;
            }
            // Add tiles never show the frame or the buttons.
            if (((JsonProfileItem)m_Panel.Tag).Type.ToLower() == "add")
            {
                return;
            }


            // The check avoids setting the property again, and so avoids a needless repaint, while
            // the pointer moves between children.
            if (BorderStyle != System.Windows.Forms.BorderStyle.FixedSingle)
            {
                BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
            if (!menuDeleteButton.Visible)
            {
                // Mono moves no hidden child by its anchor, so the buttons, placed from the
                // default width, are placed again from the width they show in.
                menuDeleteButton.Left = Width - menuDeleteButton.Width - 6;
                menuDeleteButton.Visible = true;
                menuDeleteButton.BringToFront();
            }
            if (!menuEditButton.Visible)
            {
                // The edit button is placed relative to the delete button's new position, so both
                // follow the current width.
                menuEditButton.Left = menuDeleteButton.Left - menuEditButton.Width;
                menuEditButton.Visible = true;
                menuEditButton.BringToFront();
            }
        }
        /// <summary>
        /// A child's MouseLeave also fires when the pointer moves onto the panel or a sibling. The
        /// chrome is hidden only when the pointer position, mapped into panel coordinates, lies
        /// outside the whole client rectangle.
        /// </summary>
        public void MyMouseLeave(object sender, EventArgs e)
        {

            Cursor = Cursors.Default;


            Point p = PointToClient(Control.MousePosition);
            bool fregion = this.ClientRectangle.Contains(p);
            if (!fregion)
            {
                BorderStyle = System.Windows.Forms.BorderStyle.None;
                menuDeleteButton.Visible = false;
                menuEditButton.Visible = false;
            }
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The image is read before the box is disposed, and then disposed separately. The
            // buttons and label are released through the Controls collection by the base Dispose.
            if (disposing && pbBox != null)
            {
                // The image is the tile's own (a copy of the thumbnail or loaded by the box).
                Image m_Image = pbBox.Image;
                pbBox.Dispose();
                m_Image?.Dispose();
            }
            if (disposing && richTextBox != null)
            {
                richTextBox.Dispose();
            }
            if (disposing)
            {
                // The ToolTip is a component outside the Controls collection, so it is released
                // here.
                toolTip.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region other
        /// <summary>
        /// Fills the tile from an item. An add tile gets only a grey picture docked over the whole
        /// panel. Any other tile gets a formatted summary and a tooltip. Both then get a picture
        /// and have the item set as Tag on the panel and every child. Appending text assumes an
        /// empty box, so this is meant to be called once per tile.
        /// </summary>
        public void SetExternData(JsonProfileItem m_JsonProfileItem)
        {
            int m_iStartIndex = -1;
            try
            {
                if (m_JsonProfileItem.Type.ToLower() == "add")
                {
                    pbBox.Dock = System.Windows.Forms.DockStyle.Fill;
                    pbBox.BackColor = System.Drawing.Color.FromArgb(217, 217, 217);
                }
                else
                {
                    string m_strName = "";
                    try
                    {
                        m_strName = m_JsonProfileItem.Name;
                        // An empty Name makes Substring throw. The catch then keeps the name as it
                        // is.
                        SizeF m_FirstCharSize = MyPublic.CalcFontSize(richTextBox, m_strName.Substring(0, 1));
                        // Allows about two lines of text. With a 170 pixel wide box and a 10 pixel
                        // first character, the limit is (170 - 10) * 2 = 320 pixels.
                        int iMaximumLength = (richTextBox.Width - (int)m_FirstCharSize.Width) * 2;
                        SizeF m_NameSize = MyPublic.CalcFontSize(richTextBox, m_strName);
                        // Removes one character at a time from the end until the measured width is
                        // within the limit.
                        while (MyPublic.CalcFontSize(richTextBox, m_strName).Width > iMaximumLength)
                        {//remove last one
                            m_strName = m_strName.Substring(0, m_strName.Length - 1);
                        }
                    }
                    catch (Exception)
                    {
                        m_strName = m_JsonProfileItem.Name;
                    }

                    richTextBox.AppendText(m_strName);
                    richTextBox.SelectionStart = 0;
                    // The selection spans the untruncated name length and starts at zero, so it
                    // covers the whole name line. It is set in a bold font one point larger and
                    // centred.
                    richTextBox.SelectionLength = m_JsonProfileItem.Name.Length;
                    richTextBox.SelectionFont = new System.Drawing.Font(Font.Name, Font.Size + 1, System.Drawing.FontStyle.Bold);
                    richTextBox.SelectionAlignment = HorizontalAlignment.Center;

                    //PaperSize
                    SizeF m_PaperTextSize = MyPublic.CalcFontSize(richTextBox, MyPublic.ConvertLanguage("PaperSize", m_JsonProfileItem.BaseSetting.PaperSize));
                    // When the paper size text fits in the box width, an extra blank line is added
                    // between the name and the details.
                    if ((int)m_PaperTextSize.Width <= richTextBox.Width)
                    {//可坐2行
                        richTextBox.AppendText(System.Environment.NewLine);
                    }
                    richTextBox.AppendText(System.Environment.NewLine);

                    //ImageMode
                    m_iStartIndex = richTextBox.TextLength;
                    // Each detail line is appended and then selected from its recorded start to
                    // the end, so its font and alignment apply to that line only.
                    richTextBox.AppendText(MyPublic.ConvertLanguage("ImageMode", m_JsonProfileItem.BaseSetting.OutputImageMode));
                    richTextBox.SelectionStart = m_iStartIndex;
                    richTextBox.SelectionLength = richTextBox.TextLength - m_iStartIndex;
                    richTextBox.SelectionFont = new System.Drawing.Font(Font.Name, Font.Size, System.Drawing.FontStyle.Regular);
                    richTextBox.SelectionAlignment = HorizontalAlignment.Left;


                    richTextBox.AppendText(System.Environment.NewLine);

                    //ImageResolution
                    m_iStartIndex = richTextBox.TextLength;
                    // The resolution is shown as stored; it is not passed through ConvertLanguage
                    // like the other fields.
                    richTextBox.AppendText(m_JsonProfileItem.BaseSetting.ImageResolution);
                    richTextBox.SelectionStart = m_iStartIndex;
                    richTextBox.SelectionLength = richTextBox.TextLength - m_iStartIndex;
                    richTextBox.SelectionFont = new System.Drawing.Font(Font.Name, Font.Size, System.Drawing.FontStyle.Regular);
                    richTextBox.SelectionAlignment = HorizontalAlignment.Left;


                    richTextBox.AppendText(System.Environment.NewLine);

                    //PaperSize
                    m_iStartIndex = richTextBox.TextLength;
                    richTextBox.AppendText(MyPublic.ConvertLanguage("PaperSize", m_JsonProfileItem.BaseSetting.PaperSize));
                    richTextBox.SelectionStart = m_iStartIndex;
                    richTextBox.SelectionLength = richTextBox.TextLength - m_iStartIndex;
                    richTextBox.SelectionFont = new System.Drawing.Font(Font.Name, Font.Size, System.Drawing.FontStyle.Regular);
                    richTextBox.SelectionAlignment = HorizontalAlignment.Left;


                    richTextBox.AppendText(System.Environment.NewLine);

                    //ScanSide
                    m_iStartIndex = richTextBox.TextLength;
                    richTextBox.AppendText(MyPublic.ConvertLanguage("ScanSide", m_JsonProfileItem.BaseSetting.ScanSide));
                    richTextBox.SelectionStart = m_iStartIndex;
                    richTextBox.SelectionLength = richTextBox.TextLength - m_iStartIndex;
                    richTextBox.SelectionFont = new System.Drawing.Font(Font.Name, Font.Size, System.Drawing.FontStyle.Regular);
                    richTextBox.SelectionAlignment = HorizontalAlignment.Left;


                    richTextBox.AppendText(System.Environment.NewLine);

                    m_iStartIndex = richTextBox.TextLength;
                    // A zero-length selection at the end sets the font for text typed or appended
                    // after it, two points larger than the base size.
                    richTextBox.SelectionStart = m_iStartIndex;
                    richTextBox.SelectionLength = richTextBox.TextLength - m_iStartIndex;
                    richTextBox.SelectionFont = new System.Drawing.Font(Font.Name, Font.Size + 2, System.Drawing.FontStyle.Regular);
                    richTextBox.SelectionAlignment = HorizontalAlignment.Left;

                    richTextBox.AppendText(System.Environment.NewLine);

                    // The tooltip repeats the visible summary without trailing blank lines and
                    // adds the output path on a last line.
                    StringBuilder m_sb = new StringBuilder();
                    m_sb.Append(richTextBox.Text.TrimEnd());
                    m_sb.Append(Environment.NewLine);
                    m_sb.Append(m_JsonProfileItem.BaseSetting.OutputPath);
                    toolTip.SetToolTip(richTextBox, m_sb.ToString());
                }
                try
                {
                    // The image file from BaseSetting is used only when the thumbnail path does
                    // not exist.
                    string m_strImage = m_JsonProfileItem.Thumbnail;
                    if (!File.Exists(m_strImage))
                    {
                        m_strImage = m_JsonProfileItem.BaseSetting.ImageFile;
                    }

                    if (File.Exists(m_JsonProfileItem.Thumbnail))
                    {
                        // The thumbnail is copied into a new Bitmap and the file-backed one is
                        // disposed. GDI+ keeps a file open while a Bitmap loaded from it is alive,
                        // so the copy lets the file be released.
                        using (var bmpTemp = new System.Drawing.Bitmap(m_JsonProfileItem.Thumbnail))
                        {
                            pbBox.Image = new System.Drawing.Bitmap(bmpTemp);
                        }
                    }
                    else
                    {
                        // Loads in the background, so the picture may appear after this method
                        // returns. Failures during the asynchronous load do not reach this catch.
                        pbBox.LoadAsync(m_strImage);
                    }
                    Invalidate();
                }
                catch (Exception) { }
                Tag = m_JsonProfileItem;
                // Each child gets the item too, because the handlers read the Tag of whichever
                // control raised the event.
                foreach (Control c in this.Controls)
                {
                    c.Tag = m_JsonProfileItem;
                }
            }
            catch (Exception) { }
            finally
            {
                // Runs even when formatting failed, so the panel's Tag is always the item passed
                // in.
                Tag = m_JsonProfileItem;
            }
        }

        #endregion

        #region Double buffer


        /// <summary>
        /// Sets the protected DoubleBuffered property through reflection, so any control can be
        /// switched, not only subclasses. In a Remote Desktop session it returns without changing
        /// anything.
        /// </summary>
        public static void SetDoubleBuffered(Control c)
        {
            //Taxes: Remote Desktop Connection and painting
            //http://blogs.msdn.com/oldnewthing/archive/2006/01/03/508694.aspx
            if (SystemInformation.TerminalServerSession)
                return;

            PropertyInfo aProp =
                  typeof(Control).GetProperty(
                        "DoubleBuffered",
                        BindingFlags.NonPublic |
                        BindingFlags.Instance);

            aProp.SetValue(c, true, null);
        }



        private const int CS_DROPSHADOW = 0x20000;
        /// <summary>
        /// Read whenever the window handle is created. The base parameters are taken afresh and the
        /// drop-shadow bit is added to the class style.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // add the drop shadow flag for automatically drawing
                // a drop shadow around the control
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CS_DROPSHADOW;
                return cp;
            }
        }
        #endregion
    }
}
