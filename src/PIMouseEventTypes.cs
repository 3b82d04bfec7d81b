using System;

namespace ZenroZa.UI.Input
{
    [Flags]
    public enum PIMouseEventTypes
    {
        None = 0,
        Down = 0x1,
        Up = 0x2,
        Move = 0x4,
        Wheel = 0x8,
        Click = 0x10,
        DoubleClick = 0x20
    }
}
