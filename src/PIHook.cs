using System.ComponentModel;

namespace ZenroZa.UI.Input
{
    /// <summary>
    /// Base of every keyboard, mouse and application hook.
    /// </summary>
    public abstract class PIHook : Component
    {
        private bool m_Enabled = true;
        private bool m_EnabledRawEvents = true;
        private bool m_ReuseEventArgs = false;
        private bool m_Installed = false;

        /*** Events ***/

        public event PIRawEventHandler RawEvent;

        /*** Properties ***/

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool EnabledRawEvents
        {
            get { return m_EnabledRawEvents; }
            set { m_EnabledRawEvents = value; }
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public bool ReuseEventArgs
        {
            get { return m_ReuseEventArgs; }
            set
            {
                if (m_ReuseEventArgs != value)
                {
                    m_ReuseEventArgs = value;
                    OnReuseEventArgsChanged();
                }
            }
        }

        public virtual bool IsCombo
        {
            get { return false; }
        }

        public abstract PIHookScopes Scope { get; }

        public abstract PIHookTypes Type { get; }

        protected bool RawEventSubscribed
        {
            get { return RawEvent != null; }
        }

        /*** Methods ***/

        public void Install()
        {
            if (!m_Installed)
            {
                m_Installed = true;
                InstallDerived();
            }
        }

        public void Uninstall()
        {
            if (m_Installed)
            {
                m_Installed = false;
                UninstallDerived();
            }
        }

        /// <summary>
        /// Raises RawEvent for the message; returns whether a handler marked it handled.
        /// </summary>
        public bool RaiseRawEvent(int wparam, int msg, int lparam)
        {
            PIRawEventHandler handler = RawEvent;
            if (handler == null)
                return false;
            PIRawEventArgs e = new PIRawEventArgs(msg, wparam, lparam);
            handler(this, e);
            return e.Handled;
        }

        protected virtual void OnReuseEventArgsChanged()
        {
        }

        protected abstract void InstallDerived();

        protected abstract void UninstallDerived();
    }
}
