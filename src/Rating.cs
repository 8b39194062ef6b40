/*
 * Decides from the number of games played in the current mode whether to show the native rate
 * dialog.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class Rating : Base{
    
    int nbPlay;
    
    /// <summary>
    /// The count key is the base key followed by the current mode id. Zero is excluded because 0 %
    /// N is 0 and would otherwise prompt before any game.
    /// </summary>
    private bool CanAskToRate()
	{
		// Games played of the current mode.
		nbPlay= PlayerPrefs.GetInt(Constants.playerPrefsKeyGamesPlayed + PlayerPrefs.GetInt(Constants.playerPrefsCurrentGameModeID),0);
        
        //every N games
        return nbPlay>0 &&  nbPlay%Constants.minGameBeforeRating==0;
        
    }

	public void AskToRateIfWeCan()
	{
		if (CanAskToRate()){
			// The dialog texts are set from localization before each request.
			NPBinding.Utility.RateMyApp.SetTextValues(	Localization.GetText("dialog.rateTitle"),
		                                            	Localization.GetText("dialog.rateMessage"),
		                                            	Localization.GetText("dialog.rateLaterButton"),
		                                            	Localization.GetText("dialog.rateItButton"),
		                                            	Localization.GetText("dialog.rateNeverButton"));
			NPBinding.Utility.RateMyApp.AskForReviewDve();
		}
	}
}
