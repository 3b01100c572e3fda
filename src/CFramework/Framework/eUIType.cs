namespace CFramework
{
    public enum eUIType
    {
        UGUI
    }

    public enum eUIMatchType
    {
        Width,
        Height
    }

    public enum eUIEffect
    {
        Scale,
        Fade
    }
}
