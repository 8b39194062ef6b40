using UnityEngine;
using VoxelBusters.NativePlugins;

public class Rating : Base{
    
    int nbPlay;
    
    private bool CanAskToRate()
	{
		// Reads the literal key "ppKeyGamesPlayedppKeyCurrentGameModeId".
		nbPlay= PlayerPrefs.GetInt("ppKeyGamesPlayedppKeyCurrentGameModeId",0);
        
        //every N games
        return nbPlay>0 &&  nbPlay%Constants.minGameBeforeRating==0;
        
    }

	public void AskToRateIfWeCan()
	{
		if (CanAskToRate()){
			NPBinding.Utility.RateMyApp.SetTextValues(	Localization.GetText("dialog.rateTitle"),
		                                            	Localization.GetText("dialog.rateMessage"),
		                                            	Localization.GetText("dialog.rateLaterButton"),
		                                            	Localization.GetText("dialog.rateItButton"),
		                                            	Localization.GetText("dialog.rateNeverButton"));
			NPBinding.Utility.RateMyApp.AskForReviewDve();
		}
	}
}
