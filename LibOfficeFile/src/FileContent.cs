/*
 * Holds extracted text as a file path plus an ordered list of labeled pages, and renders it as one
 * readable string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LibOfficeFile
{
    /// <summary>
    /// One labeled chunk of text. Page holds the label chosen by the extractor that builds it, such
    /// as a sheet name, a slide number or a section range.
    /// </summary>
    public class PageContent
    {
        public string Page
        {
            get;
            set;
        }
        public string Text
        {
            get;
            set;
        }
    }
    public class FileContent
    {
        public string File
        {
            get;
            set;
        }

        public List<PageContent> Pages
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Only a null Pages list yields null. An empty list yields just the "File:" header
            // line.
            if (this.Pages == null || this.Pages.Count < 0)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("File: " + this.File + System.Environment.NewLine);

            for (int i = 0; i < this.Pages.Count; i++)
            {
                // Pages after the first get a newline before their banner, which leaves a blank
                // line when the previous page's text already ended in a newline.
                if (i != 0)
                {
                    sb.Append(System.Environment.NewLine);
                }
                sb.Append("******* Page: " + this.Pages[i].Page + " *******" + System.Environment.NewLine);
                sb.Append(this.Pages[i].Text);
            }

            return sb.ToString();
        }
    }
}
