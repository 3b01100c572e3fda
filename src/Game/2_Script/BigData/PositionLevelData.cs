/*
 * Holds one PositionLevelData row pairing Score with Level for protobuf-net; GetData reads Id,
 * Score and Level from a DataRow in that order and Clone copies them.
 */
using ProtoBuf;

[ProtoContract]
public class PositionLevelData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int Score;
	[ProtoMember(3)]
	public int Level;

	public PositionLevelData GetData(DataRow r)
	{
		var data = new PositionLevelData();
		data.Id = r.Pull(data.Id);
		data.Score = r.Pull(data.Score);
		data.Level = r.Pull(data.Level);
		return data;
	}

	public PositionLevelData Clone()
	{
		var target = new PositionLevelData();
		target.Id = Id;
		target.Score = Score;
		target.Level = Level;
		return target;
	}
}
