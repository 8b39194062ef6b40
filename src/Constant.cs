/// <summary>
/// Holds the game's settings in one static class. These cover four mode identifiers, board size and
/// starting heights, row-adding delays, color counts, a table of item color packs, line and
/// game-over colors, preference key strings and mode-specific tuning values. Only the four mode
/// identifiers are const. Every other member is a mutable static field, so any code can reassign it
/// at runtime and later readers see the new value. Each color is built from 0–255 channel values
/// divided by 255.0f, which gives the 0–1 range UnityEngine.Color takes.
/// </summary>
public static class Constant
{
	/// <summary>
	/// Being const, these four values are compiled into every place that reads them, so changing
	/// one needs a rebuild of that code. The static fields below are read when the code runs
	/// instead.
	/// </summary>
	public const int Classic = 0;
	public const int TimeAttack = 1;
	public const int Rush = 2;
	public const int Survive = 3;
	/// <summary>
	/// The board defaults to 7 columns by 7 rows; both stay assignable because they are plain
	/// static fields.
	/// </summary>
	public static int kNumCol = 7;
	public static int kNumRow = 7;
	/// <summary>
	/// Starting heights range from 2 to 4, both below the 7 rows of kNumRow.
	/// </summary>
	public static int kMinStartingHeight = 2;
	public static int kMaxStartingHeight = 4;
	public static int kAddRowAfterMatch = 1;
	public static int kMoveAllColumns = 0;
	public static int kMinMatchCol = 2;
	/// <summary>
	/// With kDelayAddRow at 10, kDelayAddRowDecrease at 0.1 and kDelayAddRowMinimum at 5, the gap
	/// from start to floor is 5, or fifty steps of 0.1.
	/// </summary>
	public static int kDelayNoActionAddRow = 10;
	public static int kDelayAddRow = 10;
	public static float kDelayAddRowDecrease = 0.1f;
	public static int kDelayAddRowMinimum = 5;

	/// <summary>
	/// Four colors at the start out of five in total; the total of 5 equals the length of each
	/// KitemColor row.
	/// </summary>
	public static int kNumInitColors = 4;
	public static int kNumTotalColors = 5;
	public static int kStepAddColor = 250;

	/// <summary>
	/// Key string for a stored count. A different string would not match values already saved under
	/// this one.
	/// </summary>
	public static string kUserDefaultsKeyNumColorPack = "numColorPack";

	public static string kDebugTag = "UnityApp";

