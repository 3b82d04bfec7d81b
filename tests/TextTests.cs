using System.Windows.Forms;
using Xunit;

namespace ZenroZa.UI.Input.Tests
{
    public class TextTests
    {
        [Fact]
        public void PlainTextNamesModifiersKeyAndCharCode()
        {
            // The format is modifiers, key, then "(key/char code)". 'A' gives 65.
            Assert.Equal("Shift+A(A/65)",
                new PIKeyEventArgs(Keys.A | Keys.Shift, PIKeyModifiers.Shift, 'A', PIKeyEventTypes.Down, 0).KeyText);
            // The modifier names come from KeyData, not from the PIKeyModifiers argument, and
            // always appear in the order Control, Alt, Shift. ToString gives the same text as
            // KeyText.
            Assert.Equal("Control+Alt+Shift+X(X/24)",
                new PIKeyEventArgs(Keys.X | Keys.Shift | Keys.Alt | Keys.Control, PIKeyModifiers.None, (char)24, PIKeyEventTypes.Up, 0).ToString());
            Assert.Equal("F5(F5/0)",
                new PIKeyEventArgs(Keys.F5, PIKeyModifiers.None, '\0', PIKeyEventTypes.Down, 0).GetText(PInputTextTypes.Plain));
        }

        [Fact]
        public void ErrorMessageTakesTheErrorIDMessageOfItsTime()
        {
            // The message is built when the error is created, so changing ErrorIDMessage later
            // leaves it unchanged.
            PInputError before = new PInputError("E12");
            try
            {
                PInputError.ErrorIDMessage = "Fault ";
                PInputError after = new PInputError("E13");

                Assert.Equal("Error ID# E12", before.Message);
                Assert.Equal("E12", before.ErrorID);
                Assert.Equal("Fault E13", after.Message);
            }
            finally
            {
                // ErrorIDMessage is static, so it is restored to the text the "before" error
                // shows.
                PInputError.ErrorIDMessage = "Error ID# ";
            }
        }

        [Fact]
        public void UtilsFollowTheirComments()
        {
            Assert.True(PInputUtils.ContainsString("Hello World", "WORLD", true));
            Assert.False(PInputUtils.ContainsString("Hello World", "WORLD", false));
            // An empty search string never matches.
            Assert.False(PInputUtils.ContainsString("Hello", "", true));
            Assert.True(PInputUtils.StartsWith("Control", "CON"));
            Assert.False(PInputUtils.StartsWith("Control", ""));
            // Null equals the empty string, and the comparison ignores case.
            Assert.True(PInputUtils.StringsAreEqual(null, ""));
            Assert.True(PInputUtils.StringsAreEqual("LEFT", "left"));
            Assert.False(PInputUtils.StringsAreEqual("left", "lefts"));
            // The index is where in the second string the comparison starts. An empty first string
            // matches even past the end.
            Assert.True(PInputUtils.StringsAreEqual("}}", "ab}}cd", 2));
            Assert.True(PInputUtils.StringsAreEqual("", "ab", 5));
            Assert.False(PInputUtils.StringsAreEqual("abc", "xab", 1));
            Assert.Equal(-12.05, PInputUtils.TextToDouble("-12.05"), 10);
            // TextToInt truncates, so 7.9 gives 7, not 8.
            Assert.Equal(7, PInputUtils.TextToInt("7.9"));
            Assert.Equal(-3, PInputUtils.TextToInt("-3"));
        }
    }
}
