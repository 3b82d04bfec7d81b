using System;
using System.Windows.Forms;

namespace ZenroZa.UI.Input.Example
{
    /// <summary>
    /// Starts the library: a form whose key and mouse events, from hooks of every scope, are
    /// written to standard output. Enter in the TextBox parses its text as a macro.
    /// </summary>
    public static class Program
    {
        private static TextBox s_TextBox;

        [STAThread]
        public static void Main()
        {
            Form form = new Form();
            form.Text = "ZenroZa Input Example";
            s_TextBox = new TextBox();
            s_TextBox.Dock = DockStyle.Top;
            form.Controls.Add(s_TextBox);

            PIKeyboardAppHook[] keyHooks = new PIKeyboardAppHook[] {
                new PIKeyboardAppHook(), new PIKeyboardFormHook(form), new PIKeyboardControlHook(s_TextBox) };
            foreach (PIKeyboardAppHook hook in keyHooks)
            {
                hook.KeyDown += OnKey;
                hook.KeyPress += OnKey;
                hook.KeyUp += OnKey;
                hook.Install();
            }
            keyHooks[2].KeyDown += OnTextBoxKeyDown;

            PIMouseAppHook[] mouseHooks = new PIMouseAppHook[] {
                new PIMouseAppHook(), new PIMouseFormHook(form), new PIMouseControlHook(s_TextBox) };
            foreach (PIMouseAppHook hook in mouseHooks)
            {
                hook.MouseDown += OnMouse;
                hook.MouseUp += OnMouse;
                hook.MouseMove += OnMouse;
                hook.MouseWheel += OnMouse;
                hook.Click += OnMouse;
                hook.DoubleClick += OnMouse;
                hook.Install();
            }

            Application.Run(form);
        }

        private static void OnKey(object sender, PIKeyEventArgs e)
        {
            Console.WriteLine("{0} {1} {2}", ((PIHook)sender).Type, e.EventType, e.KeyText);
        }

        private static void OnMouse(object sender, PIMouseEventArgs e)
        {
            Console.WriteLine("{0} {1} {2} X={3} Y={4} Clicks={5} Delta={6}",
                ((PIHook)sender).Type, e.EventType, e.Button, e.X, e.Y, e.Clicks, e.Delta);
        }

        private static void OnTextBoxKeyDown(object sender, PIKeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;
            PInputCmdColl commands = new PInputCmdColl();
            PIMacroParser.Current.Parse(s_TextBox.Text, commands);
            foreach (PInputCmd cmd in commands)
            {
                if (cmd.IsText)
                    Console.WriteLine("Command Text \"{0}\"", cmd.Text);
                else
                    Console.WriteLine("Command {0} KeyData={1} Repeat={2} Arguments=[{3}]",
                        cmd.Name, cmd.KeyData, cmd.Repeat, string.Join(", ", cmd.Arguments));
            }
        }
    }
}
