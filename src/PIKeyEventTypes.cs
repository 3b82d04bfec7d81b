using System;

namespace ZenroZa.UI.Input
{
    /// <remarks>PIKeyEventArgs packs these in its low four bits.</remarks>
    [Flags]
    public enum PIKeyEventTypes
    {
        Down = 0x1,
        Press = 0x2,
        Up = 0x4
    }
}
