/*
 * Runs one OCR pass over the scan data pool. Each matching file in the pool's top directory is
 * claimed by renaming it, its header is read, and each page image is passed to the OCR engine with
 * that page's languages. The first OCR result for a page is written to the index only when exactly
 * one entry has the page's RandomCode. LibMyType.JsonData must be loaded before Run is called.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PaperAirXOCR
{
    internal static class MyPublic
    {
        public static bool Run()
        {
            string[] fsAVf = Directory.GetFiles(LibMyType.JsonData.Config.ScanDataPoolPath, "*.melrovik", SearchOption.TopDirectoryOnly);
            LibFileFormat.MyFileFormat fsAV = new LibFileFormat.MyFileFormat();
            LibCSDK.MyCSDK OLib = new LibCSDK.MyCSDK(LibMyType.JsonData.Setting.CSDKPath, LibMyType.JsonData.Setting.CSDKKeyPath, LibMyType.JsonData.Config.CompanyName, LibMyType.JsonData.Config.ApName);
            foreach (string f in fsAVf)
            {
                string tempfile = "";
                try
                {
                    // Claims the file by swapping its extension for this process id, so
                    // "scan.melrovik" under process 4120 becomes "scan.4120" and no longer matches
                    // the pool's search pattern.
                    tempfile = $"{System.IO.Path.ChangeExtension(f, System.Diagnostics.Process.GetCurrentProcess().Id.ToString())}";
                    File.Move(f, tempfile);
                    // Skips the file if the claimed copy is not there after the move.
                    if (!File.Exists(tempfile)) { continue; }
                    LibFileFormat.FileListInfo hInfo = fsAV.GetHeadInfo(tempfile);
                    // A file whose header cannot be read is deleted without being put back in the
                    // pool.
                    if (hInfo == null)
                    {
                        try { if (File.Exists(tempfile)) { File.Delete(tempfile); } }
                        catch (Exception) { }
                        continue;
                    }
                    List<string> btField = new List<string>();
                    for (int i = 0; i < hInfo.Items.Count; i++)
                    {
                        using (MemoryStream ms = fsAV.GetPageRawData(tempfile, i))
                        {
                            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(ms))
                            {
                                string[] languageArr = null;
                                // A page with no languages gets the single entry "LANG_NO".
                                // Otherwise a value such as "[a][b]" loses its spaces and outer
                                // brackets and is split on "][" into "a" and "b".
                                if (string.IsNullOrEmpty(hInfo.Items[i].OcrLanguages)) { languageArr = (new List<string>() { "LANG_NO" }).ToArray(); }
                                else { languageArr = hInfo.Items[i].OcrLanguages.Trim(' ').TrimStart('[').TrimEnd(']').Split(new string[] { $"][" }, StringSplitOptions.RemoveEmptyEntries); }
                                List<string> btRet = OLib.mOCR(bitmap, new List<string>(languageArr));
                                btField.Clear(); btField.Add($"RandomCode[{hInfo.Items[i].RandomCode}]");
                                // Finds the index entry for this page by its RandomCode.
                                List<LibLucene.LuData> ol = PaperAirX.MyKernel.SearchData(btField, LibMyType.JsonData.Config.dbPath, true);
                                if (ol.Count == 1)
                                {
                                    btField.Clear();
                                    btField.Add($"0::FilePath::{ol[0].FilePath}");
                                    btField.Add($"0::RandomCode::{ol[0].RandomCode}");
                                    // Page numbers here start at 1, so loop index 0 is page 1.
                                    PaperAirX.MyKernel.UpdatePageData(LibMyType.JsonData.Config.dbPath, btField, i + 1, btRet[0], hInfo.Items[i].Type, hInfo.Items[i].Tag, "");
                                }
                            }
                        }
                    }
                }
                // A failure on any page puts the file back in the pool for a later pass instead of
                // letting the finally below delete it with its pages unread.
                catch (Exception) { try { File.Move(tempfile, f); } catch (Exception) { } continue; }
                finally { try { if (System.IO.File.Exists(tempfile)) { System.IO.File.Delete(tempfile); } } catch (Exception) { } }
            }
            // The result is true even when files failed.
            return true;
        }
    }
}
