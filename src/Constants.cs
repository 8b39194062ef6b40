/*
 * Holds the game's shared static settings: orientation flags and reference sizes read from the
 * screen, ad and rating thresholds, PlayerPrefs key names, and the fixed tables of game modes,
 * missions, customizations, coin purchases and free-coin actions. UI controllers and game logic
 * read these tables by index or id. Several keys act as prefixes with a mode id appended, so each
 * game mode keeps its own stored values.
 */
using UnityEngine;

public class Constants
{
    //==> HORIZONTAL / VERTICAL
    public static bool isHorizontal = Screen.width > Screen.height;
    /// <summary>
    /// Both flags are false on a square screen, because each one uses a strict comparison.
    /// </summary>
    public static bool isVertical = Screen.height > Screen.width;

    //==> SCREENS SIZE
    public static int width = isHorizontal ? 2272 : 1536;
    /// <summary>
    /// The sizes swap with orientation; for example, a landscape screen gives 2272 by 1536. They
    /// depend on isHorizontal being set first, which holds because static initializers run in
    /// textual order. They are computed once, on first use of the class, so a later rotation does
    /// not change them.
    /// </summary>
    public static int height = isHorizontal ? 1536 : 2272;

    //==> ADMOB
    public static int gamesPlayedBetweenInterstitial = 3;

    //==> RATE
    public static int minGameBeforeRating = 5;

    //==> RATE / SHARE
    public static int minHighScore = 2;

    //==> LANGUAGES
    public static readonly SystemLanguage[] enableLanguages =
    {
        SystemLanguage.English,
        SystemLanguage.French,
        SystemLanguage.Spanish
    };

    //==> PLAYERPREFS
    public const string playerPrefsKeyMusic = "ppKeyMusic";
    public const string playerPrefsKeySound = "ppKeySound";
    public const string playerPrefsKeyLanguage = "ppKeyLanguage";
    public const string playerPrefsKeyCoins = "ppKeyCoins";
    /// <summary>
    /// The best-score, last-score, last-coins and games-played keys are prefixes: other controllers
    /// append the current mode id, so mode 2 reads "ppKeyBestScore2".
    /// </summary>
    public const string playerPrefsKeyBestScore = "ppKeyBestScore";
    public const string playerPrefsKeyLastScore = "ppKeyLastScore";
    public const string playerPrefsKeyLastCoins = "ppKeyLastCoins";
    public const string playerPrefsKeyGamesPlayed = "ppKeyGamesPlayed";
    public const string playerPrefsKeyMissionsValues = "ppKeyMissionsValues";
    public const string playerPrefsKeyMissionsGroup = "ppKeyMissionsGroup";
    /// <summary>
    /// Holds the selected mode id, which starts at 1; readers subtract 1 to index gameModes.
    /// </summary>
    public const string playerPrefsCurrentGameModeID = "ppKeyCurrentGameModeId";

    //==> GAME
    public const string playerPrefsKeyGamesPlayedInSession = "ppKeyGamesPlayedInSession";

    //==> PREMIUM
    public const string playerPrefsKeyIsPremium = "ppKeyPlayerIsPremium";

    //==> SHARE
    public const string playerPrefsKeyShareBestScore = "ppKeyShareBestScore";

    //==> DEFAULT
    public const SystemLanguage defaultLanguage = SystemLanguage.English;


    //==> CUSTOM
    public static readonly GameModeData[] gameModes =
    {
        new GameModeData
        {
            // Mode ids run from 1 to 3 in array order, so an id minus 1 is its array index; the
            // mode picker and the game analytics calls depend on this.
            modeID = 1,
            modeName = "Game Mode 1"
        },
        new GameModeData
        {
            modeID = 2,
            modeName = "Game Mode 2"
        },
        new GameModeData
        {
            modeID = 3,
            modeName = "Game Mode 3"
        }
    };

    
    /// <summary>
    /// Missions are split by groupID, three per group in this table.
    /// </summary>
    public static readonly MissionData[] missions =
    {
        new MissionData()
        {
            missionID = 1,
            groupID = 1,
            missionValue = 100
        },
        new MissionData()
        {
            missionID = 2,
            groupID = 1,
            missionValue = 200
        },
        new MissionData()
        {
            missionID = 3,
            groupID = 1,
            missionValue = 300
        },
        new MissionData()
        {
            missionID = 4,
            groupID = 2,
            missionValue = 400
        },
        new MissionData()
        {
            missionID = 5,
            groupID = 2,
            missionValue = 500
        },
        new MissionData()
        {
            missionID = 6,
            groupID = 2,
            missionValue = 600
        }
    };

    /// <summary>
    /// CustomizationItemController shows price as plain text.
    /// </summary>
    public static readonly CustomizationData[] customizations =
    {
        new CustomizationData
        {
            id = 1,
            price = 10
        },
        new CustomizationData
        {
            id = 2,
            price = 20
        },
        new CustomizationData
        {
            id = 3,
            price = 30
        },
        new CustomizationData
        {
            id = 4,
            price = 40
        },
        new CustomizationData
        {
            id = 5,
            price = 50
        },
        new CustomizationData
        {
            id = 6,
            price = 60
        },
        new CustomizationData
        {
            id = 7,
            price = 70
        },
        new CustomizationData
        {
            id = 8,
            price = 80
        },
        new CustomizationData
        {
            id = 9,
            price = 90
        },
        new CustomizationData
        {
            id = 10,
            price = 100
        },
        new CustomizationData
        {
            id = 11,
            price = 110
        },
        new CustomizationData
        {
            id = 12,
            price = 120
        }
    };

    /// <summary>
    /// Each entry fills one CoinsItemController row. Price is shown with a euro sign. Offer is a
    /// percentage shown only when it is above zero. Value is display text and is not always a
    /// number. Name completes the icon's resource path.
    /// </summary>
    public static readonly PurchaseData[] purchases =
    {
        new PurchaseData
        {
            id = 1,
            price = 1.99f,
            offer = 0,
            value = "200",
            name = "coins-01"
        },
        new PurchaseData
        {
            id = 2,
            price = 2.99f,
            offer = 0,
            value = "1000",
            name = "coins-02"
        },
        new PurchaseData
        {
            id = 3,
            price = 4.99f,
            offer = 50,
            value = "3000",
            name = "coins-03"
        },
        new PurchaseData
        {
            id = 4,
            price = 9.99f,
            offer = 0,
            value = "5000",
            name = "coins-04"
        },
        new PurchaseData
        {
            id = 5,
            price = 49.99f,
            offer = 0,
            value = "x2",
            name = "coins-05"
        },
        new PurchaseData
        {
            id = 6,
            price = 199.99f,
            offer = 0,
            value = "10000",
            name = "coins-06"
        }
    };

    /// <summary>
    /// Name completes the icon resource path in FreeCoinsItemController, and coins is shown as the
    /// reward with a leading plus sign.
    /// </summary>
    public static readonly FreeCoinsData[] freeCoins =
    {
        new FreeCoinsData()
        {
            id = 1,
            coins = 20,
            name = "facebook"
        },
        new FreeCoinsData()
        {
            id = 2,
            coins = 21,
            name = "twitter"
        },
        new FreeCoinsData()
        {
            id = 3,
            coins = 22,
            name = "youTube"
        },
        new FreeCoinsData()
        {
            id = 4,
            coins = 23,
            name = "share"
        },
        new FreeCoinsData()
        {
            id = 5,
            coins = 24,
            name = "rate"
        },
        new FreeCoinsData()
        {
            id = 6,
            coins = 25,
            name = "visit"
        }
    };

}
