/*
 * Holds a sequence of text pieces that alternate between normal and subscript, and walks them with
 * MoveNext, Current and Subscript in the style of an enumerator. MoveNext advances an index that
 * starts at -1 and derives Subscript from whether the index is even, flipped by m_SubscriptFirst.
 * Current is valid only after a MoveNext that returned true; once MoveNext returns false the index
 * is back at -1, so the next pass starts over.
 */
using System;

namespace Telbetor
{
    public class TextWithSubscripts
    {
        private string[] m_Texts;
        private bool m_SubscriptFirst;

        private bool m_Subscript;
        private int m_Index = -1;

        /// <summary>
        /// A null or empty subscript is dropped, leaving a single piece; m_SubscriptFirst stays
        /// false, so a second piece is marked as subscript.
        /// </summary>
        public TextWithSubscripts(string text, string subscriptText)
        {
            if(subscriptText != null && subscriptText.Length > 0)
                m_Texts = new string[]{text, subscriptText};
            else 
                m_Texts = new string[]{text};
        }

        public TextWithSubscripts(string[] texts)
        {
            m_Texts = texts;
        }

        public TextWithSubscripts(string[] texts, Boolean subscriptFirst)
        {
            m_Texts = texts;
            m_SubscriptFirst = subscriptFirst;
        }

        public void Reset()
        {
            m_Index = -1;
        }

        public Boolean MoveNext()
        {
            // Same as m_Index < Length after the increment; with two pieces, indices 0 and 1
            // succeed and index 2 fails and resets to -1.
            if (++m_Index + 1 <= m_Texts.Length)
            {
                Boolean isPair = m_Index % 2 == 0;
                // With subscriptFirst false, index 0 is normal, 1 subscript, 2 normal; with true
                // the pattern is reversed.
                m_Subscript = m_SubscriptFirst ? isPair : !isPair;
                return true;
            }
            else
            {
                m_Index = -1;
                return false;
            }
        }

        public string Current
        {
            get { return m_Texts[m_Index]; }
        }

        public Boolean Subscript
        {
            get { return m_Subscript; }
        }

        /// <summary>
        /// Joins all pieces without marking subscripts, and leaves the caller's position as it was.
        /// </summary>
        public override String ToString()
        {
            string result = string.Empty;
            foreach (string text in m_Texts)
            {
                result += text;
            }
            return result;
        }
    }
}
