/// <summary>
/// Plain data for one free-coins offer: id, coin amount, name.
/// </summary>
public class FreeCoinsData
{
    public int id;
    public int coins;
    public string name;
}
