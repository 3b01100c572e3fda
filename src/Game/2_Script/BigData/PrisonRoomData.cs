/*
 * Holds one PrisonRoomData row, an id and an InitBeds int array, for protobuf-net.
 */
using ProtoBuf;

[ProtoContract]
public class PrisonRoomData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int[] InitBeds;

	public PrisonRoomData GetData(DataRow r)
	{
		var data = new PrisonRoomData();
		data.Id = r.Pull(data.Id);
		data.InitBeds = r.Pull(data.InitBeds);
		return data;
	}

	public PrisonRoomData Clone()
	{
		var target = new PrisonRoomData();
		target.Id = Id;
		// The clone shares this array with the source.
		target.InitBeds = InitBeds;
		return target;
	}
}
