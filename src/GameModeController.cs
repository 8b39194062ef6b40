/*
 * Shows a game mode name in upper case on this object's Text, when that component exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModeController : MonoBehaviour
{
    private Text _text;

	private void Start()
    {
	
	}

    public void InitWithName(string name)
    {
        _text = GetComponent<Text>();
        if (_text != null)
            _text.text = name.ToUpper();
    }
}
