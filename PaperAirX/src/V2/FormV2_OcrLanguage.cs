/*
 * Shows a dialog where the user ticks OCR languages in a sorted, multi-column checked list and,
 * optionally, ticks a searchable-PDF option. The caller fills m_LanguagesIn, m_ShowSPDF and
 * m_EnableSPDF after construction. The designer-wired Load handler then runs LoadData, which
 * builds the list, checks the incoming languages and sets up the checkbox. While the dialog is
 * open, every change to checks or selection goes through UpdateInfo, which rewrites the grey
 * summary label. Only the OK path calls SaveData, which writes the checked enum names into
 * m_LanguagesOut and copies the checkbox back into m_EnableSPDF; Cancel, Escape and Ctrl+W leave
 * both untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

// Header Of Common
using Nuance.OmniPage.CSDK.ArgTypes;
using LibMyType;

namespace PaperAirX.V2 {
    public partial class FormV2_OcrLanguage : Form {
        /// <summary>
        /// When true, LoadData shows the searchable-PDF checkbox; otherwise it is hidden. Must be
        /// set before the form loads.
        /// </summary>
        public bool m_ShowSPDF = false;
        /// <summary>
        /// Works in both directions: LoadData copies it into the checkbox, and SaveData copies the
        /// checkbox back on OK. It is copied back even while the checkbox is hidden.
        /// </summary>
        public bool m_EnableSPDF = false;
        /// <summary>
        /// Enum member names (for example "LANG_ENG") to pre-check. LoadData checks the list items
        /// whose Key matches. A null value is replaced with an empty list, so nothing is checked.
        /// </summary>
        public List<string> m_LanguagesIn;
        /// <summary>
        /// Filled by SaveData on OK only. If the caller assigns its own list here, that same object
        /// is cleared and refilled in place. If it is null, LoadData gives it a fresh empty list.
        /// </summary>
        public List<string> m_LanguagesOut;
        /// <summary>
        /// Index of the item whose name the tooltip was last set to. It starts at -1, as when the
        /// pointer is outside the items, so the first item gets its tooltip too.
        /// </summary>
        private int toolTipIndex = -1;
        /// <summary>
        /// A single tooltip for the whole list control; the MouseMove handler swaps its text to the
        /// full display name of the item under the pointer.
        /// </summary>
        private ToolTip toolTip1 = new ToolTip();

        /// <summary>
        /// Order matters: the controls must exist before MyDelegateEvent attaches handlers to them.
        /// LoadLanguage then overwrites the designer's placeholder texts. Building the list waits
        /// for the Load event, so fields set after construction are still honoured.
        /// </summary>
        public FormV2_OcrLanguage() {
            this.InitializeComponent();
            MyDelegateEvent();
            Init();
            LoadLanguage();
        }

        //------------------------------------------------------------------------
        private void MyDelegateEvent() {
            // Space (or ProcessKey, which arrives instead while an IME is handling input) toggles
            // the selected item by hand and then refreshes the label. Any state other than
            // Unchecked, including Indeterminate, becomes Unchecked.
            checkedListBox1.KeyDown += (s, e) => {
                if (e.KeyCode == Keys.Space || e.KeyCode == Keys.ProcessKey) {
                    try {
                        if (checkedListBox1.SelectedIndex != -1) {
                            if (checkedListBox1.GetItemCheckState(checkedListBox1.SelectedIndex) == CheckState.Unchecked) {
                                checkedListBox1.SetItemCheckState(checkedListBox1.SelectedIndex, CheckState.Checked);
                            } else {
                                checkedListBox1.SetItemCheckState(checkedListBox1.SelectedIndex, CheckState.Unchecked);
                            }
                            UpdateInfo();
                        }
                    } catch (Exception) {
                    }
                    // The key is marked handled and its key press suppressed so the list's own
                    // Space handling does not toggle the item a second time and undo the change
                    // made above.
                    e.Handled = true;
                    e.SuppressKeyPress = true; // これ必須
                }
            };
            // Enter in the filter box only moves focus to the list. ProcessDialogKey also skips OK
            // while the box has focus, so the user can jump to the match and then toggle it with
            // Space.
            textBox1.KeyDown += (s, e) => {
                if (e.KeyCode == Keys.Enter) {
                    ActiveControl = checkedListBox1;
                }
            };
            // Incremental search: the typed text is matched case-insensitively as a substring of
            // each item's display name, from the top of the list. An empty box does nothing.
            textBox1.TextChanged += (s, e) => {
                try {
                    if (!string.IsNullOrEmpty(textBox1.Text)) {
                        for (int i = 0; i < checkedListBox1.Items.Count; i++) {
                            // The current selection is skipped, so the first other match wins.
                            // Example: with "English" selected, typing "e" selects the first other
                            // name containing an "e". If only the selected item matches, the
                            // selection stays where it is.
                            if (checkedListBox1.SelectedIndex != i) {
                                if (((KeyValuePair<string, string>)checkedListBox1.Items[i]).Value.ToString().ToLower().Contains(textBox1.Text.ToLower())) {
                                    // Changing SelectedIndex fires SelectedIndexChanged, which
                                    // calls UpdateInfo, so the label stays current as the user
                                    // types.
                                    checkedListBox1.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                } catch (Exception) {
                }
            };
            // Reset unchecks every item and refreshes the label. It then empties the filter box,
            // which triggers TextChanged with empty text, so no search runs. Focus goes back to
            // the list.
            button3.Click += (s, e) => {
                for (int i = 0; i < checkedListBox1.Items.Count; i++) {
                    checkedListBox1.SetItemChecked(i, false);
                }
                UpdateInfo();
                textBox1.Text = "";
                ActiveControl = checkedListBox1;
            };
            // Any selection change, whether by mouse, keyboard, search or LoadData, rebuilds the
            // label. With CheckOnClick a mouse click both selects and toggles, so this keeps the
            // label in step with clicks as well.
            checkedListBox1.SelectedIndexChanged += (s, e) => {
                UpdateInfo();
            };
            // The tooltip is only reset when the pointer moves to a different item, so it is not
            // restarted on every mouse move. Over empty space, IndexFromPoint returns -1; the
            // index is stored, but the tooltip text keeps the last name.
            checkedListBox1.MouseMove += (s, e) => {
                try {
                    if (toolTipIndex != checkedListBox1.IndexFromPoint(e.Location)) {
                        toolTipIndex = checkedListBox1.IndexFromPoint(checkedListBox1.PointToClient(Control.MousePosition));
                        if (toolTipIndex > -1) {
                            // Items are the KeyValuePair objects bound in LoadData; Value is the
                            // display name, which may be cut off by the 200-pixel column width,
                            // hence the tooltip.
                            KeyValuePair<string, string> k = (KeyValuePair<string, string>)checkedListBox1.Items[toolTipIndex];
                            toolTip1.SetToolTip(checkedListBox1, k.Value);
                        }
                    }
                } catch (Exception) {
                }
            };
            // Cancel closes without SaveData, so m_LanguagesOut and m_EnableSPDF keep whatever
            // they held when the dialog opened.
            button2.Click += (s, e) => {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            };
            // SaveData must run before Close so the output fields are filled by the time the
            // caller reads the OK result.
            button1.Click += (s, e) => {
                SaveData();
                this.DialogResult = DialogResult.OK;
                this.Close();
            };
        }

        private void Init() {
            // The form's IME mode is set to Off so typing into the form starts with the input
            // method off.
            this.ImeMode = ImeMode.Off;
            label1.ForeColor = Color.Gray;
            // The list is MultiColumn (set in the designer). This width is how wide each column
            // is, and so how much of each display name fits before the tooltip is needed.
            checkedListBox1.ColumnWidth = 200;
        }

        private void LoadLanguage() {
            // Each caption is looked up by its English key through MyPublic.GetLangString with the
            // app's original and current language string tables. This replaces the designer texts,
            // so the Reset button's key differs from its designer text "Clear".
            this.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "OCR Language");
            button1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "OK");
            button2.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Cancel");
            button3.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Reset");
            this.checkBox1.Text = MyPublic.GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, "Convert to searchable PDF format.");
        }

        /// <summary>
        /// Runs before the focused control sees dialog keys such as Enter and Escape.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) {
            // While the filter box has focus, Enter does not confirm. It reaches the box's
            // KeyDown, which moves focus to the list, so a second Enter is needed to accept. On
            // Cancel or Reset it is left to the base handler, which clicks the focused button.
            if (keyData == Keys.Enter) {
                // When OK is clicked here, base.ProcessDialogKey still runs afterwards with the
                // same key.
                if (!textBox1.Focused && !button2.Focused && !button3.Focused) {
                    button1.PerformClick();
                }
            } else if (keyData == (Keys.W | Keys.Control)) {
                // Ctrl+W and Escape both close without SaveData, the same as Cancel for the output
                // fields.
                Close();
            } else if (keyData == Keys.Escape) {
                Close();
            }
            return base.ProcessDialogKey(keyData);
        }

        //------------------------------------------------------------------------
        private void LoadData() {
            // Null inputs are replaced so that Contains below and Clear in SaveData always have a
            // list to work on.
            if (m_LanguagesIn == null) {
                m_LanguagesIn = new List<string>();
            }
            if (m_LanguagesOut == null) {
                m_LanguagesOut = new List<string>();
            }

            // OCR言語リスト
            string[] enum_names = Enum.GetNames(typeof(LANGUAGES));
            // Keyed by display name, so the list comes out in alphabetical display order, whatever
            // order the Add calls are written in. Two members with the same display name would
            // make Add throw.
            SortedDictionary<string, string> enum_dict = new SortedDictionary<string, string>();
            // Each line parses one fixed member name and stores that member's ConvertLanguageEnum
            // text as the key and its enum name as the value. Only the members written out here
            // appear in the list, and a name missing from LANGUAGES makes Enum.Parse throw.
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ENG")), LANGUAGES.LANG_ENG.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_GER")), LANGUAGES.LANG_GER.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_FRE")), LANGUAGES.LANG_FRE.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_DUT")), LANGUAGES.LANG_DUT.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_NOR")), LANGUAGES.LANG_NOR.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SWE")), LANGUAGES.LANG_SWE.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_FIN")), LANGUAGES.LANG_FIN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_DAN")), LANGUAGES.LANG_DAN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ICE")), LANGUAGES.LANG_ICE.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_POR")), LANGUAGES.LANG_POR.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SPA")), LANGUAGES.LANG_SPA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_CAT")), LANGUAGES.LANG_CAT.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_GAL")), LANGUAGES.LANG_GAL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ITA")), LANGUAGES.LANG_ITA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MAL")), LANGUAGES.LANG_MAL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_GRE")), LANGUAGES.LANG_GRE.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_POL")), LANGUAGES.LANG_POL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_CZH")), LANGUAGES.LANG_CZH.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SLK")), LANGUAGES.LANG_SLK.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_HUN")), LANGUAGES.LANG_HUN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SLN")), LANGUAGES.LANG_SLN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_CRO")), LANGUAGES.LANG_CRO.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ROM")), LANGUAGES.LANG_ROM.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ALB")), LANGUAGES.LANG_ALB.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_TUR")), LANGUAGES.LANG_TUR.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_EST")), LANGUAGES.LANG_EST.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_LAT")), LANGUAGES.LANG_LAT.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_LIT")), LANGUAGES.LANG_LIT.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ESP")), LANGUAGES.LANG_ESP.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SRL")), LANGUAGES.LANG_SRL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SRB")), LANGUAGES.LANG_SRB.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MAC")), LANGUAGES.LANG_MAC.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MOL")), LANGUAGES.LANG_MOL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_BUL")), LANGUAGES.LANG_BUL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_BEL")), LANGUAGES.LANG_BEL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_UKR")), LANGUAGES.LANG_UKR.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_RUS")), LANGUAGES.LANG_RUS.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_CHE")), LANGUAGES.LANG_CHE.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_KAB")), LANGUAGES.LANG_KAB.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_AFR")), LANGUAGES.LANG_AFR.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_AYM")), LANGUAGES.LANG_AYM.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_BAS")), LANGUAGES.LANG_BAS.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_BEM")), LANGUAGES.LANG_BEM.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_BLA")), LANGUAGES.LANG_BLA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_BRE")), LANGUAGES.LANG_BRE.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_BRA")), LANGUAGES.LANG_BRA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_BUG")), LANGUAGES.LANG_BUG.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_CHA")), LANGUAGES.LANG_CHA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_CHU")), LANGUAGES.LANG_CHU.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_COR")), LANGUAGES.LANG_COR.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_CRW")), LANGUAGES.LANG_CRW.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ESK")), LANGUAGES.LANG_ESK.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_FAR")), LANGUAGES.LANG_FAR.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_FIJ")), LANGUAGES.LANG_FIJ.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_FRI")), LANGUAGES.LANG_FRI.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_FRU")), LANGUAGES.LANG_FRU.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_GLI")), LANGUAGES.LANG_GLI.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_GLS")), LANGUAGES.LANG_GLS.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_GAN")), LANGUAGES.LANG_GAN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_GUA")), LANGUAGES.LANG_GUA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_HAN")), LANGUAGES.LANG_HAN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_HAW")), LANGUAGES.LANG_HAW.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_IDO")), LANGUAGES.LANG_IDO.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_IND")), LANGUAGES.LANG_IND.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_INT")), LANGUAGES.LANG_INT.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_KAS")), LANGUAGES.LANG_KAS.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_KAW")), LANGUAGES.LANG_KAW.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_KIK")), LANGUAGES.LANG_KIK.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_KON")), LANGUAGES.LANG_KON.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_KPE")), LANGUAGES.LANG_KPE.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_KUR")), LANGUAGES.LANG_KUR.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_LTN")), LANGUAGES.LANG_LTN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_LUB")), LANGUAGES.LANG_LUB.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_LUX")), LANGUAGES.LANG_LUX.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MLG")), LANGUAGES.LANG_MLG.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MLY")), LANGUAGES.LANG_MLY.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MLN")), LANGUAGES.LANG_MLN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MAO")), LANGUAGES.LANG_MAO.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MAY")), LANGUAGES.LANG_MAY.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MIA")), LANGUAGES.LANG_MIA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MIN")), LANGUAGES.LANG_MIN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_MOH")), LANGUAGES.LANG_MOH.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_NAH")), LANGUAGES.LANG_NAH.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_NYA")), LANGUAGES.LANG_NYA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_OCC")), LANGUAGES.LANG_OCC.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_OJI")), LANGUAGES.LANG_OJI.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_PAP")), LANGUAGES.LANG_PAP.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_PID")), LANGUAGES.LANG_PID.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_PRO")), LANGUAGES.LANG_PRO.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_QUE")), LANGUAGES.LANG_QUE.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_RHA")), LANGUAGES.LANG_RHA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ROY")), LANGUAGES.LANG_ROY.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_RUA")), LANGUAGES.LANG_RUA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_RUN")), LANGUAGES.LANG_RUN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SAM")), LANGUAGES.LANG_SAM.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SAR")), LANGUAGES.LANG_SAR.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SHO")), LANGUAGES.LANG_SHO.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SIO")), LANGUAGES.LANG_SIO.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SMI")), LANGUAGES.LANG_SMI.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SML")), LANGUAGES.LANG_SML.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SMN")), LANGUAGES.LANG_SMN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SMS")), LANGUAGES.LANG_SMS.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SOM")), LANGUAGES.LANG_SOM.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SOT")), LANGUAGES.LANG_SOT.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SUN")), LANGUAGES.LANG_SUN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SWA")), LANGUAGES.LANG_SWA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_SWZ")), LANGUAGES.LANG_SWZ.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_TAG")), LANGUAGES.LANG_TAG.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_TAH")), LANGUAGES.LANG_TAH.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_TIN")), LANGUAGES.LANG_TIN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_TON")), LANGUAGES.LANG_TON.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_TUN")), LANGUAGES.LANG_TUN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_VIS")), LANGUAGES.LANG_VIS.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_WEL")), LANGUAGES.LANG_WEL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_WEN")), LANGUAGES.LANG_WEN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_WOL")), LANGUAGES.LANG_WOL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_XHO")), LANGUAGES.LANG_XHO.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ZAP")), LANGUAGES.LANG_ZAP.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ZUL")), LANGUAGES.LANG_ZUL.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_JPN")), LANGUAGES.LANG_JPN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_CHS")), LANGUAGES.LANG_CHS.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_CHT")), LANGUAGES.LANG_CHT.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_KRN")), LANGUAGES.LANG_KRN.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_THA")), LANGUAGES.LANG_THA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_ARA")), LANGUAGES.LANG_ARA.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_HEB")), LANGUAGES.LANG_HEB.ToString());
            enum_dict.Add(MyPublic.ConvertLanguageEnum((LANGUAGES)Enum.Parse(typeof(LANGUAGES), "LANG_VIE")), LANGUAGES.LANG_VIE.ToString());
            // A BindingList is used so the pairs can be bound as the list's DataSource.
            BindingList<KeyValuePair<string, string>> newList = new BindingList<
                KeyValuePair<string, string>>();
            // Key and value are swapped on the way in: each pair gets Key set to the enum name and
            // Value set to the display name. The rest of the form relies on this layout when it
            // casts items.
            foreach (var value in enum_dict) {
                newList.Add(new KeyValuePair<string, string>(value.Value, value.Key));
            }
            // Binding fills Items with the pairs in sorted order. DisplayMember shows the Value
            // (display name), and the Key (enum name) is what SaveData writes out.
            checkedListBox1.DataSource = newList;
            checkedListBox1.ValueMember = "Key";
            checkedListBox1.DisplayMember = "Value";
            for (int i = 0; i < checkedListBox1.Items.Count; i++) {
                KeyValuePair<string, string> item = (KeyValuePair<string, string>)checkedListBox1.Items[i];
                // Matching is by exact enum name. Entries in m_LanguagesIn that are not among the
                // listed members, such as "LANG_NO", are ignored.
                if (m_LanguagesIn.Contains(item.Key)) {
                    checkedListBox1.SetItemChecked(i, true);
                    // Each match also moves the selection, so the last checked item in display
                    // order ends up selected and scrolled into view. Each of these moves also
                    // calls UpdateInfo.
                    checkedListBox1.SelectedIndex = i;
                }
            }
            // Called once more so the label is correct even when nothing was checked and no
            // selection change fired.
            UpdateInfo();
            if (m_ShowSPDF) {
                this.checkBox1.Show();
            } else {
                this.checkBox1.Hide();
            }
            // The checkbox takes the incoming flag whether it is visible or not, and SaveData
            // reads it back the same way.
            this.checkBox1.Checked = m_EnableSPDF;
            // Focus starts in the list so Space toggling and arrow keys work at once.
            ActiveControl = checkedListBox1;
        }

        private void SaveData() {
            // Assumes LoadData already ran (Load always fires before OK can be clicked), so the
            // list is not null.
            m_LanguagesOut.Clear();
            // CheckedItems follow list order, so the output is sorted by display name, not kept in
            // the order of m_LanguagesIn.
            for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++) {
                KeyValuePair<string, string> item = (KeyValuePair<string, string>)checkedListBox1.CheckedItems[i];
                m_LanguagesOut.Add(item.Key);
            }
            if (m_LanguagesOut.Count == 0) {
                // When nothing is checked, the output holds the single name "LANG_NO" instead of
                // being empty, so callers always receive at least one entry.
                m_LanguagesOut.Add("LANG_NO");
            }
            this.m_EnableSPDF = this.checkBox1.Checked;
        }
        //------------------------------------------------------------------------
        private void FormV2_OcrLanguage_Load(object sender, EventArgs e) {
            // Deferred to Load rather than the constructor, so the public fields the caller sets
            // between construction and ShowDialog are in place.
            LoadData();
        }

        /// <summary>
        /// Builds the grey summary label from the display names of the checked items, in list
        /// order.
        /// </summary>
        private void UpdateInfo() {
            StringBuilder language_text = new StringBuilder();
            for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++) {
                KeyValuePair<string, string> item = (KeyValuePair<string, string>)checkedListBox1.CheckedItems[i];
                // Every name gets a trailing ", ", so the string always ends in a separator that
                // is trimmed off below.
                language_text.Append(item.Value + ", ");
            }
            // Trace: "English, German, " loses its trailing space to give "English, German,", then
            // its trailing comma to give "English, German". With nothing checked, the label
            // becomes an empty string.
            label1.Text = language_text.ToString().Trim(new char[] { ' ' }).Trim(new char[] { ',' });
        }
    }
}
