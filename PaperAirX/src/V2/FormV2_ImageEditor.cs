/*
 * Lets a user view one page of an indexed JPEG or PDF, rotate it, undo rotations, zoom, pan and
 * measure a rectangle, then writes the result back and refreshes the index when the window closes.
 * Load copies or renders the page into a temp folder, and each rotation saves a new PNG there, so
 * m_ImageHistory holds file paths with the newest first and the starting copy last. m_MemBitmap is
 * the full-size current page and m_ViewBitmap is what the picture box shows, either a clone or a
 * scaled thumbnail. Loading and undo run on worker threads and hand their bitmaps back through
 * Invoke. On close, an edited page is converted to JPEG, then either replaces the JPEG file or is
 * spliced into the PDF with fresh OCR text, and the temp folder is emptied.
 */
namespace PaperAirX.V2 {
	/// <summary>
	/// The caller sets m_LuData, and for a PDF m_ImageNumber, before the form is shown, since the
	/// Load handler reads both and the close path writes back to the same file and page.
	/// </summary>
	public class FormV2_ImageEditor : System.Windows.Forms.Form {
		public string m_OcrLang = "";
		/// <summary>
		/// Index record of the file being edited; the extension of its FilePath picks JPEG or PDF
		/// handling, and its OcrLang picks the OCR language for a PDF page.
		/// </summary>
		public LibLucene.LuData m_LuData;
		/// <summary>
		/// Page number used for the PDF render on load, for the PDFInsertPage position and the
		/// Page[...] search on close; the thumbnail is rebuilt only when it is 1.
		/// </summary>
		public int m_ImageNumber = -1;
		/// <summary>
		/// Temp file paths, newest first. Undo never removes the last entry, the starting copy, so
		/// a Count above 1 means at least one rotation is kept.
		/// </summary>
		private System.Collections.Generic.List<string> m_ImageHistory = new System.Collections.Generic.List<string> ();
		private System.Drawing.Size m_RawMaxPaperSize;
		/// <summary>
		/// Zoom percentage for the AutoSize view, kept between 20 and 300 in steps of 20 by the
		/// zoom buttons and set back to 100 by the rotations, a successful undo and each view
		/// change; CalcRealRect also divides by it.
		/// </summary>
		private int m_ImageRatio = 100;
		private System.Drawing.Bitmap m_MemBitmap;
		private System.Drawing.Bitmap m_ViewBitmap;
		/// <summary>
		/// 0 is the pan mode set by button1 and 1 is the rectangle mode set by button2; every mouse
		/// handler on the picture box branches on it.
		/// </summary>
		private int m_MouseStatus;
		/// <summary>
		/// Rubber-band helper created on the first switch to rectangle mode and dropped by button1,
		/// which is why each handler checks it for null.
		/// </summary>
		private MyCcsGo MyCG;
		/// <summary>
		/// Pointer position in picture-box coordinates at the start of a left-button drag; it is
		/// the anchor for panning.
		/// </summary>
		private System.Drawing.Point m_StartPos;
		/// <summary>
		/// Built in Init and used by Load to render the PDF page; ProcessFile builds its own
		/// instance.
		/// </summary>
		private LibCSDK.MyCSDK m_MyCSDK;
		private System.ComponentModel.IContainer components;
		private MyPanelShadow panel2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Button button9;
		public FormV2_ImageEditor () {
			// Controls must exist before MyDelegateEvent attaches handlers and before Init
			// restyles them, so InitializeComponent comes first.
			InitializeComponent ();
			MyDelegateEvent ();
			Init ();
			LoadLanguage ();
		}
		/// <summary>
		/// Toolbar mapping as wired here: button1 pan, button2 rectangle, button8 fit page, button9
		/// actual size, button3 and button4 zoom out and in, button5 and button6 rotation, button7
		/// undo.
		/// </summary>
		private void MyDelegateEvent () {
			this.FormClosing += (object s, System.Windows.Forms.FormClosingEventArgs e) => {
				try {
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					// Only when a rotation has been kept is the user asked to save; declining
					// still clears the temp folder and lets the window close.
					if (m_ImageHistory.Count > 1) {
						if (System.Windows.Forms.MessageBox.Show (MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Save Image?"), LibMyType.JsonData.Config.ApName, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
							ProcessFile ();
						}
					}
					// The temp folder is cleared only after ProcessFile, because saving reads
					// m_ImageHistory[0] and writes its scratch files into this folder.
					MyPublic.CleanupDirectory (LibMyType.JsonData.Config.TempImageEditor);
				} catch (System.Exception ex) {
					this.Cursor = System.Windows.Forms.Cursors.Default;
					// A failed save is shown and the window stays open with its edits and temp
					// files; the next close asks again.
					System.Windows.Forms.MessageBox.Show (ex.Message, LibMyType.JsonData.Config.ApName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					e.Cancel = true;
				}
			};
			this.button9.Click += (object s, System.EventArgs e) => {
				// Clicking the mode already shown is skipped, because ViewMode would reset the
				// zoom and the scroll position.
				if (this.pictureBox1.SizeMode != System.Windows.Forms.PictureBoxSizeMode.AutoSize) {
					ViewMode (System.Windows.Forms.PictureBoxSizeMode.AutoSize);
				}
			};
			this.button8.Click += (object s, System.EventArgs e) => {
				if (this.pictureBox1.SizeMode != System.Windows.Forms.PictureBoxSizeMode.Zoom) {
					ViewMode (System.Windows.Forms.PictureBoxSizeMode.Zoom);
				}
			};
			this.button7.Click += (object s, System.EventArgs e) => {
				try {
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					// Undo runs on a worker thread, so the display update is marshalled back to
					// the UI thread. The finally below resets the cursor once the thread has
					// started, not when the undo ends. An undo clicked while another runs waits
					// for it, so each takes one step off the history. The view shows the page
					// unscaled, so the zoom percentage goes back to 100 as after a rotation.
					System.Threading.Thread thread = new System.Threading.Thread (() => {
						lock (m_ImageHistory) {
							if (RecoveryImage (ref m_MemBitmap) == true) {
								// The picture box gets its own clone rather than m_MemBitmap,
								// which later rotations and zooms read from.
								m_ViewBitmap = (System.Drawing.Bitmap)this.m_MemBitmap.Clone ();
								this.Invoke (new System.Action (() => {
									m_ImageRatio = 100;
									SetStatusBarText (string.Format ("{0} %", m_ImageRatio.ToString ()));
									UpdateImage (m_ViewBitmap);
								}));
							}
						}
					});
					thread.Start ();
				} catch (System.Exception) {
				} finally {
					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
			};
			this.pictureBox1.Paint += (object s, System.Windows.Forms.PaintEventArgs e) => {
				// The band is drawn only in rectangle mode once a page is shown; button1
				// invalidates the box, and this skip then erases the band.
				if (this.m_ViewBitmap != null && this.m_MouseStatus == 1) {
					if (this.MyCG != null) {
						this.MyCG.DrawRubberBand (this.pictureBox1, e);
					}
				}
			};
			this.MouseWheel += (object s, System.Windows.Forms.MouseEventArgs e) => {
				// The wheel zooms only in the AutoSize view, where the zoom buttons are enabled:
				// wheel forward zooms in by 20 points, wheel back zooms out.
				if (this.pictureBox1.SizeMode == System.Windows.Forms.PictureBoxSizeMode.AutoSize) {
					if (e.Delta > 0) {
						this.button4.PerformClick ();
					} else {
						this.button3.PerformClick ();
					}
				}
			};
			this.pictureBox1.MouseLeave += (object s, System.EventArgs e) => {
				this.Cursor = System.Windows.Forms.Cursors.Default;
			};
			this.pictureBox1.MouseUp += (object s, System.Windows.Forms.MouseEventArgs e) => {
				if (this.m_MouseStatus == 1) {
					if (this.MyCG != null) {
						this.MyCG.EndPoint (this.pictureBox1, e);
						// MyCG reports the band in picture-box client coordinates; CalcRealRect
						// turns them into page units before the status bar shows them.
						System.Drawing.Rectangle m_Rect = new System.Drawing.Rectangle (this.MyCG.X, this.MyCG.Y, this.MyCG.Width, this.MyCG.Height);
						m_Rect = CalcRealRect (m_Rect);
						SetStatusBarText (string.Format ("X:{0} Y:{1} Width:{2} Height:{3}", m_Rect.X, m_Rect.Y, m_Rect.Width, m_Rect.Height));
					}
				} else {
					// Outside rectangle mode, releasing the button swaps the dragging cursor2 back
					// to cursor1 when the page can scroll, or to the default cursor when it fits.
					if (this.panel4.VerticalScroll.Visible == true || this.panel4.HorizontalScroll.Visible == true) {
						System.IO.MemoryStream memoryStream = new System.IO.MemoryStream (PaperAirX.Properties.Resources.cursor1);
						this.Cursor = new System.Windows.Forms.Cursor (memoryStream);
					} else {
						this.Cursor = System.Windows.Forms.Cursors.Default;
					}
				}
			};
			this.pictureBox1.MouseMove += (object s, System.Windows.Forms.MouseEventArgs e) => {
				if (this.m_MouseStatus == 1) {
					if (this.MyCG != null) {
						this.MyCG.TrackRubberBand (this.pictureBox1, e, false);
					}
				} else {
					// Panning needs the pointer inside panel4's client area, tested from the
					// screen position because the picture box can extend past the panel.
					if (this.panel4.ClientRectangle.Contains (this.panel4.PointToClient (System.Windows.Forms.Cursor.Position))) {
						if (e.Button == System.Windows.Forms.MouseButtons.Left) {
							try {
								if (this.panel4.VerticalScroll.Visible == true || this.panel4.HorizontalScroll.Visible == true) {
									System.IO.MemoryStream memoryStream = new System.IO.MemoryStream (PaperAirX.Properties.Resources.cursor2);
									System.Windows.Forms.Cursor.Current = new System.Windows.Forms.Cursor (memoryStream);
									// AutoScrollPosition reads back negative and is set positive,
									// so negating it gives the current offset. Example: scrolled
									// to 100, pressed at e.X 300, moved to e.X 280: 100 - 280 +
									// 300 = 120, so a drag left scrolls right by 20 and the page
									// follows the pointer.
									this.panel4.AutoScrollPosition = new System.Drawing.Point (-this.panel4.AutoScrollPosition.X - e.X + this.m_StartPos.X, -this.panel4.AutoScrollPosition.Y - e.Y + this.m_StartPos.Y);
								}
							} catch (System.Exception) {
							}
						} else {
							if (this.panel4.VerticalScroll.Visible == true || this.panel4.HorizontalScroll.Visible == true) {
								System.IO.MemoryStream memoryStream = new System.IO.MemoryStream (PaperAirX.Properties.Resources.cursor1);
								System.Windows.Forms.Cursor.Current = new System.Windows.Forms.Cursor (memoryStream);
							} else {
								this.Cursor = System.Windows.Forms.Cursors.Default;
							}
						}
					} else {
						this.Cursor = System.Windows.Forms.Cursors.Default;
					}
				}
			};
			this.pictureBox1.MouseDown += (object s, System.Windows.Forms.MouseEventArgs e) => {
				// In rectangle mode a press starts the band; otherwise a left press starts a pan
				// and a right press toggles between the fitted and actual-size views.
				if (this.m_MouseStatus == 1) {
					if (this.MyCG != null) {
						this.MyCG.StartPoint (this.pictureBox1, e);
					}
				} else {
					if (e.Button == System.Windows.Forms.MouseButtons.Left) {
						if (this.panel4.VerticalScroll.Visible == true || this.panel4.HorizontalScroll.Visible == true) {
							// Kept in picture-box coordinates; the box moves with the scroll, so
							// the point under the pointer keeps this value and the anchor needs no
							// update while dragging.
							this.m_StartPos = e.Location;
							System.IO.MemoryStream memoryStream = new System.IO.MemoryStream (PaperAirX.Properties.Resources.cursor2);
							System.Windows.Forms.Cursor.Current = new System.Windows.Forms.Cursor (memoryStream);
						}
					} else if (e.Button == System.Windows.Forms.MouseButtons.Right) {
						if (this.pictureBox1.SizeMode == System.Windows.Forms.PictureBoxSizeMode.AutoSize) {
							ViewMode (System.Windows.Forms.PictureBoxSizeMode.Zoom);
						} else {
							if (this.pictureBox1.SizeMode == System.Windows.Forms.PictureBoxSizeMode.Zoom) {
								ViewMode (System.Windows.Forms.PictureBoxSizeMode.AutoSize);
							}
						}
					}
				}
			};
			this.button1.Click += (object s, System.EventArgs e) => {
				// Back to pan mode: the helper is dropped and the box repainted, which removes any
				// drawn band.
				this.m_MouseStatus = 0;
				this.Cursor = System.Windows.Forms.Cursors.Default;
				MyCG = null;
				this.pictureBox1.Invalidate ();
				this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Default;
			};
			this.button2.Click += (object s, System.EventArgs e) => {
				this.m_MouseStatus = 1;
				this.Cursor = System.Windows.Forms.Cursors.Cross;
				this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Cross;
				// The helper is made only on the first switch into rectangle mode, with 6-pixel
				// resize handles and three colours; later switches reuse it until button1 drops
				// it.
				if (MyCG == null) {
					MyCG = new MyCcsGo ();
					MyCG.ResizePinSize = 6;
					MyCG.Create ();
					MyCG.SetColor (System.Drawing.Color.Yellow, System.Drawing.Color.Red, System.Drawing.Color.White);
				}
			};
			this.button3.Click += (object s, System.EventArgs e) => {
				// Each zoom rescales from m_MemBitmap, so steps do not compound: a 1000 x 1400
				// page going from 100 to 80 becomes 800 x 1120. In the Zoom view these buttons are
				// disabled and this check is a second guard.
				if (this.pictureBox1.SizeMode != System.Windows.Forms.PictureBoxSizeMode.Zoom) {
					m_ImageRatio = m_ImageRatio - 20;
					if (m_ImageRatio < 20) {
						m_ImageRatio = 20;
					}
					m_ViewBitmap = AdjustImageRatio (m_MemBitmap, m_ImageRatio);
					pictureBox1.Image = m_ViewBitmap;
					SetStatusBarText (string.Format ("{0} %", m_ImageRatio.ToString ()));
				}
			};
			this.button4.Click += (object s, System.EventArgs e) => {
				if (this.pictureBox1.SizeMode != System.Windows.Forms.PictureBoxSizeMode.Zoom) {
					// At the 300 cap a further click keeps 300 and rebuilds the same view, 3000 x
					// 4200 for that page.
					m_ImageRatio = m_ImageRatio + 20;
					if (m_ImageRatio > 300) {
						m_ImageRatio = 300;
					}
					m_ViewBitmap = AdjustImageRatio (m_MemBitmap, m_ImageRatio);
					pictureBox1.Image = m_ViewBitmap;
					SetStatusBarText (string.Format ("{0} %", m_ImageRatio.ToString ()));
				}
			};
			this.button5.Click += (object s, System.EventArgs e) => {
				try {
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					// The toolbar is disabled while the rotation runs so no other button acts on
					// m_MemBitmap midway.
					this.flowLayoutPanel1.Enabled = false;
					LibImageProcess.MyImageProcess myImageProcess = new LibImageProcess.MyImageProcess ();
					using (System.Drawing.Bitmap image = new System.Drawing.Bitmap (m_MemBitmap)) {
						// The copy takes the page's resolution, which a new Bitmap does not keep.
						image.SetResolution (m_MemBitmap.HorizontalResolution, m_MemBitmap.VerticalResolution);
						m_ImageRatio = 100;
						SetStatusBarText (string.Format ("{0} %", m_ImageRatio.ToString ()));
						// The angle passed is 270, button6 passes 90. The result replaces the
						// page, is pushed onto the history as a new temp PNG, and a clone of it is
						// shown.
						m_MemBitmap = myImageProcess.RotateImage (image, 270, true, true, System.Drawing.Color.Black);
						AddHistoryImage (m_MemBitmap);
						m_ViewBitmap = (System.Drawing.Bitmap)m_MemBitmap.Clone ();
						UpdateImage (m_ViewBitmap);
					}
				} catch (System.Exception) {
				} finally {
					// A failed rotation shows no message; this finally still re-enables the
					// toolbar and restores the cursor.
					this.flowLayoutPanel1.Enabled = true;
					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
			};
			this.button6.Click += (object s, System.EventArgs e) => {
				try {
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					this.flowLayoutPanel1.Enabled = false;
					LibImageProcess.MyImageProcess myImageProcess = new LibImageProcess.MyImageProcess ();
					using (System.Drawing.Bitmap image = new System.Drawing.Bitmap (m_MemBitmap)) {
						image.SetResolution (m_MemBitmap.HorizontalResolution, m_MemBitmap.VerticalResolution);
						m_ImageRatio = 100;
						SetStatusBarText (string.Format ("{0} %", m_ImageRatio.ToString ()));
						// Same steps as button5, with 90 in place of 270.
						m_MemBitmap = myImageProcess.RotateImage (image, 90, true, true, System.Drawing.Color.Black);
						AddHistoryImage (m_MemBitmap);
						m_ViewBitmap = (System.Drawing.Bitmap)m_MemBitmap.Clone ();
						UpdateImage (m_ViewBitmap);
					}
				} catch (System.Exception) {
				} finally {
					this.flowLayoutPanel1.Enabled = true;
					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
			};
		}
		private void Init () {
			// The SDK object is built from paths and names in the settings and config.
			m_MyCSDK = new LibCSDK.MyCSDK (LibMyType.JsonData.Setting.CSDKPath, LibMyType.JsonData.Setting.CSDKKeyPath, LibMyType.JsonData.Config.CompanyName, LibMyType.JsonData.Config.ApName);
			// Init runs after InitializeComponent, so these values override the designer's, such
			// as the form size and the picture box's border, dock and size mode.
			this.Size = new System.Drawing.Size (1000, 618);
			this.Icon = PaperAirX.Properties.Resources.PaperAirXc;
			this.label1.Text = "";
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.panel4.BackColor = System.Drawing.Color.FromArgb (239, 240, 241);
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel4.AutoScroll = true;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			// The editor opens in the fitted Zoom view, which is why the zoom buttons are disabled
			// further down.
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox1.BackColor = System.Drawing.Color.FromArgb (239, 240, 241);
			this.pictureBox1.Size = new System.Drawing.Size (0, 0);
			// The styling loop below matches on TB in the name, so a new toolbar button needs such
			// a name to get the same look.
			this.button1.Name = "TB1";
			this.button2.Name = "TB2";
			this.button3.Name = "TB3";
			this.button4.Name = "TB4";
			this.button5.Name = "TB5";
			this.button6.Name = "TB6";
			this.button7.Name = "TB7";
			this.button8.Name = "TB8";
			this.button9.Name = "TB9";
			// Icons are read from the Toolbar folder under ImagePath; a missing file makes
			// Image.FromFile throw out of the constructor.
			this.button1.Image = System.Drawing.Image.FromFile (System.IO.Path.Combine (LibMyType.JsonData.Config.ImagePath, "Toolbar", "Default.png"));
			this.button2.Image = System.Drawing.Image.FromFile (System.IO.Path.Combine (LibMyType.JsonData.Config.ImagePath, "Toolbar", "Rect.png"));
			this.button3.Image = System.Drawing.Image.FromFile (System.IO.Path.Combine (LibMyType.JsonData.Config.ImagePath, "Toolbar", "ZoomOut.png"));
			this.button4.Image = System.Drawing.Image.FromFile (System.IO.Path.Combine (LibMyType.JsonData.Config.ImagePath, "Toolbar", "ZoomIn.png"));
			this.button5.Image = System.Drawing.Image.FromFile (System.IO.Path.Combine (LibMyType.JsonData.Config.ImagePath, "Toolbar", "Rotate270.png"));
			this.button6.Image = System.Drawing.Image.FromFile (System.IO.Path.Combine (LibMyType.JsonData.Config.ImagePath, "Toolbar", "Rotate90.png"));
			this.button7.Image = System.Drawing.Image.FromFile (System.IO.Path.Combine (LibMyType.JsonData.Config.ImagePath, "Toolbar", "Recovery.png"));
			this.button8.Image = System.Drawing.Image.FromFile (System.IO.Path.Combine (LibMyType.JsonData.Config.ImagePath, "Toolbar", "FitPage.png"));
			this.button9.Image = System.Drawing.Image.FromFile (System.IO.Path.Combine (LibMyType.JsonData.Config.ImagePath, "Toolbar", "ActualSize.png"));
			// Texts are looked up by their English key in the language tables.
			this.button1.Text = MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Cursor");
			this.button2.Text = MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Rectangle");
			this.button3.Text = MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Zoom out");
			this.button4.Text = MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Zoom in");
			this.button5.Text = MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "270");
			this.button6.Text = MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "90");
			this.button7.Text = MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Recovery");
			this.button8.Text = MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Fit Page");
			this.button9.Text = MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Actual Size");
			this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb (178, 178, 178);
			foreach (System.Windows.Forms.Control control in this.flowLayoutPanel1.Controls) {
				// Only direct Button children of the toolbar match the exact type test, so the two
				// divider picture boxes keep their look.
				if (control.GetType () == typeof (System.Windows.Forms.Button)) {
					if ((control as System.Windows.Forms.Button).Name.IndexOf ("TB") != -1) {
						(control as System.Windows.Forms.Button).FlatStyle = System.Windows.Forms.FlatStyle.Flat;
						(control as System.Windows.Forms.Button).TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
						(control as System.Windows.Forms.Button).ImageAlign = System.Drawing.ContentAlignment.TopCenter;
						(control as System.Windows.Forms.Button).TextAlign = System.Drawing.ContentAlignment.BottomCenter;
						(control as System.Windows.Forms.Button).FlatStyle = System.Windows.Forms.FlatStyle.Flat;
						(control as System.Windows.Forms.Button).FlatAppearance.BorderSize = 1;
						(control as System.Windows.Forms.Button).ForeColor = System.Drawing.Color.White;
						(control as System.Windows.Forms.Button).BackColor = System.Drawing.Color.FromArgb (110, 110, 110);
						(control as System.Windows.Forms.Button).FlatAppearance.BorderColor = System.Drawing.Color.White;
						(control as System.Windows.Forms.Button).FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb (63, 62, 64);
						(control as System.Windows.Forms.Button).FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb (1, 120, 208);
						(control as System.Windows.Forms.Button).TabStop = false;
						(control as System.Windows.Forms.Button).MouseEnter += (object s, System.EventArgs e) => (s as System.Windows.Forms.Button).FlatAppearance.BorderSize = 1;
						(control as System.Windows.Forms.Button).MouseLeave += (object s, System.EventArgs e) => (s as System.Windows.Forms.Button).FlatAppearance.BorderSize = 1;
					}
				}
			}
			// Zoom buttons start off for the Zoom view, and undo stays off until a rotation adds a
			// second history entry.
			this.button3.Enabled = false;
			this.button4.Enabled = false;
			this.button7.Enabled = false;
			// Files left in the temp folder by an earlier session are removed before Load writes
			// the first copy there.
			MyPublic.CleanupDirectory (LibMyType.JsonData.Config.TempImageEditor);
			// Double buffering lets the panels and picture box repaint during panning and band
			// drawing without flicker.
			MyPublic.SetDoubleBuffered (this.panel1);
			MyPublic.SetDoubleBuffered (this.panel2);
			MyPublic.SetDoubleBuffered (this.panel4);
			MyPublic.SetDoubleBuffered (this.pictureBox1);
		}
		private void LoadLanguage () {
		}
		protected override bool ProcessDialogKey (System.Windows.Forms.Keys keyData) {
			// Ctrl+W closes, which runs the save prompt in FormClosing; Esc returns to pan mode;
			// Ctrl+Q and Ctrl+E open the app-data and startup folders through the shell. Every key
			// is still passed on to the base class.
			if (keyData == (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)) {
				Close ();
			} else if (keyData == System.Windows.Forms.Keys.Escape) {
				this.button1.PerformClick ();
			} else if (keyData == (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)) {
				System.Diagnostics.Process.Start (LibMyType.JsonData.Config.AppDataPath);
			} else if (keyData == (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)) {
				System.Diagnostics.Process.Start (System.Windows.Forms.Application.StartupPath);
			}
			return base.ProcessDialogKey (keyData);
		}
		private void FormV2_ImageEditor_Load (object sender, System.EventArgs e) {
			this.label1.Text = System.IO.Path.GetFileNameWithoutExtension (m_LuData.FilePath);
			// GetRandomFileName gives a random name and extension, so the image decoders go by the
			// file's content, not its name.
			string m_ImageFile = System.IO.Path.Combine (LibMyType.JsonData.Config.TempImageEditor, System.IO.Path.GetRandomFileName ());
			// Only .jpg and .pdf are handled, compared in lower case; .jpeg or any other extension
			// goes to the Not Support branch.
			if (System.IO.Path.GetExtension (m_LuData.FilePath).ToLower () == ".jpg") {
				try {
					// The original JPEG is copied, not opened, so edits touch only temp files
					// until the save on close.
					System.IO.File.Copy (m_LuData.FilePath, m_ImageFile);
					m_ImageHistory.Add (m_ImageFile);
				} catch (System.Exception) {
					this.Close ();
				}
			} else if (System.IO.Path.GetExtension (m_LuData.FilePath).ToLower () == ".pdf") {
				try {
					// Page m_ImageNumber is rendered into m_MemBitmap and saved as PNG with its
					// dpi, so LoadImage reads it back at the same resolution.
					m_MyCSDK.GetPDFImage (ref m_MemBitmap, m_LuData.FilePath, m_ImageNumber, "");
					SavePng (m_MemBitmap, m_ImageFile);
					m_ImageHistory.Add (m_ImageFile);
				} catch (System.Exception) {
					// A page that cannot be rendered leaves nothing to edit, so the window says so
					// and closes, as for a file of another type.
					System.Windows.Forms.MessageBox.Show (MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Not Support"));
					this.Close ();
				}
			} else {
				System.Windows.Forms.MessageBox.Show (MyPublic.GetLangString (LibMyType.JsonData.OrgLangStrings, LibMyType.JsonData.LangStrings, "Not Support"));
				this.Close ();
			}
			// Close does not end this method: the status text and the worker below still run, and
			// the Count check in the worker keeps it from loading when no copy was added.
			SetStatusBarText (m_LuData.FilePath);
			// The first image loads on a worker thread, which hands it to the picture box on the
			// UI thread; history index 0 is the copy just made.
			System.Threading.Thread thread = new System.Threading.Thread (() => {
				if (m_ImageHistory.Count > 0) {
					LoadImage (m_ImageHistory [0]);
				}
			});
			thread.Start ();
		}
		/// <summary>
		/// Runs on the Load worker thread; a missing file or an unreadable image leaves the view
		/// empty and shows no message.
		/// </summary>
		private void LoadImage (string m_ImageFile) {
			if (System.IO.File.Exists (m_ImageFile) == true) {
				try {
					using (System.Drawing.Bitmap bm = new System.Drawing.Bitmap (m_ImageFile)) {
						m_MemBitmap = new System.Drawing.Bitmap (bm);
						// The copy's resolution is set from the source because ConvertToImgRect
						// scales by HorizontalResolution. Copying into a new Bitmap lets the using
						// block release the temp file, which GDI+ keeps open for as long as a
						// file-based Bitmap lives. A JPEG with no density reads as 0 dpi under
						// libgdiplus; it is taken as 96, as GDI+ reports it.
						m_MemBitmap.SetResolution (bm.HorizontalResolution > 0 ? bm.HorizontalResolution : 96, bm.VerticalResolution > 0 ? bm.VerticalResolution : 96);
						m_ViewBitmap = (System.Drawing.Bitmap)m_MemBitmap.Clone ();
						this.Invoke (new System.Action (() => UpdateImage (m_ViewBitmap)));
					}
				} catch (System.Exception) {
				}
			}
		}
		/// <summary>
		/// Touches a control, so code on a worker thread reaches it through Invoke, as the undo
		/// handler does.
		/// </summary>
		private void SetStatusBarText (string m_MsgStr) {
			this.toolStripStatusLabel1.Text = m_MsgStr;
		}
		/// <summary>
		/// In the Zoom view, moves a point from picture-box coordinates to coordinates relative to
		/// the shown image by removing the centring gap. Example: image 2000 x 1000 in a 500 x 500
		/// box gives ratios 4 and 2, factor 4, shown size 500 x 250, gap (500 - 250) / 2 = 125 on
		/// top, so (100, 200) becomes (100, 75).
		/// </summary>
		private System.Drawing.Point unScale (System.Drawing.Point scaledP) {
			if (this.pictureBox1.SizeMode != System.Windows.Forms.PictureBoxSizeMode.Zoom) {
				return scaledP;
			}
			System.Drawing.Point p = new System.Drawing.Point ();
			if (this.pictureBox1.Image == null) {
				return p;
			}
			double ratio_width = (double)this.pictureBox1.Image.Width / (double)this.pictureBox1.ClientSize.Width;
			double ratio_Height = (double)this.pictureBox1.Image.Height / (double)this.pictureBox1.ClientSize.Height;
			double zoomFactor = System.Math.Max (ratio_width, ratio_Height);
			System.Drawing.Size imgDispRect = new System.Drawing.Size ((int)(this.pictureBox1.Image.Width / zoomFactor), (int)(this.pictureBox1.Image.Height / zoomFactor));
			int padding = 0;
			if (ratio_width >= ratio_Height) {
				padding = System.Math.Abs (this.pictureBox1.ClientSize.Height - imgDispRect.Height) / 2;
				p.X = scaledP.X;
				p.Y = scaledP.Y - padding;
			} else {
				padding = System.Math.Abs (this.pictureBox1.ClientSize.Width - imgDispRect.Width) / 2;
				p.X = scaledP.X - padding;
				p.Y = scaledP.Y;
			}
			return p;
		}
		/// <summary>
		/// Scales a point relative to the fitted image by the same factor to page pixels: with
		/// factor 4, (100, 75) becomes (400, 300). It reads the current image and client size, so
		/// it means something only while the Zoom layout is in place.
		/// </summary>
		private System.Drawing.Point ConvertToImgPt (System.Drawing.Point m_PT) {
			System.Drawing.Point p = new System.Drawing.Point ();
			double ratio_width = (double)this.pictureBox1.Image.Width / (double)this.pictureBox1.ClientSize.Width;
			double ratio_Height = (double)this.pictureBox1.Image.Height / (double)this.pictureBox1.ClientSize.Height;
			double zoomFactor = System.Math.Max (ratio_width, ratio_Height);
			System.Drawing.Size imgDispRect = new System.Drawing.Size ((int)(this.pictureBox1.Image.Width / zoomFactor), (int)(this.pictureBox1.Image.Height / zoomFactor));
			p.X = (int)(m_PT.X * zoomFactor);
			p.Y = (int)(m_PT.Y * zoomFactor);
			return p;
		}
		/// <summary>
		/// Turns a band in picture-box coordinates into page units, by the Zoom geometry in the
		/// Zoom view and by the zoom percentage in the AutoSize view. The Zoom branch ends in
		/// ConvertToImgRect's 300 dpi rescale; the percentage branch returns page pixels.
		/// </summary>
		private System.Drawing.Rectangle CalcRealRect (System.Drawing.Rectangle m_Rect) {
			System.Drawing.Rectangle m_NewRect = new System.Drawing.Rectangle ();
			if (this.pictureBox1.SizeMode == System.Windows.Forms.PictureBoxSizeMode.Zoom) {
				System.Drawing.Point startPoint = unScale (new System.Drawing.Point (m_Rect.X, m_Rect.Y));
				System.Drawing.Point endPoint = unScale (new System.Drawing.Point (m_Rect.X + m_Rect.Width, m_Rect.Y + m_Rect.Height));
				m_NewRect = ConvertToImgRect (startPoint, endPoint);
			} else {
				// Integer division truncates: at 120 percent an X of 250 gives 208. The percentage
				// is at least 20, so the divisor is never zero.
				m_NewRect = new System.Drawing.Rectangle (m_Rect.X * 100 / m_ImageRatio, m_Rect.Y * 100 / m_ImageRatio, m_Rect.Width * 100 / m_ImageRatio, m_Rect.Height * 100 / m_ImageRatio);
			}
			return m_NewRect;
		}
		private System.Drawing.Rectangle ConvertToImgRect (System.Drawing.Point m_StartPoint, System.Drawing.Point m_EndPoint) {
			System.Drawing.Rectangle m_NewRect = new System.Drawing.Rectangle ();
			int x = 0, y = 0, width = 0, height = 0;
			// Corners are normalised so a band dragged in any direction gives a positive width and
			// height.
			x = System.Math.Min (m_StartPoint.X, m_EndPoint.X);
			y = System.Math.Min (m_StartPoint.Y, m_EndPoint.Y);
			width = System.Math.Abs (m_StartPoint.X - m_EndPoint.X);
			height = System.Math.Abs (m_StartPoint.Y - m_EndPoint.Y);
			double ratio_width = (double)this.pictureBox1.Image.Width / (double)this.pictureBox1.ClientSize.Width;
			double ratio_Height = (double)this.pictureBox1.Image.Height / (double)this.pictureBox1.ClientSize.Height;
			double zoomFactor = System.Math.Max (ratio_width, ratio_Height);
			System.Drawing.Size imgDispRect = new System.Drawing.Size ((int)(this.pictureBox1.Image.Width / zoomFactor), (int)(this.pictureBox1.Image.Height / zoomFactor));
			// Example with factor 4: a 50 x 30 band at (10, 20) becomes 200 x 120 at (40, 80).
			m_NewRect.X = (int)(x * zoomFactor);
			m_NewRect.Y = (int)(y * zoomFactor);
			m_NewRect.Width = (int)(width * zoomFactor);
			m_NewRect.Height = (int)(height * zoomFactor);
			// Page pixels are then rescaled to a 300 dpi grid, with the horizontal resolution used
			// for all four values: at 200 dpi an X of 400 becomes 600.
			m_NewRect.X = (int)(m_NewRect.X * 300 / this.pictureBox1.Image.HorizontalResolution);
			m_NewRect.Y = (int)(m_NewRect.Y * 300 / this.pictureBox1.Image.HorizontalResolution);
			m_NewRect.Width = (int)(m_NewRect.Width * 300 / this.pictureBox1.Image.HorizontalResolution);
			m_NewRect.Height = (int)(m_NewRect.Height * 300 / this.pictureBox1.Image.HorizontalResolution);
			return m_NewRect;
		}
		/// <summary>
		/// Returns a scaled copy of the page, with sizes truncated by integer division: 1000 px at
		/// 80 percent gives 800. On any failure the source bitmap itself is returned, so the view
		/// then shows m_MemBitmap rather than a copy.
		/// </summary>
		private System.Drawing.Bitmap AdjustImageRatio (System.Drawing.Bitmap m_BM, int m_NewImageRatio) {
			try {
				return (System.Drawing.Bitmap)m_BM.GetThumbnailImage (m_BM.Width * m_NewImageRatio / 100, m_BM.Height * m_NewImageRatio / 100, null, System.IntPtr.Zero);
			} catch (System.Exception) {
			}
			return m_BM;
		}
		/// <summary>
		/// Must run on the UI thread; the worker threads reach it through Invoke.
		/// </summary>
		private void UpdateImage (System.Drawing.Bitmap m_NewBitmap) {
			this.pictureBox1.Image = m_NewBitmap;
		}
		/// <summary>
		/// Writes the bitmap to a new temp PNG and inserts its path at index 0 so the list stays
		/// newest first, then enables undo. The result is always true.
		/// </summary>
		private bool AddHistoryImage (System.Drawing.Bitmap bm) {
			string m_ImageFile = System.IO.Path.Combine (LibMyType.JsonData.Config.TempImageEditor, System.IO.Path.GetRandomFileName ());
			SavePng (bm, m_ImageFile);
			m_ImageHistory.Insert (0, m_ImageFile);
			if (m_ImageHistory.Count > 0) {
				if (this.button7.Enabled == false) {
					this.button7.Enabled = true;
				}
			}
			return true;
		}
		/// <summary>
		/// Saves bm as PNG with its resolution. libgdiplus reads a pHYs chunk but writes none, so
		/// one is put after the IHDR chunk, which always ends at byte 33.
		/// </summary>
		private static void SavePng (System.Drawing.Bitmap bm, string m_ImageFile) {
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream ()) {
				bm.Save (ms, System.Drawing.Imaging.ImageFormat.Png);
				byte [] png = ms.ToArray ();
				byte [] chunk = new byte [0];
				// A chunk is built only when the encoder wrote none and the bitmap has a positive
				// resolution; otherwise chunk stays empty and the file is the encoder's output
				// unchanged.
				if (System.Text.Encoding.ASCII.GetString (png).Contains ("pHYs") == false && bm.HorizontalResolution > 0) {
					// Length 9, "pHYs", dots per metre across and down, unit 1 (metre), and the
					// CRC-32 of the type and data.
					chunk = new byte [21];
					chunk [3] = 9;
					System.Text.Encoding.ASCII.GetBytes ("pHYs").CopyTo (chunk, 4);
					// Dots per inch become dots per metre, rounded: 96 dpi gives 3780 and 300 dpi
					// gives 11811.
					uint x = (uint)System.Math.Round (bm.HorizontalResolution / 0.0254), y = (uint)System.Math.Round (bm.VerticalResolution / 0.0254), crc = 0xFFFFFFFF;
					for (int i = 0; i < 4; i++) {
						// Stored big-endian as PNG requires: 11811 is 0x2E23 and is written as 00
						// 00 2E 23.
						chunk [8 + i] = (byte)(x >> (24 - 8 * i));
						chunk [12 + i] = (byte)(y >> (24 - 8 * i));
					}
					chunk [16] = 1;
					// CRC-32 over bytes 4 to 16, the chunk type and its nine data bytes, using the
					// reflected polynomial 0xEDB88320 and a start value of all ones.
					for (int i = 4; i < 17; i++) {
						crc ^= chunk [i];
						for (int k = 0; k < 8; k++) {
							crc = (crc & 1) == 1 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
						}
					}
					for (int i = 0; i < 4; i++) {
						// The register is inverted and written big-endian into the last four
						// bytes.
						chunk [17 + i] = (byte)(~crc >> (24 - 8 * i));
					}
				}
				using (System.IO.FileStream fs = System.IO.File.Create (m_ImageFile)) {
					// Signature and IHDR come first, then the new chunk, then the rest, so pHYs
					// lies before the image data as the format requires.
					fs.Write (png, 0, 33);
					fs.Write (chunk, 0, chunk.Length);
					fs.Write (png, 33, png.Length - 33);
				}
			}
		}
		/// <summary>
		/// Steps the history back once: entry 1 becomes the page again, and entry 0's file and path
		/// are dropped. Example: with [r2, r1, orig], undo loads r1 and leaves [r1, orig].
		/// </summary>
		private bool RecoveryImage (ref System.Drawing.Bitmap bm) {
			// One entry is only the starting copy, so there is nothing to undo and the caller
			// shows nothing new.
			if (m_ImageHistory.Count <= 1) {
				return false;
			}
			string m_File = m_ImageHistory [1];
			if (System.IO.File.Exists (m_File) == true) {
				try {
					using (System.Drawing.Bitmap fileBitmap = new System.Drawing.Bitmap (m_File)) {
						bm = new System.Drawing.Bitmap (fileBitmap);
						// The untouched copy of a JPEG with no density reads as 0 dpi; 96 as in LoadImage.
						bm.SetResolution (fileBitmap.HorizontalResolution > 0 ? fileBitmap.HorizontalResolution : 96, fileBitmap.VerticalResolution > 0 ? fileBitmap.VerticalResolution : 96);
					}
					if (System.IO.File.Exists (m_ImageHistory [0]) == true) {
						System.IO.File.Delete (m_ImageHistory [0]);
					}
					m_ImageHistory.RemoveAt (0);
					return true;
				} catch (System.Exception) {
				} finally {
					// This finally runs on the worker thread, so the undo button is updated
					// through Invoke: it goes off once only the starting copy remains.
					if (m_ImageHistory.Count <= 1) {
						this.Invoke (new System.Action (() => {
							this.button7.Enabled = false;
						}));
					} else {
						this.Invoke (new System.Action (() => {
							if (this.button7.Enabled == false) {
								this.button7.Enabled = true;
							}
						}));
					}
				}
			}
			// Also reached when the file at index 1 is missing or a step throws; true still goes
			// back, so the caller redisplays m_MemBitmap as it stands.
			return true;
		}
		private void ViewMode (System.Windows.Forms.PictureBoxSizeMode m_PictureBoxSizeMode) {
			if (m_PictureBoxSizeMode == System.Windows.Forms.PictureBoxSizeMode.Zoom) {
				this.button3.Enabled = false;
				this.button4.Enabled = false;
				// Both views restart from a clone of the full page at 100 percent, so the zoom
				// from an earlier AutoSize session is dropped.
				m_ViewBitmap = (System.Drawing.Bitmap)m_MemBitmap.Clone ();
				pictureBox1.Image = m_ViewBitmap;
				m_ImageRatio = 100;
				SetStatusBarText (string.Format ("{0} %", m_ImageRatio.ToString ()));
				this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
				this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
				// In the Zoom view the picture box fills panel4 and the page is letterboxed inside
				// it.
				System.IO.MemoryStream memoryStream = new System.IO.MemoryStream (PaperAirX.Properties.Resources.cursor1);
				this.Cursor = new System.Windows.Forms.Cursor (memoryStream);
			} else if (m_PictureBoxSizeMode == System.Windows.Forms.PictureBoxSizeMode.AutoSize) {
				this.button3.Enabled = true;
				this.button4.Enabled = true;
				m_ViewBitmap = (System.Drawing.Bitmap)m_MemBitmap.Clone ();
				pictureBox1.Image = m_ViewBitmap;
				m_ImageRatio = 100;
				SetStatusBarText (string.Format ("{0} %", m_ImageRatio.ToString ()));
				System.Drawing.Point mousePos, newMousePt;
				// The pointer is mapped to page pixels before SizeMode changes: unScale and
				// ConvertToImgPt need the Zoom layout, which still holds at this point.
				mousePos = this.unScale (this.panel4.PointToClient (System.Windows.Forms.Cursor.Position));
				newMousePt = this.ConvertToImgPt (mousePos);
				// Scrolls so the point that was under the pointer sits near the panel centre.
				// Example: page point (1200, 900) in a 660 x 349 panel gives (1200 - 330, 900 -
				// 174) = (870, 726); a point nearer the edge than half the panel clamps to 0.
				if (newMousePt.X < 0 || newMousePt.X < this.panel4.Width / 2) {
					newMousePt.X = 0;
				} else {
					newMousePt.X = newMousePt.X - this.panel4.Width / 2;
				}
				if (newMousePt.Y < 0 || newMousePt.Y < this.panel4.Height / 2) {
					newMousePt.Y = 0;
				} else {
					newMousePt.Y = newMousePt.Y - this.panel4.Height / 2;
				}
				// Undocking lets the AutoSize box grow to the page size, so panel4 shows scroll
				// bars and the scroll position set next takes effect.
				this.pictureBox1.Dock = System.Windows.Forms.DockStyle.None;
				this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
				this.panel4.AutoScrollPosition = new System.Drawing.Point (System.Math.Abs (newMousePt.X), System.Math.Abs (newMousePt.Y));
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}
		/// <summary>
		/// Writes the newest history entry back to the edited file and refreshes the index;
		/// exceptions go up to FormClosing, which shows them and keeps the window open.
		/// </summary>
		private void ProcessFile () {
			string m_OCRText = "";
			string m_TempImageFile = System.IO.Path.Combine (LibMyType.JsonData.Config.TempImageEditor, System.IO.Path.GetRandomFileName ());
			string m_TempPDFFile = System.IO.Path.Combine (LibMyType.JsonData.Config.TempImageEditor, System.IO.Path.GetRandomFileName ());
			if (System.IO.Path.GetExtension (m_LuData.FilePath).ToLower () == ".jpg") {
				LibFileConvert.MyFileConvert MyFileCov = new LibFileConvert.MyFileConvert ();
				// ImageFileConvert turns the newest history PNG into a JPEG; the original is
				// replaced only when it reports success, otherwise nothing is written and no
				// thumbnail is made.
				if (MyFileCov.ImageFileConvert (m_ImageHistory [0], m_TempImageFile, System.Drawing.Imaging.ImageFormat.Jpeg) == true) {
					if (System.IO.File.Exists (m_LuData.FilePath) == true) {
						// The original is deleted first because File.Copy without overwrite fails
						// when the target exists.
						System.IO.File.Delete (m_LuData.FilePath);
					}
					System.IO.File.Copy (m_TempImageFile, m_LuData.FilePath);
					// ReDoFile returns the record's RandomCode, which names the thumbnail below.
					m_OCRText = ReDoFile (m_LuData.FilePath);
				}
			} else if (System.IO.Path.GetExtension (m_LuData.FilePath).ToLower () == ".pdf") {
				LibFileConvert.MyFileConvert MyFileCov = new LibFileConvert.MyFileConvert ();
				// Uses its own SDK object built from the same settings as m_MyCSDK.
				LibCSDK.MyCSDK MyCSDK = new LibCSDK.MyCSDK (LibMyType.JsonData.Setting.CSDKPath, LibMyType.JsonData.Setting.CSDKKeyPath, LibMyType.JsonData.Config.CompanyName, LibMyType.JsonData.Config.ApName);
				if (MyFileCov.ImageFileConvert (m_ImageHistory [0], m_TempImageFile, System.Drawing.Imaging.ImageFormat.Jpeg) == true) {
					// The JPEG is handed to MelrovikPDF with m_TempPDFFile as the output; the
					// splice and OCR run only if that file then exists.
					MyCSDK.MelrovikPDF (m_TempImageFile, m_TempPDFFile, "", "", "", "", "", "");
					if (System.IO.File.Exists (m_TempPDFFile) == true) {
						// The page is inserted and read in the first of the row's languages
						// ("LANG_X" or "[LANG_X][LANG_Y]").
						MyCSDK.PDFInsertPage (m_TempPDFFile, (Nuance.OmniPage.CSDK.ArgTypes.LANGUAGES)System.Enum.Parse (typeof (Nuance.OmniPage.CSDK.ArgTypes.LANGUAGES), m_LuData.OcrLang.Trim ('[', ']').Split (']') [0]), m_LuData.FilePath, (uint)m_ImageNumber);
						// Removal targets m_ImageNumber + 1, the position right after the inserted
						// page.
						MyCSDK.PDFRemovePage (m_LuData.FilePath, (uint)(m_ImageNumber + 1));
						// The same JPEG is read by OCR in the same language; a name that is not in
						// the enum makes Enum.Parse throw, which ends the save.
						System.Collections.Generic.List<string> m_OCRContent = MyCSDK.OCR (m_TempImageFile, (Nuance.OmniPage.CSDK.ArgTypes.LANGUAGES)System.Enum.Parse (typeof (Nuance.OmniPage.CSDK.ArgTypes.LANGUAGES), m_LuData.OcrLang.Trim ('[', ']').Split (']') [0]));
						// Only the first entry of the OCR result list is stored as the page text.
						m_OCRText = ReDoFile (m_LuData.FilePath, m_OCRContent [0]);
					}
				}
			}
			// Only page 1 with a matched record gets a new thumbnail; the old file is deleted
			// first so Save writes a fresh one.
			if (m_ImageNumber == 1 && string.IsNullOrEmpty (m_OCRText) == false) {
				string m_ThumbFile = System.IO.Path.Combine (LibMyType.JsonData.Config.ScanDataThumbnail, m_OCRText);
				if (System.IO.File.Exists (m_ThumbFile) == true) {
					System.IO.File.Delete (m_ThumbFile);
				}
				// The thumbnail comes from the JPEG just written, not from m_MemBitmap, and is 48
				// x 48 PNG.
				using (System.Drawing.Bitmap image = new System.Drawing.Bitmap (m_TempImageFile)) {
					MyPublic.GetThumbnail (new System.Drawing.Size (48, 48), image).Save (m_ThumbFile, System.Drawing.Imaging.ImageFormat.Png);
				}
			}
		}
		/// <summary>
		/// Finds the file's index record and refreshes it, returning its RandomCode, or an empty
		/// string when nothing matched.
		/// </summary>
		private string ReDoFile (string m_FilePath, string m_OcrContentText = "") {
			string m_RandCode = "";
			if (System.IO.Path.GetExtension (m_FilePath).ToLower () == ".jpg") {
				System.Collections.Generic.List<string> m_Cmd = new System.Collections.Generic.List<string> ();
				m_Cmd.Clear ();
				// For a JPEG the query is the file path plus BindFile[0]; the first hit is taken
				// and its whole record updated.
				m_Cmd.Add (string.Format ("FilePath[{0}]", m_FilePath));
				m_Cmd.Add ("BindFile[0]");
				System.Collections.Generic.List<LibLucene.LuData> m_LuDatas = MyKernel.SearchData (m_Cmd, LibMyType.JsonData.Config.dbPath, true);
				if (m_LuDatas.Count == 0) {
					return m_RandCode;
				}
				m_RandCode = m_LuDatas [0].RandomCode;
				MyKernel.UpdateOrgData (m_LuDatas [0], LibMyType.JsonData.Config.dbPath);
			}
			if (System.IO.Path.GetExtension (m_FilePath).ToLower () == ".pdf") {
				System.Collections.Generic.List<string> m_Cmd = new System.Collections.Generic.List<string> ();
				m_Cmd.Clear ();
				m_Cmd.Add (string.Format ("FilePath[{0}]", m_FilePath));
				m_Cmd.Add (string.Format ("Page[{0}]", m_ImageNumber.ToString ()));
				System.Collections.Generic.List<LibLucene.LuData> m_LuDatas = MyKernel.SearchData (m_Cmd, LibMyType.JsonData.Config.dbPath, true);
				// For a PDF the path plus page number must match exactly one record; the update
				// then passes m_LuData and the new OCR text rather than the hit.
				if (m_LuDatas.Count == 1) {
					m_RandCode = m_LuDatas [0].RandomCode;
					MyKernel.UpdatePageData (LibMyType.JsonData.Config.dbPath, m_LuData, m_ImageNumber, m_OcrContentText, "", "");
				}
			}
			return m_RandCode;
		}
		protected override void Dispose (bool disposing) {
			// Disposes the designer's components only on an explicit dispose.
			if (disposing && (components != null)) {
				components.Dispose ();
			}
			base.Dispose (disposing);
		}
		private void InitializeComponent () {
			// Designer layout: toolbar to the right of the page panel, title panel on top, status
			// strip at the bottom; Init later overrides several of these values.
			this.panel4 = new System.Windows.Forms.Panel ();
			this.pictureBox1 = new System.Windows.Forms.PictureBox ();
			this.panel1 = new System.Windows.Forms.Panel ();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel ();
			this.button1 = new System.Windows.Forms.Button ();
			this.button2 = new System.Windows.Forms.Button ();
			this.button8 = new System.Windows.Forms.Button ();
			this.button9 = new System.Windows.Forms.Button ();
			this.button3 = new System.Windows.Forms.Button ();
			this.button4 = new System.Windows.Forms.Button ();
			this.pictureBox2 = new System.Windows.Forms.PictureBox ();
			this.button5 = new System.Windows.Forms.Button ();
			this.button6 = new System.Windows.Forms.Button ();
			this.pictureBox3 = new System.Windows.Forms.PictureBox ();
			this.button7 = new System.Windows.Forms.Button ();
			this.panel2 = new MyPanelShadow ();
			this.label1 = new System.Windows.Forms.Label ();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip ();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel ();
			// Layout is suspended while controls are added and resumed at the end of the method.
			this.panel4.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit ();
			this.panel1.SuspendLayout ();
			this.flowLayoutPanel1.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit ();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit ();
			this.panel2.SuspendLayout ();
			this.statusStrip1.SuspendLayout ();
			this.SuspendLayout ();
			this.panel4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel4.Controls.Add (this.pictureBox1);
			this.panel4.Location = new System.Drawing.Point (3, 54);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size (660, 349);
			this.panel4.TabIndex = 0;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Location = new System.Drawing.Point (3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size (100, 89);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.WaitOnLoad = true;
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add (this.flowLayoutPanel1);
			this.panel1.Controls.Add (this.panel4);
			this.panel1.Controls.Add (this.panel2);
			this.panel1.Location = new System.Drawing.Point (12, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size (776, 408);
			this.panel1.TabIndex = 0;
			this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			// The order of these adds sets the toolbar order: pan, rectangle, fit page, actual
			// size, zoom out, zoom in, divider, rotate 270, rotate 90, divider, undo.
			this.flowLayoutPanel1.Controls.Add (this.button1);
			this.flowLayoutPanel1.Controls.Add (this.button2);
			this.flowLayoutPanel1.Controls.Add (this.button8);
			this.flowLayoutPanel1.Controls.Add (this.button9);
			this.flowLayoutPanel1.Controls.Add (this.button3);
			this.flowLayoutPanel1.Controls.Add (this.button4);
			this.flowLayoutPanel1.Controls.Add (this.pictureBox2);
			this.flowLayoutPanel1.Controls.Add (this.button5);
			this.flowLayoutPanel1.Controls.Add (this.button6);
			this.flowLayoutPanel1.Controls.Add (this.pictureBox3);
			this.flowLayoutPanel1.Controls.Add (this.button7);
			this.flowLayoutPanel1.Location = new System.Drawing.Point (669, 54);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size (96, 349);
			this.flowLayoutPanel1.TabIndex = 0;
			this.button1.Location = new System.Drawing.Point (2, 2);
			this.button1.Margin = new System.Windows.Forms.Padding (2, 2, 2, 2);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size (42, 42);
			this.button1.TabIndex = 0;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button2.Location = new System.Drawing.Point (48, 2);
			this.button2.Margin = new System.Windows.Forms.Padding (2, 2, 2, 2);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size (42, 42);
			this.button2.TabIndex = 1;
			this.button2.Text = "button2";
			this.button2.UseVisualStyleBackColor = true;
			this.button8.Location = new System.Drawing.Point (2, 48);
			this.button8.Margin = new System.Windows.Forms.Padding (2, 2, 2, 2);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size (42, 42);
			this.button8.TabIndex = 9;
			this.button8.Text = "button8";
			this.button8.UseVisualStyleBackColor = true;
			this.button9.Location = new System.Drawing.Point (48, 48);
			this.button9.Margin = new System.Windows.Forms.Padding (2, 2, 2, 2);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size (42, 42);
			this.button9.TabIndex = 10;
			this.button9.Text = "button9";
			this.button9.UseVisualStyleBackColor = true;
			this.button3.Location = new System.Drawing.Point (2, 94);
			this.button3.Margin = new System.Windows.Forms.Padding (2, 2, 2, 2);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size (42, 42);
			this.button3.TabIndex = 2;
			this.button3.Text = "button3";
			this.button3.UseVisualStyleBackColor = true;
			this.button4.Location = new System.Drawing.Point (48, 94);
			this.button4.Margin = new System.Windows.Forms.Padding (2, 2, 2, 2);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size (42, 42);
			this.button4.TabIndex = 3;
			this.button4.Text = "button4";
			this.button4.UseVisualStyleBackColor = true;
			// The 86 x 1 picture boxes with a single border are drawn as the dividers between
			// button groups.
			this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox2.Location = new System.Drawing.Point (1, 141);
			this.pictureBox2.Margin = new System.Windows.Forms.Padding (1, 3, 1, 3);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size (86, 1);
			this.pictureBox2.TabIndex = 4;
			this.pictureBox2.TabStop = false;
			this.button5.Location = new System.Drawing.Point (2, 147);
			this.button5.Margin = new System.Windows.Forms.Padding (2, 2, 2, 2);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size (42, 42);
			this.button5.TabIndex = 5;
			this.button5.Text = "button5";
			this.button5.UseVisualStyleBackColor = true;
			this.button6.Location = new System.Drawing.Point (48, 147);
			this.button6.Margin = new System.Windows.Forms.Padding (2, 2, 2, 2);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size (42, 42);
			this.button6.TabIndex = 6;
			this.button6.Text = "button6";
			this.button6.UseVisualStyleBackColor = true;
			this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox3.Location = new System.Drawing.Point (3, 194);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size (86, 1);
			this.pictureBox3.TabIndex = 8;
			this.pictureBox3.TabStop = false;
			this.button7.Location = new System.Drawing.Point (2, 200);
			this.button7.Margin = new System.Windows.Forms.Padding (2, 2, 2, 2);
			this.button7.Name = "button7";
			// Undo is 88 wide, so it spans both toolbar columns on its own row.
			this.button7.Size = new System.Drawing.Size (88, 42);
			this.button7.TabIndex = 7;
			this.button7.Text = "button7";
			this.button7.UseVisualStyleBackColor = true;
			this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel2.BorderColor = System.Drawing.Color.Empty;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add (this.label1);
			this.panel2.Location = new System.Drawing.Point (3, 3);
			this.panel2.Name = "panel2";
			this.panel2.PanelColor = System.Drawing.Color.Empty;
			this.panel2.Size = new System.Drawing.Size (768, 45);
			this.panel2.TabIndex = 0;
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font ("新細明體", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label1.Location = new System.Drawing.Point (11, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (92, 21);
			this.label1.TabIndex = 0;
			// Placeholder text; Load replaces it with the file name without extension.
			this.label1.Text = "File Name";
			this.statusStrip1.ImageScalingSize = new System.Drawing.Size (20, 20);
			this.statusStrip1.Items.AddRange (new System.Windows.Forms.ToolStripItem [] { this.toolStripStatusLabel1 });
			this.statusStrip1.Location = new System.Drawing.Point (0, 428);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size (800, 22);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size (129, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size (800, 450);
			this.Controls.Add (this.statusStrip1);
			this.Controls.Add (this.panel1);
			this.Name = "FormV2_ImageEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FormV2_ImageEdit";
			// The Load handler is attached here and needs m_LuData already set by the caller.
			this.Load += new System.EventHandler (this.FormV2_ImageEditor_Load);
			this.panel4.ResumeLayout (false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit ();
			this.panel1.ResumeLayout (false);
			this.flowLayoutPanel1.ResumeLayout (false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit ();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit ();
			this.panel2.ResumeLayout (false);
			this.panel2.PerformLayout ();
			this.statusStrip1.ResumeLayout (false);
			this.statusStrip1.PerformLayout ();
			this.ResumeLayout (false);
			this.PerformLayout ();
		}
	}
}
