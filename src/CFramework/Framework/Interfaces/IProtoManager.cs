/// <summary>
/// Manager exposing the loaded EmfData and DataSources objects.
/// </summary>
public interface IProtoManager : IMgr
{
	EmfData GetEmfData();
	DataSources GetData();
}
