/// <summary>
/// Plain data for one customization item: its id and price.
/// </summary>
public class CustomizationData
{
    public int id;
    public int price;
}
