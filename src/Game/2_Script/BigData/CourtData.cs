/*
 * Holds one CourtData row of four ints; GetData reads them from a DataRow in field order and Clone
 * copies them.
 */
using ProtoBuf;

[ProtoContract]
public class CourtData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int InitCap;
	[ProtoMember(3)]
	public int MaxCap;
	[ProtoMember(4)]
	public int UnlockCost;

	public CourtData GetData(DataRow r)
	{
		var data = new CourtData();
		data.Id = r.Pull(data.Id);
		data.InitCap = r.Pull(data.InitCap);
		data.MaxCap = r.Pull(data.MaxCap);
		data.UnlockCost = r.Pull(data.UnlockCost);
		return data;
	}

	public CourtData Clone()
	{
		var target = new CourtData();
		target.Id = Id;
		target.InitCap = InitCap;
		target.MaxCap = MaxCap;
		target.UnlockCost = UnlockCost;
		return target;
	}
}
