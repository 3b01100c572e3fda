/*
 * Holds one CapData row, mixing strings and two floats, for protobuf-net; GetData reads it from a
 * DataRow and Clone copies it.
 */
using ProtoBuf;

[ProtoContract]
public class CapData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public string Name;
	[ProtoMember(3)]
	public string Info;
	[ProtoMember(4)]
	public string ModelName;
	[ProtoMember(5)]
	public float CatchSec;
	[ProtoMember(6)]
	public float SuccessRate;

	/// <summary>
	/// Returns a new object and leaves this one unchanged, so any instance, even a blank one, can
	/// act as the row reader.
	/// </summary>
	public CapData GetData(DataRow r)
	{
		var data = new CapData();
		data.Id = r.Pull(data.Id);
		data.Name = r.Pull();
		data.Info = r.Pull();
		data.ModelName = r.Pull();
		data.CatchSec = r.Pull(data.CatchSec);
		data.SuccessRate = r.Pull(data.SuccessRate);
		return data;
	}

	public CapData Clone()
	{
		var target = new CapData();
		target.Id = Id;
		target.Name = Name;
		target.Info = Info;
		target.ModelName = ModelName;
		target.CatchSec = CatchSec;
		target.SuccessRate = SuccessRate;
		return target;
	}
}
