/// <summary>
/// Plain data for one mission: its id, group id and value.
/// </summary>
public class MissionData
{
    public int missionID;
    public int groupID;
    public int missionValue;
}
