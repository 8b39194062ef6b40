/*
 * Builds one row per entry of Constants.customizations, Constants.purchases and
 * Constants.freeCoins under the three page objects when the panel awakes. Each time the panel is
 * enabled, it shows only the page whose id (0, 1 or 2) was last passed to SetOpenShopId.
 */
using UnityEngine;

/// <summary>
/// Shop panel with three pages: 0 the customizations, 1 the coin packs, 2 the free coins (gifts).
/// The rows are built once from Constants; only the page chosen by SetOpenShopId shows.
/// </summary>
public class ShopController : MonoBehaviour
{
    /* inspector */
    public GameObject customizationsPage;
    public GameObject coinsPage;
    public GameObject freeCoinsPage;
    public GameObject customizationPrefab;
    public GameObject coinsPrefab;
    public GameObject freeCoinsPrefab;
    /* private */
    private int _openShopId;



    /*********************************************************************
    *                        --> UNITY FUNCTIONS <--                     *
    *********************************************************************/
    void Awake ()
	{
        // Rows follow the order of each Constants collection. Every prefab must carry the matching
        // item controller, or GetComponent gives null and the call throws.
        foreach (var data in Constants.customizations)
        {
            NewRow(customizationPrefab, customizationsPage).GetComponent<CustomizationItemController>().InitWithDatas(data);
        }
        foreach (var data in Constants.purchases)
        {
            NewRow(coinsPrefab, coinsPage).GetComponent<CoinsItemController>().InitWithDatas(data);
        }
        foreach (var data in Constants.freeCoins)
        {
            NewRow(freeCoinsPrefab, freeCoinsPage).GetComponent<FreeCoinsItemController>().InitWithDatas(data);
        }
    }

    void OnEnable ()
	{
        customizationsPage.SetActive(_openShopId == 0);
        coinsPage.SetActive(_openShopId == 1);
        // An id other than 0, 1 or 2 leaves all three pages hidden.
        freeCoinsPage.SetActive(_openShopId == 2);
    }


    /*********************************************************************
    *                        --> PUBLIC FUNCTIONS <--                    *
    *********************************************************************/
    public void SetOpenShopId (int shopId)
	{
        // This only stores the id, so calling it while the panel is already active changes nothing
        // on screen until the next OnEnable.
        _openShopId = shopId;
    }


    /*********************************************************************
    *                        --> PRIVATE FUNCTIONS <--                   *
    *********************************************************************/
    private GameObject NewRow (GameObject prefab, GameObject page)
	{
        GameObject row = Instantiate(prefab) as GameObject;
        // With the default worldPositionStays, the row keeps its world position, rotation and
        // scale, so its local values are recomputed against the page.
        row.transform.SetParent(page.transform);
        return row;
    }
}
