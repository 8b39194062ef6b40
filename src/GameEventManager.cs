/*
 * Acts as a static event hub: gameplay code calls the raise methods, and subscribers such as
 * GameController, which attaches in OnEnable and detaches in OnDisable, react. Each raise method
 * first checks that the event has a handler, so raising one with no subscribers does nothing.
 * Because the events are static, a subscriber must remove its handlers when disabled, or the event
 * keeps calling into it.
 */
using UnityEngine;

public class GameEventManager : MonoBehaviour
{
	public delegate void Action();
	public delegate void IntAction(int val);
	public delegate void BoolAction(bool val);
	public delegate void FloatAction(float val);
	public delegate void StringAction(string val);

	public static event StringAction OnMessageEnd;
    public static event FloatAction OnShowGameOver;
	public static event IntAction OnScoreChange;

	public static event IntAction OnAddScore;
	public static event BoolAction OnEndGame;
	public static event Action OnAddPerfect;
	public static event Action OnRemovePopup;
	public static event Action OnTouchBegan;    
	public static event Action OnChangeLanguage;
    
    
	/// <summary>
	/// GameController.AddScore raises this after adding to its own total, so listeners get the
	/// running total: 120 plus an added 30 sends 150.
	/// </summary>
	public static void ChangeScore(int totalScore){
		if (OnScoreChange != null) {
			OnScoreChange(totalScore);
		}
	}

	public static void AddScore(int scoreAdd){
		if (OnAddScore != null) {
			OnAddScore(scoreAdd);
		}
	}

	public static void ChangeLanguage(){
		if (OnChangeLanguage != null) {
			OnChangeLanguage();
		}
	}

	public static void AddPerfect()
	{
		if (OnAddPerfect != null) {
			OnAddPerfect();
		}
	}

	public static void SendMessageEnd (string texteText) {
		if (OnMessageEnd != null) {
			OnMessageEnd(texteText);
		}
	}

	public static void EndGame(bool val)
	{
		if (OnEndGame != null) {
			OnEndGame(val);
		}
	}

	public static void RemovePopup(){
		if (OnRemovePopup != null) {
			OnRemovePopup();
		}
	}
    
    public static void TouchBegan(){
		if (OnTouchBegan != null) {
			OnTouchBegan();
		}
	}
    
    /// <summary>
    /// GameController.ShowGameOver passes this value to its GameOver coroutine, together with the
    /// score and coins.
    /// </summary>
    public static void ShowGameOverScreen(float val){
		if (OnShowGameOver != null) {
			OnShowGameOver(val);
		}
	}
}
