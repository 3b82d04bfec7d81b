using System.Windows.Forms;
using Xunit;

namespace ZenroZa.UI.Input.Tests
{
    public class MacroTests
    {
        /// <summary>
        /// Parse fills the given collection, so each call returns a fresh one to keep results
        /// apart.
        /// </summary>
        private static PInputCmdColl Parse(string macroText)
        {
            PInputCmdColl commands = new PInputCmdColl();
            PIMacroParser.Current.Parse(macroText, commands);
            return commands;
        }

        [Fact]
        public void ParseGivesTextKeysAndNamedCommands()
        {
            // The trailing line break and " junk" sit outside any braces and add no command, which
            // is why the count is 4. A space suffix sets Repeat, and a colon starts arguments.
            PInputCmdColl commands = Parse("{{Hello, World}}{ctrl+shift+s}{left 3}{wait:500}\r\n junk");

            Assert.Equal(4, commands.Count);
            Assert.True(commands[0].IsText);
            Assert.Equal("Hello, World", commands[0].Text);
            Assert.Equal(Keys.Control | Keys.Shift | Keys.S, commands[1].KeyData);
            Assert.Equal(1, commands[1].Repeat);
            Assert.Equal(Keys.Left, commands[2].KeyData);
            Assert.Equal(3, commands[2].Repeat);
            Assert.Equal("wait", commands[3].Name);
            Assert.Equal(Keys.None, commands[3].KeyData);
            Assert.Equal(new[] { "500" }, commands[3].Arguments);
        }

        [Fact]
        public void ArgumentTextKeepsItsSpaces()
        {
            // Double brackets keep the comma and inner space as one argument. The unbracketed " c
            // " is trimmed to "c".
            PInputCmdColl commands = Parse("{type:[[a, b]], c }");

            Assert.Equal(new[] { "a, b", "c" }, commands[0].Arguments);
        }

        [Fact]
        public void ParserUsesTheDelimitersOfPInputText()
        {
            PInputText.Current.CommandBegin = "<";
            PInputText.Current.CommandEnd = ">";
            PInputText.Current.CommandSuffixSeparator = "*";
            try
            {
                // Once the delimiters change, "{right}" is plain junk and gives no command.
                PInputCmdColl commands = Parse("<left*2>{right}");

                Assert.Equal(Keys.Left, commands[0].KeyData);
                Assert.Equal(2, commands[0].Repeat);
                Assert.Equal(1, commands.Count);
            }
            finally
            {
                // PInputText.Current is shared static state. Clearing it in finally keeps "<", ">"
                // and "*" from leaking into other tests even when an assert fails.
                PInputText.Current = null;
            }
        }

        [Fact]
        public void EmptyTextLeavesTheCollectionCleared()
        {
            PInputCmdColl commands = Parse("{left}");
            // Parse clears the collection first, so the earlier {left} does not survive an empty
            // macro.
            PIMacroParser.Current.Parse("", commands);

            Assert.Equal(0, commands.Count);
        }

        [Fact]
        public void CommandAfterTextBlockIsTrimmed()
        {
            // Spaces inside the braces are trimmed even right after a text block.
            PInputCmdColl commands = Parse("{{hi}}{ left }");

            Assert.Equal("left", commands[1].Name);
            Assert.Equal(Keys.Left, commands[1].KeyData);
        }
    }
}
