/*
 * Shows one customization entry's price as text and logs the stored id on click; InitWithDatas
 * must run before ItemClicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizationItemController : MonoBehaviour
{
    public Image icon;
    public Text value;

    private CustomizationData _datas;

	private void Start()
    {
	
	}

    public void InitWithDatas(CustomizationData datas)
    {
        _datas = datas;

        value.text = _datas.price.ToString();
    }

    public void ItemClicked()
    {
        Debug.Log("Item Clicked " + _datas.id);
    }
}
