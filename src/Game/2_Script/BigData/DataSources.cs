/*
 * Gathers every table, one list per row type, into a single protobuf-net message, so all of the
 * data can be serialized or loaded together.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class DataSources
{
	/// <summary>
	/// Tags 1 to 14 identify the lists in serialized data; changing a tag stops data written with
	/// the old tag from loading into that list.
	/// </summary>
	[ProtoMember(1)]
	public List<BedData> m_BedData;
	[ProtoMember(2)]
	public List<CapData> m_CapData;
	[ProtoMember(3)]
	public List<CapRoomData> m_CapRoomData;
	[ProtoMember(4)]
	public List<CityData> m_CityData;
	[ProtoMember(5)]
	public List<CourtData> m_CourtData;
	[ProtoMember(6)]
	public List<DiningHallData> m_DiningHallData;
	[ProtoMember(7)]
	public List<EvtData> m_EvtData;
	[ProtoMember(8)]
	public List<PositionLevelData> m_PositionLevelData;
	[ProtoMember(9)]
	public List<PrisonData> m_PrisonData;
	[ProtoMember(10)]
	public List<PrisonRoomData> m_PrisonRoomData;
	[ProtoMember(11)]
	public List<TortureData> m_TortureData;
	[ProtoMember(12)]
	public List<TortureRoomData> m_TortureRoomData;
	[ProtoMember(13)]
	public List<UpgradeData> m_UpgradeData;
	[ProtoMember(14)]
	public List<WaitingRoomData> m_WaitingRoomData;
}
