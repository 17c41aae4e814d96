/*
 * Builds and maintains a scrollable list of plugin rows inside a TableLayoutPanel. Each
 * JsonUserPluginItem becomes one fixed-height Panel in column 0, holding a check box, an icon, a
 * name label, a file-format combo box and an Edit button. DisplayTableLayout rebuilds the whole
 * list through AddData, AddItem appends one row, and DeleteItem removes the row whose Tag has a
 * matching ID and closes the gap. A format change writes the shared JsonData.UserPlugin back to
 * its file at once. Clicks on a row's panel, icon or label toggle its check box.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System;

using LibMyType;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using System.Reflection;

namespace PaperAirX
{
    /// <summary>
    /// Works on a TableLayoutPanel supplied by the caller; each row panel's Tag holds its item, and
    /// DeleteItem matches on that Tag's ID.
    /// </summary>
    class MyTableLayoutPanelRenderer2
    {
        Panel parentPanel;

        TableLayoutPanel tableLayoutPanel {get;set;}
        /// <summary>
        /// Disposes every control already in the table before use. Panel children of the listed
        /// types are disposed first, with a PictureBox's image detached first; other children go
        /// with their panel's own Dispose below.
        /// </summary>
        public MyTableLayoutPanelRenderer2(Panel parentPanel, TableLayoutPanel tableLayoutPanel)
        {
            this.tableLayoutPanel = tableLayoutPanel;
            this.parentPanel = parentPanel;
            SetDoubleBuffered(tableLayoutPanel);

            TableLayoutControlCollection ctls = tableLayoutPanel.Controls;
            for (int i = 0; i < ctls.Count; i++)
            {
                if (ctls[i] is Panel)
                {
                    foreach (var control in ctls[i].Controls)
                    {
                        if (control is PictureBox)
                        {
                            (control as PictureBox).Image = null;
                            (control as PictureBox).Dispose();
                        }
                        else if (control is LinkLabel)
                        {
                            (control as LinkLabel).Dispose();
                        }
                        else if (control is Label)
                        {
                            (control as Label).Dispose();
                        }
                        else if (control is RichTextBox)
                        {
                            (control as RichTextBox).Dispose();
                        }
                        else if (control is ComboBox)
                        {
                            (control as ComboBox).Dispose();
                        }
                    }
                }
            }

            // Runs backwards because disposing a control takes it out of the collection, which
            // would shift the indexes of a forward loop.
            for (int i = tableLayoutPanel.Controls.Count - 1; i >= 0; i--)
            {
                tableLayoutPanel.Controls[i].Dispose();
            }

            GC.Collect();
        }
        ~MyTableLayoutPanelRenderer2()
        {

        }
        /// <summary>
        /// Suspends layout, disposes and clears the old rows, then adds one row per item in list
        /// order, so item k ends up in row k. An empty list leaves an empty table.
        /// </summary>
        public void DisplayTableLayout(List<JsonUserPluginItem> Items)
        {
            tableLayoutPanel.SuspendLayout();
            tableLayoutPanel.Invalidate(true);

            for (int i = tableLayoutPanel.Controls.Count - 1; i >= 0; i--)
            {
                tableLayoutPanel.Controls[i].Dispose();
            }

            tableLayoutPanel.Controls.Clear();
            tableLayoutPanel.RowCount = 0;

            //这3行必须的
            tableLayoutPanel.AutoScroll = false;
            // Horizontal scrolling stays off while the rows are built.
            tableLayoutPanel.HorizontalScroll.Enabled = false;
            tableLayoutPanel.HorizontalScroll.Visible = false;
            tableLayoutPanel.HorizontalScroll.Maximum = 0;

            // The right padding is the vertical scroll bar width minus the horizontal scroll bar
            // height; it is zero when the two system metrics are equal.
            tableLayoutPanel.Padding = new Padding(0, 0, SystemInformation.VerticalScrollBarWidth - SystemInformation.HorizontalScrollBarHeight, 0);

            for (int i = 0; i < Items.Count; i++)
            {
                AddData(Items[i]);
            }

            //根据内容显示滚动条
            tableLayoutPanel.AutoScroll = true;

            // Layout resumes without an immediate pass, and the explicit PerformLayout then
            // arranges all new rows in one pass.
            tableLayoutPanel.Invalidate(false);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
        }

        /// <summary>
        /// Appends a row at the end of the current rows, with no layout suspension around it.
        /// </summary>
        public void AddItem(JsonUserPluginItem m_JsonUserPluginItem)
        {
            AddData(m_JsonUserPluginItem);
        }

        /// <summary>
        /// Nothing happens if no row panel's item has the given ID; only the first match is
        /// removed.
        /// </summary>
        public void DeleteItem(JsonUserPluginItem m_JsonUserPluginItem)
        {
            tableLayoutPanel.SuspendLayout();
            tableLayoutPanel.Invalidate(false);

            for (int i = 0; i < tableLayoutPanel.Controls.Count; i++)
            {
                if (tableLayoutPanel.Controls[i] is Panel && ((JsonUserPluginItem)(((Panel)tableLayoutPanel.Controls[i]).Tag)).ID == m_JsonUserPluginItem.ID)
                {
                    Panel m_Panel = (Panel)tableLayoutPanel.Controls[i];
                    tableLayoutPanel.Controls.Remove(m_Panel);
                    // Assumes the control's index equals its row, which holds while every row was
                    // added by AddData in order.
                    tableLayoutPanel.RowStyles.RemoveAt(i);
                    // The panels below move up a row, so no row stays empty and AddData's next
                    // row is free.
                    for (int k = i; k < tableLayoutPanel.Controls.Count; k++)
                    {
                        tableLayoutPanel.SetRow(tableLayoutPanel.Controls[k], k);
                    }
                    // The icon image is disposed separately from the panel.
                    foreach (var control in m_Panel.Controls)
                    {
                        if (control is PictureBox)
                        {
                            (control as PictureBox).Image.Dispose();
                        }
                    }
                    m_Panel.Dispose();
                    break;
                }
            }

            // Drops the style of any row that has no control in any column.
            for (int j = 0; j < tableLayoutPanel.RowStyles.Count; j++)
            {
                bool hasControl = false;
                for (int i = 0; i < tableLayoutPanel.ColumnCount; ++i)
                {
                    if (tableLayoutPanel.GetControlFromPosition(i, j) != null)
                    {
                        hasControl = true;
                        break;
                    }
                }

                if (hasControl == false)
                {
                    tableLayoutPanel.RowStyles.RemoveAt(j);
                }
            }

            tableLayoutPanel.Invalidate(true);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
        }

        /// <summary>
        /// Builds one row panel and places it in column 0 at row Controls.Count, right after the
        /// last row. Each call also adds one absolute 55-pixel row style, so row styles and rows
        /// grow together.
        /// </summary>
        private void AddData(JsonUserPluginItem m_JsonUserPluginItem)
        {
            int itemHeight = 55;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));


            Panel p = new Panel();
            p.Margin = new Padding(0);
            p.BorderStyle = BorderStyle.FixedSingle;
            // The panel starts as wide as the table and stretches with it through its left and
            // right anchors.
            p.Size = new Size(tableLayoutPanel.Width, itemHeight);
            p.BackColor = Color.FromArgb(30, 30, 30);
            p.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            p.Dock = DockStyle.None;
            p.Tag = m_JsonUserPluginItem;


            //cb
            int cbSize = 12;
            CheckBox m_CheckBox = new CheckBox();
            SetDoubleBuffered(m_CheckBox);
            m_CheckBox.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_CheckBox.Size = new Size(cbSize, cbSize);
            // Centred vertically: (55 - 12) / 2 = 21 with integer division.
            m_CheckBox.Location = new Point(10, (p.Height - m_CheckBox.Height) / 2);
            m_CheckBox.BackColor = Color.Transparent;
            p.Controls.Add(m_CheckBox);

            //图片
            PictureBox m_PicIcon = new PictureBox();
            SetDoubleBuffered(m_PicIcon);
            m_PicIcon.BorderStyle = BorderStyle.None;
            m_PicIcon.SizeMode = PictureBoxSizeMode.Zoom;
            m_PicIcon.Size = new Size(32, 32);
            // With the check box at x 10 and 12 wide, the icon sits at x 32, and at y (55 - 32) /
            // 2 = 11.
            m_PicIcon.Location = new Point(m_CheckBox.Right + 10, (itemHeight - m_PicIcon.Height) / 2);
            m_PicIcon.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            MyImgDescript m_MyImgDescript = new MyImgDescript();
            // Read into memory, so the icon file is not held; a missing file throws here.
            m_PicIcon.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(m_JsonUserPluginItem.PluginInfo.IconFile)));
            p.Controls.Add(m_PicIcon);


            //label name
            Label m_Label = new Label();
            m_Label.AutoSize = false;
            // x = 32 + 32 + 15 = 79; with a width of 520 the label ends at x 599, where the combo
            // box starts.
            m_Label.Location = new Point(m_PicIcon.Right + 15, 0);
            m_Label.Size = new Size(520, p.Height);
            m_Label.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_Label.BorderStyle = BorderStyle.None;
            m_Label.ForeColor = Color.White;
            m_Label.Text = String.Format("{0}  ({1})", m_JsonUserPluginItem.Name, m_JsonUserPluginItem.PluginInfo.Name);
            m_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_Label.Font = new System.Drawing.Font(SystemFonts.DefaultFont.Name, 9f, FontStyle.Regular, GraphicsUnit.Point);
            p.Controls.Add(m_Label);


            //fileformat comboBox
            ComboBox m_ComboBox = new ComboBox();
            m_ComboBox.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            // Keeps the combo box's own default height and only sets its width.
            m_ComboBox.Size = new Size(65, m_ComboBox.Height);
            m_ComboBox.Location = new Point(m_Label.Right, (p.Height - m_ComboBox.Height) / 2);
            m_ComboBox.TabIndex = 0;
            m_ComboBox.Text = m_JsonUserPluginItem.Name;
            m_ComboBox.Name = m_JsonUserPluginItem.Name;

            m_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            m_ComboBox.DroppedDown = false;
            // Lists each FileFormat value whose bits overlap the plugin's SupportedFormat mask;
            // e.g. a value 4 against a mask 5 gives 4 & 5 = 4, so it is listed. The key is the
            // numeric value as text, and the display text is the third underscore-separated part
            // of the enum name.
            var source = new BindingList<KeyValuePair<string, string>>();
            foreach (FileFormat ff in Enum.GetValues(typeof(FileFormat)))
            {
                if (((ulong)ff & m_JsonUserPluginItem.PluginInfo.SupportedFormat) > 0)
                {
                    source.Add(new KeyValuePair<string, string>(((ulong)ff).ToString(), ff.ToString().Split('_')[2]));
                }
            }
            // A fresh BindingContext lets the data source bind and SelectedValue take effect
            // before the panel is on a form.
            m_ComboBox.BindingContext = new BindingContext();
            m_ComboBox.DataSource = source;
            m_ComboBox.ValueMember = "Key";
            m_ComboBox.DisplayMember = "Value";
            // Matches the stored FileFormat string against the numeric keys; a value with no
            // matching key leaves nothing selected.
            m_ComboBox.SelectedValue = m_JsonUserPluginItem.FileFormat;
            m_ComboBox.Tag = m_JsonUserPluginItem;
            // Attached after the initial selection, so the binding above does not trigger a save.
            // It updates every item with the same ID in the shared list and rewrites the whole
            // user plugin file as indented JSON in UTF-16.
            m_ComboBox.SelectedIndexChanged += (s, e) =>
            {
                ComboBox cb = s as ComboBox;
                for (int i = 0; i < JsonData.UserPlugin.Items.Count; i++)
                {
                    if (((JsonUserPluginItem)cb.Tag).ID == JsonData.UserPlugin.Items[i].ID)
                    {
                        JsonData.UserPlugin.Items[i].FileFormat = cb.SelectedValue.ToString();
                    }
                }
                File.WriteAllText(JsonData.Config.UserPlugFile, JsonConvert.SerializeObject(JsonData.UserPlugin, Formatting.Indented), Encoding.Unicode);
            };
            p.Controls.Add(m_ComboBox);

            //button 属性设置
            var btn_Setting = new Button();
            btn_Setting.AutoSize = false;
            btn_Setting.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            btn_Setting.FlatStyle = FlatStyle.Flat;
            btn_Setting.FlatAppearance.BorderSize = 1;
            // A square of 55 - 20 = 35 pixels, placed from the right edge, leaving room for the
            // vertical scroll bar plus 20 pixels.
            btn_Setting.Size = new Size(p.Height - 20, p.Height - 20);
            btn_Setting.Location = new Point(p.Width - btn_Setting.Width - SystemInformation.VerticalScrollBarWidth - 10 - 10, (p.Height - btn_Setting.Height) / 2);
            btn_Setting.ForeColor = Color.White;
            btn_Setting.Text = "Edit";
            btn_Setting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btn_Setting.Tag = m_JsonUserPluginItem;
            // Opens the settings for the button's own item in the current language.
            btn_Setting.Click += (s, e) =>
            {
                MyPublic.PluginSetting((s as Button).Tag as JsonUserPluginItem, JsonData.Setting.LanguageID);
            };
            p.Controls.Add(btn_Setting);

            p.MouseEnter += new System.EventHandler(this.MyMouseEnter);
            p.MouseLeave += new System.EventHandler(this.MyMouseLeave);
            p.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyMouseDown);

            // Only controls whose exact type is PictureBox or Label get the row mouse handlers;
            // the check box, combo box and button keep their own behaviour.
            foreach (Control c in p.Controls)
            {
                if (c.GetType() == typeof(PictureBox))
                {
                    c.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyMouseDown);
                    c.MouseEnter += new System.EventHandler(this.MyMouseEnter);
                    c.MouseLeave += new System.EventHandler(this.MyMouseLeave);
                }
                else if (c.GetType() == typeof(Label))
                {
                    c.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyMouseDown);
                    c.MouseEnter += new System.EventHandler(this.MyMouseEnter);
                    c.MouseLeave += new System.EventHandler(this.MyMouseLeave);
                }
            }

            tableLayoutPanel.Controls.Add(p, 0, tableLayoutPanel.Controls.Count);

        }

        /// <summary>
        /// Switches on the non-public DoubleBuffered property through reflection. It does nothing
        /// in a Remote Desktop session.
        /// </summary>
        public void SetDoubleBuffered(System.Windows.Forms.Control c)
        {
            //Taxes: Remote Desktop Connection and painting 
            //http://blogs.msdn.com/oldnewthing/archive/2006/01/03/508694.aspx
            if (System.Windows.Forms.SystemInformation.TerminalServerSession)
                return;

            System.Reflection.PropertyInfo aProp = typeof(System.Windows.Forms.Control).GetProperty(
                  "DoubleBuffered",
                  System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Instance);

            aProp.SetValue(c, true, null);
        }

        /// <summary>
        /// For a child control this focuses the row panel; for the row panel itself it focuses its
        /// parent, the table.
        /// </summary>
        public void MyMouseEnter(object sender, EventArgs e)
        {
            ((Panel)(((Control)sender).Parent)).Focus();
        }

        public void MyMouseLeave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Finds the row panel (the sender, or the sender's parent), flips its first check box, and
        /// records "1" for checked or "0" for unchecked in the panel's AccessibleDescription.
        /// </summary>
        public void MyMouseDown(object sender, MouseEventArgs e)
        {
            object m_RowPanel = null;
            if (sender.GetType() == typeof(Panel))
            {
                m_RowPanel = sender;
            }
            else
            {
                m_RowPanel = ((Control)sender).Parent;
            }
            foreach (var control in ((Panel)m_RowPanel).Controls)
            {
                if (control is CheckBox)
                {
                    if (((CheckBox)control).Checked == false)
                    {
                        ((CheckBox)control).Checked = true;
                        ((Panel)m_RowPanel).AccessibleDescription = "1";
                    }
                    else
                    {
                        ((CheckBox)control).Checked = false;
                        ((Panel)m_RowPanel).AccessibleDescription = "0";
                    }
                    break;
                }
            }
        }
    }
}
