/*
 * Init prepares the file-manager form in one pass, in a fixed order. It sets the window
 * properties, leaves a 2-second timer stopped, and points a file-system watcher at the configured
 * import folder. It also picks the tab layout from m_ViewMode, serializes the user document to
 * JSON, and builds several keyed ImageLists from the image folder and from shell icons. Later
 * steps depend on earlier ones. The picture boxes, clear button, search button and hover handlers
 * read images by key from those lists, and the tree is filled from the JSON string produced just
 * before. It ends with a high-DPI adjustment and a MyPublic.SetDoubleBuffered call on each main
 * container and custom control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using Newtonsoft.Json;

namespace PaperAirX.V2
{
	public partial class FormV2_FileManager : Form
	{
		/// <summary>
		/// Must run after the designer has created the controls, because every step below writes to
		/// existing fields. It reads its paths and settings from LibMyType.JsonData, so that data
		/// must already be loaded.
		/// </summary>
		public void Init()
		{
			//在此窗体上Ime的状态
			
			
			
			
			this.ImeMode = ImeMode.Off;
			
			// The window icon comes from the embedded project resources, not from the image folder
			// used further down.
			this.Icon = Properties.Resources.PaperAirXc;
			
			// Lets the form itself receive drag-and-drop events, in addition to the tree and list
			// view enabled below.
			this.AllowDrop = true;
			
			
			
			// 2000 ms means one tick every two seconds once the timer runs. Stopping it here keeps
			// it idle until other code starts it.
			m_iScanTimer.Interval = 2000;
			//Timer相应
			m_iScanTimer.Stop();
			
			
			// The watched directory comes from the configuration. FileSystemWatcher rejects a Path
			// that does not exist, so Init fails at this point if the import folder is missing.
			m_ImportFilesWF.Path = LibMyType.JsonData.Config.ImportFiles;
			//设置监视的类型
			m_ImportFilesWF.NotifyFilter = (NotifyFilters.FileName | NotifyFilters.LastWrite);
			// "*.*" applies no extension filter, so every file in the folder is reported.
			m_ImportFilesWF.Filter = "*.*";
			//打开监控
			m_ImportFilesWF.EnableRaisingEvents = true;
			
			
			//获取系统信息
			LoadSystemInfo();
			// An empty string clears whatever the status bar showed before system info was loaded.
			SetStatusBarText("");
			
			
			
			// Mode 0 keeps every tab. Any other value first selects index 1 and then removes page
			// 0, so the kept page is already selected and becomes the new index 0.
			if(m_ViewMode == 0)
			{
				tabControl1.SelectedIndex = 0;
			}
			else if(m_ViewMode == 1)
			{
				tabControl1.SelectedIndex = 1;
				tabControl1.TabPages.RemoveAt(0);
			}
			else
			{
				tabControl1.SelectedIndex = 1;
				tabControl1.TabPages.RemoveAt(0);
			}
			
			
			// Serializing the live document gives an indented JSON string, which is loaded into
			// the tree further down. Parsing it back gives a JObject copy that can be queried and
			// edited without touching the typed object.
			userDocumentJsonStr = JsonConvert.SerializeObject(LibMyType.JsonData.UserDocument, Newtonsoft.Json.Formatting.Indented);
			userDocumentJsonObject = Newtonsoft.Json.Linq.JObject.Parse(userDocumentJsonStr);
			
			
			
			
			// tagFont keeps the form's font face at a fixed 14-point size, whatever the form font
			// size is.
			tagFont = new Font(Font.Name, 14);
			
			
			// Dpi auto-scaling sizes the layout by monitor DPI instead of by system font. The
			// fixed 1280×800 size is then centred, and MinimumSize stops the user shrinking the
			// form below 800×278.
			AutoScaleMode = AutoScaleMode.Dpi;
			ImeMode = System.Windows.Forms.ImeMode.Off;
			this.Size = new Size(1280, 800);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.MinimumSize = new System.Drawing.Size(800, 278);
			CenterToScreen();
			
			
			splitContainer1.BorderStyle = BorderStyle.None;
			splitContainer2.BorderStyle = BorderStyle.None;
			splitContainer1.IsSplitterFixed = false;
			splitContainer2.IsSplitterFixed = false;
			
			
			splitContainer1.Panel1.BackColor = Color.WhiteSmoke;
			splitContainer1.Panel2.BackColor = Color.WhiteSmoke;
			
			
			splitContainer2.Panel1.BackColor = Color.WhiteSmoke;
			splitContainer2.Panel2.BackColor = Color.WhiteSmoke;
			
			// The splitter is set at the container width minus 220, which puts Panel2 at about its
			// minimum width. For example, a 1000-pixel width gives a SplitterDistance of 780.
			splitContainer2.Panel2MinSize = 220;
			splitContainer2.SplitterDistance = splitContainer2.Width - splitContainer2.Panel2MinSize;
			
			tabPage2.BackColor = Color.WhiteSmoke;
			
			
			// FlatButtons together with a 1-pixel item height makes the tab headers effectively
			// invisible, so pages can be switched only from code.
			tabControl1.Appearance = TabAppearance.FlatButtons;
			// Hide the tabs
			tabControl1.ItemSize = new Size(0, 1);
			// Fixed size mode is what makes ItemSize apply to every header. Without it, headers
			// would size themselves to their text and show again.
			tabControl1.SizeMode = TabSizeMode.Fixed;
			
			
			// This bitmap is opened only to read its dimensions, and the using block disposes it.
			// ImageSize is set before any Add because changing it later clears the list. Every
			// image added is scaled to Home.png's size.
			using (Bitmap bmp = new Bitmap(Path.Combine(LibMyType.JsonData.Config.ImagePath, "Home.png")))
			{
				m_My16ImageList = new ImageList();
				m_My16ImageList.ColorDepth = ColorDepth.Depth32Bit;
				m_My16ImageList.ImageSize = new Size(bmp.Width, bmp.Height);//调整大小
				
				m_My16ImageList.Images.Add("Home0.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "Home0.png"))); //添加图片
				m_My16ImageList.Images.Add("Home.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "Home.png"))); //添加图片
				
				m_My16ImageList.Images.Add("Document0.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "Document0.png"))); //添加图片
				m_My16ImageList.Images.Add("Document.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "Document.png"))); //添加图片
				
			}
			
			
			// The list's size comes from menu_delete.png. Its ClearString.png entry is used later
			// to build the icon for the text box's clear button.
			using (Bitmap bmp = new Bitmap(Path.Combine(LibMyType.JsonData.Config.ImagePath, "menu_delete.png")))
			{
				m_My24ImageList = new ImageList();
				m_My24ImageList.ColorDepth = ColorDepth.Depth32Bit;
				m_My24ImageList.ImageSize = new Size(bmp.Width, bmp.Height);//调整大小
				
				m_My24ImageList.Images.Add("menu_delete.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "menu_delete.png"))); //添加图片
				m_My24ImageList.Images.Add("menu_edit.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "menu_edit.png"))); //添加图片
				
				m_My24ImageList.Images.Add("ClearString.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "ClearString.png"))); //添加图片
				
			}
			
			// These are four-state images (normal, click, hover, gray) for the setting, add and
			// delete picture boxes. All are scaled to the size of setting_normal.png.
			using (Bitmap bmp = new Bitmap(Path.Combine(LibMyType.JsonData.Config.ImagePath, "setting_normal.png")))
			{
				m_My32ImageList = new ImageList();
				m_My32ImageList.ColorDepth = ColorDepth.Depth32Bit;
				m_My32ImageList.ImageSize = new Size(bmp.Width, bmp.Height);//调整大小
				
				m_My32ImageList.Images.Add("setting_normal.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "setting_normal.png"))); //添加图片
				
				m_My32ImageList.Images.Add("setting_click.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "setting_click.png"))); //添加图片
				m_My32ImageList.Images.Add("setting_hover.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "setting_hover.png"))); //添加图片
				m_My32ImageList.Images.Add("setting_gray.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "setting_gray.png"))); //添加图片
				
				m_My32ImageList.Images.Add("add_normal.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "add_normal.png"))); //添加图片
				m_My32ImageList.Images.Add("add_click.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "add_click.png"))); //添加图片
				m_My32ImageList.Images.Add("add_hover.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "add_hover.png"))); //添加图片
				m_My32ImageList.Images.Add("add_gray.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "add_gray.png"))); //添加图片
				
				m_My32ImageList.Images.Add("delete_normal.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "delete_normal.png"))); //添加图片
				m_My32ImageList.Images.Add("delete_click.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "delete_click.png"))); //添加图片
				m_My32ImageList.Images.Add("delete_hover.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "delete_hover.png"))); //添加图片
				m_My32ImageList.Images.Add("delete_gray.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "delete_gray.png"))); //添加图片
				
			}
			
			
			
			// The list holds one image, which is later shrunk to fit the search button.
			using (Bitmap bmp = new Bitmap(Path.Combine(LibMyType.JsonData.Config.ImagePath, "Search.png")))
			{
				m_My64ImageList = new ImageList();
				m_My64ImageList.ColorDepth = ColorDepth.Depth32Bit;
				m_My64ImageList.ImageSize = new Size(bmp.Width, bmp.Height);//调整大小
				m_My64ImageList.Images.Add("Search.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "Search.png"))); //添加图片
			}
			
			// The scan and import images share one list sized from scan_normal.png. The two 90×90
			// picture box controls below take their images from it.
			using (Bitmap bmp = new Bitmap(Path.Combine(LibMyType.JsonData.Config.ImagePath, "scan_normal.png")))
			{
				m_MyScanImportImageList = new ImageList();
				m_MyScanImportImageList.ColorDepth = ColorDepth.Depth32Bit;
				m_MyScanImportImageList.ImageSize = new Size(bmp.Width, bmp.Height);//调整大小
				
				m_MyScanImportImageList.Images.Add("scan_normal.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "scan_normal.png"))); //添加图片
				m_MyScanImportImageList.Images.Add("scan_hover.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "scan_hover.png"))); //添加图片
				m_MyScanImportImageList.Images.Add("scan_click.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "scan_click.png"))); //添加图片
				m_MyScanImportImageList.Images.Add("scan_gray.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "scan_gray.png"))); //添加图片
				
				m_MyScanImportImageList.Images.Add("import_normal.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "import_normal.png"))); //添加图片
				m_MyScanImportImageList.Images.Add("import_hover.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "import_hover.png"))); //添加图片
				m_MyScanImportImageList.Images.Add("import_click.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "import_click.png"))); //添加图片
				m_MyScanImportImageList.Images.Add("import_gray.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "import_gray.png"))); //添加图片
			}
			
			// The quick-scan tile has its own list, so its images keep their own dimensions,
			// separate from the scan and import images.
			using (Bitmap bmp = new Bitmap(Path.Combine(LibMyType.JsonData.Config.ImagePath, "quickscan_normal.png")))
			{
				m_MyQuickScanImageList = new ImageList();
				m_MyQuickScanImageList.ColorDepth = ColorDepth.Depth32Bit;
				m_MyQuickScanImageList.ImageSize = new Size(bmp.Width, bmp.Height);//调整大小
				
				m_MyQuickScanImageList.Images.Add("quickscan_normal.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "quickscan_normal.png"))); //添加图片
				m_MyQuickScanImageList.Images.Add("quickscan_hover.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "quickscan_hover.png"))); //添加图片
				m_MyQuickScanImageList.Images.Add("quickscan_click.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "quickscan_click.png"))); //添加图片
				m_MyQuickScanImageList.Images.Add("quickscan_gray.png", Image.FromFile(Path.Combine(LibMyType.JsonData.Config.ImagePath, "quickscan_gray.png"))); //添加图片
			}
			
			// The shell's large icon for *.jpg sets the list size. Keys are file extensions with a
			// leading dot, plus "Logo", "SysFolder" and each plugin's File value.
			using (Bitmap bmp = OSIcon.IconReader.GetFileIcon("*.jpg", OSIcon.IconSize.Large, false).Bitmap)
			{
				m_MyFormatImageList = new ImageList();
				
				m_MyFormatImageList.ColorDepth = ColorDepth.Depth32Bit;
				m_MyFormatImageList.ImageSize = new Size(bmp.Width, bmp.Height);//调整大小
				
				// The program's own file extension is both the key and, with a "*" prefix, the
				// pattern passed to the shell for the matching icon.
				m_MyFormatImageList.Images.Add(LibFileFormat.MyFileFormat.FileExt, OSIcon.IconReader.GetFileIcon(string.Format( @"*{0}", LibFileFormat.MyFileFormat.FileExt), OSIcon.IconSize.Large, false).Bitmap); //添加图片
				// Logo.png is turned into a thumbnail at the shell icon's width and height before
				// it is added, so it fits the list.
				m_MyFormatImageList.Images.Add("Logo", MyPublic.GetThumbnailFile(bmp.Width, bmp.Height, Path.Combine(LibMyType.JsonData.Config.ImagePath, "Logo.png")));
				m_MyFormatImageList.Images.Add(".jpg", OSIcon.IconReader.GetFileIcon("*.jpg", OSIcon.IconSize.Large, false).Bitmap);
				m_MyFormatImageList.Images.Add(".docx", OSIcon.IconReader.GetFileIcon("*.docx", OSIcon.IconSize.Large, false).Bitmap);
				m_MyFormatImageList.Images.Add(".xlsx", OSIcon.IconReader.GetFileIcon("*.xlsx", OSIcon.IconSize.Large, false).Bitmap);
				m_MyFormatImageList.Images.Add(".pptx", OSIcon.IconReader.GetFileIcon("*.pptx", OSIcon.IconSize.Large, false).Bitmap);
				m_MyFormatImageList.Images.Add(".pdf", OSIcon.IconReader.GetFileIcon("*.pdf", OSIcon.IconSize.Large, false).Bitmap);
				
				// The open-folder shell icon is stored under "SysFolder", not under an extension
				// key.
				m_MyFormatImageList.Images.Add("SysFolder", OSIcon.IconReader.GetFolderIcon(OSIcon.IconSize.Large, OSIcon.FolderState.Open).Bitmap);
				
				// Each plugin's icon file becomes a thumbnail at the large-icon size, keyed by the
				// plugin's File value.
				foreach(LibMyType.JsonPluginItem pluginItem in LibMyType.JsonData.Plugins.Items)
				{
					m_MyFormatImageList.Images.Add(pluginItem.File, MyPublic.GetThumbnailFile(bmp.Width, bmp.Height,pluginItem.PluginInfo.IconFile)); //添加图片
				}
				
			}
			
			// This is the small-icon counterpart, sized from the shell's small *.jpg icon. The
			// own-format entry requests the Large icon, which the list scales down to its small
			// ImageSize.
			using (Bitmap bmp = OSIcon.IconReader.GetFileIcon("*.jpg", OSIcon.IconSize.Small, false).Bitmap)
			{
				m_MySmallFormatImageList = new ImageList();
				
				m_MySmallFormatImageList.ColorDepth = ColorDepth.Depth32Bit;
				m_MySmallFormatImageList.ImageSize = new Size(bmp.Width, bmp.Height);//调整大小
				
				m_MySmallFormatImageList.Images.Add(LibFileFormat.MyFileFormat.FileExt, OSIcon.IconReader.GetFileIcon(string.Format( @"*{0}",LibFileFormat.MyFileFormat.FileExt), OSIcon.IconSize.Large, false).Bitmap); //添加图片
				
				// FilenameExtension holds a semicolon-separated list such as "*.BMP;*.DIB;*.RLE".
				// Each entry becomes the keys ".bmp", ".dib" and ".rle", while the lowercased
				// pattern, such as "*.bmp", is what the shell is asked for.
				foreach (var encoder in ImageCodecInfo.GetImageEncoders())
				{
					foreach (string itemExt in encoder.FilenameExtension.Split(new string[1] { ";" }, StringSplitOptions.RemoveEmptyEntries))
					{
						m_MySmallFormatImageList.Images.Add(itemExt.TrimStart('*').ToLower(), OSIcon.IconReader.GetFileIcon(itemExt.ToLower(), OSIcon.IconSize.Small, false).Bitmap); //添加图片
						
					}
				}
				
				// The Office and PDF extensions are not GDI+ image encoders, so they are added by
				// hand after the encoder loop.
				m_MySmallFormatImageList.Images.Add(".docx", OSIcon.IconReader.GetFileIcon("*.docx", OSIcon.IconSize.Small, false).Bitmap);
				m_MySmallFormatImageList.Images.Add(".xlsx", OSIcon.IconReader.GetFileIcon("*.xlsx", OSIcon.IconSize.Small, false).Bitmap);
				m_MySmallFormatImageList.Images.Add(".pptx", OSIcon.IconReader.GetFileIcon("*.pptx", OSIcon.IconSize.Small, false).Bitmap);
				m_MySmallFormatImageList.Images.Add(".pdf", OSIcon.IconReader.GetFileIcon("*.pdf", OSIcon.IconSize.Small, false).Bitmap);
				
			}
			
			// A tooltip appears after the pointer rests for 500 ms and hides again after 3
			// seconds.
			toolTip.AutoPopDelay = 3000;
			toolTip.InitialDelay = 500;
			
			
			
			
			// The quick-scan tile is twice as tall as it is wide, 95×190. Its inner panel and
			// picture box fill it, and the image is drawn at its natural size with no scaling.
			pictureBoxControl3.panelBox.Dock = DockStyle.Fill;
			pictureBoxControl3.Size = new Size(95, 190);
			pictureBoxControl3.pictureBox.Dock = DockStyle.Fill;
			pictureBoxControl3.pictureBox.BorderStyle = BorderStyle.None;
			pictureBoxControl3.pictureBox.SizeMode = PictureBoxSizeMode.Normal;
			pictureBoxControl3.pictureBox.Image = m_MyQuickScanImageList.Images["quickscan_normal.png"];
			
			
			// The scan and import tiles below are configured the same way, at 90×90, using images
			// from the scan/import list.
			pictureBoxControl1.panelBox.Dock = DockStyle.Fill;
			pictureBoxControl1.Size = new Size(90, 90);
			pictureBoxControl1.pictureBox.Dock = DockStyle.Fill;
			pictureBoxControl1.pictureBox.BorderStyle = BorderStyle.None;
			pictureBoxControl1.pictureBox.SizeMode = PictureBoxSizeMode.Normal;
			pictureBoxControl1.pictureBox.Image = m_MyScanImportImageList.Images["scan_normal.png"];
			
			
			pictureBoxControl2.panelBox.Dock = DockStyle.Fill;
			pictureBoxControl2.Size = new Size(90, 90);
			pictureBoxControl2.pictureBox.Dock = DockStyle.Fill;
			pictureBoxControl2.pictureBox.BorderStyle = BorderStyle.None;
			pictureBoxControl2.pictureBox.SizeMode = PictureBoxSizeMode.Normal;
			pictureBoxControl2.pictureBox.Image = m_MyScanImportImageList.Images["import_normal.png"];
			
			
			
			// The label sits in the bottom third of the 190-pixel tile: 190/3 = 63 by integer
			// division, so y = 126 and the height is 63.
			lb0.BorderStyle = BorderStyle.None;
			lb0.Location = new System.Drawing.Point(0,pictureBoxControl3.Height/3*2);
			lb0.Size= new System.Drawing.Size(pictureBoxControl3.Width, pictureBoxControl3.Height/3);
			lb0.ForeColor = Color.Yellow;
			lb0.BackColor = Color.Transparent;
			// Setting Parent to the tile is overridden when the label is added to the inner
			// picture box's Controls below. Its final parent is the picture box, so the
			// transparent back colour shows the tile image behind it.
			lb0.Parent = pictureBoxControl3;
			lb0.TextAlign = ContentAlignment.TopCenter;
			
			lb1.BorderStyle = BorderStyle.None;
			// The label covers the middle third of the same tile, from y = 63 with a height of 63.
			lb1.Location = new System.Drawing.Point(0,pictureBoxControl3.Height/3);
			lb1.Size= new System.Drawing.Size(pictureBoxControl3.Width, pictureBoxControl3.Height/3);
			lb1.AutoSize = false;
			lb1.BackColor = Color.Transparent;
			lb1.Parent = pictureBoxControl3;
			
			pictureBoxControl3.pictureBox.Controls.Add(this.lb0);
			pictureBoxControl3.pictureBox.Controls.Add(this.lb1);
			
			
			lb2.BorderStyle = BorderStyle.None;
			// On a 90-pixel tile the label starts at 90*2/3 = 60 and is 30 pixels tall, covering
			// the bottom third.
			lb2.Location = new System.Drawing.Point(0,pictureBoxControl1.Height*2/3);
			lb2.Size= new System.Drawing.Size(pictureBoxControl1.Width, pictureBoxControl1.Height/3);
			lb2.AutoSize = false;
			lb2.BackColor = Color.Transparent;
			lb2.Parent = pictureBoxControl1;
			
			pictureBoxControl1.pictureBox.Controls.Add(this.lb2);
			
			lb3.BorderStyle = BorderStyle.None;
			lb3.Location = new System.Drawing.Point(0,pictureBoxControl2.Height*2/3);
			lb3.Size= new System.Drawing.Size(pictureBoxControl2.Width, pictureBoxControl2.Height/3);
			lb3.AutoSize = false;
			lb3.BackColor = Color.Transparent;
			lb3.Parent = pictureBoxControl2;
			
			pictureBoxControl2.pictureBox.Controls.Add(this.lb3);
			
			
			// The clear button is a square two pixels shorter than the text box and placed 5
			// pixels from its right edge. The top-right anchor keeps it there when the text box
			// widens.
			m_ClearStringBT.Size = new Size(myTextBoxControl1.textBox.Height - 2, myTextBoxControl1.textBox.Height - 2);
			m_ClearStringBT.Location = new Point(myTextBoxControl1.textBox.Width-m_ClearStringBT.Width - 5, 0);
			m_ClearStringBT.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_ClearStringBT.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			m_ClearStringBT.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			// The clear icon is shrunk to a 12×12 thumbnail. Because the button is added to the
			// text box's own Controls, it overlays the typed text and starts hidden.
			m_ClearStringBT.Image =	m_My24ImageList.Images["ClearString.png"].GetThumbnailImage(12, 12, null,IntPtr.Zero);
			m_ClearStringBT.Visible = false;
			
			myTextBoxControl1.textBox.Controls.Add(this.m_ClearStringBT);

			
			
			panel1.BackColor = Color.Transparent;
			
			// OwnerDrawAll hands all node painting to the DrawNode handler, so the line, colour
			// and indent settings below take effect only as far as that drawing code uses them.
			treeView1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
			
			treeView1.AllowDrop = true;
			treeView1.ItemHeight = 24;
			treeView1.ShowRootLines =false;
			
			treeView1.ShowPlusMinus = false;
			
			treeView1.ShowNodeToolTips = true;
			treeView1.HideSelection = false;
			treeView1.Indent = 25;
			
			treeView1.BackColor = Color.WhiteSmoke;
			treeView1.ForeColor = Color.Black;
			
			treeView1.LineColor = SystemColors.Control;
			
			treeView1.ClientSize = new Size(treeView1.ClientSize.Width, treeView1.Height);
			treeView1.ShowLines = false;
			treeView1.FullRowSelect = true;
			
			
			
			
			// The tree is cleared first so a repeated Init does not duplicate nodes. It is then
			// rebuilt from the JSON string serialized above, which must run before this line.
			treeView1.Nodes.Clear();
			MyJsonTreeViewLoader.LoadJsonToTreeView(treeView1 , userDocumentJsonStr, true);
			
			// The tree is fully expanded before the stored TreeActive entry is selected.
			treeView1.ExpandAll();
			SelectTreeview1(LibMyType.JsonData.UserDocument.TreeActive);
			
			
			// In mode 0, the table layout fills panel2 and does its own scrolling. Both take their
			// background from the active colour template, and panel2 scrolling is turned off so
			// only one scroll bar appears.
			if(m_ViewMode == 0)
			{
				dynamicTableLayoutPanel.Dock =  DockStyle.Fill;
				dynamicTableLayoutPanel.AutoScroll = true;
				dynamicTableLayoutPanel.Name = "dynamicTableLayoutPanel";
				dynamicTableLayoutPanel.BackColor =PaperAirX.MyPublic.HexToColor( LibMyType.JsonData.ActiveColorTemplate.Background);
				
				panel2.BackColor =PaperAirX.MyPublic.HexToColor( LibMyType.JsonData.ActiveColorTemplate.Background);
				panel2.Controls.Add(dynamicTableLayoutPanel);
				
				panel2.AutoScroll = false;
				
			}
			else if(m_ViewMode == 1)
			{
				
				//其他设置
				//视窗属性
				MyMouseWheelRedirector.Attach(listView1);
				// The list view shows large icons with groups and multiple selection. Values of
				// m_ViewMode other than 0 and 1 receive neither of these two setup blocks.
				listView1.View = View.LargeIcon;
				listView1.MultiSelect = true;
				listView1.ShowItemToolTips = true;
				listView1.ShowGroups = true;
				listView1.HideSelection = false;
				listView1.AllowDrop = true;
				listView1.Scrollable = true;
				listView1.BackColor = Color.White;
				listView1.ForeColor = Color.Black;
				listView1.BorderStyle = BorderStyle.FixedSingle;

			}
			
			myTextBoxControl1.MinimumSize = new Size(10, 10);
			// The text box font is one point larger than its current size, in regular style.
			myTextBoxControl1.textBox.Font = new Font(myTextBoxControl1.textBox.Font.FontFamily,  myTextBoxControl1.textBox.Font.Size + 1, System.Drawing.FontStyle.Regular);;

			// Each state uses a pair of colours. The active state reuses the hover pair, so a
			// focused box looks like a hovered one.
			myTextBoxControl1.NormalBackColor1 = Color.FromArgb(105, 175, 224);
			myTextBoxControl1.NormalBackColor2 = Color.FromArgb(214, 232, 255);
			
			myTextBoxControl1.HoverBackColor1 = Color.FromArgb(125, 195, 244);
			myTextBoxControl1.HoverBackColor2 = Color.FromArgb(214, 232, 255);
			myTextBoxControl1.ActiveBackColor1 =myTextBoxControl1.HoverBackColor1;
			myTextBoxControl1.ActiveBackColor2 =myTextBoxControl1.HoverBackColor2;
			
			button3.ImageAlign = ContentAlignment.MiddleLeft;
			button3.TextAlign = ContentAlignment.MiddleCenter;
			
			// The search icon is scaled to half the button's height. For example, a 40-pixel
			// button gets a 20×20 image, which the button left-aligns next to its centred text.
			button3.Image = m_My64ImageList.Images["Search.png"].GetThumbnailImage(button3.Height/2 , button3.Height/2, null, IntPtr.Zero);
			
			panel3.BackColor = Color.White;
			label3.BorderStyle = BorderStyle.None;
			
			panel3.BackColor = Color.White;
			// The grid acts as a two-column name/value sheet. Headers and row headers are hidden,
			// rows cannot be added, deleted or resized, and one full row is selected at a time.
			dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			dataGridView1.AllowUserToResizeColumns = false;
			dataGridView1.AllowUserToResizeRows = false;
			
			// Only the bottom cell border is drawn, so rows appear separated by single horizontal
			// lines.
			dataGridView1.AdvancedCellBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;
			dataGridView1.AdvancedCellBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
			dataGridView1.AdvancedCellBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
			dataGridView1.AdvancedCellBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;
			
			dataGridView1.AllowUserToAddRows = false;
			dataGridView1.AllowUserToDeleteRows = false;
			dataGridView1.MultiSelect = false;
			
			dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridView1.BorderStyle = BorderStyle.None;
			// EditOnEnter puts an editable cell into edit mode as soon as it is focused, so one
			// click is enough to edit a Value cell.
			dataGridView1.EditMode =DataGridViewEditMode.EditOnEnter;
			dataGridView1.RowHeadersVisible = false;
			dataGridView1.ColumnHeadersVisible = false;
			
			
			dataGridView1.BackgroundColor = Color.White;
			// Setting ColumnCount creates two text columns, which are then named "Name" and
			// "Value". Those names are the keys used for the width and read-only settings.
			dataGridView1.ColumnCount = 2;
			dataGridView1.Columns[0].Name = "Name";
			dataGridView1.Columns[1].Name = "Value";
			
			dataGridView1.Columns["Name"].Width = 80;
			dataGridView1.Columns["Name"].ReadOnly = true;
			// The values are read-only row by row (LoadInformation), all but the tag's.
			dataGridView1.Columns["Value"].ReadOnly = false;
			
			
			//备注-备注-备注-备注-备注-备注-
			//备注-备注-备注-备注-备注-备注-
			//备注-备注-备注-备注-备注-备注-
			richTextBox1.Size = new Size(dataGridView1.Width - 6, 100);
			// The rich text box is a child of the grid, 100 pixels tall at its bottom, with a
			// 3-pixel margin on each side. MaxLength caps typed input at the configured page
			// character limit.
			richTextBox1.Location = new Point(3, dataGridView1.Height - 100);
			richTextBox1.MaxLength = LibMyType.JsonData.Setting.MaxPageCharSize;
			dataGridView1.Controls.Add(richTextBox1);
			
			richTextBox1.Cursor = Cursors.Arrow;
			richTextBox1.TabStop = false;
			richTextBox1.Enabled = true;
			richTextBox1.ScrollBars = RichTextBoxScrollBars.None;
			
			richTextBox1.ReadOnly = false;
			
			// The earlier None setting is replaced here, so the box ends up with a vertical scroll
			// bar only.
			richTextBox1.ScrollBars = RichTextBoxScrollBars.Vertical;
			richTextBox1.BackColor = dataGridView1.BackColor;
			richTextBox1.BorderStyle = BorderStyle.None;
			
			
			button1.FlatStyle = FlatStyle.Flat;            // 启用Flat样式
			button1.FlatAppearance.BorderSize = 0;         // 设置边框宽度为0
			button1.BackColor = Color.FromArgb(106, 189, 120); // 设置背景色
			button1.ForeColor = Color.White; // 设置文本颜色
			button1.FlatAppearance.CheckedBackColor = Color.Gray; // 设置勾选时的背景色（需要时）
			// The button is styled green with no border and then hidden, so it appears only when
			// other code sets Visible.
			button1.Visible = false;
			
			
			panel4.BackColor = Color.White;
			label2.BorderStyle =BorderStyle.None;
			
			label2.ForeColor = Color.Black;
			// With wrapping off and a top-down direction, the panel stacks its children in one
			// column and scrolls vertically. AddPlugin runs after these layout settings are in
			// place.
			flowLayoutPanel1.AutoScroll = true;
			flowLayoutPanel1.WrapContents = false;
			
			flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
			
			AddPlugin();
			
			
			
			// Both section headers use the form's font face and size in bold.
			label2.Font = new System.Drawing.Font(Font.Name, this.Font.Size, System.Drawing.FontStyle.Bold);
			label3.Font = new System.Drawing.Font(Font.Name, this.Font.Size, System.Drawing.FontStyle.Bold);
			
			
			pictureBox4.Image = m_My32ImageList.Images["setting_normal.png"];
			
			// The handlers look up images by key on every event, so the 32-pixel list must stay
			// alive. After MouseUp the normal image shows even if the pointer is still over the
			// box, until the next MouseEnter.
			pictureBox4.MouseEnter += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["setting_hover.png"];; };
			pictureBox4.MouseLeave += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["setting_normal.png"];; };
			
			pictureBox4.MouseDown += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["setting_click.png"];; };
			pictureBox4.MouseUp += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["setting_normal.png"];; };
			
			pictureBox5.Image = m_My32ImageList.Images["add_normal.png"];
			
			pictureBox5.MouseEnter += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["add_hover.png"];; };
			pictureBox5.MouseLeave += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["add_normal.png"];; };
			
			pictureBox5.MouseDown += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["add_click.png"];; };
			pictureBox5.MouseUp += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["add_normal.png"];; };
			
			
			pictureBox6.Image = m_My32ImageList.Images["delete_normal.png"];
			
			pictureBox6.MouseEnter += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["delete_hover.png"];; };
			pictureBox6.MouseLeave += (s, e) => { (s as PictureBox).Image = m_My32ImageList.Images["delete_normal.png"];; };
			
			pictureBox6.MouseDown += (s, e) => { (s as PictureBox).Image =  m_My32ImageList.Images["delete_click.png"];; };
			pictureBox6.MouseUp += (s, e) => { (s as PictureBox).Image =  m_My32ImageList.Images["delete_normal.png"];; };
			
			// Runs once with null, after the grid columns and the rich text box have been set up.
			LoadInformation(null);
			
			
			// 120 DPI corresponds to 125% Windows scaling, while 96 is 100%. Monitors at 125% or
			// higher get the extra layout adjustment.
			if(LibMyType.JsonData.SystemInfo.MonitorDPI >= 120)
			{
				DesignMonitorDPI120();
			}
			
			
			
			
			
			// These calls come last, once every container and custom control below has its final
			// parent, size and settings.
			MyPublic.SetDoubleBuffered(panel1);
			
			MyPublic.SetDoubleBuffered(splitContainer1);
			MyPublic.SetDoubleBuffered(splitContainer2);
			MyPublic.SetDoubleBuffered(splitContainer1.Panel1);
			MyPublic.SetDoubleBuffered(splitContainer1.Panel2);
			MyPublic.SetDoubleBuffered(splitContainer2.Panel1);
			MyPublic.SetDoubleBuffered(splitContainer2.Panel2);
			
			
			MyPublic.SetDoubleBuffered(tabControl1);
			MyPublic.SetDoubleBuffered(panel2);
			
			MyPublic.SetDoubleBuffered(treeView1);
			
			
			
			MyPublic.SetDoubleBuffered(tabPage2);
			MyPublic.SetDoubleBuffered(listView1);
			
			
			MyPublic.SetDoubleBuffered(dataGridView1);
			
			
			
			MyPublic.SetDoubleBuffered(panel4);
			MyPublic.SetDoubleBuffered(flowLayoutPanel1);
			
			
			
			MyPublic.SetDoubleBuffered(pictureBoxControl1);
			MyPublic.SetDoubleBuffered(pictureBoxControl2);
			MyPublic.SetDoubleBuffered(pictureBoxControl3);
			MyPublic.SetDoubleBuffered(myTextBoxControl1);
			
		}
	}
}
