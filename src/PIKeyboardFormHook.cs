/*
 * Provides a keyboard hook tied to a single form. Setting Form stores the form and also assigns it
 * to the inherited Control, so the base hook works on that form. The shorter constructors pass
 * null for whichever of the app hook or form is missing. Scope and Type return fixed Form and
 * KeyboardForm values.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenroZa.UI.Input
{

    [ToolboxBitmap(typeof(PIKeyboardFormHook), "Art.KeyboardHook.bmp")]
    public class PIKeyboardFormHook : PIKeyboardAppHook
    {
        private Form m_Form = null;

        /*** Constructor(s) ***/

        public PIKeyboardFormHook()
            : this(null, null)
        {
        }

        public PIKeyboardFormHook(Form frm)
            : this(null, frm)
        {
        }

        public PIKeyboardFormHook(PIAppHook appHook, Form frm)
            : base(appHook)
        {
            // Uses the property rather than the field so that Control is set as well.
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
            get { return PIHookTypes.KeyboardForm; }
        }
    }
}
