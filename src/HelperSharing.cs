using System;

using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// Prompts the player to share a best score, and builds and shows the native share sheet.
/// </summary>
public class HelperSharing
{
    #region sharing
    
    //localized text
    private static string SBShareBestOk, SBNotNow, SBNever,SBTitle,SBMessage;

	/// <summary>
	/// The texts are read again just before each dialog, so a language change is used.
	/// </summary>
	private static void Localize(){
        SBShareBestOk = Localization.GetText("dialog.shareBestOk");
        SBNotNow = Localization.GetText("dialog.shareBestNotNow");
        SBNever = Localization.GetText("dialog.shareBestNever");
		
		SBTitle = Localization.GetText("dialog.shareBestTitle");
		SBMessage = Localization.GetText("dialog.shareBestMessage");
	}

	private static int nbBest;
    /// <summary>
    /// The first call only creates the counter. Later calls raise it until it reaches minHighScore,
    /// and only then show the dialog; a counter above minHighScore (Never) shows it no more.
    /// </summary>
    public static void AskToShareHighScore(){
		if (!PlayerPrefs.HasKey("ppKeyShareBestScore")) {
            PlayerPrefs.SetInt("ppKeyShareBestScore", 0);
			return;
        }
		
        nbBest = PlayerPrefs.GetInt("ppKeyShareBestScore");
        if(nbBest<Constants.minHighScore){ //on incremente le nombre de best score d’un
            PlayerPrefs.SetInt("ppKeyShareBestScore", nbBest+1);
			return;
		}
		
        if(PlayerPrefs.GetInt("ppKeyShareBestScore")==Constants.minHighScore){
			Localize();
            NPBinding.UI.ShowAlertDialogWithMultipleButtons(SBTitle, SBMessage, new string[]{SBShareBestOk, SBNotNow, SBNever}, ShareBestScore);
		}

	}

	/// <summary>
	/// The pressed button is matched by its localized label, so the labels must stay those of the
	/// dialog that was shown.
	/// </summary>
	private static void ShareBestScore(string _buttonPressed){

        if (_buttonPressed.Equals (SBShareBestOk)){
            // Ok keeps the counter at minHighScore, so the prompt shows on later best scores;
            // Never sets it above, so it shows no more.
            PlayerPrefs.SetInt ("ppKeyShareBestScore",Constants.minHighScore);
			HelperGameAnalytics.NewDesignEvent ("end:shareBestScore:ok");
            ShareClicked (true);
        }else if (_buttonPressed.Equals (SBNever)) {
            PlayerPrefs.SetInt ("ppKeyShareBestScore",Constants.minHighScore+1);
			HelperGameAnalytics.NewDesignEvent ("end:shareBestScore:never");
		}else{
			HelperGameAnalytics.NewDesignEvent ("end:shareBestScore:later");
		}
    }

	/// <summary>
	/// Must be called before ShareClicked, which uses _shareSheet and would fail if it is null.
	/// </summary>
	public static void AttachScreenShot(){
		ShareSheet shareSheet	= new ShareSheet ();
		//fine tune sharing content
		shareSheet.AttachScreenShot();
		
		_shareSheet=shareSheet;
	}

	public static void ShareClicked(bool best){
		string _urlFormat="{0}{1}";
		string _appURL;

		if(Application.platform==RuntimePlatform.Android){
			_appURL= string.Format(_urlFormat,"http://play.google.com/store/apps/details?id=",NPSettings.Application.StoreIdentifier);
		}else if (Application.platform==RuntimePlatform.IPhonePlayer) {
			// This compares strings, not version numbers.
			if(SystemInfo.operatingSystem.CompareTo("7.0")>=0){
				_appURL=string.Format(_urlFormat,"itms-apps://itunes.apple.com/app/id",NPSettings.Application.StoreIdentifier);
			}else{
				_appURL=string.Format(_urlFormat,"itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=",NPSettings.Application.StoreIdentifier);
			}
		}else{
			_appURL="https://apps.facebook.com/example-game";
		}
		// The last score of the current mode.
		int score =PlayerPrefs.GetInt(Constants.playerPrefsKeyLastScore + PlayerPrefs.GetInt(Constants.playerPrefsCurrentGameModeID));
		_shareSheet.Text = Localization.GetText("dialog.shareMessage",score,_appURL);
		
		//finilaze sharing, on iPad set popover location from touch point
		NPBinding.UI.SetPopoverPointAtLastTouchPosition();
		NPBinding.Sharing.ShowView(_shareSheet, null);
		
		if (Application.isEditor) Debug.Log (_shareSheet.Text);
		
		if (!best) {
			HelperGameAnalytics.NewDesignEvent ("end:shareClicked");
		}
	}
	//attach screenshot
	private static ShareSheet _shareSheet;

	#endregion
}
