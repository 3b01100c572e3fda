/*
 * Holds one BedData table row for protobuf-net serialization; GetData fills a fresh instance from
 * a DataRow and Clone copies every field into a new one.
 */
using ProtoBuf;

[ProtoContract]
public class BedData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int Lv;
	[ProtoMember(3)]
	public string Name;
	[ProtoMember(4)]
	public string Info;
	[ProtoMember(5)]
	public int UnlockCost;
	[ProtoMember(6)]
	public int UpgradeCost;
	[ProtoMember(7)]
	public int Profit;

	public BedData GetData(DataRow r)
	{
		// The Pull calls name no column, so their order is what pairs each field with its data;
		// passing the defaulted field lets its type pick the Pull overload.
		var data = new BedData();
		data.Id = r.Pull(data.Id);
		data.Lv = r.Pull(data.Lv);
		data.Name = r.Pull();
		data.Info = r.Pull();
		data.UnlockCost = r.Pull(data.UnlockCost);
		data.UpgradeCost = r.Pull(data.UpgradeCost);
		data.Profit = r.Pull(data.Profit);
		return data;
	}

	public BedData Clone()
	{
		var target = new BedData();
		target.Id = Id;
		target.Lv = Lv;
		target.Name = Name;
		target.Info = Info;
		target.UnlockCost = UnlockCost;
		target.UpgradeCost = UpgradeCost;
		target.Profit = Profit;
		return target;
	}
}
