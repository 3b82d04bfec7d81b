using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace ZenroZa.UI.Input.Tests
{
    public class KeyboardHookTests
    {
        /// <summary>
        /// Win32 message IDs that the hooks read off the message. No real window exists, since Send
        /// passes a zero handle.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;

        [Fact]
        public void KeyGivesDownPressAndUp()
        {
            // Each test builds its own PIAppHook, but PIKeyboard is static, so the tests must not
            // run in parallel.
            PIAppHook app = new PIAppHook();
            List<string> log = Send.Record(new PIKeyboardAppHook(app));

            // False means the message is passed on. The Press comes from the Down without a
            // separate character message, and KeyChar is lowercase because no Shift is held.
            Assert.False(Send.Message(app, WM_KEYDOWN, 'A'));
            Assert.False(Send.Message(app, WM_KEYUP, 'A'));

            Assert.Equal(new[] { "Down A a", "Press A a", "Up A a" }, log);
        }

        [Fact]
        public void HandledKeyDownStopsPressAndLaterHooks()
        {
            PIAppHook app = new PIAppHook();
            PIKeyboardAppHook first = new PIKeyboardAppHook(app);
            List<string> firstLog = Send.Record(first);
            // This handler is added after Record, so the log sees the Down before it is marked
            // handled.
            first.KeyDown += (s, e) => e.Handled = true;
            List<string> secondLog = Send.Record(new PIKeyboardAppHook(app));

            // True means the message is swallowed. The Press is not raised, and a hook installed
            // later never sees the Down.
            Assert.True(Send.Message(app, WM_KEYDOWN, 'A'));

            Assert.Equal(new[] { "Down A a" }, firstLog);
            Assert.Empty(secondLog);
        }

        [Fact]
        public void EnabledEventTypesUpGivesOnlyUp()
        {
            PIAppHook app = new PIAppHook();
            PIKeyboardAppHook hook = new PIKeyboardAppHook(app);
            // This is set before Record installs the hook, so the Down is filtered from the start.
            hook.EnabledEventTypes = PIKeyEventTypes.Up;
            List<string> log = Send.Record(hook);

            Send.Message(app, WM_KEYDOWN, 'A');
            Send.Message(app, WM_KEYUP, 'A');

            Assert.Equal(new[] { "Up A a" }, log);
        }

        [Fact]
        public void ModifierKeyGivesNoPress()
        {
            PIAppHook app = new PIAppHook();
            List<string> log = Send.Record(new PIKeyboardAppHook(app));

            // Modifier keys raise only a Down. A Press here would mean a modifier produced a
            // character.
            Send.Message(app, WM_KEYDOWN, (int)Keys.ControlKey);

            Assert.Single(log);
            Assert.StartsWith("Down ControlKey", log[0]);
        }

        [Fact]
        public void FormAndControlHooksOfAnInactiveFormGetNothing()
        {
            PIAppHook app = new PIAppHook();
            // The form is never shown, so it is not Form.ActiveForm. Form and control hooks
            // therefore stay silent while the app hook still gets its Down and Press.
            using (Form form = new Form())
            {
                TextBox textBox = new TextBox();
                form.Controls.Add(textBox);
                List<string> formLog = Send.Record(new PIKeyboardFormHook(app, form));
                List<string> controlLog = Send.Record(new PIKeyboardControlHook(app, textBox));
                List<string> appLog = Send.Record(new PIKeyboardAppHook(app));

                Send.Message(app, WM_KEYDOWN, 'A');

                Assert.Empty(formLog);
                Assert.Empty(controlLog);
                Assert.Equal(2, appLog.Count);
            }
        }
    }
}
