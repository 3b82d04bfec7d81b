namespace ZenroZa.UI.Input
{
    /// <summary>
    /// One piece of macro text as PIMacroParser splits it: a command, a text block,
    /// whitespace or unknown content.
    /// </summary>
    public class PIMacroToken
    {
        public string Command { get; set; }

        public string OriginalText { get; set; }

        public string Prefix1 { get; set; }

        public string Prefix2 { get; set; }

        public string Prefix3 { get; set; }

        public string Argument1 { get; set; }

        public string Argument2 { get; set; }

        public string Argument3 { get; set; }

        public bool IsText { get; set; }

        public bool IsUnknown { get; set; }

        public bool IsWhitespace { get; set; }
    }
}
