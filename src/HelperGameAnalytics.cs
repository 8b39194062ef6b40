using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Thin static wrappers around GameAnalytics. Business events are always sent as Google Play
/// purchases.
/// </summary>
public class HelperGameAnalytics : MonoBehaviour {
	public static void NewBusinessEvent(string currency,int amount,string itemType,string itemId,string cartType,string receipt,string signature){
		//Player has made purchase
		GameAnalytics.NewBusinessEventGooglePlay(currency,amount,itemType,itemId,cartType,receipt,signature);
	}

	public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType,string currency,float amount,string itemType,string itemId){
		GameAnalytics.NewResourceEvent(flowType, currency, amount, itemType, itemId);
	}

	public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03,int score){
		GameAnalytics.NewProgressionEvent (progressionStatus, progression01, progression02, progression03, score);
	}

	public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02){
		GameAnalytics.NewProgressionEvent (progressionStatus, progression01, progression02);
	}

	public static void NewDesignEvent(string eventName,float eventValue){
		//Design events are used to track design aspects in the game.
		GameAnalytics.NewDesignEvent(eventName,eventValue);
	}

	public static void NewDesignEvent(string eventName){
		//Design events are used to track design aspects in the game.
		GameAnalytics.NewDesignEvent(eventName);
	}

	public static void NewErrorEvent(GA_Error.GAErrorSeverity severity,string message){
		//Error events are used to track any issues that are occuring in the game, or in an area of the game.
		GameAnalytics.NewErrorEvent(severity,message);
	}

	/// <summary>
	/// Custom dimensions label later events; the SDK only accepts values declared in its settings.
	/// </summary>
	public static void SetCustomDimension01(string customDimension){
		//dimension 1: gameMode value : classic,time,challenge,...
		GameAnalytics.SetCustomDimension01(customDimension);
	}

	public static void SetCustomDimension02(string customDimension){
		//dimension 2: language value : "fr","en","es"
		GameAnalytics.SetCustomDimension02(customDimension);
	}

	public static void SetCustomDimension03(string customDimension){
		GameAnalytics.SetCustomDimension03(customDimension);
	}

}
