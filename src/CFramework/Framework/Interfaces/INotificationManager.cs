/// <summary>
/// Manager that creates titled messages with a seconds value and clears them.
/// </summary>
public interface INotificationManager : IMgr
{
    void CreateMessage(string title, string msg, int sec);
    void CleanMessage();

}
