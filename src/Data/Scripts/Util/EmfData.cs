/// <summary>
/// Plain data holder with two public strings, status and message.
/// </summary>
public class EmfData
{
	public string status;
	public string message;
}
