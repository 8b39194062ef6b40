/// <summary>
/// Shared game types.
/// </summary>
public class Tools
{
    // The game modes, with Constant's mode ids as values.
    public enum ModeGame
    {
        Classic = Constant.Classic,
        TimeAttack = Constant.TimeAttack,
        RushMode = Constant.Rush,
        Survival = Constant.Survive
    }
}
