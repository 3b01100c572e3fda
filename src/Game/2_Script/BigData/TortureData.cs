/*
 * Holds one TortureData row for protobuf-net, mixing strings, a float Sec and int values; GetData
 * reads them from a DataRow in field order and Clone copies them.
 */
using ProtoBuf;

[ProtoContract]
public class TortureData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public string Name;
	[ProtoMember(3)]
	public string Info;
	[ProtoMember(4)]
	public float Sec;
	[ProtoMember(5)]
	public int CiviValue;
	[ProtoMember(6)]
	public int UnlockCost;
	[ProtoMember(7)]
	public int UpgradeCost;

	public TortureData GetData(DataRow r)
	{
		var data = new TortureData();
		data.Id = r.Pull(data.Id);
		data.Name = r.Pull();
		data.Info = r.Pull();
		// Sec is a float, so passing it picks the float Pull overload, unlike the int fields
		// around it.
		data.Sec = r.Pull(data.Sec);
		data.CiviValue = r.Pull(data.CiviValue);
		data.UnlockCost = r.Pull(data.UnlockCost);
		data.UpgradeCost = r.Pull(data.UpgradeCost);
		return data;
	}

	public TortureData Clone()
	{
		var target = new TortureData();
		target.Id = Id;
		target.Name = Name;
		target.Info = Info;
		target.Sec = Sec;
		target.CiviValue = CiviValue;
		target.UnlockCost = UnlockCost;
		target.UpgradeCost = UpgradeCost;
		return target;
	}
}
