/// <summary>
/// Holds a lock flag that Lock sets and Unlock clears.
/// </summary>
public class CameraMovementController : MonoSingleton<CameraMovementController>
{
	private bool locked;

	public void Lock()
	{
		locked = true;
	}

	public void Unlock()
	{
		locked = false;
	}
}
