/// <summary>
/// Six talk kinds: a bad and a good one for each of the dining hall, torture room and prison room.
/// </summary>
public enum eTalkType
{
    BadDiningHall,
    BadTortureRoom,
    BadPrisonRoom,
    GoodDiningHall,
    GoodTortureRoom,
    GoodPrisonRoom
}
