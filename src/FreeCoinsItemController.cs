/*
 * Fills one free-coins row: it loads the icon by the entry's name, shows the reward with a plus
 * sign and sets the action label to fixed text. ItemClicked logs the stored id.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinsItemController : MonoBehaviour
{
    public Image icon;
    public Text coinsValue;
    public Text actionValue;

    private FreeCoinsData _datas;

	private void Start()
    {
	
	}

    public void InitWithDatas(FreeCoinsData datas)
    {
        _datas = datas;

        Sprite sprite = Resources.Load<Sprite>("ui/images/shop/shop-itemFreeCoins-icon-" + datas.name);
        icon.sprite = sprite;

        coinsValue.text = "+" + _datas.coins;
        actionValue.text = "TEXT";
    }

    public void ItemClicked()
    {
        Debug.Log("Item Clicked " + _datas.id);
    }
}
