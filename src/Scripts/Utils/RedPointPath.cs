/// <summary>
/// Red point paths; each slash-separated segment nests under the path before it.
/// </summary>
public class eRedPointPath
{

    public static string Equip = "Equip";
	public static string Equip_Normal = "Equip/Normal";
    public static string Equip_Normal_ID = "Equip/Normal/ID";
}
