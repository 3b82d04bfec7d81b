namespace ZenroZa.UI.Input
{
    public class PInputCmdMgr
    {
        private PInputCmdMgr()
        {
        }

        /// <summary>
        /// Gets the command of a token; null for a null, whitespace or unknown token.
        /// </summary>
        public static PInputCmd ParseToken(PIMacroToken token)
        {
            if (token == null || token.IsWhitespace || token.IsUnknown)
                return null;
            return new PInputCmd(token);
        }
    }
}
