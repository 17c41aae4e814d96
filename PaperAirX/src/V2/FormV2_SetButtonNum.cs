/*
 * Shows a picker listing one scanner's hardware buttons, each labeled with the name and thumbnail
 * of the user-profile item bound to that button number. The caller must fill m_ScannerList and
 * m_SelectKeyString before the form loads, because the Load handler reads the scanner's button
 * count through them. The handler then builds one button per number from the selected model
 * profile's items. Clicking a button stores its 1-based number in m_SelButtonNum, sets
 * DialogResult to OK and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using LibLucene;
using LibMyType;
using LibScanner;
using LibAfx;
using MyControlLib;

namespace PaperAirX.V2
{
    public partial class FormV2_SetButtonNum : Form
    {
        public Dictionary<string, ScannerInfo> m_ScannerList;
        public string m_SelectKeyString = "";
        /// <summary>
        /// Stays -1 unless a button is clicked, so callers can tell a pick from a plain close.
        /// </summary>
        public int m_SelButtonNum = -1;

        /// <summary>
        /// Set only for driver protocol 100 or 200; any other version leaves it at 0 and no buttons
        /// are created.
        /// </summary>
        private int m_ButtonCount;

        public FormV2_SetButtonNum()
        {
            InitializeComponent();
            Init();
            LoadLanguage();
        }

        private void Init()
        {
        }

        private void LoadLanguage()
        {
            this.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Configurations");
        }

        /// <summary>
        /// Enter, Escape and Ctrl+W close the form without touching m_SelButtonNum or setting
        /// DialogResult to OK.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                this.Close();
            }
            else if (keyData == Keys.Escape)
            {
                this.Close();
            }
            else if (keyData == (Keys.W | Keys.Control))
            {
                this.Close();
            }

            return base.ProcessDialogKey(keyData);
        }

        private void FormV2_SetButtonNum_Load(object sender, EventArgs e)
        {
            // Indexing the dictionary throws if m_SelectKeyString is not one of its keys.
            label1.Text = m_ScannerList[m_SelectKeyString].m_STATUS.m_Model;

            if (m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 100u)
            {
                m_ButtonCount = m_ScannerList[m_SelectKeyString].m_LLD.m_VER100.m_SCANNERABILITYEX.ButtonNumber;
            }
            else if (m_ScannerList[m_SelectKeyString].m_STATUS.m_DriverProtocolVer == 200u)
            {
                m_ButtonCount = m_ScannerList[m_SelectKeyString].m_LLD.m_VER200.m_DEVICEABILITY_VER200.ButtonFunctionNumber;
            }

            int imageSize = 32;

            for (int Index = 0; Index < m_ButtonCount; Index++)
            {
                Button myButton = new Button();
                myButton.AutoSize = false;
                myButton.Margin = new Padding(1);
                myButton.Size = new Size(flowLayoutPanel1.Width - 25, 48);
                myButton.TextImageRelation = TextImageRelation.ImageBeforeText;
                myButton.TextAlign = ContentAlignment.MiddleLeft;
                myButton.ImageAlign = ContentAlignment.MiddleLeft;
                // Tag holds the 1-based button number that the click handler copies into
                // m_SelButtonNum.
                myButton.Tag = Index + 1;

                string ButtonNumber = "";
                string ButtonText = "";
                bool HasSetting = false;

                // Profile items store the button number as a string, so it is compared as text;
                // the first matching item wins.
                foreach (JsonProfileItem Item in JsonData.UserProfile.ModelProfile[JsonData.UserProfile.Select].Items)
                {
                    ButtonNumber = (Index + 1).ToString();
                    ButtonText = "";

                    if (Item.ButtonNumber == ButtonNumber)
                    {
                        myButton.Image = GetThumbnailImage(imageSize, imageSize, Item.BaseSetting.ImageFile);
                        ButtonText = string.Format("{0}. {1}", ButtonNumber, Item.Name);
                        myButton.Text = ButtonText;
                        HasSetting = true;
                        break;
                    }
                }

                // Buttons with no bound item get the placeholder null.png from the configured
                // image path and a label such as "3.".
                if (!HasSetting)
                {
                    ButtonNumber = (Index + 1).ToString();
                    myButton.Image = GetThumbnailImage(imageSize, imageSize, System.IO.Path.Combine(JsonData.Config.ImagePath, "null.png"));
                    ButtonText = string.Format("{0}.", ButtonNumber);
                    myButton.Text = ButtonText;
                }

                // The lambda captures this iteration's myButton, so each click reads its own Tag.
                myButton.Click += (s2, e2) =>
                {
                    m_SelButtonNum = (int)myButton.Tag;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                };

                flowLayoutPanel1.Controls.Add(myButton);
            }
        }

        /// <summary>
        /// Fits the image inside the box while keeping its aspect ratio, and centers it on the
        /// transparent background along the axis with spare room.
        /// </summary>
        private Bitmap GetThumbnailImage(int m_BoxWidth, int BoxHeight, string inFile)
        {
            Bitmap ReBitmap = null;

            try
            {
                using (Bitmap inBitmap = new Bitmap(inFile))
                {
                    double ratio_x = (double)inBitmap.Width / (double)m_BoxWidth;
                    double ratio_y = (double)inBitmap.Height / (double)BoxHeight;
                    // Dividing by the larger ratio makes the longer side fill the box. For
                    // example, a 64x32 image in a 32x32 box gives ratios 2 and 1, so the image is
                    // scaled to 32x16.
                    double ratio_max = Math.Max(ratio_x, ratio_y);

                    Size rSize = new Size((int)(inBitmap.Width / ratio_max), (int)(inBitmap.Height / ratio_max));

                    ReBitmap = new Bitmap(m_BoxWidth, BoxHeight, PixelFormat.Format32bppArgb);

                    using (Graphics g = Graphics.FromImage(ReBitmap))
                    {
                        g.Clear(Color.Transparent);

                        int offset = 0;

                        if (ratio_x >= ratio_y)
                        {
                            // In the 64x32 example, the offset is (32-16)/2 = 8, so the thumbnail
                            // is drawn at (0, 8).
                            offset = Math.Abs(BoxHeight - rSize.Height) / 2;
                            using (Image m_Thumbnail = inBitmap.GetThumbnailImage(rSize.Width, rSize.Height, null, IntPtr.Zero))
                            {
                                g.DrawImage(m_Thumbnail, 0, offset);
                            }
                        }
                        else
                        {
                            offset = Math.Abs(m_BoxWidth - rSize.Width) / 2;
                            using (Image m_Thumbnail = inBitmap.GetThumbnailImage(rSize.Width, rSize.Height, null, IntPtr.Zero))
                            {
                                g.DrawImage(m_Thumbnail, offset, 0);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // If the file is missing or unreadable, this returns null, or the bitmap as drawn
                // so far if the failure came after it was created.
                return ReBitmap;
            }

            return ReBitmap;
        }
    }
}
