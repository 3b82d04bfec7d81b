namespace ZenroZa.UI.Input
{
    public delegate void PIRawEventHandler(object sender, PIRawEventArgs e);

    /// <summary>
    /// A window message as the hook received it.
    /// </summary>
    public class PIRawEventArgs : PIEventArgs
    {
        private int m_Msg;
        private int m_WParam;
        private int m_LParam;

        public PIRawEventArgs(int msg, int wparam, int lparam)
        {
            m_Msg = msg;
            m_WParam = wparam;
            m_LParam = lparam;
        }

        public int Msg
        {
            get { return m_Msg; }
        }

        public int WParam
        {
            get { return m_WParam; }
        }

        public int LParam
        {
            get { return m_LParam; }
        }
    }
}
