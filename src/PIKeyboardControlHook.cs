using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
    public class PIKeyboardControlHook : PIKeyboardAppHook
    {
        /*** Constructor(s) ***/

        public PIKeyboardControlHook()
            : this(null, null)
        {
        }

        public PIKeyboardControlHook(Control ctrl)
            : this(null, ctrl)
        {
        }

        public PIKeyboardControlHook(PIAppHook appHook, Control ctrl)
            : base(appHook)
        {
            Control = ctrl;
        }

        /*** Properties ***/

        /// <summary>
        /// Gets the form that holds the monitored control; null without one.
        /// </summary>
        public Form Form
        {
            get { return (Control == null ? null : Control.FindForm()); }
        }

        public override PIHookScopes Scope
        {
            get { return PIHookScopes.Control; }
        }

        public override PIHookTypes Type
        {
            get { return PIHookTypes.KeyboardControl; }
        }
    }
}
