using System;
using System.Runtime.InteropServices;

namespace ZenroZa.UI.Input
{
    /// <summary>
    /// Shares this thread's input state with the thread of the foreground window.
    /// </summary>
    public class PInputThread
    {
        // Thread whose input is attached to this thread's; 0 when none.
        private static int s_AttachedThreadId = 0;

        private PInputThread()
        {
        }

        public static void AttachThreadInput()
        {
            int threadId = AppDomain.GetCurrentThreadId();
            int foregroundThreadId = GetWindowThreadProcessId(GetForegroundWindow(), IntPtr.Zero);
            if (foregroundThreadId != 0 && foregroundThreadId != threadId &&
                AttachThreadInput(threadId, foregroundThreadId, true))
                s_AttachedThreadId = foregroundThreadId;
        }

        public static void DetachThreadInput()
        {
            if (s_AttachedThreadId != 0)
            {
                AttachThreadInput(AppDomain.GetCurrentThreadId(), s_AttachedThreadId, false);
                s_AttachedThreadId = 0;
            }
        }

        [DllImport("user32")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

        [DllImport("user32")]
        private static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);
    }
}
