using System;
using System.Windows.Forms;

namespace ZenroZa.UI.Input
{
    public class PIKeyboard
    {
        private const int VK_SHIFT = 0x10;
        private const int VK_CONTROL = 0x11;
        private const int VK_MENU = 0x12;
        private const int VK_CAPITAL = 0x14;
        private const int VK_NUMLOCK = 0x90;
        private const int VK_SCROLL = 0x91;

        public const int LettersCount = 26;
        public const Keys LetterKeysBegin = Keys.A;
        public const Keys LetterKeysEnd = Keys.Z;
        public const int DigitsCount = 10;
        public const Keys DigitKeysBegin = Keys.D0;
        public const Keys DigitKeysEnd = Keys.D9;
        public const Keys NumPadDigitKeysBegin = Keys.NumPad0;
        public const Keys NumPadDigitKeysEnd = Keys.NumPad9;
        public const int FunctionKeysCount = 24;
        public const Keys FunctionKeysBegin = Keys.F1;
        public const Keys FunctionKeysEnd = Keys.F24;

        private static bool s_EnabledEvents = true;

        private PIKeyboard()
        {
        }

        /*** Properties ***/

        /// <summary>
        /// Gets or sets whether the application hook raises key events at all.
        /// </summary>
        public static bool EnabledEvents
        {
            get { return s_EnabledEvents; }
            set { s_EnabledEvents = value; }
        }

        /// <summary>
        /// Gets the handle of the active keyboard layout.
        /// </summary>
        public static IntPtr LayoutActive
        {
            get { return InputLanguage.CurrentInputLanguage.Handle; }
        }

        /// <summary>
        /// Gets the modifiers held and the locks on at this moment.
        /// </summary>
        public static PIKeyModifiers ModifiersEx
        {
            get
            {
                byte[] keyState = new byte[0x100];
                GetKeyboardState(keyState);
                PIKeyModifiers mods = PIKeyModifiers.None;
                if ((keyState[VK_SHIFT] & 0x80) != 0) mods |= PIKeyModifiers.Shift;
                if ((keyState[VK_CONTROL] & 0x80) != 0) mods |= PIKeyModifiers.Control;
                if ((keyState[VK_MENU] & 0x80) != 0) mods |= PIKeyModifiers.Alt;
                if ((keyState[VK_CAPITAL] & 0x01) != 0) mods |= PIKeyModifiers.CapsLock;
                if ((keyState[VK_NUMLOCK] & 0x01) != 0) mods |= PIKeyModifiers.NumLock;
                if ((keyState[VK_SCROLL] & 0x01) != 0) mods |= PIKeyModifiers.ScrollLock;
                return mods;
            }
        }

        /*** Methods ***/

        public static Keys GetLetterKey(int index)
        {
            return (Keys)((int)LetterKeysBegin + index);
        }

        public static Keys GetDigitKey(int index)
        {
            return (Keys)((int)DigitKeysBegin + index);
        }

        public static Keys GetNumPadDigitKey(int index)
        {
            return (Keys)((int)NumPadDigitKeysBegin + index);
        }

        public static Keys GetFunctionKey(int index)
        {
            return (Keys)((int)FunctionKeysBegin + index);
        }

        /// <summary>
        /// Gets the Keys modifier flags (Shift, Control, Alt) of the modifiers given.
        /// </summary>
        public static Keys GetModifiers(PIKeyModifiers mods)
        {
            Keys keys = Keys.None;
            if ((mods & PIKeyModifiers.Shift) != 0) keys |= Keys.Shift;
            if ((mods & PIKeyModifiers.Control) != 0) keys |= Keys.Control;
            if ((mods & PIKeyModifiers.Alt) != 0) keys |= Keys.Alt;
            return keys;
        }

        public static bool IsModiferKey(Keys key)
        {
            switch (key & Keys.KeyCode)
            {
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                case Keys.Menu:
                case Keys.LMenu:
                case Keys.RMenu:
                case Keys.LWin:
                case Keys.RWin:
                    return true;
            }
            return false;
        }

        public static bool IsAlt(Keys key)
        {
            return (key & Keys.Alt) != 0;
        }

        public static bool IsControl(Keys key)
        {
            return (key & Keys.Control) != 0;
        }

        public static bool IsShift(Keys key)
        {
            return (key & Keys.Shift) != 0;
        }

        [System.Runtime.InteropServices.DllImport("user32")]
        private static extern int GetKeyboardState(byte[] pbKeyState);
    }
}
