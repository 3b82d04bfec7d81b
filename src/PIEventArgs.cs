using System;

namespace ZenroZa.UI.Input
{
    public class PIEventArgs : EventArgs
    {
        private bool m_Handled;

        /// <summary>
        /// Gets or sets whether the event has been handled and should not be sent further.
        /// </summary>
        public virtual bool Handled
        {
            get { return m_Handled; }
            set { m_Handled = value; }
        }
    }
}
