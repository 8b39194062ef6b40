/*
 * Rule-level tests on the seeded grid, with RuleFlow holding the steps shared with the parts
 * tests. Play seeds Random, can speed up the rows, launches the game and clears the home and
 * tutorial panels. Drag, Score, Shown, WaitFor, ToEndScreen and Tallest then drive and read the
 * game through the Host. Row builds a mission row outside the scene, and Counter and Gauge read it
 * back by child position. RulesTests covers scoring, the selection rules, the revive and end
 * screen, colour packs, language cycling, list extension methods, mission storage, text lookup and
 * the share prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Plays the game as the example's commands do; shared by the rules and the parts tests.</summary>
public abstract class RuleFlow : GameTest
{
    // A new player's game on a reproducible grid, past the tutorial; fast: a row rises every second.
    protected void Play(int seed = 7, bool fast = false)
    {
        // Setting both the delay and its minimum to 1 keeps the row interval at one second for the
        // whole game.
        if (fast) { PlayerPrefs.SetFloat("kDelayAddRow", 1); PlayerPrefs.SetFloat("kDelayAddRowMinimum", 1); }
        // Seeding before Launch repeats the same grid for a given seed, so the block names used in
        // drags stay valid.
        UnityEngine.Random.InitState(seed);
        Launch();
        Host.Click("tapToPlay");
        Host.Wait(1);
        Host.Click("PlayTapped");
    }

    protected static void Drag(params string[] blocks)
    {
        Host.Down(blocks[0]);
        // Each later block is entered in order, like a finger sliding across the columns.
        foreach (string block in blocks.Skip(1)) Host.Move(block);
        Host.Up();
    }

    /// <summary>
    /// The greedy group takes everything between the first and last quote in labelScore's shown
    /// text; with no quote it returns "".
    /// </summary>
    protected static string Score() { return Regex.Match(Host.Show("labelScore"), "\"(.*)\"").Groups[1].Value; }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    // Waits half a second at a time until the object shows, for a minute at most.
    protected static bool WaitFor(string name)
    {
        // 120 half-second waits cap the search at 60 s, and the final check after the loop makes a
        // timeout return false.
        for (int i = 0; i < 120 && !Shown(name); i++) Host.Wait(0.5f);
        return Shown(name);
    }

    // Lets the rows rise to the end of the game, declines the revive and waits for the end screen.
    protected static void ToEndScreen()
    {
        Assert.True(WaitFor("popup_panel_revive"));
        Host.Click("ReviveCancelled");
        Assert.True(WaitFor("end_panel"));
        // Waits one more second after the panel appears before callers read it.
        Host.Wait(1);
    }

    protected static int Tallest()
    {
        Item[] items = UnityEngine.Object.FindObjectsOfType<Item>();
        // Counts only grid blocks, row 0 and up, across columns 0 to 6.
        return Enumerable.Range(0, 7).Max(c => items.Count(i => i.col == c && i.row >= 0));
    }

    // A mission row as the missions panel's prefab has it: description, counter and gauge.
    protected static MissionController Row(int id, int target)
    {
        GameObject row = new GameObject("mission");
        // Children are added in this order, which Counter and Gauge rely on: index 1 for the
        // counter and index 2 for the gauge.
        foreach (string tag in new[] { "MissionDescription", "MissionCounter", "MissionJauge" })
        {
            GameObject child = new GameObject(tag, tag == "MissionJauge" ? typeof(Image) : typeof(Text));
            child.tag = tag;
            child.transform.SetParent(row.transform);
        }
        MissionController mission = row.AddComponent<MissionController>();
        mission.Mission = new MissionData { missionID = id, groupID = 1, missionValue = target };
        return mission;
    }

    protected static string Counter(MissionController row) { return row.transform.GetChild(1).GetComponent<Text>().text; }
    protected static float Gauge(MissionController row) { return row.transform.GetChild(2).GetComponent<Image>().fillAmount; }
}

public class RulesTests : RuleFlow
{
    [Fact]
    public void ScoreIsGroupSizesPlusTopRowPlusOneAndTenMoreWhenAllSevenColumnsAreUsed()
    {
        Play();
        Drag("Item(2,3)1", "Item(3,1)1", "Item(4,0)1", "Item(5,1)1"); // 1+1+1+2 blocks, top row 3
        // 1+1+1+2 = 5 blocks, plus top row 3, plus 1 gives 9. With three columns unused, there is
        // no Perfect notice and no count.
        Assert.Equal("9", Score());
        Assert.False(Shown("AnimationPanel/Text"));
        Assert.Equal(0, PlayerPrefs.GetInt("kUserDefaultsKeyNumTotalPerfect"));

        Engine.UnloadScene();
        PlayerPrefs.DeleteAll();
        Play(16);
        Drag("Item(0,0)2", "Item(1,1)2", "Item(2,3)2", "Item(3,2)2", "Item(4,0)2", "Item(5,0)2", "Item(6,0)2"); // 8 blocks, top row 3
        // 8 + 3 + 1 = 12, plus 10 for using all seven columns, gives 22, and the Perfect count
        // rises to 1.
        Assert.Equal("22", Score());
        Assert.Contains("\"Perfect!\"", Host.Show("AnimationPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("kUserDefaultsKeyNumTotalPerfect"));
    }

    /// <summary>
    /// Joins the indexes of the columns whose score label shows quoted text, for example "34" for
    /// columns 3 and 4.
    /// </summary>
    static string Selected() { return string.Concat(Enumerable.Range(0, 7).Where(c => Host.Show("ScoreLabel" + c).Contains('"'))); }

    [Fact]
    public void SelectionTakesTheNextColumnInOneDirectionAndColourAndAPointerBehindUndoes()
    {
        Play();
        Host.Down("Item(4,0)1");
        Host.Move("Item(2,3)1"); // a column skipped
        Host.Move("Item(3,1)1"); // leftwards from now on
        Host.Move("Item(5,1)1"); // rightwards
        Host.Move("Item(2,0)3"); // another colour
        // Only columns 4 and 3 stayed; the skipped column, the wrong direction and the other
        // colour were all ignored.
        Assert.Equal("34", Selected());
        Host.Move("Item(2,3)1");
        // Column 2 is next leftwards and the same colour, so it joins.
        Assert.Equal("234", Selected());
        Host.Move("Item(3,-1)1"); // the pointer back over column 3, on no block of the grid
        Host.Wait(0.3f);
        // Moving back over a selected column undoes the columns beyond it.
        Assert.Equal("34", Selected());
        Host.Up();
        // Two columns of one block each with top row 1: 1 + 1 + 1 + 1 = 4.
        Assert.Equal("4", Score());
        // Rows on the no-action delay alone: a held selection of two columns drops before the row.
        Engine.UnloadScene();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("kDelayAddRow", 0);
        PlayerPrefs.SetFloat("kDelayNoActionAddRow", 3);
        Play();
        Host.Down("Item(3,1)1");
        Host.Move("Item(4,0)1");
        Assert.Equal("34", Selected());
        // Past the 3 s no-action delay a row rises and the held selection drops, so the release
        // scores nothing.
        Host.Wait(3.5f);
        Host.Up();
        Assert.Equal("", Selected());
        // The tallest column had 4 blocks at the start and gained one.
        Assert.Equal(5, Tallest());
        Assert.Equal("0", Score());
    }

    [Fact]
    public void SevenBlocksInAColumnEndTheGameAndTheReviveComesOnceAGame()
    {
        Play(fast: true);
        // 240 waits of 0.25 s cap this at 60 s, and no column may reach 7 before the popup shows.
        for (int i = 0; i < 240 && !Shown("popup_panel_revive"); i++)
        {
            Assert.True(Tallest() < 7);
            Host.Wait(0.25f);
        }
        Assert.Equal(7, Tallest());
        Host.Click("ReviveAccepted");
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameOver); // an ad is ready again
        // After accepting, the game runs to the end screen without a second offer.
        for (int i = 0; i < 240 && !Shown("end_panel"); i++)
        {
            Assert.False(Shown("popup_panel_revive"));
            Host.Wait(0.25f);
        }
        Host.Wait(1);
        Host.Click("ReplayClicked");
        // Replay starts a new game, which offers the revive again.
        Assert.True(WaitFor("popup_panel_revive"));
    }

    [Fact]
    public void EndScreenCountsATieAsNoNewBestAndShowsAnInterstitialEveryThirdGame()
    {
        // A stored best of 9 equals this game's 9 points, and a tie shows no new-best image.
        PlayerPrefs.SetInt("ppKeyBestScore1", 9);
        Play(fast: true);
        Drag("Item(2,3)1", "Item(3,1)1", "Item(4,0)1", "Item(5,1)1");
        ToEndScreen();
        string end = Host.Show("end_panel");
        Assert.Contains("\"Score : 9\"", end);
        Assert.Contains("\"Best score : 9\"", end);
        Assert.DoesNotContain("[new-best]", end);
        List<int> ads = new List<int>();
        for (int game = 1; game <= 3; game++)
        {
            if (game > 1)
            {
                Host.Click("ReplayClicked");
                ToEndScreen();
            }
            // Counts all interstitial lines so far after each game; only the third game adds one.
            ads.Add(Regex.Matches(log.ToString(), "AdMob: interstitial \\S+ shown").Count);
        }
        Assert.Equal(new[] { 0, 0, 1 }, ads);
    }

    [Fact]
    public void ReplayNeverKeepsTheColourPack()
    {
        Play();
        for (int i = 0; i < 8; i++)
        {
            // Each of eight replays must show a different background1 from the game before it.
            string before = Host.Show("background1");
            Host.Click("_pauseButton");
            Host.Click("btReplay");
            Host.Wait(1);
            Assert.NotEqual(before, Host.Show("background1"));
        }
    }

    [Fact]
    public void PauseLanguageButtonGoesEnglishFrenchSpanishAndBackToEnglish()
    {
        Play();
        Host.Click("_pauseButton");
        // Each click moves on one language; after it, the stored name, the button sprite and a
        // label word are checked.
        foreach (string[] lang in new[] { new[] { "French", "LANGUE" }, new[] { "Spanish", "IDIOMA" }, new[] { "English", "LANGUAGE" } })
        {
            Host.Click("pause_panel/btLang");
            Assert.Equal(lang[0], PlayerPrefs.GetString("ppKeyLanguage"));
            string pause = Host.Show("pause_panel");
            Assert.Contains("btLang [options-bt-lang-" + lang[0].ToLower() + "]", pause);
            Assert.Contains("\"" + lang[1] + "\"", pause);
        }
    }

    [Fact]
    public void ListIndexesCountBackFromTheEndAndBadOnesThrow()
    {
        List<string> list = new List<string> { "a", "b", "c", "d" };
        // Last(i) counts back from the end: 0 gives "d" and 1 gives "c".
        Assert.Equal("d", list.Last(0));
        Assert.Equal("c", list.Last(1));
        // Last(3, "z") replaces index 0 ("a"), and RemoveLast(1) removes "c", leaving z, b, d.
        list.Last(3, "z");
        list.RemoveLast(1);
        Assert.Equal(new[] { "z", "b", "d" }, list);
        List<int> numbers = new List<int> { 1, 2 };
        numbers.SetLast(5);
        Assert.Equal(new[] { 1, 5 }, numbers);
        // On three items, indexes 3 and -1 are out of range and throw Exception for reading,
        // setting and removing alike.
        Assert.Throws<Exception>(() => list.Last(3));
        Assert.Throws<Exception>(() => list.Last(-1));
        Assert.Throws<Exception>(() => list.Last(3, "x"));
        Assert.Throws<Exception>(() => list.RemoveLast(3));
        List<string> empty = new List<string>();
        // On an empty list these throw NullReferenceException, while NotContainsOrIsEmpty returns
        // true and RandomItem throws IndexOutOfRangeException.
        Assert.Throws<NullReferenceException>(() => empty.Last());
        Assert.Throws<NullReferenceException>(() => empty.Last(0));
        Assert.Throws<NullReferenceException>(() => empty.RemoveLast());
        Assert.Throws<NullReferenceException>(() => empty.NotContains("a"));
        Assert.True(empty.NotContainsOrIsEmpty("a"));
        Assert.Throws<IndexOutOfRangeException>(() => empty.RandomItem());
    }

    [Fact]
    public void MissionProgressIsCappedAtItsTargetAndAMissionMissingFromTheStringIsAdded()
    {
        PlayerPrefs.SetString("ppKeyMissionsValues", "1:0#2:190");
        MissionController known = Row(2, 200);
        // 190 + 25 = 215 is capped at the target 200, which fills the gauge to 1.
        known.UpdateMission(25);
        Assert.Equal("200/200", Counter(known));
        Assert.Equal(1f, Gauge(known));
        MissionController unknown = Row(9, 10);
        // Mission 9 has no pair in the string, so it starts at 0, reads 3 and is appended as
        // "#9:3".
        unknown.UpdateMission(3);
        Assert.Equal("3/10", Counter(unknown));
        Assert.Equal("1:0#2:200#9:3", PlayerPrefs.GetString("ppKeyMissionsValues"));
    }

    [Fact]
    public void TextsTakeTheirArgumentsAndAMissingKeyShowsBetweenHashes()
    {
        Assert.Equal("I scored 12 points! Play too: store", Localization.GetText("dialog.shareMessage", 12, "store"));
        // Without arguments, the placeholders stay as they are.
        Assert.Equal("I scored {0} points! Play too: {1}", Localization.GetText("dialog.shareMessage"));
        // Extra arguments are ignored when the text has no placeholders.
        Assert.Equal("Score", Localization.GetText("ui.score", 12));
        // A missing key comes back as the key between hashes.
        Assert.Equal("#no.such.key#", Localization.GetText("no.such.key", 12));
    }

    [Fact]
    public void ShareIsOfferedFromTheFourthBestScoreOn()
    {
        // Three calls leave the stored count at 2 and show no dialog.
        for (int best = 1; best <= 3; best++) HelperSharing.AskToShareHighScore();
        Assert.Equal(2, PlayerPrefs.GetInt("ppKeyShareBestScore"));
        Assert.DoesNotContain("Dialog:", log.ToString());
        // The fourth call shows the share dialog.
        HelperSharing.AskToShareHighScore();
        Assert.Contains("Dialog: New best score!", log.ToString());
        Host.Dialog("Never");
        // After "Never", a fifth call shows nothing, so the log keeps a single dialog line.
        HelperSharing.AskToShareHighScore();
        Assert.Single(Regex.Matches(log.ToString(), "Dialog: New best score!"));
    }
}
