/*
 * Fills the quit confirmation popup's title, message and yes/no labels from Localization each time
 * it is shown, upper-casing all but the message.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupQuit : MonoBehaviour {

    public Text title;
    public Text message;
    public Text yesButton;
    public Text noButton;

	// Use this for initialization
	void OnEnable () {
        title.text = Localization.GetText("ui.titleQuit").ToUpper();
        message.text = Localization.GetText("ui.messageQuit");
        yesButton.text = Localization.GetText("ui.yes").ToUpper();
        noButton.text = Localization.GetText("ui.no").ToUpper();
    }
}
