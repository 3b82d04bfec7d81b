using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using ZenroZa.UI.Input;

// The hooks share static state (PIKeyboard, PIMouse, PInputText.Current, Form.ActiveForm).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenroZa.UI.Input.Tests
{
    /// <summary>
    /// Hands messages to PIAppHook.PreFilterMessage, as the application's message loop does,
    /// and records what the hooks raise.
    /// </summary>
    internal static class Send
    {
        public static bool Message(PIAppHook app, int msg, int wparam)
        {
            // The window handle and lParam are zero, so hooks see no target window and a (0,0)
            // position.
            Message m = System.Windows.Forms.Message.Create(IntPtr.Zero, msg, new IntPtr(wparam), IntPtr.Zero);
            return app.PreFilterMessage(ref m);
        }

        public static List<string> Record(PIKeyboardAppHook hook)
        {
            List<string> log = new List<string>();
            // Handlers added here run before any the test adds afterwards, so a log also records
            // events a later handler marks handled.
            PIKeyEventHandler handler = (s, e) => log.Add(e.EventType + " " + e.KeyData + " " + e.KeyChar);
            hook.KeyDown += handler;
            hook.KeyPress += handler;
            hook.KeyUp += handler;
            // Install comes after the handlers are attached, so no event is missed.
            hook.Install();
            return log;
        }

        public static List<string> Record(PIMouseAppHook hook)
        {
            List<string> log = new List<string>();
            PIMouseEventHandler handler = (s, e) => log.Add(e.EventType + " " + e.Button + " " + e.Clicks + " " + e.Delta);
            hook.MouseDown += handler;
            hook.MouseUp += handler;
            hook.MouseMove += handler;
            hook.MouseWheel += handler;
            hook.Click += handler;
            hook.DoubleClick += handler;
            hook.Install();
            return log;
        }
    }
}
