/*
 * Holds one CapRoomData row with InitCap and MaxCap values; GetData reads its four ints from a
 * DataRow in field order and Clone copies them.
 */
using ProtoBuf;

[ProtoContract]
public class CapRoomData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int InitCap;
	[ProtoMember(3)]
	public int MaxCap;
	[ProtoMember(4)]
	public int UpgradeCost;

	public CapRoomData GetData(DataRow r)
	{
		var data = new CapRoomData();
		data.Id = r.Pull(data.Id);
		data.InitCap = r.Pull(data.InitCap);
		data.MaxCap = r.Pull(data.MaxCap);
		data.UpgradeCost = r.Pull(data.UpgradeCost);
		return data;
	}

	public CapRoomData Clone()
	{
		var target = new CapRoomData();
		target.Id = Id;
		target.InitCap = InitCap;
		target.MaxCap = MaxCap;
		target.UpgradeCost = UpgradeCost;
		return target;
	}
}
