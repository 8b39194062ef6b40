/*
 * Sets the starting state of the panels when the scene wakes: the menu canvas with home and
 * options showing, the game UI canvas active with all its panels and popups hidden, and the game
 * canvas off.
 */
using UnityEngine;

//Use to manage whole app

public class HelperHierarchy : MonoBehaviour {

	[Header("canvas_ui_menu")]
	public GameObject canvas_ui_menu;
	public GameObject home_panel,options_panel, missions_panel,shop_panel,navigation_panel;

	[Header("canvas_ui_game")]
	public GameObject canvas_ui_game;
	public GameObject end_panel,pause_panel;
	public GameObject popup_panel_notEnoughCoin,popup_panel_quitConfirm,popup_panel_revive,popup_panel_unlock;

	[Header("canvas_game")]
	public GameObject canvas_game;
	public GameObject game_panel_main,tutorial_panel;
	
	void Awake(){
		canvas_ui_menu.SetActive (true);
		home_panel.SetActive (true);
		options_panel.SetActive (true);
		missions_panel.SetActive (false);
		shop_panel.SetActive (false);
		navigation_panel.SetActive (false);
		
		canvas_ui_game.SetActive (true);
		// The end panel starts hidden: opening it ends a game, counting it and adding its coins.
		end_panel.SetActive (false);
		pause_panel.SetActive (false);
		popup_panel_notEnoughCoin.SetActive (false);
		popup_panel_quitConfirm.SetActive (false);
		popup_panel_revive.SetActive (false);
		popup_panel_unlock.SetActive (false);

		// The game canvas starts off, but its main panel is set active, so turning the canvas on
		// shows that panel at once; the tutorial stays hidden until
		// GameController.TestNeedOfTutorial shows it.
		canvas_game.SetActive (false);
		game_panel_main.SetActive (true);
        tutorial_panel.SetActive (false);
	}
}
