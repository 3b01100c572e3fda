/*
 * Holds one TortureRoomData row, an id and an InitTorture int array, for protobuf-net.
 */
using ProtoBuf;

[ProtoContract]
public class TortureRoomData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int[] InitTorture;

	public TortureRoomData GetData(DataRow r)
	{
		var data = new TortureRoomData();
		data.Id = r.Pull(data.Id);
		data.InitTorture = r.Pull(data.InitTorture);
		return data;
	}

	public TortureRoomData Clone()
	{
		var target = new TortureRoomData();
		target.Id = Id;
		// The clone shares this array with the source object.
		target.InitTorture = InitTorture;
		return target;
	}
}
