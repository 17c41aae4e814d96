using System.Drawing;

namespace PaperAirX
{
    /// <summary>
    /// Icons the system offers for things that are not files; made once, on first use.
    /// </summary>
    public static class DefaultIcons
    {
        private static Icon m_FolderLarge = null;

        public static Icon FolderLarge
        {
            get
            {
                if (m_FolderLarge == null)
                {
                    m_FolderLarge = Icon.FromHandle(OSIcon.IconReader.GetFolderIcon(OSIcon.IconSize.Large, OSIcon.FolderState.Open).Bitmap.GetHicon());
                }
                return m_FolderLarge;
            }
        }
    }
}
