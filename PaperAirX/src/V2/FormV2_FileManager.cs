/*
 * Builds the file-manager window as one part of a partial form class: it reacts to window messages
 * from other processes and from the system, edits a JSON item tree, and paints tree nodes and
 * rounded shapes. The constructor calls InitializeComponent, MyDelegateEvent, Init and
 * LoadLanguage in that order, and may first arm a timer that holds back
 * FormV2_FileManager_Load_Thread until Ctrl is released. WndProc turns the custom RWID message
 * into exit, restart, window activation or a button-started scan. TreeDir_DrawNode and NodeBounds
 * share the tree view, the 16-pixel image list and tagFont.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.Drawing.Drawing2D;
using PaperAirX.Common;
using LibWin32;
using MyControlLib;
using ScanizerUI;
using LibScanner;
using System.Reflection;
using System.Linq;

namespace PaperAirX.V2
{
    public partial class FormV2_FileManager : Form
    {
        /// <summary>
        /// Set when Ctrl is down as the form is built; the timer clears it just before the deferred
        /// load runs, so that load starts once.
        /// </summary>
        bool m_HoldLoad = false;
        bool m_LoadFormFinish = false;
        bool m_ScannerLoading = false;
        /// <summary>
        /// Polls the Ctrl key once a second; it is started only from the constructor and stopped as
        /// soon as Ctrl is seen released.
        /// </summary>
        private System.Windows.Forms.Timer m_HoldLoadTimer = new System.Windows.Forms.Timer();
        private LibScanner.Scanner m_Scanner = new LibScanner.Scanner();
        TableLayoutPanel dynamicTableLayoutPanel = new TableLayoutPanel();
        private System.Windows.Forms.ImageList m_My16ImageList = null;
        private System.Windows.Forms.ImageList m_My24ImageList = null;
        private System.Windows.Forms.ImageList m_My32ImageList = null;
        private System.Windows.Forms.ImageList m_My64ImageList = null;
        private System.Windows.Forms.ImageList m_MyScanImportImageList = null;
        private System.Windows.Forms.ImageList m_MyQuickScanImageList = null;
        private System.Windows.Forms.ImageList m_MyFormatImageList = null;
        private System.Windows.Forms.ImageList m_MySmallFormatImageList = null;

        private MyTableLayoutPanelRenderer tlpr = null;
        string m_KeepQueryString = "";
        List<string> m_KeepQueryStringList = new List<string>();
        List<string> m_TokenQueryStringOriginal = new List<string>();
        List<string> m_TokenQueryString = new List<string>();
        PaperAirX.Common.MyFloatLabel lb0 = new PaperAirX.Common.MyFloatLabel();
        PaperAirX.Common.MyFloatLabel lb1 = new PaperAirX.Common.MyFloatLabel();
        PaperAirX.Common.MyFloatLabel lb2 = new PaperAirX.Common.MyFloatLabel();
        PaperAirX.Common.MyFloatLabel lb3 = new PaperAirX.Common.MyFloatLabel();
        System.Windows.Forms.Button m_ClearStringBT = new System.Windows.Forms.Button();

        /// <summary>
        /// Font that NodeBounds measures Tag text with; it has no initializer, so it must be
        /// assigned before NodeBounds meets a node that has a Tag.
        /// </summary>
        private Font tagFont;


        private JObject userDocumentJsonObject = null;
        private string userDocumentJsonStr = "";

        bool flagWriteLCD = false;

        private Bitmap m_DropBM = null;
        private FormV2_JsonTree m_FormV2_JsonTree = null;

        FormV2_OrgImg m_FormV2_OrgImg = new FormV2_OrgImg();
        readonly int m_FormV2_OrgImgWidth = 440;

        System.Windows.Forms.PictureBox m_OrgImgPB = new System.Windows.Forms.PictureBox();
        // The selected items when a press on one of them may begin a drag.
        ListViewItem[] m_DragItems = null;

        System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();

        /// <summary>
        /// Fill and border for a selected node in TreeDir_DrawNode; the focused and unfocused pairs
        /// hold the same values, so focus does not change how a selected node looks.
        /// </summary>
        Color FocusedBackgroundColor = Color.FromArgb(230, 240, 250);
        Color FocusedPenColor = Color.FromArgb(198, 192, 202);
        Color UnfocusedBackgroundColor = Color.FromArgb(230, 240, 250);
        Color UnfocusedPenColor = Color.FromArgb(198, 192, 202);
        readonly int m_ViewMode = 1;


        System.Windows.Forms.Timer m_iScanTimer = new System.Windows.Forms.Timer();
        List<string> m_iScanFiles = new List<string>();
        FileSystemWatcher m_ImportFilesWF = new FileSystemWatcher();

        System.Windows.Forms.ImageList listviewImageList = null;
        Thread listviewThread = null;
        public FormV2_ProgressInfoEvent m_FormV2_ProgressInfoEvent = null;
        FormV2_ProgressInfo m_FormV2_ProgressInfoEx = null;
        public FormV2_ProgressInfoCancelEvent m_FormV2_ProgressInfoCancelEvent = null;
        readonly int m_ListviewThreadBufferSize = 50;
        readonly int m_ListviewReadBlockSize = 50;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private ScanizerUI.MyTabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel2;
        private PaperAirX.Common.MyListView listView1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private MyControlLib.pictureBoxControl pictureBoxControl1;
        private MyControlLib.pictureBoxControl pictureBoxControl2;
        private MyControlLib.pictureBoxControl pictureBoxControl3;
        private MyControlLib.MyTextBoxControl myTextBoxControl1;

        public FormV2_FileManager()
        {
            // Lines marked <= and => log entry and exit, and <- and -> bracket each called step,
            // so the log shows which step was last reached.
            LibMyType.LogWriter.LogWrite($"<= {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");

            // === Prepare HoldLoadFile Timer
            // The keyboard itself is asked: Ctrl may have gone down before this process had a window.
            if (LibWin32.MyWin32API.GetAsyncKeyState((int)Keys.ControlKey) < 0)
            {
                // The timer is armed only in this branch; when Ctrl is up at construction it never
                // ticks.
                m_HoldLoad = true;
                m_HoldLoadTimer.Interval = 1000;
                m_HoldLoadTimer.Tick += (s, e) =>
                {
                    // A value of zero or more means Ctrl is up. The flag is cleared and the timer
                    // stopped before the load starts, so a later tick cannot start it a second
                    // time.
                    if (m_HoldLoad && LibWin32.MyWin32API.GetAsyncKeyState((int)Keys.ControlKey) >= 0)
                    {
                        m_HoldLoad = false;
                        m_HoldLoadTimer.Stop();
                        FormV2_FileManager_Load_Thread();
                    }
                };
                m_HoldLoadTimer.Start();
            }
            LibMyType.LogWriter.LogWrite("<- InitializeComponent()");
            // The tick handler is attached before the controls exist. A Windows Forms timer ticks
            // only through this thread's message loop, so no tick can run before the constructor
            // has finished.
            InitializeComponent();
            LibMyType.LogWriter.LogWrite("-> InitializeComponent()");
            LibMyType.LogWriter.LogWrite("<- MyDelegateEvent()");
            MyDelegateEvent();
            LibMyType.LogWriter.LogWrite("-> MyDelegateEvent()");
            LibMyType.LogWriter.LogWrite("<- Init()");
            Init();
            LibMyType.LogWriter.LogWrite("-> Init()");
            LibMyType.LogWriter.LogWrite("<- LoadLanguage()");
            LoadLanguage();
            LibMyType.LogWriter.LogWrite("-> LoadLanguage()");
            LibMyType.LogWriter.LogWrite($"=> {System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}");
        }

        protected override void WndProc(ref Message m)
        {
            // Custom message from other processes. WParam is either the command code 9527 or a
            // device number, and LParam is the command or the button number. The message is fully
            // handled here and returns without reaching base.WndProc.
            if (m.Msg == (int)LibMyType.JsonData.Event.RWID)
            {
                if (int.Parse(m.WParam.ToString()) == 9527)
                {
                    // LParam 1 exits the application and 2 restarts it through MyPublic.RestartAP;
                    // any other value does nothing.
                    if (int.Parse(m.LParam.ToString()) == 1)
                    {
                        Application.Exit();
                    }
                    else if (int.Parse(m.LParam.ToString()) == 2)
                    {
                        MyPublic.RestartAP();
                    }
                }
                else
                {
                    string modelName;
                    string modelSN;
                    int buttonNumber = -1;

                    // Any other WParam is used as a device index and resolved to the model name
                    // and serial number that go with the button.
                    modelName = MyPublic.GetModelName(int.Parse(m.WParam.ToString()));
                    modelSN = MyPublic.GetDeviceSnEx2(int.Parse(m.WParam.ToString()));
                    buttonNumber = int.Parse(m.LParam.ToString());
                    // Button 0 only brings this window to the front. The process first allows
                    // foreground changes for itself, then takes the foreground and shows the
                    // window with SW_SHOWNORMAL (1).
                    if (buttonNumber == 0)
                    {
                        MyWin32API.AllowSetForegroundWindow((uint)Process.GetCurrentProcess().Id);
                        MyWin32API.SetForegroundWindow(this.Handle);
                        MyWin32API.ShowWindow(this.Handle, 1);
                    }
                    else
                    {
                        LibMyType.LogWriter.LogWrite($"(Event)Model Name: {modelName}");
                        LibMyType.LogWriter.LogWrite($"(Event)Model SN: {modelSN}");
                        LibMyType.LogWriter.LogWrite($"(Event)Button Number: {buttonNumber.ToString()}");
                        // Any nonzero button, negative ones included, is logged and starts a scan
                        // with the model, serial and button number.
                        LibMyType.LogWriter.LogWrite($"<- StartStiScan()");
                        StartStiScan(modelName, modelSN, buttonNumber);
                        LibMyType.LogWriter.LogWrite($"-> StartStiScan()");
                    }
                }
                return;
            }

            // A session-end query, the end of a session and a suspend notice each close the form.
            // The message then still goes on to base.WndProc.
            switch (m.Msg)
            {
                case 0x0011: //WM_QUERYENDSESSION
                    Close();
                    break;
                case 0x0016: //WM_ENDSESSION
                    Close();
                    break;
                case 0x218:   //WM_POWERBROADCAST
                    {
                        if ((int)m.WParam == 0x0004)  //PBT_APMSUSPEND
                        {
                            Close();
                        }
                    }
                    break;
                default:
                    break;
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Inserts m_JObject or, when m_JObject is null, removes the token at itemPath, in a tree
        /// where each node keeps its children in an "Items" array. itemPath is a JToken.Path such
        /// as "Items[0].Items[2]", meaning the third child of the first top-level item. The method
        /// returns true once one change is made, and false if nothing matched or any exception was
        /// thrown.
        /// </summary>
        bool LoopJsonItems(dynamic parent, string itemPath, JObject m_JObject)
        {
            try
            {
                // A missing "Items" property gives null and fails the pattern, so the method
                // returns false. A value that is not an array makes the cast throw, and the catch
                // turns that into false.
                if ((JArray)parent["Items"] is JArray items)
                {
                    // An empty path with an object appends the object at the top level of parent.
                    if (itemPath == "" && m_JObject != null)
                    {
                        items.Add(m_JObject);
                        return true;
                    }

                    // For a removal, a direct child whose path equals itemPath is removed and the
                    // method returns at once, so the loop never goes on over the changed array.
                    if (items.Count > 0 && m_JObject == null)
                    {
                        foreach (JToken item in items)
                        {
                            if (item.Path == itemPath)
                            {
                                items.Remove(item);
                                return true;
                            }
                        }
                    }
                    foreach (var item in parent["Items"])
                    {
                        string itemName = (string)item["Name"];
                        JObject jObject = (JObject)item;
                        JArray subItems = (JArray)item["Items"];
                        // IndexOf(...) == 0 is a textual prefix test, so only nodes whose path
                        // starts the target path are searched. "Items[1]" also matches a target
                        // under "Items[12]"; such a branch finds nothing and the loop moves on.
                        if (itemPath.IndexOf(jObject.Path) == 0)
                        {
                            if (m_JObject == null && subItems.Count > 0)
                            {
                                foreach (JToken jt in subItems)
                                {
                                    if (jt.Path == itemPath)
                                    {
                                        subItems.Remove(jt);
                                        return true;

                                    }
                                }
                            }
                            // When the node itself is the target, the new object becomes its last
                            // child.
                            if (jObject.Path == itemPath)
                            {
                                subItems.Add(m_JObject);
                                return true;
                            }

                            if (subItems.Count > 0 && subItems != null)
                            {
                                // The recursion carries the same path down, and the first branch
                                // that reports a change ends the whole search.
                                if (LoopJsonItems(jObject, itemPath, m_JObject))
                                {
                                    return true;
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        private Rectangle NodeBounds(TreeNode node)
        {
            // Set the return value to the normal node bounds.
            Rectangle bounds = node.Bounds;
            if (node.Tag != null)
            {
                // Retrieve a Graphics object from the TreeView handle
                // and use it to calculate the display width of the tag.
                Graphics g = treeView1.CreateGraphics();
                // The 6 extra pixels pad the measured tag text; the Graphics comes from the tree
                // view so the measurement matches its surface.
                int tagWidth = (int)g.MeasureString(node.Tag.ToString(), tagFont).Width + 6;

                // Adjust the node bounds using the calculated value.
                bounds.Offset(tagWidth / 2, 0);
                // Offsetting by half and then inflating by half on both sides keeps the left edge
                // and widens the box. With X 10, width 50 and tagWidth 21, the offset gives X 20
                // and inflating by 10 gives X 10, width 70. An odd tagWidth loses one pixel to
                // integer halving.
                bounds = Rectangle.Inflate(bounds, tagWidth / 2, 0);
                g.Dispose();
            }

            return bounds;
        }
        /// <summary>
        /// Owner-draws one node: a highlight box when it is selected, an icon chosen by level and
        /// expansion state, and the label. Each part is placed from leftMargin, which is the left
        /// edge of the bounds plus one indent per level.
        /// </summary>
        private void TreeDir_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            int indent = (sender as System.Windows.Forms.TreeView).Indent;
            int leftMargin = e.Bounds.Left + e.Node.Level * indent;

            Graphics graphics = e.Graphics;
            System.Drawing.Brush brush;
            System.Drawing.Pen pen;

            // Default drawing is turned off before the size check, so a node with zero height or
            // width draws nothing at all.
            e.DrawDefault = false;
            if (e.Bounds.Height < 1 || e.Bounds.Width < 1) return;

            if (e.Node.IsSelected)
            {
                if (e.Node.TreeView.Focused)
                {
                    brush = new SolidBrush(FocusedBackgroundColor);
                    pen = new Pen(FocusedPenColor);
                }
                else
                {
                    brush = new SolidBrush(UnfocusedBackgroundColor);
                    pen = new Pen(UnfocusedPenColor);
                }
                // The highlight is inset 2 pixels at top and bottom, and drawn one pixel narrower
                // so the border's right edge stays inside the bounds.
                graphics.FillRectangle(brush, new RectangleF(e.Bounds.X, e.Bounds.Y + 2, e.Bounds.Width - 1, e.Bounds.Height - 4));
                graphics.DrawRectangle(pen, new Rectangle(e.Bounds.X, e.Bounds.Y + 2, e.Bounds.Width - 1, e.Bounds.Height - 4));
                // A new brush and pen are made for each selected node and disposed here, because
                // GDI+ objects hold native handles.
                brush.Dispose();
                pen.Dispose();

            }

            // Level 0 uses the Home icons and deeper levels use the Document icons. The plain name
            // is used when the node is expanded or has no children, and the name ending in 0 when
            // it is collapsed with children.
            if (e.Node.Level == 0) // Root
            {
                if (e.Node.IsExpanded || e.Node.FirstNode == null)
                {
                    graphics.DrawImage(m_My16ImageList.Images["Home.png"], leftMargin + 2, e.Bounds.Top + 4);
                }
                else
                {
                    graphics.DrawImage(m_My16ImageList.Images["Home0.png"], leftMargin + 2, e.Bounds.Top + 4);
                }
            }
            else
            {
                if (e.Node.IsExpanded || e.Node.FirstNode == null)
                {
                    graphics.DrawImage(m_My16ImageList.Images["Document.png"], leftMargin + 2, e.Bounds.Top + 4);
                }
                else
                {
                    graphics.DrawImage(m_My16ImageList.Images["Document0.png"], leftMargin + 2, e.Bounds.Top + 4);
                }
            }

            // The text starts 24 pixels in, clear of the icon at +2, and is centred vertically.
            // The cast truncates the spare height before integer halving: for a height of 24 and a
            // text height of 17.5, (int)6.5 is 6, halved to 3, plus 1, so the text is drawn at Top
            // + 4.
            SizeF textSize = graphics.MeasureString(e.Node.Text, (sender as System.Windows.Forms.TreeView).Font);
            TextRenderer.DrawText(graphics, e.Node.Text, (sender as System.Windows.Forms.TreeView).Font, new System.Drawing.Point(leftMargin + 24, e.Bounds.Top + (int)(e.Bounds.Height - textSize.Height) / 2 + 1), (sender as TreeView).ForeColor);

        }
        /// <summary>
        /// Unpacks the rectangle into the overload that builds the path.
        /// </summary>
        public GraphicsPath GetRoundRectPath(RectangleF rect, float radius)
        {
            return GetRoundRectPath(rect.X, rect.Y, rect.Width, rect.Height, radius);
        }

        /// <summary>
        /// Traces the outline clockwise from the top edge. Each corner is a 90-degree arc in a box
        /// 2*radius on a side, starting at 270, 0, 90 and 180 degrees for the top-right,
        /// bottom-right, bottom-left and top-left corners. GraphicsPath joins each segment to the
        /// end of the one before, and CloseFigure links the last arc back to the start. The corners
        /// fit only while 2*radius is no more than the width and the height.
        /// </summary>
        public GraphicsPath GetRoundRectPath(float X, float Y, float width, float height, float radius)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddLine(X + radius, Y, X + width - radius * 2, Y);//1
            gp.AddArc(X + width - radius * 2, Y, radius * 2, radius * 2, 270, 90);//2
            gp.AddLine(X + width, Y + radius, X + width, Y + height - radius * 2);//3
            gp.AddArc(X + width - radius * 2, Y + height - radius * 2, radius * 2, radius * 2, 0, 90);//4
            gp.AddLine(X + width - radius * 2, Y + height, X + radius, Y + height);//5
            gp.AddArc(X, Y + height - radius * 2, radius * 2, radius * 2, 90, 90);//6
            gp.AddLine(X, Y + height - radius * 2, X, Y + radius);//7
            gp.AddArc(X, Y, radius * 2, radius * 2, 180, 90);//8
            gp.CloseFigure();//1~8
            return gp;
        }
    }
}
