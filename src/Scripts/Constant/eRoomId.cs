/// <summary>
/// Room identifiers with explicit values 0 to 3; None is 0 and is therefore the default.
/// </summary>
public enum eRoomId
{
    None = 0,
    PrisonRoom = 1,
    TortureRoom = 2,
    DiningHall = 3
}
