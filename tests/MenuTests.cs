/*
 * Drives the home screen with Host clicks, swipes and waits after each Launch, and checks the
 * shown panels, the stored PlayerPrefs values, the sprite names on buttons and the log. Values
 * stored before Launch are what the scene starts from, so each test sets them first. A test that
 * launches again unloads the scene itself. Host.Show output is matched as text, where a label
 * appears as its name followed by its quoted text, and some checks pick single lines of it or
 * split it on clone names.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu jobs (1 to 6), played on the home screen as the example's commands play them.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// The name of the sprite on the Image of the object at that path, which is how the button icon
    /// checks read which icon is shown.
    /// </summary>
    static string Sprite(string path) { return GameObject.Find(path).GetComponent<Image>().sprite.name; }

    // The navigation buttons run their listener on the next frame.
    static void Nav(string button) { Host.Click(button); Host.Wait(0.1f); }

    [Fact]
    public void LaunchShowsHomeInSystemLanguageWithMusicAndAds()
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // Each pass sets LANG and the premium flag before Launch: French without premium
            // expects French text and both ad logs, and German with premium expects the English
            // text and no ads.
            foreach (var (system, premium, tap) in new[] { ("fr_FR.UTF-8", 0, "TOUCHEZ POUR JOUER"), ("de_DE.UTF-8", 1, "TAP TO PLAY") })
            {
                // The constructor's reset ran only once, so every pass rebuilds from nothing and
                // clears the log, letting the ad checks see only this launch.
                Engine.UnloadScene();
                PlayerPrefs.DeleteAll();
                log.GetStringBuilder().Clear();
                PlayerPrefs.SetInt("ppKeyPlayerIsPremium", premium);
                Environment.SetEnvironmentVariable("LANG", system);
                Launch();
                Assert.Contains("tapToPlay \"" + tap + "\"", Host.Show("home_panel"));
                Assert.Equal(premium == 0, log.ToString().Contains("AdMob: banner Banner at Bottom")); // a phone: not the wide Leaderboard
                Assert.Equal(premium == 0, log.ToString().Contains("AdMob: interstitial requested"));
            }
        }
        finally { Environment.SetEnvironmentVariable("LANG", lang); }
        // These checks run on the last launch, the premium German one, whose stored scores are
        // still zero.
        string menu = Host.Show("canvas_ui_menu");
        Assert.Contains("bestScore \"Best score : 0\"", menu);
        Assert.Contains("gamesPlayed \"Games played : 0\"", menu);
        Assert.Contains("navigation_panel", menu);
        Assert.Contains("Audio: play music-menu (loop)", log.ToString());
        Text blinking = GameObject.Find("tapToPlay").GetComponent<Text>();
        // The tapToPlay label blinks, so its alpha is expected to differ after 0.3 seconds of
        // frames.
        float alpha = blinking.color.a;
        Host.Wait(0.3f);
        Assert.NotEqual(alpha, blinking.color.a);
    }

    [Fact]
    public void ArrowsMoveBetweenModesAndStopAtTheEnds()
    {
        // Different stored values for the best score of mode 2 and the games played of mode 3 let
        // each step tell which mode the home panel shows.
        PlayerPrefs.SetInt("ppKeyBestScore2", 4);
        PlayerPrefs.SetInt("ppKeyGamesPlayed3", 1);
        Launch();
        // A swipe to the left is the next arrow, to the right the previous one.
        foreach (var (arrow, mode) in new[] { ("Previous", 1), ("Next", 2), ("Next", 3), ("Next", 3), ("Previous", 2), ("right", 1), ("left", 2), ("left", 3) })
        {
            // Upper-case entries are arrow buttons and lower-case ones swipe directions. Trace:
            // Previous at the start keeps mode 1, Next twice gives 3, a third Next stays at 3,
            // Previous gives 2, then the swipes go right to 1 and left to 2 and 3.
            if (char.IsUpper(arrow[0])) Host.Click(arrow + "ArrowClicked");
            else Host.Swipe("gameModes", arrow);
            Assert.Equal(mode, PlayerPrefs.GetInt("ppKeyCurrentGameModeId"));
            // The selected dot is looked for on the output line whose number is the mode, counting
            // the first line as 0.
            Assert.Contains("nav-selected", Host.Show("pagination").Split('\n')[mode]);
            string home = Host.Show("home_panel");
            Assert.Contains("Best score : " + (mode == 2 ? 4 : 0), home);
            Assert.Contains("Games played : " + (mode == 3 ? 1 : 0), home);
        }
    }

    [Fact]
    public void OptionsToggleSoundsCycleLanguagesAndSwipeTheTutorial()
    {
        // Storing English makes the language button cycle French, Spanish, then English again.
        PlayerPrefs.SetString("ppKeyLanguage", "English");
        Launch();
        Nav("btOptions");
        Host.Wait(0.5f);
        Assert.Equal("menu-bt-home", Sprite("btOptions/image"));
        Assert.Contains("version \"VERSION : ", Host.Show("options_panel"));
        // The log is cleared so the three clicks can be compared line by line; the looping music
        // source logs music and the other source logs sounds.
        log.GetStringBuilder().Clear();
        Host.Click("options_panel/btMusic");
        Host.Click("options_panel/btSound");
        Host.Click("options_panel/btRestore");
        Assert.Equal(new[] { "Audio: music muted", "Audio: sounds muted", "Restore" }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        Assert.Equal(0, PlayerPrefs.GetInt("ppKeyMusic") + PlayerPrefs.GetInt("ppKeySound"));
        Assert.Equal("options-bt-music-off", Sprite("options_panel/btMusic"));
        Assert.Equal("options-bt-sound-off", Sprite("options_panel/btSound"));
        // Each click moves to the next language and every listed label, including the cloned mode
        // name on the home panel, is expected in it.
        foreach (var (lang, music, tap, mode) in new[] { ("French", "MUSIQUE", "TOUCHEZ POUR JOUER", "CLASSIQUE"), ("Spanish", "MÚSICA", "TOCA PARA JUGAR", "CLÁSICO"), ("English", "MUSIC", "TAP TO PLAY", "CLASSIC") })
        {
            Host.Click("options_panel/btLang");
            Assert.Equal(lang, PlayerPrefs.GetString("ppKeyLanguage"));
            Assert.Equal("options-bt-lang-" + lang.ToLower(), Sprite("options_panel/btLang"));
            Assert.Contains("text \"" + music + "\"", Host.Show("options_panel/btMusic"));
            Assert.Contains("tapToPlay \"" + tap + "\"", Host.Show("home_panel"));
            Assert.Contains("mode(Clone) \"" + mode + "\"", Host.Show("home_panel"));
        }
        // Three left swipes reach the fourth tutorial page, and the tutorial-complete design event
        // must be logged exactly once.
        for (int i = 0; i < 3; i++) Host.Swipe("tutoPanel", "left");
        Assert.Contains("nav-selected", Host.Show("tutoPagination").Split('\n')[3]);
        Assert.Single(log.ToString().Split('\n'), l => l.Contains("GameAnalytics: design options:tutoComplete"));
        // A second press of Options closes the panel and puts the options icon back.
        Nav("btOptions");
        Host.Wait(0.5f);
        Assert.Null(GameObject.Find("options_panel"));
        Assert.Equal("menu-bt-options", Sprite("btOptions/image"));
    }

    [Fact]
    public void MissionsListTheGroupProgressAndTurnTheButtonIntoHome()
    {
        Launch(); // a new player, with no missions stored yet
        Nav("btMissions");
        Assert.Contains("0/6", Host.Show("missions_panel"));
        // Unloading and launching again makes the new scene read the missions stored next.
        Engine.UnloadScene();
        // With these stored values the panel is expected to list three missions, show 50/100 and
        // 200/200, count 1/6 done and fill one gauge to 0.5, that is 50 of 100.
        PlayerPrefs.SetString("ppKeyMissionsValues", "1:50#2:200#3:0#4:0#5:0#6:0");
        Launch();
        Nav("btMissions");
        string missions = Host.Show("missions_panel");
        // Splitting on the clone name gives one more piece than there are clones.
        Assert.Equal(3, missions.Split("mission(Clone)").Length - 1);
        Assert.Contains("counter \"50/100\"", missions);
        Assert.Contains("counter \"200/200\"", missions);
        Assert.Contains("1/6", missions);
        Assert.Contains(0.5f, GameObject.FindGameObjectsWithTag("MissionJauge").Select(g => g.GetComponent<Image>().fillAmount));
        Assert.Null(GameObject.Find("home_panel"));
        Assert.Equal("menu-bt-home", Sprite("btMissions/image"));
        Nav("btMissions");
        Assert.NotNull(GameObject.Find("home_panel"));
        Assert.Equal("menu-bt-missions", Sprite("btMissions/image"));
    }

    [Fact]
    public void ShopShowsCustomizationsCoinPacksAndFreeCoins()
    {
        Launch();
        Nav("btShop");
        string shop = Host.Show("shop_panel");
        Assert.Contains("value \"120\"", shop);
        Assert.DoesNotContain("coinPacks", shop);
        // The coin packs appear only after their tab is clicked, and exactly one price tag, the
        // -50% one, is expected among them.
        Host.Click("shop_panel/btCoinPacks");
        shop = Host.Show("shop_panel");
        Assert.Contains("priceValue \"4.99€\"", shop);
        Assert.Contains("coinsValue \"3000\"", shop);
        Assert.Single(shop.Split('\n'), l => l.Contains("priceTagValue \""));
        Assert.Contains("priceTagValue \"-50%\"", shop);
        Nav("btGifts");
        shop = Host.Show("shop_panel");
        Assert.Contains("[shop-itemFreeCoins-icon-facebook]", shop);
        Assert.Contains("coinsValue \"+20\"", shop);
        // The free-coins click is checked only through the line it logs.
        Host.Click("freeCoins(Clone)");
        Assert.Contains("Item Clicked 1", log.ToString());
    }

    [Fact]
    public void GameCenterAndRateHideThePanelsAndBecomeHome()
    {
        Launch();
        foreach (string button in new[] { "btGameCenter", "btRate" })
        {
            Nav(button);
            Assert.Null(GameObject.Find("home_panel"));
            Assert.Equal("menu-bt-home", Sprite(button + "/image"));
        }
        // After Rate was pressed, the Game Center button is expected back on its own icon; a
        // second press of Rate brings the home panel back.
        Assert.Equal("menu-bt-gameCenter", Sprite("btGameCenter/image"));
        Nav("btRate");
        Assert.NotNull(GameObject.Find("home_panel"));
    }
}
