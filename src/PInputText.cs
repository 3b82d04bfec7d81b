using System.Text;
using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
    /// <summary>
    /// Texts of key strokes and the delimiters of macro text.
    /// </summary>
    public class PInputText
    {
        private static PInputText s_Current;

        private string m_CommandBegin = "{";
        private string m_CommandEnd = "}";
        private string m_CommandArgumentBegin = ":";
        private string m_CommandArgumentSeparator = ",";
        private string m_CommandArgumentTextBegin = "[[";
        private string m_CommandArgumentTextEnd = "]]";
        private string m_CommandPrefixSeparator = "+";
        private string m_CommandSuffixSeparator = " ";
        private string m_CommandTextBegin = "{{";
        private string m_CommandTextEnd = "}}";

        public static PInputText Current
        {
            get
            {
                if (s_Current == null) s_Current = new PInputText();
                return s_Current;
            }
            set { s_Current = value; }
        }

        /*** Properties ***/

        public string CommandBegin
        {
            get { return m_CommandBegin; }
            set { m_CommandBegin = value; }
        }

        public string CommandEnd
        {
            get { return m_CommandEnd; }
            set { m_CommandEnd = value; }
        }

        public string CommandArgumentBegin
        {
            get { return m_CommandArgumentBegin; }
            set { m_CommandArgumentBegin = value; }
        }

        public string CommandArgumentSeparator
        {
            get { return m_CommandArgumentSeparator; }
            set { m_CommandArgumentSeparator = value; }
        }

        public string CommandArgumentTextBegin
        {
            get { return m_CommandArgumentTextBegin; }
            set { m_CommandArgumentTextBegin = value; }
        }

        public string CommandArgumentTextEnd
        {
            get { return m_CommandArgumentTextEnd; }
            set { m_CommandArgumentTextEnd = value; }
        }

        public string CommandPrefixSeparator
        {
            get { return m_CommandPrefixSeparator; }
            set { m_CommandPrefixSeparator = value; }
        }

        public string CommandSuffixSeparator
        {
            get { return m_CommandSuffixSeparator; }
            set { m_CommandSuffixSeparator = value; }
        }

        public string CommandTextBegin
        {
            get { return m_CommandTextBegin; }
            set { m_CommandTextBegin = value; }
        }

        public string CommandTextEnd
        {
            get { return m_CommandTextEnd; }
            set { m_CommandTextEnd = value; }
        }

        /*** Methods ***/

        /// <summary>
        /// Gets the text of a key stroke; Plain is "VirtualKeyStroke(KeyDescription/CharCode)",
        /// such as "Shift+A(A/65)".
        /// </summary>
        public virtual string GetText(PIKeyEventArgs e, PInputTextTypes textType)
        {
            string keyName = e.KeyCode.ToString();
            StringBuilder sb = new StringBuilder();
            if (e.Control) sb.Append("Control+");
            if (e.Alt) sb.Append("Alt+");
            if (e.Shift) sb.Append("Shift+");
            sb.Append(keyName).Append('(').Append(keyName).Append('/').Append((int)e.KeyChar).Append(')');
            return sb.ToString();
        }
    }
}
