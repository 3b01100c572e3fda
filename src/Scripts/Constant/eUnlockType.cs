/// <summary>
/// Unlock kinds for three rooms; unlike eRoomId, it has no None, and PrisonRoom has the value 0.
/// </summary>
public enum eUnlockType
{
    PrisonRoom,
    TortureRoom,
    DiningHall
}
