using System.Collections.Generic;
using Xunit;

namespace ZenroZa.UI.Input.Tests
{
    public class HookTests
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;

        [Fact]
        public void RawHandlerThatHandlesSwallowsTheKey()
        {
            PIAppHook app = new PIAppHook();
            List<string> log = Send.Record(new PIKeyboardAppHook(app));
            PIRawEventArgs raw = null;
            app.RawEvent += (s, e) => { raw = e; e.Handled = true; };

            Assert.True(Send.Message(app, WM_KEYDOWN, 'A'));
            Assert.Empty(log);
            Assert.Equal(WM_KEYDOWN, raw.Msg);
            Assert.Equal('A', raw.WParam);
        }

        [Fact]
        public void DisabledAppHookPassesEverything()
        {
            PIAppHook app = new PIAppHook();
            List<string> log = Send.Record(new PIKeyboardAppHook(app));
            bool rawRaised = false;
            app.RawEvent += (s, e) => { rawRaised = true; e.Handled = true; };
            app.Enabled = false;

            Assert.False(Send.Message(app, WM_KEYDOWN, 'A'));
            Assert.False(rawRaised);
            Assert.Empty(log);
        }

        [Fact]
        public void ReuseEventArgsReachesInstalledHooks()
        {
            PIAppHook app = new PIAppHook();
            PIKeyboardAppHook hook = new PIKeyboardAppHook(app);
            List<PIKeyEventArgs> args = new List<PIKeyEventArgs>();
            hook.KeyDown += (s, e) => args.Add(e);
            hook.KeyUp += (s, e) => args.Add(e);
            hook.Install();

            app.ReuseEventArgs = true;
            Send.Message(app, WM_KEYDOWN, 'A');
            Send.Message(app, WM_KEYUP, 'A');

            Assert.True(hook.ReuseEventArgs);
            Assert.Equal(2, args.Count);
            Assert.Same(args[0], args[1]);
        }

        [Fact]
        public void HookInstalledAfterTheLastLeftGetsKeys()
        {
            PIAppHook app = new PIAppHook();
            PIKeyboardAppHook first = new PIKeyboardAppHook(app);
            List<string> firstLog = Send.Record(first);
            first.Uninstall();
            List<string> secondLog = Send.Record(new PIKeyboardAppHook(app));

            Send.Message(app, WM_KEYDOWN, 'A');

            Assert.Empty(firstLog);
            Assert.Equal(new[] { "Down A a", "Press A a" }, secondLog);
        }
    }
}
