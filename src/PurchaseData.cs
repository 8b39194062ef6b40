public class PurchaseData
{
    public int id;
    public float price;
    // discount in percent, 0 for none
    public int offer;
    public string value;
    public string name;
}
