// Stand-in for the PDF editing part of the Nuance OmniPage CSDK (namespace Nuance.OmniPage.CSDK.RecPDF):
// documents are read with poppler-utils (pdfinfo, pdftotext) and edited with qpdf when an operation executes.
using System;
using System.Collections.Generic;
using System.Linq;
using Nuance.OmniPage.CSDK.Objects;

namespace Nuance.OmniPage.CSDK.RecPDF
{
    public static class RecPDF
    {
        public static Manager Initialize()
        {
            return new Manager();
        }
    }

    public class Manager : IDisposable
    {
        /// <summary>
        /// Opens a PDF; a bad or encrypted one throws CSDKException.
        /// </summary>
        public Document OpenDocument(string path)
        {
            return new Document(Tools.P(path));
        }

        public Operation CreateOperation(Document[] documents)
        {
            return new Operation();
        }

        public void Dispose()
        {
        }
    }

    public class Document : IDisposable
    {
        internal Document(string path)
        {
            Path = path;
            Tools.PdfInfo(path, null);
        }

        internal string Path { get; }

        public uint PageCount
        {
            get { return (uint)Tools.PdfPageCount(Tools.PdfInfo(Path, null)); }
        }

        public bool HasText
        {
            get { return Tools.Run("pdftotext", Path, "-").Trim().Length > 0; }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Collects page edits and applies them in order on Execute. Page numbers are 0-based.
    /// </summary>
    public class Operation : IDisposable
    {
        private readonly List<Action> m_Steps = new List<Action>();
        private readonly List<Insertion> m_Insertions = new List<Insertion>();

        private class Insertion
        {
            public Document Doc;
            public uint Position;
            public nint[] Pages;
            public bool WithText;
        }

        public void DeletePage(Document doc, nuint[] pages)
        {
            m_Steps.Add(() =>
            {
                string keep = string.Join(",", Enumerable.Range(1, (int)doc.PageCount).Where(n => !pages.Contains((nuint)(n - 1))));
                Tools.JoinPdf(doc.Path, null, false, doc.Path, keep);
            });
        }

        /// <summary>
        /// Appends the given pages of src to the end of dst.
        /// </summary>
        public void AppendPage(Document dst, Document src, nuint[] pages)
        {
            m_Steps.Add(() =>
            {
                if (pages.Length > 0)
                {
                    Tools.JoinPdf(dst.Path, null, false, dst.Path, "1-z", src.Path, string.Join(",", pages.Select(n => n + 1)));
                }
            });
        }

        /// <summary>
        /// Inserts the images of the pages (handles) before page position; MergeText at the same
        /// place gives them their text layer.
        /// </summary>
        public void InsertImage(Document doc, uint position, bool reserved, nint[] hPages)
        {
            Insertion ins = new Insertion { Doc = doc, Position = position, Pages = hPages };
            m_Insertions.Add(ins);
            m_Steps.Add(() =>
            {
                List<string> parts = new List<string>();
                uint count = doc.PageCount;
                if (position > 0)
                {
                    parts.AddRange(new[] { doc.Path, "1-" + position });
                }
                foreach (nint h in hPages)
                {
                    parts.AddRange(new[] { Page.FromHandle(h).PagePdf(ins.WithText), "1-z" });
                }
                if (position < count)
                {
                    parts.AddRange(new[] { doc.Path, (position + 1) + "-z" });
                }
                Tools.JoinPdf(doc.Path, null, false, parts.ToArray());
            });
        }

        public void MergeText(Document doc, uint position, nint[] hPages)
        {
            Insertion ins = m_Insertions.Find(x => x.Doc == doc && x.Position == position && x.Pages.SequenceEqual(hPages));
            if (ins == null)
            {
                throw new CSDKException("the stand-in merges text only into pages inserted by the same operation");
            }
            ins.WithText = true;
        }

        public void Execute()
        {
            foreach (Action step in m_Steps)
            {
                step();
            }
            m_Steps.Clear();
        }

        public void Dispose()
        {
        }
    }
}
