using System;
using System.Collections;
using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
    /// <summary>
    /// One command of a macro: a text block, or a key or named command with its repeat
    /// count and arguments.
    /// </summary>
    public class PInputCmd
    {
        private bool m_IsText;
        private string m_Text;
        private string m_Name;
        private int m_Repeat = 1;
        private Keys m_KeyData = Keys.None;
        private string[] m_Arguments = new string[0];

        public PInputCmd(PIMacroToken token)
        {
            if (token.IsText)
            {
                m_IsText = true;
                m_Text = token.Command;
                return;
            }

            // "left 3": the name, then the repeat count after the suffix separator.
            string command = token.Command;
            string csufSep = PInputText.Current.CommandSuffixSeparator;
            if (csufSep == null || csufSep.Length == 0) csufSep = " ";
            int sepPos = command.IndexOf(csufSep);
            m_Name = (sepPos < 0 ? command : command.Substring(0, sepPos));
            if (sepPos >= 0 && sepPos + csufSep.Length < command.Length)
                m_Repeat = PInputUtils.TextToInt(command.Substring(sepPos + csufSep.Length));

            foreach (string keyName in Enum.GetNames(typeof(Keys)))
            {
                if (PInputUtils.StringsAreEqual(keyName, m_Name))
                {
                    m_KeyData = (Keys)Enum.Parse(typeof(Keys), keyName)
                        | GetModifier(token.Prefix1) | GetModifier(token.Prefix2) | GetModifier(token.Prefix3);
                    break;
                }
            }

            ArrayList args = new ArrayList();
            if (token.Argument1 != null) args.Add(token.Argument1);
            if (token.Argument2 != null) args.Add(token.Argument2);
            if (token.Argument3 != null) args.Add(token.Argument3);
            m_Arguments = (string[])args.ToArray(typeof(string));
        }

        /*** Properties ***/

        public bool IsText
        {
            get { return m_IsText; }
        }

        /// <summary>
        /// Gets the text of a text command, as it stands.
        /// </summary>
        public string Text
        {
            get { return m_Text; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        public int Repeat
        {
            get { return m_Repeat; }
        }

        /// <summary>
        /// Gets the key named by Name with the prefixes' modifiers; Keys.None when Name names no key.
        /// </summary>
        public Keys KeyData
        {
            get { return m_KeyData; }
        }

        public string[] Arguments
        {
            get { return m_Arguments; }
        }

        /*** Methods ***/

        private static Keys GetModifier(string prefix)
        {
            if (PInputUtils.StringsAreEqual(prefix, "ctrl") || PInputUtils.StringsAreEqual(prefix, "control"))
                return Keys.Control;
            if (PInputUtils.StringsAreEqual(prefix, "shift"))
                return Keys.Shift;
            if (PInputUtils.StringsAreEqual(prefix, "alt"))
                return Keys.Alt;
            return Keys.None;
        }
    }
}
