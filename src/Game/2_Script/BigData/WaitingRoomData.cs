using ProtoBuf;

[ProtoContract]
public class WaitingRoomData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int[] InitSeat;

	public WaitingRoomData GetData(DataRow r)
	{
		var data = new WaitingRoomData();
		data.Id = r.Pull(data.Id);
		data.InitSeat = r.Pull(data.InitSeat);
		return data;
	}

	/// <summary>
	/// InitSeat is shared with the source; editing an element changes both.
	/// </summary>
	public WaitingRoomData Clone()
	{
		var target = new WaitingRoomData();
		target.Id = Id;
		target.InitSeat = InitSeat;
		return target;
	}
}
