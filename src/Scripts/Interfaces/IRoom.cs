/// <summary>
/// A room with an id that can upgrade its items by id.
/// </summary>
public interface IRoom
{
    int GetId();

    void UpgradeItem(int id);
}
