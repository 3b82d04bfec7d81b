using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
    public delegate void PIMouseEventHandler(object sender, PIMouseEventArgs e);

    public class PIMouseEventArgs : PIEventArgs
    {
        private PIMouseEventTypes m_EventType;
        private MouseButtons m_Button;
        private int m_Clicks;
        private int m_X;
        private int m_Y;
        private int m_Delta;

        public PIMouseEventArgs Clone()
        {
            return (PIMouseEventArgs)this.MemberwiseClone();
        }

        /*** Properties ***/

        public PIMouseEventTypes EventType
        {
            get { return m_EventType; }
        }

        public MouseButtons Button
        {
            get { return m_Button; }
        }

        public int Clicks
        {
            get { return m_Clicks; }
        }

        /// <summary>
        /// Gets the horizontal screen coordinate of the mouse.
        /// </summary>
        public int X
        {
            get { return m_X; }
        }

        /// <summary>
        /// Gets the vertical screen coordinate of the mouse.
        /// </summary>
        public int Y
        {
            get { return m_Y; }
        }

        public int Delta
        {
            get { return m_Delta; }
        }

        /*** Methods ***/

        /// <summary>
        /// Sets the event type and clicks and clears Handled.
        /// </summary>
        public void Reset(PIMouseEventTypes type, int clicks)
        {
            m_EventType = type;
            m_Clicks = clicks;
            Handled = false;
        }

        internal void Reset(PIMouseEventTypes type, MouseButtons button, int clicks, int x, int y, int delta)
        {
            Reset(type, clicks);
            m_Button = button;
            m_X = x;
            m_Y = y;
            m_Delta = delta;
        }
    }
}
