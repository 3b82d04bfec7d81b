using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
    public class PIMouseControlHook : PIMouseAppHook
    {
        /*** Constructor(s) ***/

        public PIMouseControlHook()
            : this(null, null)
        {
        }

        public PIMouseControlHook(Control ctrl)
            : this(null, ctrl)
        {
        }

        public PIMouseControlHook(PIAppHook appHook, Control ctrl)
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
            get { return PIHookTypes.MouseControl; }
        }
    }
}
