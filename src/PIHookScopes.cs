using System;

namespace ZenroZa.UI.Input
{
    [Flags]
    public enum PIHookScopes
    {
        None = 0,
        Control = 0x1,
        Form = 0x2,
        App = 0x4
    }
}
