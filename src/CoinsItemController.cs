/*
 * Fills one shop row for a coin purchase: InitWithDatas copies the PurchaseData into the price,
 * amount and icon widgets and shows the discount tag only when the offer is above zero.
 * ItemClicked logs the stored id, so it needs InitWithDatas to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsItemController : MonoBehaviour
{
    public Image icon;
    public Text priceValue;
    public Text coinsValue;
    public Image priceTag;
    public Text priceTagValue;

    private PurchaseData _datas;

	private void Start()
    {
	
	}

    public void InitWithDatas(PurchaseData datas)
    {
        _datas = datas;

        priceValue.text = _datas.price + "€";
        coinsValue.text = _datas.value;

        // The icon is found by the entry's name under Resources; a name with no matching sprite
        // leaves the icon with a null sprite.
        Sprite sprite = Resources.Load<Sprite>("ui/images/shop/shop-itemCoins-icon-" + _datas.name);
        icon.sprite = sprite;

        if (_datas.offer > 0)
        {
            priceTagValue.text = "-" + _datas.offer + "%";
            priceTagValue.enabled = (priceTag.enabled = true);
        }
        else
        {
            priceTagValue.enabled = (priceTag.enabled = false);
        }
    }

    public void ItemClicked()
    {
        Debug.Log("Item Clicked " + _datas.id);
    }
}
