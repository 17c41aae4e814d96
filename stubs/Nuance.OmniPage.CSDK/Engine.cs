// Stand-in for the engine object of the Nuance OmniPage CSDK (namespace Nuance.OmniPage.CSDK):
// Engine and CSDKException, plus the helpers that hand the work to Debian's tools
// (tesseract-ocr, poppler-utils, qpdf, img2pdf). It keeps no licensing: Init always succeeds.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Nuance.OmniPage.CSDK.ArgTypes;

namespace Nuance.OmniPage.CSDK
{
    public static class Engine
    {
        public static int Version { get { return 2000; } }

        public static RECERR RECERR { get; private set; }

        public static void SetLicenseKey(string keyFile, string sn)
        {
        }

        public static void Init(string company, string product, bool init, object reserved)
        {
            RECERR = RECERR.REC_SUCCESS;
        }

        public static void ForceQuit()
        {
        }
    }

    /// <summary>
    /// Thrown where the engine refuses a file: a bad or encrypted PDF, an image it can't read, a
    /// failed tool run.
    /// </summary>
    public class CSDKException : Exception
    {
        public CSDKException(string message) : base(message) { }
    }

    internal static class Tools
    {
        /// <summary>
        /// LANGUAGES names (any of the three sets) to tesseract language codes, as "code:name,name;".
        /// </summary>
        private const string LangMap =
            "eng:English,LANG_ENG,ENGLISH;deu:LANG_GER,GERMAN;fra:LANG_FRE,FRENCH;nld:LANG_DUT,DUTCH;nor:LANG_NOR,NORWEGIAN;" +
            "swe:LANG_SWE,SWEDISH;fin:LANG_FIN,FINNISH;dan:LANG_DAN,DANISH;isl:LANG_ICE,ICELANDIC;por:LANG_POR,PORTUGUESE,LANG_BRA,BRAZILIANPORTUGUESE;" +
            "spa:LANG_SPA,SPANISH;cat:LANG_CAT,CATALAN;glg:LANG_GAL,GALICIAN;ita:LANG_ITA,ITALIAN;mlt:LANG_MAL,MALTESE;ell:LANG_GRE,GREEK;" +
            "pol:LANG_POL,POLISH;ces:LANG_CZH,CZECH;slk:LANG_SLK,SLOVAK;hun:LANG_HUN,HUNGARIAN;slv:LANG_SLN,SLOVENIAN;hrv:LANG_CRO,CROATIAN;" +
            "ron:LANG_ROM,ROMANIAN,LANG_MOL,MOLDOVAN_CYRILLIC;sqi:LANG_ALB,ALBANIAN;tur:LANG_TUR,TURKISH;est:LANG_EST,ESTONIAN;lat:LANG_LAT,LATIN;" +
            "lit:LANG_LIT,LITHUANIAN;lav:LANG_LTN,LATVIAN;epo:LANG_ESP,ESPERANTO;srp_latn:LANG_SRL,SERBIAN_LATIN;srp:LANG_SRB,SERBIAN_CYRILLIC;" +
            "mkd:LANG_MAC,MACEDONIAN_CYRILLIC;bul:LANG_BUL,BULGARIAN_CYRILLIC;bel:LANG_BEL,BYELORUSSIAN_CYRILLIC;ukr:LANG_UKR,UKRAINIAN_CYRILLIC;" +
            "rus:LANG_RUS,RUSSIAN_CYRILLIC;afr:LANG_AFR,AFRIKAANS;eus:LANG_BAS,BASQUE;bre:LANG_BRE,BRETON;cos:LANG_COR,CORSICAN;fao:LANG_FAR,FAEROESE;" +
            "fry:LANG_FRI,FRISIAN;gle:LANG_GLI,GAELIC_IRISH;gla:LANG_GLS,GAELIC_SCOTTISH;ind:LANG_IND,INDONESIAN;kmr:LANG_KUR,KURDISH;" +
            "ltz:LANG_LUX,LUXEMBOURGIAN;mri:LANG_MAO,MAORI;msa:LANG_MLY,MALAY;oci:LANG_PRO,PROVENCAL;que:LANG_QUE,QUECHUA;sun:LANG_SUN,SUNDANESE;" +
            "swa:LANG_SWA,SWAHILI;tgl:LANG_TAG,TAGALOG;cym:LANG_WEL,WELSH;ara:LANG_ARA,ARABIC;heb:LANG_HEB,HEBREW;tha:LANG_THA,THAI;vie:LANG_VIE,VIETNAMESE;" +
            "jpn:LANG_JPN,JAPANESE;kor:KOREAN;chi_sim:LANG_CHS,CHINESE_SIMPLE;chi_tra:LANG_CHT,CHINESE_TRAD";

