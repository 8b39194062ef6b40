/*
 * Plays the game through the Host's taps, drags, waits and key presses, then checks the grid, the
 * panels, the stored settings and the captured log. Blocks, Previews and Heights read the grid
 * from Item objects, split on row: row 0 and up is the grid, and a negative row is the preview row
 * waiting below it. Play launches and gets past the home and tutorial panels, Match makes one
 * fixed drag on the seeded grid, and FramesToRise counts frames until the grid's block count
 * changes. Several tests unload the scene and reseed or change PlayerPrefs to run a second game
 * within the same test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The playing jobs (7 to 14), on the grid that Random.InitState(7) deals: columns of 3,3,4,2,4,3,2
/// blocks, where Item(3,1), Item(4,0) and Item(5,1) share a colour; with no action the third timed
/// row ends the game, about 25 seconds in.
/// </summary>
public class PlayTests : GameTest
{
    static Item[] Blocks() { return Object.FindObjectsOfType<Item>().Where(i => i.row >= 0).ToArray(); }
    static Item[] Previews() { return Object.FindObjectsOfType<Item>().Where(i => i.row < 0).ToArray(); }
    static int Height(int col) { return Blocks().Count(i => i.col == col); }
    /// <summary>
    /// Gives one count per column 0 to 6, for example "3,3,4,2,4,3,2" on the seeded grid.
    /// </summary>
    static string Heights() { return string.Join(",", Enumerable.Range(0, 7).Select(Height)); }

    void Play()
    {
        Launch();
        Host.Click("tapToPlay");
        // Waits for the panel change so the tutorial's button exists before it is clicked.
        Host.Wait(0.5f);
        Host.Click("PlayTapped");
    }

    // Two columns of one block each, the higher on row 1: 1 + 1 + 2 = 4 points.
    static void Match()
    {
        Host.Down("Item(3,1)1");
        Host.Move("Item(4,0)1");
        Host.Up();
    }

    static int FramesToRise()
    {
        int blocks = Blocks().Length, frames = 0;
        // Blocks() is recounted every frame, and the loop stops on the first frame the count
        // differs, whether a row rose or blocks were cleared.
        while (Blocks().Length == blocks) { Host.Wait(Host.Frame); frames++; }
        return frames;
    }

    [Fact]
    public void TapToPlayOpensTheGridBehindTheTutorialThreeTimes()
    {
        // With 2 stored, this launch still shows the tutorial, and the next launch does not.
        PlayerPrefs.SetInt("tutoDisplayed0", 2);
        Launch();
        Host.Click("tapToPlay");
        Host.Wait(0.5f);
        Assert.Null(GameObject.Find("home_panel"));
        Assert.All(Enumerable.Range(0, 7), c => Assert.InRange(Height(c), 2, 4));
        // A new player's blocks take their colours from pack 0.
        Assert.All(Blocks(), b => Assert.Equal(Constant.KitemColor[0, b._type], b.GetComponent<SpriteRenderer>().color));
        // One preview block per column.
        Assert.Equal(7, Previews().Length);
        Assert.NotNull(GameObject.Find("tutorial_panel"));
        string heights = Heights();
        // The grid holds still for 15 s while the tutorial is up; after PlayTapped, a row rises
        // within 10 s.
        Host.Wait(15);
        Assert.Equal(heights, Heights());
        Host.Click("PlayTapped");
        Host.Wait(10);
        Assert.NotEqual(heights, Heights());
        Engine.UnloadScene();
        Launch();
        Host.Click("tapToPlay");
        Host.Wait(0.5f);
        Assert.Null(GameObject.Find("tutorial_panel"));
        // A Time Attack game, the stored mode being 1: its countdown starts full and play goes on.
        Engine.UnloadScene();
        PlayerPrefs.SetInt("gameMode", 1);
        // Reseeding repeats the same grid, so Match finds the same blocks.
        Random.InitState(7);
        Play();
        Match();
        Host.Wait(1);
        Assert.Contains("labelScore \"4\"", Host.Show("game_panel_main"));
    }

    [Fact]
    public void DraggingAcrossColumnsOfOneColourScoresTheGroups()
    {
        Play();
        Host.Down("Item(3,1)1");
        // A tap without a move leaves the block unselected.
        Host.Up();
        Assert.False(GameObject.Find("Item(3,1)1").GetComponent<Item>().isSelected);
        Host.Wait(0.3f);
        // Selecting column 4's bottom block lifts that column, so its block on row 3 ends up
        // higher than before.
        float top = GameObject.Find("Item(4,3)2").transform.position.y;
        Host.Down("Item(3,1)1");
        Host.Move("Item(4,0)1");
        Host.Move("Item(5,1)1");
        Host.Wait(0.5f);
        Assert.True(GameObject.Find("Item(4,3)2").transform.position.y > top);
        // With three columns held, column 5 shows its score label and ScoreBonus3 shows the line
        // bonus; three Dot copies mark the path.
        Assert.Contains("\"2\"", Host.Show("ScoreLabel5"));
        Assert.Contains("\"+3\"", Host.Show("ScoreBonus3"));
        Assert.Contains("line of 3 points", Host.Show("Main Camera"));
        Assert.Equal(3, Object.FindObjectsOfType<GameObject>().Count(g => g.name == "Dot(Clone)"));
        // Moving back over column 4 drops column 5, and the bonus falls to +2.
        Host.Move("Item(4,0)1");
        Assert.False(GameObject.Find("Item(5,1)1").GetComponent<Item>().isSelected);
        Assert.DoesNotContain("\"2\"", Host.Show("ScoreLabel5"));
        Assert.Contains("\"+2\"", Host.Show("ScoreBonus2"));
        Host.Up();
        Assert.Contains("labelScore \"4\"", Host.Show("game_panel_main"));
        Host.Wait(1.5f);
        // Each column differs by one from the starting 3,3,4,2,4,3,2: one fewer in the matched
        // columns 3 and 4, and one more in all the others.
        Assert.Equal("4,4,5,1,3,4,3", Heights());
    }

    [Fact]
    public void RowsRiseSoonerEachTimeAndTallColumnsShake()
    {
        Play();
        // Waits for the first row, so the timing below starts right after a rise.
        FramesToRise();
        Host.Wait(8.5f);
        // Just before the next rise, every preview block shakes.
        Assert.All(Previews(), p => Assert.True(p.isShaking));
        // The frames counted after the wait plus 510 make up the second interval; the third
        // interval, counted whole, must be shorter.
        int second = 510 + FramesToRise();
        // Exactly the blocks in columns taller than 5 shake.
        Assert.All(Blocks(), b => Assert.Equal(Height(b.col) > 5, b.isShaking));
        Assert.True(FramesToRise() < second);
        // Columns of one block each, dealt by seed 444, leave no move after the first row.
        Engine.UnloadScene();
        PlayerPrefs.DeleteAll();
        Random.InitState(444);
        PlayerPrefs.SetInt("kMinStartingHeight", 1);
        PlayerPrefs.SetInt("kMaxStartingHeight", 1);
        Play();
        FramesToRise();
        // With one block each, the first rise makes every column 2 high. No move is left, so the
        // notice shows and one more row follows, making every column 3.
        Assert.Contains("Text \"No solutions\"", Host.Show("AnimationPanel"));
        Host.Wait(1.1f);
        Assert.Equal("3,3,3,3,3,3,3", Heights());
    }

    [Fact]
    public void ASevenBlockColumnOffersOneReviveThatClearsAboveRowThree()
    {
        Play();
        // Thirty seconds without action let a column reach seven blocks.
        Host.Wait(30);
        Assert.Contains("title \"CONTINUE?\"", Host.Show("popup_panel_revive"));
        Assert.Contains(7, Enumerable.Range(0, 7).Select(Height));
        Host.Click("ReviveAccepted");
        // Accepting shows an interstitial and clears every block above row 3.
        Host.Wait(3);
        Assert.Null(GameObject.Find("popup_panel_revive"));
        Assert.Contains("Chartboost: interstitial shown", log.ToString());
        Assert.All(Blocks(), b => Assert.InRange(b.row, 0, 3));
        // The revive is not offered again in this game, so the next full column leads straight to
        // the end screen.
        Host.Wait(35);
        Assert.Null(GameObject.Find("popup_panel_revive"));
        Assert.NotNull(GameObject.Find("end_panel"));
        // a new game from home offers it again
        Host.Click("end_panel/HomeClicked");
        Host.Wait(0.5f);
        Host.Click("tapToPlay");
        Host.Wait(0.5f);
        Host.Click("PlayTapped");
        Host.Wait(30);
        // In the new game, the offer comes back.
        Assert.NotNull(GameObject.Find("popup_panel_revive"));
    }

    [Fact]
    public void DecliningReviveEndsOnTheEndScreenWithItsPromptsAndButtons()
    {
        PlayerPrefs.SetInt("ppKeyGamesPlayed1", 4);   // this game makes five: rating prompt
        PlayerPrefs.SetInt("ppKeyShareBestScore", 2); // later best scores: share prompt
        Play();
        PlayerPrefs.SetInt("ppKeyGamesPlayedInSession", 2); // third game of the session: interstitial
        Match();
        Host.Wait(30);
        Host.Click("ReviveCancelled");
        Host.Wait(0.3f);
        // Declining plays the game-over animation before the end screen appears.
        Assert.Contains("Text \"Game over\"", Host.Show("AnimationPanel"));
        Host.Wait(2);
        // By now every block has dropped below y -2.9.
        Assert.All(Blocks(), b => Assert.True(b.transform.position.y < -2.9f));
        string end = Host.Show("end_panel");
        Assert.Contains("title \"GAME OVER\"", end);
        // The 4 points from Match are also the best score, since no best was stored, so the
        // new-best image shows.
        Assert.Contains("scoreText \"Score : 4\"", end);
        Assert.Contains("bestScoreText \"Best score : 4\"", end);
        Assert.Contains("newBestImage [new-best]", end);
        Assert.Equal(5, PlayerPrefs.GetInt("ppKeyGamesPlayed1"));
        Assert.Contains("Rating dialog: Rate the game", log.ToString());
        Assert.Contains("Dialog: New best score!", log.ToString());
        Assert.Contains("AdMob: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", log.ToString());
        // Answers the rating dialog before the share button is used.
        Host.Dialog("Not now");
        Host.Click("end_panel/buttonShare");
        Assert.Contains("Share sheet: I scored 4 points! Play too: http://play.google.com/store/apps/details?id=", log.ToString());
        Host.Click("end_panel/ReplayClicked");
        Host.Wait(0.5f);
        Assert.Null(GameObject.Find("end_panel"));
        Assert.Contains("labelScore \"0\"", Host.Show("game_panel_main"));
        // Replay picks a colour pack other than 0.
        Assert.NotEqual(0, PlayerPrefs.GetInt("kColorPack"));
        Host.Wait(30);
        Host.Click("ReviveCancelled");
        Host.Wait(3);
        Host.Click("end_panel/HomeClicked");
        Host.Wait(0.5f);
        Assert.Contains("bestScore \"Best score : 4\"", Host.Show("home_panel"));
        // This second game raises the games played from 5 to 6.
        Assert.Contains("gamesPlayed \"Games played : 6\"", Host.Show("home_panel"));
    }

    [Fact]
    public void PauseStopsTheGridUntilPlayAndOffersReplayAndHome()
    {
        Play();
        Match();
        Host.Wait(1);
        Host.Click("_pauseButton");
        // The heights taken after pausing must hold for 15 s.
        string heights = Heights();
        Host.Wait(15);
        Assert.Equal(heights, Heights());
        Host.Click("pause_panel/btMusic");
        Host.Click("pause_panel/btSound");
        Host.Click("pause_panel/btLang");
        string pause = Host.Show("pause_panel");
        Assert.Contains("btMusic [options-bt-music-off]", pause);
        Assert.Contains("btSound [options-bt-sound-off]", pause);
        Assert.Contains("btLang [options-bt-lang-french]", pause);
        // The language button has moved to French, so labels such as the music one now read in
        // French.
        Assert.Contains("text \"MUSIQUE\"", pause);
        Host.Click("pause_panel/PlayClicked");
        Host.Wait(10);
        Assert.Null(GameObject.Find("pause_panel"));
        // After resuming, a row rises within 10 s.
        Assert.NotEqual(heights, Heights());
        Host.Click("_pauseButton");
        Host.Click("pause_panel/btReplay");
        Host.Wait(0.5f);
        Assert.Null(GameObject.Find("pause_panel"));
        // Replay from the pause panel starts a new game at score 0.
        Assert.Contains("labelScore \"0\"", Host.Show("game_panel_main"));
        Host.Click("_pauseButton");
        Host.Click("pause_panel/btHome");
        // Home asks for confirmation; cancelling closes the popup and keeps the pause panel.
        Host.Click("HomeClickedCancel");
        Assert.Null(GameObject.Find("popup_panel_quitConfirm"));
        Host.Click("pause_panel/btHome");
        Host.Click("HomeClickedConfirm");
        Host.Wait(0.5f);
        Assert.NotNull(GameObject.Find("home_panel"));
        // Confirming returns to home and removes the game canvas.
        Assert.Null(GameObject.Find("canvas_game"));
    }

    [Fact]
    public void EscapeQuits()
    {
        Play();
        Host.Key("Escape");
        // Escape during play calls Application.Quit, which shows in the log.
        Assert.Contains("Application.Quit", log.ToString());
    }

    [Fact]
    public void StartsEndsAndChoicesReachAnalytics()
    {
        Play();
        Host.Click("_pauseButton");
        Host.Click("pause_panel/btHome");
        Host.Click("HomeClickedCancel");
        Host.Click("pause_panel/btReplay");
        // Thirty and a half seconds after the replay, the game has reached the revive popup.
        Host.Wait(30.5f);
        Host.Click("ReviveCancelled");
        Host.Wait(3);
        Host.Click("end_panel/buttonShare");
        Host.Click("end_panel/HomeClicked");
        Host.Wait(0.5f);
        Host.Click("btOptions");
        Host.Wait(0.5f);
        // Two swipes finish the tutorial, which sends the tutoComplete event.
        Host.Swipe("tutoPanel", "left");
        Host.Swipe("tutoPanel", "left");
        // Each event must appear somewhere in the log; their order is not checked.
        foreach (string e in new[] { "progression Start playGame", "design pause:homeClicked:cancel", "progression Start replayGame:Game Mode 1", "design game:revive:cancel", "progression Complete endGame", "design end:shareClicked", "design end:homeClicked", "design options:tutoComplete" })
            Assert.Contains("GameAnalytics: " + e, log.ToString());
    }
}
