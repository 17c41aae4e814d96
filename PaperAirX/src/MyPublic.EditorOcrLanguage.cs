using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using LibMyType;
using Nuance.OmniPage.CSDK.ArgTypes;

namespace PaperAirX
{
    /// <summary>
    /// Helpers of the image editor and the OCR-language dialog.
    /// </summary>
    public static partial class MyPublic
    {
        /// <summary>
        /// The language of each LANG_ code, as its "&lt;name&gt; language" key of the language file.
        /// </summary>
        private static readonly Dictionary<string, string> m_LangNames = ("ENG:English;GER:German;FRE:French;DUT:Dutch;NOR:Norwegian;SWE:Swedish;FIN:Finnish;DAN:Danish;ICE:Icelandic;" +
            "POR:Portuguese;SPA:Spanish;CAT:Catalan;GAL:Galician;ITA:Italian;MAL:Maltese;GRE:Greek;POL:Polish;CZH:Czech;SLK:Slovak;HUN:Hungarian;" +
            "SLN:Slovenian;CRO:Croatian;ROM:Romanian;ALB:Albanian;TUR:Turkish;EST:Estonian;LAT:Latvian;LIT:Lithuanian;ESP:Esperanto;SRL:Serbian (Latin);" +
            "SRB:Serbian (Cyrillic);MAC:Macedonian (Cyrillic);MOL:Moldavian (Cyrillic);BUL:Bulgarian (Cyrillic);BEL:Byelorussian (Cyrillic);" +
            "UKR:Ukrainian (Cyrillic);RUS:Russian (Cyrillic);CHE:Chechen;KAB:Kabardian;AFR:Afrikaans;AYM:Aymara;BAS:Basque;BEM:Bemba;BLA:Blackfoot;" +
            "BRE:Breton;BRA:Portuguese (Brazilian);BUG:Bugotu;CHA:Chamorro;CHU:Chuana or Tswana;COR:Corsican;CRW:Crow;ESK:Eskimo;FAR:Faroese;FIJ:Fijian;" +
            "FRI:Frisian;FRU:Friulian;GLI:Gaelic Irish;GLS:Gaelic Scottish;GAN:Ganda or Luganda;GUA:Guarani;HAN:Hani;HAW:Hawaiian;IDO:Ido;IND:Indonesian;" +
            "INT:Interlingua;KAS:Kashubian;KAW:Kawa;KIK:Kikuyu;KON:Kongo;KPE:Kpelle;KUR:Kurdish;LTN:Latin;LUB:Luba;LUX:Luxembourgian;MLG:Malagasy;" +
            "MLY:Malay;MLN:Malinke;MAO:Maori;MAY:Mayan;MIA:Miao;MIN:Minankabaw;MOH:Mohawk;NAH:Nahuatl;NYA:Nyanja;OCC:Occidental;OJI:Ojibway;" +
            "PAP:Papiamento;PID:Pidgin English;PRO:Provencal;QUE:Quechua;RHA:Rhaetic;ROY:Romany;RUA:Ruanda;RUN:Rundi;SAM:Samoan;SAR:Sardinian;SHO:Shona;" +
            "SIO:Sioux;SMI:Sami;SML:Lule Sami;SMN:Northern Sami;SMS:Southern Sami;SOM:Somali;SOT:Sotho, Suto or Sesuto;SUN:Sundanese;SWA:Swahili;" +
            "SWZ:Swazi;TAG:Tagalog;TAH:Tahitian;TIN:Tinpo;TON:Tongan;TUN:Tun;VIS:Visayan;WEL:Welsh;WEN:Wend or Sorbian;WOL:Wolof;XHO:Xhosa;ZAP:Zapotec;" +
            "ZUL:Zulu;JPN:Japanese;CHS:Simplified Chinese;CHT:Traditional Chinese;KRN:Korean;THA:Thai;ARA:Arabic;HEB:Hebrew;VIE:Vietnamese")
            .Split(';').Select(x => x.Split(':')).ToDictionary(x => "LANG_" + x[0], x => x[1] + " language");

        /// <summary>
        /// Empties the folder, keeping the folder itself; a file still in use is left.
        /// </summary>
        public static void CleanupDirectory(string m_Directory)
        {
            if (!Directory.Exists(m_Directory))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(m_Directory))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    LogWriter.LogWrite($"CleanupDirectory {file}: {ex.Message}");
                }
            }
            foreach (string dir in Directory.GetDirectories(m_Directory))
            {
                CleanupDirectory(dir);
                try
                {
                    Directory.Delete(dir);
                }
                catch (Exception ex)
                {
                    LogWriter.LogWrite($"CleanupDirectory {dir}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// The bitmap scaled to fit m_Size, keeping its proportions, centred on a transparent
        /// image of that size.
        /// </summary>
        public static Bitmap GetThumbnail(Size m_Size, Bitmap m_Bitmap)
        {
            Bitmap thumb = new Bitmap(m_Size.Width, m_Size.Height);
            using (Graphics g = Graphics.FromImage(thumb))
            {
                float scale = Math.Min((float)m_Size.Width / m_Bitmap.Width, (float)m_Size.Height / m_Bitmap.Height);
                float w = m_Bitmap.Width * scale, h = m_Bitmap.Height * scale;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(m_Bitmap, (m_Size.Width - w) / 2, (m_Size.Height - h) / 2, w, h);
            }
            return thumb;
        }

        /// <summary>
        /// The name of an OCR language (LANG_ code) in the current language.
        /// </summary>
        public static string ConvertLanguageEnum(LANGUAGES m_Language)
        {
            string key;
            return GetLangString(JsonData.OrgLangStrings, JsonData.LangStrings, m_LangNames.TryGetValue(m_Language.ToString(), out key) ? key : m_Language.ToString());
        }
    }
}
