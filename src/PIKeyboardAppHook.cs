using System.ComponentModel;
using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
    public delegate void PIKeyEventHandler(object sender, PIKeyEventArgs e);

    public class PIKeyboardAppHook : PIHook
    {
        private PIAppHook m_AppHook;
        private Control m_Control = null;
        private PIKeyEventTypes m_EnabledEventTypes =
            PIKeyEventTypes.Down | PIKeyEventTypes.Press | PIKeyEventTypes.Up;
        private PIKeyEventArgs m_KeyEventArgs = null;

        /*** Events ***/

        public event PIKeyEventHandler KeyDown;
        public event PIKeyEventHandler KeyPress;
        public event PIKeyEventHandler KeyUp;

        /*** Constructor(s) ***/

        public PIKeyboardAppHook()
            : this(null)
        {
        }

        /// <param name="appHook">Application hook to install into; PIAppHook.GetCurrent() when null.</param>
        public PIKeyboardAppHook(PIAppHook appHook)
        {
            m_AppHook = (appHook != null ? appHook : PIAppHook.GetCurrent());
        }

        /*** Properties ***/

        [Category("Data")]
        [Description("Control that is being monitored by this hook.")]
        [DefaultValue(null)]
        public Control Control
        {
            get { return m_Control; }
            set { m_Control = value; }
        }

        [Category("Behavior")]
        [DefaultValue(PIKeyEventTypes.Down | PIKeyEventTypes.Press | PIKeyEventTypes.Up)]
        public PIKeyEventTypes EnabledEventTypes
        {
            get { return m_EnabledEventTypes; }
            set { m_EnabledEventTypes = value; }
        }

        public override PIHookScopes Scope
        {
            get { return PIHookScopes.App; }
        }

        public override PIHookTypes Type
        {
            get { return PIHookTypes.KeyboardApp; }
        }

        /*** Methods ***/

        /// <summary>
        /// Gets the args for the next event: the kept instance with ReuseEventArgs, else a new one.
        /// </summary>
        public PIKeyEventArgs GetKeyEventArgs()
        {
            if (!ReuseEventArgs)
                return new PIKeyEventArgs();
            if (m_KeyEventArgs == null)
                m_KeyEventArgs = new PIKeyEventArgs();
            return m_KeyEventArgs;
        }

        /// <summary>
        /// Raises KeyDown, KeyPress or KeyUp by e.EventType; returns e.Handled.
        /// </summary>
        public bool RaiseEvent(PIKeyEventArgs e)
        {
            PIKeyEventHandler handler = null;
            switch (e.EventType)
            {
                case PIKeyEventTypes.Down: handler = KeyDown; break;
                case PIKeyEventTypes.Press: handler = KeyPress; break;
                case PIKeyEventTypes.Up: handler = KeyUp; break;
            }
            if (handler != null)
                handler(this, e);
            return e.Handled;
        }

        protected override void InstallDerived()
        {
            m_AppHook.InstallHook(this);
            m_AppHook.Install();
        }

        protected override void UninstallDerived()
        {
            m_AppHook.UninstallHook(this);
        }
    }
}
