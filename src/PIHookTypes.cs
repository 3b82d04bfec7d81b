namespace ZenroZa.UI.Input
{
    public enum PIHookTypes
    {
        App,
        KeyboardApp,
        KeyboardForm,
        KeyboardControl,
        MouseApp,
        MouseForm,
        MouseControl
    }
}
