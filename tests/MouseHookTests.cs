using System.Collections.Generic;
using Xunit;

namespace ZenroZa.UI.Input.Tests
{
    public class MouseHookTests
    {
        /// <summary>
        /// Win32 mouse message IDs. A wParam of 1 is the left-button flag, and lParam stays zero,
        /// so positions are 0.
        /// </summary>
        private const int WM_MOUSEMOVE = 0x200;
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_LBUTTONUP = 0x202;
        private const int WM_MOUSEWHEEL = 0x20A;

        [Fact]
        public void DownsGiveClickThenDoubleClickThenClick()
        {
            PIAppHook app = new PIAppHook();
            List<string> log = Send.Record(new PIMouseAppHook(app));

            // With no Up in between, the second Down counts as a DoubleClick with 2 clicks instead
            // of a Click. The third Down starts a new single click.
            Assert.False(Send.Message(app, WM_LBUTTONDOWN, 1));
            Send.Message(app, WM_LBUTTONUP, 0);
            Send.Message(app, WM_LBUTTONDOWN, 1);
            Send.Message(app, WM_LBUTTONDOWN, 1);

            Assert.Equal(new[] {
                "Down Left 1 0", "Click Left 1 0", "Up Left 1 0",
                "Down Left 1 0", "DoubleClick Left 2 0",
                "Down Left 1 0", "Click Left 1 0" }, log);
        }

        [Fact]
        public void WheelGivesItsDelta()
        {
            PIAppHook app = new PIAppHook();
            List<string> log = Send.Record(new PIMouseAppHook(app));

            // The wheel delta is the signed high word of wParam. 0xFF88 is 65416, and 65416 -
            // 65536 gives -120, one notch toward the user.
            Send.Message(app, WM_MOUSEWHEEL, unchecked((int)0xFF880000));

            Assert.Equal(new[] { "Wheel None 0 -120" }, log);
        }

        [Fact]
        public void EachHookGetsOnlyItsEnabledTypes()
        {
            PIAppHook app = new PIAppHook();
            PIMouseAppHook clicks = new PIMouseAppHook(app);
            clicks.EnabledEventTypes = PIMouseEventTypes.Click;
            PIMouseAppHook moves = new PIMouseAppHook(app);
            moves.EnabledEventTypes = PIMouseEventTypes.Move;
            List<string> clickLog = Send.Record(clicks);
            List<string> moveLog = Send.Record(moves);

            // Move reports the held button from wParam, with 0 clicks.
            Send.Message(app, WM_MOUSEMOVE, 1);
            Send.Message(app, WM_LBUTTONDOWN, 1);

            Assert.Equal(new[] { "Click Left 1 0" }, clickLog);
            Assert.Equal(new[] { "Move Left 0 0" }, moveLog);
        }

        [Fact]
        public void HandledMouseDownIsSwallowed()
        {
            PIAppHook app = new PIAppHook();
            PIMouseAppHook hook = new PIMouseAppHook(app);
            hook.MouseDown += (s, e) => e.Handled = true;
            List<string> log = Send.Record(hook);

            // A handled Down swallows the message (true), and no Click follows.
            Assert.True(Send.Message(app, WM_LBUTTONDOWN, 1));
            Assert.Equal(new[] { "Down Left 1 0" }, log);
        }
    }
}
