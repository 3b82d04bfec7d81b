using System;

namespace ZenroZa.UI.Input
{
    [Flags]
    public enum PIKeyModifiers
    {
        None = 0,
        Shift = 0x1,
        Control = 0x2,
        Alt = 0x4,
        CapsLock = 0x8,
        NumLock = 0x10,
        ScrollLock = 0x20
    }
}
