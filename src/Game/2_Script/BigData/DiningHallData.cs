/*
 * Holds one DiningHallData row, an id plus an int array, for protobuf-net.
 */
using ProtoBuf;

[ProtoContract]
public class DiningHallData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int[] InitObjs;

	public DiningHallData GetData(DataRow r)
	{
		var data = new DiningHallData();
		data.Id = r.Pull(data.Id);
		data.InitObjs = r.Pull(data.InitObjs);
		return data;
	}

	public DiningHallData Clone()
	{
		var target = new DiningHallData();
		target.Id = Id;
		// Shares the array: editing its elements changes both objects.
		target.InitObjs = InitObjs;
		return target;
	}
}
