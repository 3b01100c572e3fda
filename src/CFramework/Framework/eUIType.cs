/*
 * Enums for the UI type, the screen match mode and the panel effects that UIPanelTweenCtrl reads.
 */
namespace CFramework
{
    public enum eUIType
    {
        UGUI
    }

    public enum eUIMatchType
    {
        Width
    }

    public enum eUIEffect
    {
        Scale,
        Fade
    }
}
