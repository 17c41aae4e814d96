using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using LibCSDK;
using LibMyType;

namespace LibFileFormat
{
    public partial class MyFileFormat
    {
        /// <summary>
        /// Writes the chosen pages (Items: InFilePath of a .melrovik and RandomCode of a page) to
        /// OutFilePath/OutFileName in OutFileFormat: bmp or jpg (a file per page, numbered _1, _2 ...
        /// when there are several), pdf, docx, xlsx or pptx (one document, through MyCSDK), or
        /// melrovik. Returns the paths written.
        /// </summary>
        public List<string> FileOutput(MyType.FileOutputJson m_FileOutputJson)
        {
            List<string> outFiles = new List<string>();
            string format = m_FileOutputJson.OutFileFormat.ToLower();
            string outBase = Path.Combine(m_FileOutputJson.OutFilePath, m_FileOutputJson.OutFileName);

            List<MyFileInfo> infos = new List<MyFileInfo>();
            List<byte[]> pages = new List<byte[]>();
            foreach (MyType.FileOutputItems item in m_FileOutputJson.Items)
            {
                FileListInfo head = GetHeadInfo(item.InFilePath);
                int index = head.Items.FindIndex(x => x.RandomCode == item.RandomCode);
                infos.Add(head.Items[index]);
                pages.Add(GetPageRawData(item.InFilePath, index).ToArray());
            }

            if (format == "melrovik")
            {
                string path = outBase + FileExt;
                // A new container is a new document: its pages get their own RandomCodes, which the
                // index (one row per code, MyKernel.AddData) and the thumbnails go by.
                infos.ForEach(x => x.RandomCode = Path.GetRandomFileName());
                Write(path, new FileListInfo { RealFilePath = path, Items = infos }, pages);
                outFiles.Add(path);
            }
            else if (format == "bmp" || format == "jpg")
            {
                ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(x => x.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters quality = new EncoderParameters(1);
                quality.Param[0] = new EncoderParameter(Encoder.Quality, long.Parse(m_FileOutputJson.JpegProperty.Quality ?? "75"));
                for (int i = 0; i < pages.Count; i++)
                {
                    string path = pages.Count == 1 ? outBase + "." + format : string.Format("{0}_{1}.{2}", outBase, i + 1, format);
                    using (Bitmap bm = new Bitmap(new MemoryStream(pages[i])))
                    {
                        if (format == "jpg")
                        {
                            bm.Save(path, jpeg, quality);
                        }
                        else
                        {
                            bm.Save(path, ImageFormat.Bmp);
                        }
                    }
                    outFiles.Add(path);
                }
            }
            else
            {
                // The pages go to MyCSDK as image files, all into one new document (a PDF is
                // otherwise appended to).
                MyType.FileOutputJson convert = new MyType.FileOutputJson
                {
                    OutFilePath = Path.GetDirectoryName(Path.GetFullPath(outBase)),
                    OutFileName = Path.GetFileName(outBase),
                    OutFileFormat = format,
                    MultipleFormat = true,
                    CSDKProperty = m_FileOutputJson.CSDKProperty,
                };
                if (convert.CSDKProperty.OCRLanguages == null)
                {
                    convert.CSDKProperty.OCRLanguages = new List<string>();
                }
                foreach (byte[] page in pages)
                {
                    string temp = Path.GetTempFileName();
                    File.WriteAllBytes(temp, page);
                    convert.Items.Add(new MyType.FileOutputItems { InFilePath = temp });
                }
                string path = outBase + "." + format;
                File.Delete(path);
                MyCSDK csdk = new MyCSDK(convert.CSDKProperty.CSDKPath, convert.CSDKProperty.CSDKKey, convert.CSDKProperty.CompanyName, convert.CSDKProperty.ProductName);
                if (csdk.ConvertFileFormat2(convert) && File.Exists(path))
                {
                    outFiles.Add(path);
                }
                convert.Items.ForEach(x => File.Delete(x.InFilePath));
            }
            return outFiles;
        }
    }
}
