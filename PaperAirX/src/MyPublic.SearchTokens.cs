/*
 * Splits a search text into words in one pass, tracking whether it is inside quotes and how deep
 * inside brackets it is; blanks end a word only outside both, and empty words are never produced.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LibMyType;

namespace PaperAirX
{
    public static partial class MyPublic
    {
        /// <summary>
        /// The words of a search text, split at blanks except inside "quotes" (which are dropped)
        /// and inside [brackets], so "two words" and FilePath[My Documents] stay one word each.
        /// </summary>
        public static List<string> TokenQueryString(string m_QueryString)
        {
            List<string> m_Tokens = new List<string>();
            StringBuilder m_Token = new StringBuilder();
            bool m_Quoted = false;
            int m_Brackets = 0;
            foreach (char c in m_QueryString ?? "")
            {
                // A quote only toggles while no bracket is open, so quotes inside brackets stay in
                // the word; an unclosed quote keeps the rest of the text as one word.
                if (c == '"' && m_Brackets == 0)
                {
                    m_Quoted = !m_Quoted;
                    continue;
                }
                // Brackets are kept in the word and counted, and a stray ']' cannot take the depth
                // below zero; so a "b c" d[e f] gives the words a, b c and d[e f].
                if (c == '[')
                {
                    m_Brackets++;
                }
                else if (c == ']' && m_Brackets > 0)
                {
                    m_Brackets--;
                }
                if (char.IsWhiteSpace(c) && !m_Quoted && m_Brackets == 0)
                {
                    if (m_Token.Length > 0)
                    {
                        m_Tokens.Add(m_Token.ToString());
                        m_Token.Clear();
                    }
                    continue;
                }
                m_Token.Append(c);
            }
            if (m_Token.Length > 0)
            {
                m_Tokens.Add(m_Token.ToString());
            }
            return m_Tokens;
        }
    }
}