	/// <summary>
	/// Starts at 0, the first row of KitemColor, whose ten rows give valid indexes 0 through 9.
	/// </summary>
	public static int kColorPack = 0;
	/// <summary>
	/// The table is indexed as [row, column]: ten rows of five colors, so KitemColor[0, 4] is the
	/// last color of the first row. Each channel is divided by 255.0f, so 184 / 255.0f is about
	/// 0.722.
	/// </summary>
	public static UnityEngine.Color[,] KitemColor = new UnityEngine.Color[,]
	{
		{ new UnityEngine.Color(184 / 255.0f, 242 / 255.0f, 157 / 255.0f), new UnityEngine.Color(144 / 255.0f, 227 / 255.0f, 108 / 255.0f), new UnityEngine.Color(70 / 255.0f, 181 / 255.0f, 100 / 255.0f), new UnityEngine.Color(35 / 255.0f, 137 / 255.0f, 110 / 255.0f), new UnityEngine.Color(12 / 255.0f, 99 / 255.0f, 102 / 255.0f) },
		{ new UnityEngine.Color(240 / 255.0f, 242 / 255.0f, 158 / 255.0f), new UnityEngine.Color(223 / 255.0f, 227 / 255.0f, 107 / 255.0f), new UnityEngine.Color(115 / 255.0f, 181 / 255.0f, 71 / 255.0f), new UnityEngine.Color(36 / 255.0f, 137 / 255.0f, 43 / 255.0f), new UnityEngine.Color(13 / 255.0f, 102 / 255.0f, 46 / 255.0f) },
		{ new UnityEngine.Color(165 / 255.0f, 241 / 255.0f, 202 / 255.0f), new UnityEngine.Color(119 / 255.0f, 228 / 255.0f, 171 / 255.0f), new UnityEngine.Color(83 / 255.0f, 178 / 255.0f, 184 / 255.0f), new UnityEngine.Color(50 / 255.0f, 93 / 255.0f, 144 / 255.0f), new UnityEngine.Color(28 / 255.0f, 43 / 255.0f, 112 / 255.0f) },
		{ new UnityEngine.Color(174 / 255.0f, 176 / 255.0f, 235 / 255.0f), new UnityEngine.Color(131 / 255.0f, 133 / 255.0f, 216 / 255.0f), new UnityEngine.Color(135 / 255.0f, 92 / 255.0f, 174 / 255.0f), new UnityEngine.Color(132 / 255.0f, 58 / 255.0f, 133 / 255.0f), new UnityEngine.Color(101 / 255.0f, 35 / 255.0f, 83 / 255.0f) },
		{ new UnityEngine.Color(225 / 255.0f, 169 / 255.0f, 58 / 255.0f), new UnityEngine.Color(210 / 255.0f, 105 / 255.0f, 0 / 255.0f), new UnityEngine.Color(193 / 255.0f, 68 / 255.0f, 1 / 255.0f), new UnityEngine.Color(159 / 255.0f, 32 / 255.0f, 0 / 255.0f), new UnityEngine.Color(100 / 255.0f, 0 / 255.0f, 0 / 255.0f) },
		{ new UnityEngine.Color(233 / 255.0f, 205 / 255.0f, 176 / 255.0f), new UnityEngine.Color(196 / 255.0f, 164 / 255.0f, 131 / 255.0f), new UnityEngine.Color(166 / 255.0f, 145 / 255.0f, 70 / 255.0f), new UnityEngine.Color(112 / 255.0f, 97 / 255.0f, 42 / 255.0f), new UnityEngine.Color(61 / 255.0f, 53 / 255.0f, 45 / 255.0f) },
		{ new UnityEngine.Color(255 / 255.0f, 224 / 255.0f, 131 / 255.0f), new UnityEngine.Color(236 / 255.0f, 247 / 255.0f, 108 / 255.0f), new UnityEngine.Color(141 / 255.0f, 232 / 255.0f, 165 / 255.0f), new UnityEngine.Color(81 / 255.0f, 185 / 255.0f, 159 / 255.0f), new UnityEngine.Color(17 / 255.0f, 148 / 255.0f, 1 / 255.0f) },
		{ new UnityEngine.Color(255 / 255.0f, 253 / 255.0f, 119 / 255.0f), new UnityEngine.Color(255 / 255.0f, 215 / 255.0f, 119 / 255.0f), new UnityEngine.Color(255 / 255.0f, 152 / 255.0f, 119 / 255.0f), new UnityEngine.Color(255 / 255.0f, 80 / 255.0f, 119 / 255.0f), new UnityEngine.Color(255 / 255.0f, 1 / 255.0f, 119 / 255.0f) },
		{ new UnityEngine.Color(255 / 255.0f, 254 / 255.0f, 97 / 255.0f), new UnityEngine.Color(255 / 255.0f, 235 / 255.0f, 61 / 255.0f), new UnityEngine.Color(212 / 255.0f, 159 / 255.0f, 31 / 255.0f), new UnityEngine.Color(136 / 255.0f, 102 / 255.0f, 42 / 255.0f), new UnityEngine.Color(113 / 255.0f, 79 / 255.0f, 45 / 255.0f) },
		{ new UnityEngine.Color(191 / 255.0f, 207 / 255.0f, 192 / 255.0f), new UnityEngine.Color(157 / 255.0f, 179 / 255.0f, 159 / 255.0f), new UnityEngine.Color(115 / 255.0f, 136 / 255.0f, 129 / 255.0f), new UnityEngine.Color(77 / 255.0f, 94 / 255.0f, 96 / 255.0f), new UnityEngine.Color(47 / 255.0f, 57 / 255.0f, 64 / 255.0f) }
	};

