/// <summary>
/// Plain data for one game mode: its number and name.
/// </summary>
public class GameModeData
{
    public int modeID;
    public string modeName;
}