        private static Dictionary<string, string> s_LangCodes;
        private static HashSet<string> s_Installed;

        /// <summary>
        /// The tesseract "-l" value for the requested languages: those whose data is installed,
        /// English when none is.
        /// </summary>
        public static string TesseractLanguages(LANGUAGES[] langs)
        {
            if (s_LangCodes == null)
            {
                s_LangCodes = new Dictionary<string, string>();
                foreach (string group in LangMap.Split(';'))
                {
                    string[] kv = group.Split(':');
                    foreach (string name in kv[1].Split(','))
                    {
                        s_LangCodes[name] = kv[0];
                    }
                }
                s_Installed = new HashSet<string>(Run("tesseract", "--list-langs").Split('\n').Skip(1).Select(x => x.Trim()));
            }
            string code;
            List<string> codes = (langs ?? new LANGUAGES[0])
                .Select(x => s_LangCodes.TryGetValue(x.ToString(), out code) ? code : null)
                .Where(x => x != null && s_Installed.Contains(x)).Distinct().ToList();
            return codes.Count == 0 ? "eng" : string.Join("+", codes);
        }

        /// <summary>
        /// A path as the tools take it: the code joins paths with backslashes.
        /// </summary>
        public static string P(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        public static string TempPath(string ext)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);
        }

        /// <summary>
        /// Runs a tool and returns its standard output; a failed run throws CSDKException with its
        /// error output.
        /// </summary>
        public static string Run(string exe, params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(exe, string.Join(" ", args.Select(a => "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new CSDKException(exe + ": " + err.Result.Trim());
                }
                return output;
            }
        }

        public static string PdfInfo(string path, string password)
        {
            return string.IsNullOrEmpty(password) ? Run("pdfinfo", path) : Run("pdfinfo", "-upw", password, path);
        }

        public static int PdfPageCount(string info)
        {
            return int.Parse(Regex.Match(info, @"^Pages:\s+(\d+)", RegexOptions.Multiline).Groups[1].Value);
        }

        /// <summary>
        /// Joins PDFs (each given as file and page list, "1-z" for all) into outFile, keeping the first
        /// file's document information; a password opens encrypted inputs and, when encrypt is set,
        /// encrypts the result (AES-128).
        /// </summary>
        public static void JoinPdf(string outFile, string password, bool encrypt, params string[] fileAndPages)
        {
            List<string> args = new List<string> { "--warning-exit-0", fileAndPages[0], "--pages" };
            if (!string.IsNullOrEmpty(password))
            {
                args.Insert(1, "--password=" + password);
            }
            for (int i = 0; i < fileAndPages.Length; i += 2)
            {
                args.Add(fileAndPages[i]);
                if (!string.IsNullOrEmpty(password))
                {
                    args.Add("--password=" + password);
                }
                args.Add(fileAndPages[i + 1]);
            }
            args.Add("--");
            if (encrypt)
            {
                args.AddRange(new[] { "--encrypt", password, password, "128", "--use-aes=y", "--" });
            }
            string tmp = TempPath(".pdf");
            args.Add(tmp);
            Run("qpdf", args.ToArray());
            File.Copy(tmp, outFile, true);
            File.Delete(tmp);
        }
    }
}
