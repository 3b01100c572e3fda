/// <summary>
/// Three modes named Immediately, Lerp and Anim, with implicit values 0 to 2.
/// </summary>
public enum eUGUIProgressBarAnimType
{
    Immediately,
    Lerp,
    Anim
}
