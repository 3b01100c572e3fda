/// <summary>
/// Two selection kinds, Catch and Release, with explicit values 0 and 1.
/// </summary>
public enum eSelectionType
{
    Catch = 0,
    Release = 1
}
