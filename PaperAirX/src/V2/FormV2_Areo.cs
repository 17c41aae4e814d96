/*
 * Shows a window with no system menu that opens at a location set by the caller and, after a short
 * delay, grows toward a target size. The DWM glass frame is extended into its client area. Callers
 * set m_Location and m_Size before showing the form. Load places the window and starts a 300 ms
 * one-shot timer, which hands over to a 10 ms timer that enlarges each side until both reach
 * m_Size. Shown turns a large Padding into glass margins and repaints.
 */
namespace PaperAirX.V2
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using PaperAirX.Common;

    public class FormV2_Areo : Form
    {
        /// <summary>
        /// Target size for the grow timer, read on every tick. A side already at or above its
        /// target is left as is and never shrunk.
        /// </summary>
        public System.Drawing.Size m_Size;
        /// <summary>
        /// Applied as the window position during Load, so it must be assigned before the form is
        /// shown.
        /// </summary>
        public System.Drawing.Point m_Location;

        private System.ComponentModel.IContainer components = null;

        private Timer m_GrowTimer = new Timer();
        private Timer m_StartTimer = new Timer();

        public FormV2_Areo()
        {
            this.InitializeComponent();
            this.MyDelegateEvent();
            this.Init();
        }

        private void Init()
        {
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Icon = null;
            this.Text = null;
            this.AllowTransparency = true;
        }

        private void MyDelegateEvent()
        {
            this.Shown += delegate(object s, EventArgs e)
            {
                // A padding of 1000 on every side is larger than the client area, so copying it
                // into the margins extends the glass across the whole window.
                this.Padding = new Padding(1000);
                // Must follow the Padding assignment because SetGlassRegion copies Padding into
                // the margins. Invalidate then repaints the background with them.
                this.SetGlassRegion();
                this.Invalidate();
            };


            // Pixels added to each side per tick, captured by the grow tick handler.
            int m_GrowStep = 38;
            this.Load += delegate (object s, EventArgs e)
            {
                this.ShowInTaskbar = false;
                this.Location = this.m_Location;
                m_GrowTimer.Interval = 10;
                m_GrowTimer.Tick += delegate (object s2, EventArgs e2)
                {
                    // Each side grows by m_GrowStep per tick and is clamped to its target. With a
                    // target of 800 and a step of 38, a width of 786 jumps straight to 800 rather
                    // than 824.
                    if (this.Width < m_Size.Width)
                    {
                        if (this.Width + m_GrowStep > m_Size.Width)
                        {
                            this.Width = m_Size.Width;
                        }
                        else
                        {
                            this.Width += m_GrowStep;
                        }
                    }

                    if (this.Height < m_Size.Height)
                    {
                        if (this.Height + m_GrowStep > m_Size.Height)
                        {
                            this.Height = m_Size.Height;
                        }
                        else
                        {
                            this.Height += m_GrowStep;
                        }
                    }

                    // Each side grows independently, and the timer stops only when both sides
                    // reach their targets. Growing from 800 to 1000 takes six ticks: five steps
                    // reach 990, then the clamp sets 1000.
                    if (this.Width >= m_Size.Width && this.Height >= m_Size.Height)
                    {
                        m_GrowTimer.Stop();
                    }
                };

                m_StartTimer.Interval = 300;
                m_StartTimer.Tick += delegate (object s2, EventArgs e2)
                {
                    // Stopping first makes this a one-shot delay, so the grow timer is started
                    // only once.
                    m_StartTimer.Stop();
                    m_GrowTimer.Start();
                };
                m_StartTimer.Start();

            };
        }

        private MyNative.MARGINS margins;
        protected override CreateParams CreateParams
        {
#pragma warning disable 1591
            get
            {
                const int WS_SYSMENU = 0x80000;
                CreateParams cp = base.CreateParams;
                // Clearing WS_SYSMENU removes the window menu and the caption buttons that depend
                // on it, which leaves the keys below as a way to close.
                cp.Style &= ~WS_SYSMENU;
                return cp;
            }
#pragma warning restore 1591
        }



        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Ctrl+W and Escape both close the form, and the key is still passed to the base
            // handler.
            if (keyData == (Keys.Control | Keys.W))
            {
                this.Close();
            }
            else if (keyData == Keys.Escape)
            {
                this.Close();
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void SetGlassRegion()
        {
            // Without composition the margins keep their zero defaults and no glass is applied.
            if (MyNative.DwmIsCompositionEnabled())
            {
                this.margins = new MyNative.MARGINS();
                this.margins.Top = this.Padding.Top;
                this.margins.Left = this.Padding.Left;
                this.margins.Bottom = this.Padding.Bottom;
                this.margins.Right = this.Padding.Right;
                MyNative.DwmExtendFrameIntoClientArea(this.Handle, ref this.margins);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // Under composition, black areas in the extended frame render as glass. Only the
            // rectangle inside the margins is filled with BackColor.
            if (MyNative.DwmIsCompositionEnabled())
            {
                    e.Graphics.Clear(Color.Black);
                    Rectangle rectangle = new Rectangle(this.margins.Left, this.margins.Top, this.ClientRectangle.Width - this.margins.Left - this.margins.Right, this.ClientRectangle.Height - this.margins.Top - this.margins.Bottom);
                    using (Brush brush = new SolidBrush(this.BackColor))
                    {
                        e.Graphics.FillRectangle(brush, rectangle);
                    }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "FormV2_Areo";
            this.Text = "FormV2_Areo";
            this.ResumeLayout(false);
        }
    }
}
