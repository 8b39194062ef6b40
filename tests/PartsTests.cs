/*
 * Tests the game's parts that the scene offers no control for by building them directly on the
 * engine and stepping time. They cover the frame-rate display, the camera, the CanonBall with its
 * object pool, the platform generator, the pool on its own, coin saving, mission progress, the
 * extension helpers and the ad retry. Most tests create GameObjects, advance with Engine.RunFrame
 * or Host.Wait, then check the objects, the stored PlayerPrefs or the captured log. The camera and
 * pool tests share Pool and Balls, and the coin and mission tests use Play, ToEndScreen, Row,
 * Counter and Gauge from RuleFlow.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The parts that this game's scene has no button for, built and run on the engine.</summary>
public class PartsTests : RuleFlow
{
    /// <summary>
    /// Records each callback in order, so the test can see which band each half-second average fell
    /// in.
    /// </summary>
    class Rates : FpsHelper.IFpsListener
    {
        public List<string> calls = new List<string>();
        public void onLowFramerate() { calls.Add("low"); }
        public void onMediumFramerate() { calls.Add("medium"); }
        public void onFullFramerate() { calls.Add("full"); }
    }

    [Fact]
    public void FpsHelperReportsTheAverageRateEveryHalfSecond()
    {
        Rates rates = new Rates();
        // iFpsListener is static, so it is reset to null after the loop to keep later tests from
        // writing into this list.
        FpsHelper.iFpsListener = rates;
        new GameObject("fps", typeof(FpsHelper)).GetComponent<FpsHelper>().show = true;
        List<string> labels = new List<string>();
        // Each frame length is a power of two, so t sums to exactly 0.5. That gives 2, 8 and 32
        // frames per group and averages of 4, 16 and 64 per second, which land in the low, medium
        // and full bands.
        foreach (float frame in new[] { 0.25f, 0.0625f, 0.015625f })
        {
            for (float t = 0; t < 0.5f; t += frame) Engine.RunFrame(frame);
            // With show set, FpsHelper draws exactly one label, and Single fails on none or more;
            // it is read once per half-second group.
            labels.Add(GUI.labels.Single());
        }
        FpsHelper.iFpsListener = null;
        Assert.Equal(new[] { "low", "medium", "full" }, rates.calls);
        Assert.Equal(new[] { "4.00 FPS", "16.00 FPS", "64.00 FPS" }, labels);
    }

    // A pool of copies of a "ball", set as the inspector would before it wakes.
    static ObjectPoolScript Pool(int amount, bool grow)
    {
        GameObject go = new GameObject("pool");
        // Because the object is inactive, the component's Awake is held back until
        // SetActive(true), so the prefab, amount and growth flag are already in place when the
        // pool builds its copies.
        go.SetActive(false);
        ObjectPoolScript pool = go.AddComponent<ObjectPoolScript>();
        // Each copy carries a SpriteRenderer, which GetPooledType<SpriteRenderer> looks up.
        pool.pooledObject = Engine.MakePrefab(new GameObject("ball", typeof(SpriteRenderer)));
        pool.pooledAmount = amount;
        pool.willGrow = grow;
        go.SetActive(true);
        return pool;
    }

    /// <summary>
    /// Counts copies by the name Instantiate gives them; FindObjectsOfType skips inactive objects,
    /// so only copies that have been handed out are counted.
    /// </summary>
    static int Balls() { return Object.FindObjectsOfType<GameObject>().Count(g => g.name == "ball(Clone)"); }

    [Fact]
    public void CameraFollowsOnYCanonFiresFromThePoolAndGeneratorStarts()
    {
        // The player starts 3 below the camera on Y. After frame 1 it moves to y 7, so the camera
        // should reach y 10, while keeping x 1 and z -10 even though the player's x and z change.
        GameObject player = new GameObject("player");
        player.transform.position = new Vector3(0, 2, 0);
        GameObject camera = new GameObject("camera", typeof(CameraController));
        camera.GetComponent<CameraController>().player = player;
        camera.transform.position = new Vector3(1, 5, -10);
        // A pool of two without growth caps the CanonBall's shots at two active balls.
        Pool(2, false);
        new GameObject("canon", typeof(CanonBall));
        PlateformeGenerator generator = new GameObject("generator", typeof(PlateformeGenerator)).GetComponent<PlateformeGenerator>();
        // Equal bounds leave the generator's private nextTime at 4, which is read by reflection
        // below.
        generator.minSpawnTime = generator.maxSpawnTime = 4;
        // Indexed by frame number 1 to 14, so slot 0 stays unused.
        int[] balls = new int[15];
        for (int frame = 1; frame <= 14; frame++)
        {
            Engine.RunFrame(0.25f);
            balls[frame] = Balls();
            if (frame == 1) player.transform.position = new Vector3(3, 7, 1);
        }
        Assert.Equal(new Vector3(1, 10, -10), camera.transform.position);
        // At 0.25 s a frame, frames 4, 6, 10 and 14 fall 1, 1.5, 2.5 and 3.5 s in. By then there
        // are none, then one, then two, and still two once the pool is empty.
        Assert.Equal(new[] { 0, 1, 2, 2 }, new[] { balls[4], balls[6], balls[10], balls[14] });
        Assert.Equal(4f, typeof(PlateformeGenerator).GetField("nextTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator));
    }

    [Fact]
    public void PoolHandsOutInactiveCopiesGrowsOnlyWhenAllowedAndTakesThemBack()
    {
        ObjectPoolScript pool = Pool(2, false);
        // Waking the pool makes it the static current instance.
        Assert.Same(pool, ObjectPoolScript.current);
        Assert.Equal(0, Balls());
        GameObject first = pool.GetPooledObject();
        SpriteRenderer second = pool.GetPooledType<SpriteRenderer>();
        Assert.Equal(2, Balls());
        Assert.NotSame(first, second.gameObject);
        // Both copies are out and willGrow is false, so both getters return null.
        Assert.Null(pool.GetPooledObject());
        Assert.Null(pool.GetPooledType<SpriteRenderer>());
        List<string> returned = new List<string>();
        // The callback runs while the copy is still active, which is why the name carries "
        // active".
        pool.SetOnReturn(go => returned.Add(go.name + (go.activeSelf ? " active" : "")));
        pool.ReturnObject(first);
        Assert.Equal(new[] { "ball(Clone) active" }, returned);
        Assert.False(first.activeSelf);
        // The returned copy is now the only inactive one, so it is handed out again.
        Assert.Same(first, pool.GetPooledObject());
        // Recycle deactivates every copy, leaving no active balls.
        pool.Recycle();
        Assert.Equal(0, Balls());
        // With growth on, the two existing copies come out first and the third request adds a new
        // one, giving three.
        pool.willGrow = true;
        for (int i = 0; i < 3; i++) pool.GetPooledObject();
        Assert.Equal(3, Balls());
    }

    [Fact]
    public void CoinsGivenDuringAGameAreSavedAtGameOverAndAddedOnTheEndScreen()
    {
        // Fast mode raises a row every second, so the game reaches its end quickly.
        Play(fast: true);
        EventManager.AddCoin(3);
        EventManager.AddCoin(4);
        ToEndScreen();
        // The sum 3 + 4 = 7 is stored as the last game's coins and added to the total, which
        // started at 0.
        Assert.Equal(7, PlayerPrefs.GetInt("ppKeyLastCoins1"));
        Assert.Equal(7, PlayerPrefs.GetInt("ppKeyCoins"));
        Assert.Contains("coinsCounter \"7\"", Host.Show("end_panel"));
        Host.Click("ReplayClicked");
        // The second game stores only its own 1 coin, while the end screen shows the total 7 + 1 =
        // 8.
        EventManager.AddCoin(1);
        ToEndScreen();
        Assert.Equal(1, PlayerPrefs.GetInt("ppKeyLastCoins1"));
        Assert.Contains("coinsCounter \"8\"", Host.Show("end_panel"));
    }

    [Fact]
    public void MissionProgressIsKeptInTheStoredStringWithCounterAndGauge()
    {
        // Progress is stored as id:value pairs joined by '#'; mission 2 starts at 0.
        PlayerPrefs.SetString("ppKeyMissionsValues", "1:5#2:0#3:0");
        MissionController row = Row(2, 200);
        Assert.Equal("0/200", Counter(row));
        row.UpdateMission(50);
        Assert.Equal("50/200", Counter(row));
        // The gauge fill is progress over target: 50 / 200 = 0.25.
        Assert.Equal(0.25f, Gauge(row));
        // Only mission 2's pair changes.
        Assert.Equal("1:5#2:50#3:0", PlayerPrefs.GetString("ppKeyMissionsValues"));
        // A new row for the same mission reads 50 back from the stored string.
        Assert.Equal("50/200", Counter(Row(2, 200)));
    }

    [Fact]
    public void HelpersSetAndReadObjectsVectorsStringsClipsAndTimes()
    {
        GameObject label = new GameObject("label", typeof(Text));
        GameObject bare = new GameObject("bare");
        // Setting text on an object without a Text component has no effect, and reading it back
        // gives "".
        label.Text("hi");
        bare.Text("hi");
        Assert.Equal(new[] { "hi", "" }, new[] { label.Text(), bare.Text() });
        // 14 is the Text component's default font size; the helper returns -1 when there is no
        // Text component.
        Assert.Equal(new[] { 14, -1 }, new[] { label.GetFontSize(), bare.GetFontSize() });
        Assert.Equal(default(Color), bare.SpriteColor());
        Assert.False(bare.TextVisibility());
        bare.transform.position = new Vector3(1, 3, 0);
        // (1,3,0) plus 2 on Y gives (1,5,0). The local X is then multiplied by 4, and with no
        // parent local and world agree, giving (4,5,0).
        bare.Position(GameObjectExtensions.Operation.Add, GameObjectExtensions.Degree.Y, 2);
        bare.Localeposition(GameObjectExtensions.Operation.Multiply, GameObjectExtensions.Degree.X, 4);
        Assert.Equal(new Vector3(4, 5, 0), bare.Position());
        bare.Rotation(GameObjectExtensions.Degree.Z, 30);
        // The angle is compared to three decimals, since a round trip through a quaternion may not
        // return exactly 30.
        Assert.Equal(30, bare.Rotation().z, 3);
        GameObject sprite = new GameObject("sprite", typeof(SpriteRenderer));
        sprite.GetComponent<SpriteRenderer>().sprite = new Sprite();
        sprite.ResizeSpriteToScreen(new GameObject("camera", typeof(Camera)).GetComponent<Camera>(), 0, 1);
        Assert.Equal(new Vector3(1, 10, 1), sprite.transform.localScale);
        label.layer = sprite.layer = 8;
        // Both objects on layer 8 come back in creation order; with no match the lookup returns
        // null rather than an empty array.
        Assert.Equal(new[] { label, sprite }, bare.FindGameObjectsWithLayer(8));
        Assert.Null(new GameObject("script", typeof(Base)).GetComponent<Base>().FindGameObjectsWithLayer(9));

        Assert.Equal(new Vector3(1, 2, 3), new Vector2(1, 2).AddZ(3));
        Assert.Equal(new Vector2(5, 2), new Vector3(1, 2, 3).WithX(5).xy());
        Assert.True(((string)null).IsEmpty() && "".IsEmpty() && !" ".IsEmpty());

        Animator animator = new GameObject("animated", typeof(Animator)).GetComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController().Add("Monte", new AnimationClip("ItemMonte", 0.3f, null));
        // Clip lookup goes by clip name, not state name, and is case-sensitive; an unknown name or
        // a null animator gives -1.
        Assert.Equal(new[] { 0.3f, -1f, -1f }, new[] { animator.GetAnimationClipLenght("ItemMonte"), animator.GetAnimationClipLenght("itemmonte"), ((Animator)null).GetAnimationClipLenght("ItemMonte") });

        CodeUtils.BeginLogTime();
        CodeUtils.LogMethodTime("loaded");
        // ClearConsole leaves the captured log alone, so the timing line is still found.
        CodeUtils.ClearConsole();
        Assert.Matches("loaded in \\(\\d", log.ToString());
        Assert.Equal("no mono version found", CodeUtils.GetMonoVersion());
    }

    [Fact]
    public void AdMobRetryShowsAnInterstitialOnceOneHasLoaded()
    {
        HelperAdMob adMob = new GameObject("_sdk_admob", typeof(HelperAdMob)).GetComponent<HelperAdMob>();
        // The first retry shows nothing at once; half a second later an interstitial has loaded
        // and is shown.
        adMob.StartCoroutine(adMob.RetryAdMob());
        Assert.DoesNotContain("shown", log.ToString());
        Host.Wait(0.5f);
        Assert.Contains("AdMob: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", log.ToString());
        adMob.StartCoroutine(adMob.RetryAdMob()); // again, waiting for a new ad
        Host.Wait(0.5f);
        // Two shown lines in total, one per retry.
        Assert.Equal(2, Regex.Matches(log.ToString(), "AdMob: interstitial \\S+ shown").Count);
    }
}
