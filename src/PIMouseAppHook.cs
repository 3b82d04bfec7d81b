using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
    public class PIMouseAppHook : PIHook
    {
        private const int WM_MOUSEMOVE = 0x200;
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_LBUTTONUP = 0x202;
        private const int WM_LBUTTONDBLCLK = 0x203;
        private const int WM_RBUTTONDOWN = 0x204;
        private const int WM_RBUTTONUP = 0x205;
        private const int WM_RBUTTONDBLCLK = 0x206;
        private const int WM_MBUTTONDOWN = 0x207;
        private const int WM_MBUTTONUP = 0x208;
        private const int WM_MBUTTONDBLCLK = 0x209;
        private const int WM_MOUSEWHEEL = 0x20A;
        private const int MK_LBUTTON = 0x1;
        private const int MK_RBUTTON = 0x2;
        private const int MK_MBUTTON = 0x10;

        private PIAppHook m_AppHook;
        private Control m_Control = null;
        private PIMouseEventTypes m_EnabledEventTypes =
            PIMouseEventTypes.Down | PIMouseEventTypes.Up | PIMouseEventTypes.Move |
            PIMouseEventTypes.Wheel | PIMouseEventTypes.Click | PIMouseEventTypes.DoubleClick;
        private PIMouseEventArgs m_MouseEventArgs = null;

        // The last Click, which a following Down may turn into a DoubleClick; None when there is none.
        private MouseButtons m_ClickButton = MouseButtons.None;
        private int m_ClickTime;
        private Point m_ClickPosition;

        /*** Events ***/

        public event PIMouseEventHandler MouseDown;
        public event PIMouseEventHandler MouseUp;
        public event PIMouseEventHandler MouseMove;
        public event PIMouseEventHandler MouseWheel;
        public event PIMouseEventHandler Click;
        public event PIMouseEventHandler DoubleClick;

        /*** Constructor(s) ***/

        public PIMouseAppHook()
            : this(null)
        {
        }

        /// <param name="appHook">Application hook to install into; PIAppHook.GetCurrent() when null.</param>
        public PIMouseAppHook(PIAppHook appHook)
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
        public PIMouseEventTypes EnabledEventTypes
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
            get { return PIHookTypes.MouseApp; }
        }

        /*** Methods ***/

        /// <summary>
        /// Gets the args for the next event: with ReuseEventArgs, previous or the kept instance;
        /// otherwise a new instance holding a copy of previous' data.
        /// </summary>
        public PIMouseEventArgs GetMouseEventArgs(PIMouseEventArgs previous)
        {
            if (ReuseEventArgs)
            {
                if (previous != null)
                    return previous;
                if (m_MouseEventArgs == null)
                    m_MouseEventArgs = new PIMouseEventArgs();
                return m_MouseEventArgs;
            }
            return (previous != null ? previous.Clone() : new PIMouseEventArgs());
        }

        /// <summary>
        /// Fills e from a mouse message; returns false for a message it does not map.
        /// </summary>
        public bool EventOccurred(PIMouseEventArgs e, int msg, int wparam)
        {
            PIMouseEventTypes type = PIMouseEventTypes.Down;
            MouseButtons button = MouseButtons.None;
            int clicks = 1;
            int delta = 0;
            switch (msg)
            {
                case WM_MOUSEMOVE: type = PIMouseEventTypes.Move; clicks = 0; break;
                case WM_LBUTTONDOWN: button = MouseButtons.Left; break;
                case WM_LBUTTONUP: type = PIMouseEventTypes.Up; button = MouseButtons.Left; break;
                case WM_LBUTTONDBLCLK: button = MouseButtons.Left; clicks = 2; break;
                case WM_RBUTTONDOWN: button = MouseButtons.Right; break;
                case WM_RBUTTONUP: type = PIMouseEventTypes.Up; button = MouseButtons.Right; break;
                case WM_RBUTTONDBLCLK: button = MouseButtons.Right; clicks = 2; break;
                case WM_MBUTTONDOWN: button = MouseButtons.Middle; break;
                case WM_MBUTTONUP: type = PIMouseEventTypes.Up; button = MouseButtons.Middle; break;
                case WM_MBUTTONDBLCLK: button = MouseButtons.Middle; clicks = 2; break;
                case WM_MOUSEWHEEL: type = PIMouseEventTypes.Wheel; clicks = 0; delta = (short)(wparam >> 16); break;
                default: return false;
            }
            if (button == MouseButtons.None)
            {
                // Move and Wheel report the buttons held.
                if ((wparam & MK_LBUTTON) != 0) button |= MouseButtons.Left;
                if ((wparam & MK_RBUTTON) != 0) button |= MouseButtons.Right;
                if ((wparam & MK_MBUTTON) != 0) button |= MouseButtons.Middle;
            }
            Point p = Control.MousePosition;
            e.Reset(type, button, clicks, p.X, p.Y, delta);
            return true;
        }

        /// <summary>
        /// Turns e, a copy of the Down just raised, into a Click, or into a DoubleClick when
        /// doubleClicks is true and the same button went down near the previous Click in time.
        /// </summary>
        public void ClickEventOccurred(PIMouseEventArgs e, bool doubleClicks)
        {
            int now = Environment.TickCount;
            Size size = SystemInformation.DoubleClickSize;
            bool isDouble = doubleClicks && m_ClickButton != MouseButtons.None &&
                e.Button == m_ClickButton &&
                unchecked(now - m_ClickTime) <= SystemInformation.DoubleClickTime &&
                Math.Abs(e.X - m_ClickPosition.X) <= size.Width / 2 &&
                Math.Abs(e.Y - m_ClickPosition.Y) <= size.Height / 2;
            if (isDouble)
            {
                e.Reset(PIMouseEventTypes.DoubleClick, 2);
                // A DoubleClick does not begin another one.
                m_ClickButton = MouseButtons.None;
            }
            else
            {
                e.Reset(PIMouseEventTypes.Click, 1);
                m_ClickButton = e.Button;
                m_ClickTime = now;
                m_ClickPosition = new Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// Raises the event for e.EventType; returns e.Handled.
        /// </summary>
        public bool RaiseEvent(PIMouseEventArgs e)
        {
            PIMouseEventHandler handler = null;
            switch (e.EventType)
            {
                case PIMouseEventTypes.Down: handler = MouseDown; break;
                case PIMouseEventTypes.Up: handler = MouseUp; break;
                case PIMouseEventTypes.Move: handler = MouseMove; break;
                case PIMouseEventTypes.Wheel: handler = MouseWheel; break;
                case PIMouseEventTypes.Click: handler = Click; break;
                case PIMouseEventTypes.DoubleClick: handler = DoubleClick; break;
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
