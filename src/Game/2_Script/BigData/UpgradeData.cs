/*
 * Holds one UpgradeData row for protobuf-net with three strings and three starting int values;
 * GetData reads them from a DataRow and Clone copies them.
 */
using ProtoBuf;

[ProtoContract]
public class UpgradeData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public string NameStr;
	[ProtoMember(3)]
	public string Name;
	[ProtoMember(4)]
	public string Info;
	[ProtoMember(5)]
	public int InitUnlockCost;
	[ProtoMember(6)]
	public int InitUpgradeCost;
	[ProtoMember(7)]
	public int InitProfit;

	public UpgradeData GetData(DataRow r)
	{
		var data = new UpgradeData();
		data.Id = r.Pull(data.Id);
		// NameStr, Name and Info are three separate string columns, read in exactly this order.
		data.NameStr = r.Pull();
		data.Name = r.Pull();
		data.Info = r.Pull();
		data.InitUnlockCost = r.Pull(data.InitUnlockCost);
		data.InitUpgradeCost = r.Pull(data.InitUpgradeCost);
		data.InitProfit = r.Pull(data.InitProfit);
		return data;
	}

	public UpgradeData Clone()
	{
		var target = new UpgradeData();
		target.Id = Id;
		target.NameStr = NameStr;
		target.Name = Name;
		target.Info = Info;
		target.InitUnlockCost = InitUnlockCost;
		target.InitUpgradeCost = InitUpgradeCost;
		target.InitProfit = InitProfit;
		return target;
	}
}
