/*
 * Carries one value of any type as event arguments; the value stays writable after construction
 * through the Value setter.
 */
using System;

namespace FenleZa
{
    public class TEventArgs<T> : EventArgs
    {
        private T m_Value;

        public TEventArgs(T value)
        {
            m_Value = value;
        }

        public T Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }
}
