using System.ComponentModel;
using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
    public class PIMouseFormHook : PIMouseAppHook
    {
        private Form m_Form = null;

        /*** Constructor(s) ***/

        public PIMouseFormHook()
            : this(null, null)
        {
        }

        public PIMouseFormHook(Form frm)
            : this(null, frm)
        {
        }

        public PIMouseFormHook(PIAppHook appHook, Form frm)
            : base(appHook)
        {
            Form = frm;
        }

        /*** Properties ***/

        [Category("Data")]
        [Description("Form that is being monitored by this hook.")]
        [DefaultValue(null)]
        public Form Form
        {
            get { return m_Form; }
            set
            {
                m_Form = value;
                Control = value;
            }
        }

        public override PIHookScopes Scope
        {
            get { return PIHookScopes.Form; }
        }

        public override PIHookTypes Type
        {
            get { return PIHookTypes.MouseForm; }
        }
    }
}
