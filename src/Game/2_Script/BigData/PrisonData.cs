/*
 * Holds one PrisonData row with two int arrays and a DiningHallId for protobuf-net; GetData reads
 * them from a DataRow in field order.
 */
using ProtoBuf;

[ProtoContract]
public class PrisonData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int[] RoomIds;
	[ProtoMember(3)]
	public int[] TortureRoomIds;
	[ProtoMember(4)]
	public int DiningHallId;

	public PrisonData GetData(DataRow r)
	{
		var data = new PrisonData();
		data.Id = r.Pull(data.Id);
		data.RoomIds = r.Pull(data.RoomIds);
		data.TortureRoomIds = r.Pull(data.TortureRoomIds);
		data.DiningHallId = r.Pull(data.DiningHallId);
		return data;
	}

	public PrisonData Clone()
	{
		var target = new PrisonData();
		target.Id = Id;
		// RoomIds and TortureRoomIds are shared with the source, not copied.
		target.RoomIds = RoomIds;
		target.TortureRoomIds = TortureRoomIds;
		target.DiningHallId = DiningHallId;
		return target;
	}
}
