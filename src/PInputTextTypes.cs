namespace ZenroZa.UI.Input
{
    public enum PInputTextTypes
    {
        Plain
    }
}
