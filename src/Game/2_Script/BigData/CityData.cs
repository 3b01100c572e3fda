/*
 * Holds one CityData row of seven int fields for protobuf-net; GetData reads them from a DataRow
 * in declaration order and Clone copies them into a new instance.
 */
using ProtoBuf;

[ProtoContract]
public class CityData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int PrisonerRequest;
	[ProtoMember(3)]
	public int MaxOfficalLv;
	[ProtoMember(4)]
	public int CourtId;
	[ProtoMember(5)]
	public int PrisonId;
	[ProtoMember(6)]
	public int CapRoomId;
	[ProtoMember(7)]
	public int WaitingRoomId;

	public CityData GetData(DataRow r)
	{
		var data = new CityData();
		data.Id = r.Pull(data.Id);
		data.PrisonerRequest = r.Pull(data.PrisonerRequest);
		data.MaxOfficalLv = r.Pull(data.MaxOfficalLv);
		data.CourtId = r.Pull(data.CourtId);
		data.PrisonId = r.Pull(data.PrisonId);
		data.CapRoomId = r.Pull(data.CapRoomId);
		data.WaitingRoomId = r.Pull(data.WaitingRoomId);
		return data;
	}

	/// <summary>
	/// Every field is an int, so this copy fully separates the clone from the source.
	/// </summary>
	public CityData Clone()
	{
		var target = new CityData();
		target.Id = Id;
		target.PrisonerRequest = PrisonerRequest;
		target.MaxOfficalLv = MaxOfficalLv;
		target.CourtId = CourtId;
		target.PrisonId = PrisonId;
		target.CapRoomId = CapRoomId;
		target.WaitingRoomId = WaitingRoomId;
		return target;
	}
}
