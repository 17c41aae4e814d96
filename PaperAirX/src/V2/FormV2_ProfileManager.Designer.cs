namespace PaperAirX.V2
{
    partial class FormV2_ProfileManager
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.BT1 = new System.Windows.Forms.Button();
            this.BT2 = new System.Windows.Forms.Button();
            this.BT3 = new System.Windows.Forms.Button();
            this.BT4 = new System.Windows.Forms.Button();
            this.BT5 = new System.Windows.Forms.Button();
            this.BT6 = new System.Windows.Forms.Button();
            this.BT7 = new System.Windows.Forms.Button();
            this.BT8 = new System.Windows.Forms.Button();
            this.BT9 = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel2 = new MyPanelShadow();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(960, 538);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.flowLayoutPanel2);
            this.groupBox1.Location = new System.Drawing.Point(3, 440);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(954, 95);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.CadetBlue;
            this.flowLayoutPanel2.Controls.Add(this.BT1);
            this.flowLayoutPanel2.Controls.Add(this.BT2);
            this.flowLayoutPanel2.Controls.Add(this.BT3);
            this.flowLayoutPanel2.Controls.Add(this.BT4);
            this.flowLayoutPanel2.Controls.Add(this.BT5);
            this.flowLayoutPanel2.Controls.Add(this.BT6);
            this.flowLayoutPanel2.Controls.Add(this.BT7);
            this.flowLayoutPanel2.Controls.Add(this.BT8);
            this.flowLayoutPanel2.Controls.Add(this.BT9);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(6, 21);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(942, 68);
            this.flowLayoutPanel2.TabIndex = 2;
            this.flowLayoutPanel2.WrapContents = false;
            // 
            // BT1
            // 
            this.BT1.Location = new System.Drawing.Point(3, 3);
            this.BT1.Name = "BT1";
            this.BT1.Size = new System.Drawing.Size(75, 23);
            this.BT1.TabIndex = 0;
            this.BT1.Text = "button2";
            this.BT1.UseVisualStyleBackColor = true;
            // 
            // BT2
            // 
            this.BT2.Location = new System.Drawing.Point(84, 3);
            this.BT2.Name = "BT2";
            this.BT2.Size = new System.Drawing.Size(75, 23);
            this.BT2.TabIndex = 1;
            this.BT2.Text = "button3";
            this.BT2.UseVisualStyleBackColor = true;
            // 
            // BT3
            // 
            this.BT3.Location = new System.Drawing.Point(165, 3);
            this.BT3.Name = "BT3";
            this.BT3.Size = new System.Drawing.Size(75, 23);
            this.BT3.TabIndex = 2;
            this.BT3.Text = "button4";
            this.BT3.UseVisualStyleBackColor = true;
            // 
            // BT4
            // 
            this.BT4.Location = new System.Drawing.Point(246, 3);
            this.BT4.Name = "BT4";
            this.BT4.Size = new System.Drawing.Size(75, 23);
            this.BT4.TabIndex = 3;
            this.BT4.Text = "button5";
            this.BT4.UseVisualStyleBackColor = true;
            // 
            // BT5
            // 
            this.BT5.Location = new System.Drawing.Point(327, 3);
            this.BT5.Name = "BT5";
            this.BT5.Size = new System.Drawing.Size(75, 23);
            this.BT5.TabIndex = 4;
            this.BT5.Text = "button6";
            this.BT5.UseVisualStyleBackColor = true;
            // 
            // BT6
            // 
            this.BT6.Location = new System.Drawing.Point(408, 3);
            this.BT6.Name = "BT6";
            this.BT6.Size = new System.Drawing.Size(75, 23);
            this.BT6.TabIndex = 5;
            this.BT6.Text = "button7";
            this.BT6.UseVisualStyleBackColor = true;
            // 
            // BT7
            // 
            this.BT7.Location = new System.Drawing.Point(489, 3);
            this.BT7.Name = "BT7";
            this.BT7.Size = new System.Drawing.Size(75, 23);
            this.BT7.TabIndex = 6;
            this.BT7.Text = "button8";
            this.BT7.UseVisualStyleBackColor = true;
            // 
            // BT8
            // 
            this.BT8.Location = new System.Drawing.Point(570, 3);
            this.BT8.Name = "BT8";
            this.BT8.Size = new System.Drawing.Size(75, 23);
            this.BT8.TabIndex = 7;
            this.BT8.Text = "button9";
            this.BT8.UseVisualStyleBackColor = true;
            // 
            // BT9
            // 
            this.BT9.Location = new System.Drawing.Point(651, 3);
            this.BT9.Name = "BT9";
            this.BT9.Size = new System.Drawing.Size(75, 23);
            this.BT9.TabIndex = 8;
            this.BT9.Text = "button10";
            this.BT9.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Gainsboro;
            this.flowLayoutPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 44);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(954, 390);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel2.BorderColor = System.Drawing.Color.Empty;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.PanelColor = System.Drawing.Color.Empty;
            this.panel2.Size = new System.Drawing.Size(954, 35);
            this.panel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(84, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Model Name";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 25);
            this.button1.TabIndex = 0;
            this.button1.Text = "Back";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // FormV2_ProfileManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 562);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormV2_ProfileManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormV2_ProfileManager";
            this.Load += new System.EventHandler(this.FormV2_ProfileManager_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private MyPanelShadow panel2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button BT1;
        private System.Windows.Forms.Button BT2;
        private System.Windows.Forms.Button BT3;
        private System.Windows.Forms.Button BT4;
        private System.Windows.Forms.Button BT5;
        private System.Windows.Forms.Button BT6;
        private System.Windows.Forms.Button BT7;
        private System.Windows.Forms.Button BT8;
        private System.Windows.Forms.Button BT9;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
