/*
 * Shows a modal dialog where the user picks an OCR recognition language from a drop-down list, and
 * returns the choice as the name of a LANGUAGES enum member in m_SelectLanguage. The constructor
 * first builds the designer controls and then wires the button handlers. Next it fills the combo
 * box from a map of localized display names to enum names, and last it replaces the designer's
 * placeholder captions with localized text. Every visible string comes from MyPublic.GetLangString
 * over the JsonData string tables, so those tables are read while the form is being constructed.
 * OK copies the selected enum name and closes with DialogResult.OK. Cancel, Escape and Ctrl+W
 * close without writing the field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LibMyType;
using Nuance.OmniPage.CSDK.ArgTypes;

namespace PaperAirX.V2
{
	public partial class FormV2_SelectOcrLanguage : Form
	{
		/// <summary>
		/// Holds the selected enum member name, such as "ENGLISH", or "NONE" if the first entry was
		/// kept. Only the OK handler writes it, so after Cancel, Escape or Ctrl+W it keeps its
		/// earlier value, which is the empty string for a new form. Callers should read it only
		/// after ShowDialog returns OK.
		/// </summary>
		public string m_SelectLanguage = "";

		/// <summary>
		/// The order matters. InitializeComponent must run first because the other three methods
		/// use label1, comboBox1 and the buttons, which it creates. LoadLanguage runs last so that
		/// its captions overwrite the designer's placeholder texts, such as "label1" and the form's
		/// class name.
		/// </summary>
		public FormV2_SelectOcrLanguage()
		{
			InitializeComponent();

			// Handlers are attached once per instance here. Calling this again would attach a
			// second copy of each lambda, and each click would then run twice.
			MyDelegateEvent();
			Init();
			LoadLanguage();
		}

		/// <summary>
		/// Connects the two buttons to closing logic. Only the OK path stores a result in
		/// m_SelectLanguage.
		/// </summary>
		void MyDelegateEvent()
		{
			button1.Click += ( s, e ) =>
			{
				// SelectedValue returns the pair's Key because Init sets ValueMember to "Key", so
				// this stores the enum name and not the translated text. Init selects index 0, and
				// the DropDownList style lets the user change the selection but not clear it, so
				// an item is selected here.
				m_SelectLanguage = comboBox1.SelectedValue.ToString();
				// Setting DialogResult before closing makes ShowDialog report OK to the caller,
				// which tells it that m_SelectLanguage was just written.
				DialogResult = DialogResult.OK;
				Close();
			};

			button2.Click += ( s, e ) =>
			{
				// Reports Cancel explicitly, and m_SelectLanguage is left as it was.
				DialogResult = DialogResult.Cancel;
				Close();
			};
		}

		/// <summary>
		/// Builds the language list once per form and binds it to the combo box. It also sets the
		/// icon and the starting focus.
		/// </summary>
		private void Init()
		{
			this.Icon = Properties.Resources.PaperAirXc;
			// Focus starts on the OK button. A key press that clicks the focused button right
			// after the dialog opens therefore confirms the default NONE entry.
			ActiveControl = button1;

			string[] LanguagesNames = Enum.GetNames( typeof( LANGUAGES ) );
			// The map is keyed by the translated display name, with the enum member name as the
			// value. Enumerating a SortedDictionary yields keys in comparer order, so the list
			// appears sorted by the text the user reads, whatever order the Add calls are in. Add
			// throws ArgumentException on a duplicate key. If two source strings ever translate to
			// the same text, the constructor throws before the dialog is shown.
			SortedDictionary<string, string> _Lang = new SortedDictionary<string, string>();
			// Each line pairs one translation lookup with one enum member. For example, the lookup
			// result for "English language" becomes the key, and "ENGLISH" from
			// LANGUAGES.ENGLISH.ToString() becomes the value.
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "English language" ), LANGUAGES.ENGLISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "German language" ), LANGUAGES.GERMAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "French language" ), LANGUAGES.FRENCH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Dutch language" ), LANGUAGES.DUTCH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Norwegian language" ), LANGUAGES.NORWEGIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Swedish language" ), LANGUAGES.SWEDISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Finnish language" ), LANGUAGES.FINNISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Danish language" ), LANGUAGES.DANISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Icelandic language" ), LANGUAGES.ICELANDIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Portuguese language" ), LANGUAGES.PORTUGUESE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Spanish language" ), LANGUAGES.SPANISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Catalan language" ), LANGUAGES.CATALAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Galician language" ), LANGUAGES.GALICIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Italian language" ), LANGUAGES.ITALIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Maltese language" ), LANGUAGES.MALTESE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Greek language" ), LANGUAGES.GREEK.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Polish language" ), LANGUAGES.POLISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Czech language" ), LANGUAGES.CZECH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Slovak language" ), LANGUAGES.SLOVAK.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Hungarian language" ), LANGUAGES.HUNGARIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Slovenian language" ), LANGUAGES.SLOVENIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Croatian language" ), LANGUAGES.CROATIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Romanian language" ), LANGUAGES.ROMANIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Albanian language" ), LANGUAGES.ALBANIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Turkish language" ), LANGUAGES.TURKISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Estonian language" ), LANGUAGES.ESTONIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Latvian language" ), LANGUAGES.LATVIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Lithuanian language" ), LANGUAGES.LITHUANIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Esperanto language" ), LANGUAGES.ESPERANTO.ToString() );
			// The Latin and Cyrillic Serbian entries need different display strings, because the
			// map is keyed by display name and a shared translation would collide in Add.
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Serbian (Latin) language" ), LANGUAGES.SERBIAN_LATIN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Serbian (Cyrillic) language" ), LANGUAGES.SERBIAN_CYRILLIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Macedonian (Cyrillic) language" ), LANGUAGES.MACEDONIAN_CYRILLIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Moldavian (Cyrillic) language" ), LANGUAGES.MOLDOVAN_CYRILLIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Bulgarian (Cyrillic) language" ), LANGUAGES.BULGARIAN_CYRILLIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Byelorussian (Cyrillic) language" ), LANGUAGES.BYELORUSSIAN_CYRILLIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Ukrainian (Cyrillic) language" ), LANGUAGES.UKRAINIAN_CYRILLIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Russian (Cyrillic) language" ), LANGUAGES.RUSSIAN_CYRILLIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Chechen language" ), LANGUAGES.CHECHEN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Kabardian language" ), LANGUAGES.KABARDIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Afrikaans language" ), LANGUAGES.AFRIKAANS.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Aymara language" ), LANGUAGES.AYMARA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Basque language" ), LANGUAGES.BASQUE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Bemba language" ), LANGUAGES.BEMBA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Blackfoot language" ), LANGUAGES.BLACKFOOT.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Breton language" ), LANGUAGES.BRETON.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Portuguese (Brazilian) language" ), LANGUAGES.BRAZILIANPORTUGUESE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Bugotu language" ), LANGUAGES.BUGOTU.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Chamorro language" ), LANGUAGES.CHAMORRO.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Chuana or Tswana language" ), LANGUAGES.CHUANA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Corsican language" ), LANGUAGES.CORSICAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Crow language" ), LANGUAGES.CROW.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Eskimo language" ), LANGUAGES.ESKIMO.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Faroese language" ), LANGUAGES.FAEROESE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Fijian language" ), LANGUAGES.FIJIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Frisian language" ), LANGUAGES.FRISIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Friulian language" ), LANGUAGES.FRIULIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Gaelic Irish language" ), LANGUAGES.GAELIC_IRISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Gaelic Scottish language" ), LANGUAGES.GAELIC_SCOTTISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Ganda or Luganda language" ), LANGUAGES.GANDA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Guarani language" ), LANGUAGES.GUARANI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Hani language" ), LANGUAGES.HANI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Hawaiian language" ), LANGUAGES.HAWAIIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Ido language" ), LANGUAGES.IDO.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Indonesian language" ), LANGUAGES.INDONESIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Interlingua language" ), LANGUAGES.INTERLINGUA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Kashubian language" ), LANGUAGES.KASHUBIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Kawa language" ), LANGUAGES.KAWA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Kikuyu language" ), LANGUAGES.KIKUYU.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Kongo language" ), LANGUAGES.KONGO.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Kpelle language" ), LANGUAGES.KPELLE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Kurdish language" ), LANGUAGES.KURDISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Latin language" ), LANGUAGES.LATIN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Luba language" ), LANGUAGES.LUBA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Luxembourgian language" ), LANGUAGES.LUXEMBOURGIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Malagasy language" ), LANGUAGES.MALAGASY.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Malay language" ), LANGUAGES.MALAY.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Malinke language" ), LANGUAGES.MALINKE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Maori language" ), LANGUAGES.MAORI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Mayan language" ), LANGUAGES.MAYAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Miao language" ), LANGUAGES.MIAO.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Minankabaw language" ), LANGUAGES.MINANKABAW.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Mohawk language" ), LANGUAGES.MOHAWK.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Nahuatl language" ), LANGUAGES.NAHUATL.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Nyanja language" ), LANGUAGES.NYANJA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Occidental language" ), LANGUAGES.OCCIDENTAL.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Ojibway language" ), LANGUAGES.OJIBWAY.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Papiamento language" ), LANGUAGES.PAPIAMENTO.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Pidgin English language" ), LANGUAGES.PIDGINENGLISH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Provencal language" ), LANGUAGES.PROVENCAL.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Quechua language" ), LANGUAGES.QUECHUA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Rhaetic language" ), LANGUAGES.RHAETIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Romany language" ), LANGUAGES.ROMANY.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Ruanda language" ), LANGUAGES.RUANDA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Rundi language" ), LANGUAGES.RUNDI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Samoan language" ), LANGUAGES.SAMOAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Sardinian language" ), LANGUAGES.SARDINIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Shona language" ), LANGUAGES.SHONA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Sioux language" ), LANGUAGES.SIOUX.ToString() );
			// The four Sami entries likewise depend on distinct translations of their names to
			// stay separate keys.
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Sami language" ), LANGUAGES.SAMI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Lule Sami language" ), LANGUAGES.LULE_SAMI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Northern Sami language" ), LANGUAGES.NORTHERN_SAMI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Southern Sami language" ), LANGUAGES.SOUTHERN_SAMI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Somali language" ), LANGUAGES.SOMALI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Sotho, Suto or Sesuto language" ), LANGUAGES.SUTO.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Sundanese language" ), LANGUAGES.SUNDANESE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Swahili language" ), LANGUAGES.SWAHILI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Swazi language" ), LANGUAGES.SWAZI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Tagalog language" ), LANGUAGES.TAGALOG.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Tahitian language" ), LANGUAGES.TAHITIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Tinpo language" ), LANGUAGES.TINPO.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Tongan language" ), LANGUAGES.TONGAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Tun language" ), LANGUAGES.TUN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Visayan language" ), LANGUAGES.VISAYAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Welsh language" ), LANGUAGES.WELSH.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Wend or Sorbian language" ), LANGUAGES.WEND_SORBIAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Wolof language" ), LANGUAGES.WOLOF.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Xhosa language" ), LANGUAGES.XHOSA.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Zapotec language" ), LANGUAGES.ZAPOTEC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Zulu language" ), LANGUAGES.ZULU.ToString() );
			// These East Asian, Thai, Arabic, Hebrew and Vietnamese entries come last in the code,
			// but the sorted map places them among the others by display name.
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Japanese language" ), LANGUAGES.JAPANESE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Simplified Chinese language" ), LANGUAGES.CHINESE_SIMPLE.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Traditional Chinese language" ), LANGUAGES.CHINESE_TRAD.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Korean language" ), LANGUAGES.KOREAN.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Thai language" ), LANGUAGES.THAI.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Arabic language" ), LANGUAGES.ARABIC.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Hebrew language" ), LANGUAGES.HEBREW.ToString() );
			_Lang.Add( MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Vietnamese language" ), LANGUAGES.VIETNAMESE.ToString() );

			// The bound list swaps the roles used in _Lang. Here Key is the enum name and Value is
			// the display text, which matches the ValueMember and DisplayMember settings below.
			// NONE is added before the sorted entries and is not in the map, so it stays first
			// whatever the sort does.
			BindingList<KeyValuePair<string, string>> LangList = new BindingList<KeyValuePair<string, string>>();
			// None 추가
			LangList.Add( new KeyValuePair<string, string>( LANGUAGES.NONE.ToString(), MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "None" ) ) );
			// 기타
			foreach( var item in _Lang )
			{
				// Reverses each map entry. For example, a map entry with key "English language"
				// and value "ENGLISH" becomes a pair with Key "ENGLISH" and Value "English
				// language".
				LangList.Add( new KeyValuePair<string, string>( item.Value, item.Key ) );
			}

			// Binding a BindingList of KeyValuePair lets the combo box read the Key and Value
			// properties by name through the two member settings that follow.
			comboBox1.DataSource = LangList;
			// The value returned to the OK handler is the enum name.
			comboBox1.ValueMember = "Key";
			// The user sees the translated text.
			comboBox1.DisplayMember = "Value";
			// Index 0 is always the NONE entry, so the dialog opens with no OCR language chosen.
			comboBox1.SelectedIndex = 0;
		}

		/// <summary>
		/// Replaces the designer captions with localized strings. It runs after Init, which already
		/// translated the list entries.
		/// </summary>
		private void LoadLanguage()
		{
			// The window title shows the application name from the loaded configuration, not the
			// form's class name that the designer set.
			Text = JsonData.Config.ApName;
			// The label text and both button captions go through the same lookup as the list
			// entries, so they follow the same string tables.
			label1.Text = MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "OCR Language" );
			button1.Text = MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "OK" );
			button2.Text = MyPublic.GetLangString( JsonData.OrgLangStrings, JsonData.LangStrings, "Cancel" );
		}

		/// <summary>
		/// Adds two keyboard ways to dismiss the dialog without choosing a language. Neither writes
		/// m_SelectLanguage or sets DialogResult, so a modal caller gets WinForms' default Cancel
		/// result for a form closed this way.
		/// </summary>
		protected override bool ProcessDialogKey( Keys keyData )
		{
			// This is an exact comparison, so it matches only Ctrl+W. A combination with an extra
			// modifier, such as Ctrl+Shift+W, carries more bits and does not match.
			if( keyData == ( Keys.Control | Keys.W ) )
			{
				this.Close();
			}
			else if( keyData == Keys.Escape )
			{
				// Escape is handled here because the form sets no CancelButton for the base class
				// to use.
				this.Close();
			}

			// Every key, including the two handled above, still goes to the base method. Normal
			// dialog keys such as Tab and the arrow keys keep working, and the return value
			// follows whatever the base class reports.
			return base.ProcessDialogKey( keyData );
		}
	}
}
