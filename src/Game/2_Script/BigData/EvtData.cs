/*
 * Holds one EvtData row for protobuf-net: ints for Id, EvtType and lvlimit, single strings,
 * several string arrays and an int array. GetData reads all seventeen fields from a DataRow in
 * declaration order, letting each field's type pick the Pull overload, and Clone builds a new
 * instance holding the same values.
 */
using ProtoBuf;

[ProtoContract]
public class EvtData
{
	[ProtoMember(1)]
	public int Id;
	[ProtoMember(2)]
	public int EvtType;
	[ProtoMember(3)]
	public string Reward;
	[ProtoMember(4)]
	public string Score;
	[ProtoMember(5)]
	public string CriminalModel;
	[ProtoMember(6)]
	public string PlaintiffModel;
	[ProtoMember(7)]
	public string[] CriminalInfos;
	[ProtoMember(8)]
	public string[] PlaintiffInfos;
	[ProtoMember(9)]
	public string[] Selections;
	[ProtoMember(10)]
	public string[] CriminalInfosR2;
	[ProtoMember(11)]
	public string[] PlaintiffInfosR2;
	[ProtoMember(12)]
	public string[] SelectionsR2;
	[ProtoMember(13)]
	public string[] SelectionFunction;
	[ProtoMember(14)]
	public string CriminalName;
	[ProtoMember(15)]
	public string PlaintiffName;
	[ProtoMember(16)]
	public int[] tags;
	[ProtoMember(17)]
	public int lvlimit;

	/// <summary>
	/// Single strings use the argument-free Pull while ints and arrays pass their defaulted field,
	/// so each field's type decides which overload reads it; moving a line here shifts every field
	/// after it.
	/// </summary>
	public EvtData GetData(DataRow r)
	{
		var data = new EvtData();
		data.Id = r.Pull(data.Id);
		data.EvtType = r.Pull(data.EvtType);
		data.Reward = r.Pull();
		data.Score = r.Pull();
		data.CriminalModel = r.Pull();
		data.PlaintiffModel = r.Pull();
		data.CriminalInfos = r.Pull(data.CriminalInfos);
		data.PlaintiffInfos = r.Pull(data.PlaintiffInfos);
		data.Selections = r.Pull(data.Selections);
		data.CriminalInfosR2 = r.Pull(data.CriminalInfosR2);
		data.PlaintiffInfosR2 = r.Pull(data.PlaintiffInfosR2);
		data.SelectionsR2 = r.Pull(data.SelectionsR2);
		data.SelectionFunction = r.Pull(data.SelectionFunction);
		data.CriminalName = r.Pull();
		data.PlaintiffName = r.Pull();
		data.tags = r.Pull(data.tags);
		data.lvlimit = r.Pull(data.lvlimit);
		return data;
	}

	public EvtData Clone()
	{
		var target = new EvtData();
		target.Id = Id;
		target.EvtType = EvtType;
		target.Reward = Reward;
		target.Score = Score;
		target.CriminalModel = CriminalModel;
		target.PlaintiffModel = PlaintiffModel;
		// Arrays are copied by reference, so the clone and the source share CriminalInfos and
		// every other array field; replace an array rather than edit it in place.
		target.CriminalInfos = CriminalInfos;
		target.PlaintiffInfos = PlaintiffInfos;
		target.Selections = Selections;
		target.CriminalInfosR2 = CriminalInfosR2;
		target.PlaintiffInfosR2 = PlaintiffInfosR2;
		target.SelectionsR2 = SelectionsR2;
		target.SelectionFunction = SelectionFunction;
		target.CriminalName = CriminalName;
		target.PlaintiffName = PlaintiffName;
		target.tags = tags;
		target.lvlimit = lvlimit;
		return target;
	}
}
