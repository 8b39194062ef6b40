/*
 * Shows the stored coin count in the Text on the same object, refreshing it when the object is
 * enabled and after each AddCoins call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's coins, stored under Constants.playerPrefsKeyCoins.
/// </summary>
public class CoinsCounterController : MonoBehaviour
{
    private void OnEnable()
    {
        UpdateText();
    }

    public void AddCoins(int coins)
    {
        // A missing key reads as 0, so the first call stores just the amount added.
        PlayerPrefs.SetInt(Constants.playerPrefsKeyCoins, PlayerPrefs.GetInt(Constants.playerPrefsKeyCoins) + coins);
        UpdateText();
    }

    private void UpdateText()
    {
        GetComponent<Text>().text = PlayerPrefs.GetInt(Constants.playerPrefsKeyCoins).ToString();
    }
}