	/// <summary>
	/// Column spacing is 0.1 and row spacing is 0.0. The dot radius is an int of 8, while the line
	/// radius is a float of 0.2.
	/// </summary>
	public static float kColSpace = 0.1f;
	public static float kRowSpace = 0.0f;
	public static int kLineDotRadius = 8;
	public static float kLineRadius = 0.2f;

	// life line color
	public static UnityEngine.Color[] kLineColor = new UnityEngine.Color[]
	{
		new UnityEngine.Color(137 / 255.0f, 35 / 255.0f, 62 / 255.0f),
		new UnityEngine.Color(137 / 255.0f, 35 / 255.0f, 62 / 255.0f),
		new UnityEngine.Color(137 / 255.0f, 35 / 255.0f, 62 / 255.0f),
		new UnityEngine.Color(50 / 255.0f, 186 / 255.0f, 242 / 255.0f),
		new UnityEngine.Color(50 / 255.0f, 186 / 255.0f, 242 / 255.0f),
		new UnityEngine.Color(225 / 255.0f, 70 / 255.0f, 77 / 255.0f),
		new UnityEngine.Color(225 / 255.0f, 70 / 255.0f, 77 / 255.0f),
		new UnityEngine.Color(46 / 255.0f, 245 / 255.0f, 236 / 255.0f),
		new UnityEngine.Color(223 / 255.0f, 94 / 255.0f, 94 / 255.0f),
		new UnityEngine.Color(160 / 255.0f, 140 / 255.0f, 119 / 255.0f)
	};

	// color for game over
	public static UnityEngine.Color[] kGameOverColor = new UnityEngine.Color[]
	{
		new UnityEngine.Color(240 / 255.0f, 45 / 255.0f, 64 / 255.0f),
		new UnityEngine.Color(240 / 255.0f, 45 / 255.0f, 64 / 255.0f),
		new UnityEngine.Color(240 / 255.0f, 45 / 255.0f, 64 / 255.0f),
		new UnityEngine.Color(50 / 255.0f, 186 / 255.0f, 242 / 255.0f),
		new UnityEngine.Color(50 / 255.0f, 186 / 255.0f, 242 / 255.0f),
		new UnityEngine.Color(225 / 255.0f, 70 / 255.0f, 77 / 255.0f),
		new UnityEngine.Color(225 / 255.0f, 70 / 255.0f, 77 / 255.0f),
		new UnityEngine.Color(46 / 255.0f, 245 / 255.0f, 236 / 255.0f),
		new UnityEngine.Color(223 / 255.0f, 94 / 255.0f, 94 / 255.0f),
		new UnityEngine.Color(160 / 255.0f, 140 / 255.0f, 119 / 255.0f)
	};

	/// <summary>
	/// The perfect bonus is 10 points here and 20 in kTimeAttackModePerfectBonus further down.
	/// </summary>
	public static int kPerfectBonusPoints = 10;

	/// <summary>
	/// Key string for the stored perfect total; the tab before the value has no effect on the
	/// string.
	/// </summary>
	public static string kUserDefaultsKeyNumTotalPerfect =	"numTotalPerfect";

	/// <summary>
	/// Mode enable values are ints, both 0 here, rather than bools.
	/// </summary>
	public static int kRushModeEnabled = 0;
	public static int kRushModePoints = 250;
	public static int kTimeAttackModeEnabled = 0;
	/// <summary>
	/// Time attack uses a duration of 60. Its no-action delay is 0, against the 10 of
	/// kDelayNoActionAddRow.
	/// </summary>
	public static int kTimeAttackModeDuration = 60;
	public static int kTimeAttackModePerfectBonus = 20;
	public static int kTimeAttackModeDelayNoActionAddRow = 0;
    
}
