/*
 * Runs a column-matching puzzle board. Each column is a list of pooled Item objects whose list
 * index is its row. The player drags across neighbouring columns and, in each one, picks a
 * vertical run of the type picked in the previous column. Touch callbacks feed
 * SelectItemWithPosition, which checks the step, selects the run, moves the items above it and
 * extends the drawn route; TouchEnd either scores and explodes the picked runs or rolls the whole
 * selection back. Exploded items report back through ItemHasExplosed, after which columns are
 * compacted and a new row is pushed in from the preview list, while Update drives the mode timer,
 * the idle timer that pushes rows on its own, and the route end that follows the pointer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using System;

public class Grid: Node
{
    /// <summary>
    /// Clips played through SoundManager: addLine when AddAutomaticLine pushes a row, deselect on
    /// undo or deselection, gameOver in Hide, noMatch when no move is left, perfect for an
    /// all-column match, select when a run is picked.
    /// </summary>
    public AudioClip addLine;
    public AudioClip deselect;
    public AudioClip gameOver;
    public AudioClip noMatch;
    public AudioClip perfect;
    public AudioClip select;

    #region Private Members
    /// <summary>
    /// Width of one item slot and height of one row, taken from the screen bounds in
    /// SetItemProperties; AddNextLineItemsToGrid reapplies itemScaleX to each preview item as it
    /// enters the board.
    /// </summary>
    public float itemScaleX;
    public float itemScaleY;
    /// <summary>
    /// Board offsets from the screen's lower-left bound, set once in SetItemProperties.
    /// </summary>
    public float itemShiftLeft;
    public float itemShiftDown;
    public float itemMarginX;
    public float itemMarginY;
    /// <summary>
    /// Counts up in Classic and RushMode and down in TimeAttack through UpdateTimer; a TimeAttack
    /// perfect match also adds bonus time to it.
    /// </summary>
    public float _gameDuration;
    /// <summary>
    /// Set by TouchBegan and cleared by TouchEnd (when the grid is not paused or ended) or by
    /// UnTouch; gates the pointer checks in Update and FollowFinger.
    /// </summary>
    public bool duringClick;
    /// <summary>
    /// Seconds gathered toward the next 0.25 s pointer check in Update; reset to 0 each time the
    /// check fires.
    /// </summary>
    public float checkMouse;

    /// <summary>
    /// The screen extent is divided by this to give itemMarginX and itemMarginY.
    /// </summary>
    private float itemMargin = 30;
    /// <summary>
    /// Smallest pointer movement, in world units, that FollowFinger reacts to during a drag.
    /// </summary>
    private float threshold = 0.001f;
    private GameController gameController;
    private ObjectPoolScript poolItem;
    private ObjectPoolScript poolDot;

    /// <summary>
    /// Set by TouchBegan so a second touch cannot start a route. Cleared by Unlock, either directly
    /// or through delayed Invoke calls after a deselection or a row push.
    /// </summary>
    public bool _isLocked;
    /// <summary>
    /// Seconds since the last match or pushed row; Update compares it with the row delays.
    /// </summary>
    private float _noActionDelay;
    /// <summary>
    /// Current wait before a row is pushed automatically; it starts at parseDelayAddRow and shrinks
    /// in Update down to parseDelayAddRowMinimum.
    /// </summary>
    private float _delayAddRow;
    /// <summary>
    /// Delay in seconds between explosions of consecutive items within one run.
    /// </summary>
    private float explodeAnim = 0.08f;
    /// <summary>
    /// The route line width is screenMax.y divided by this.
    /// </summary>
    private float vectorlineFactor = 60.0f;
    /// <summary>
    /// Overwritten in CreateItems with a third of an item's collider width.
    /// </summary>
    private float dotScale = 0.7f;

    private float parseDelayNoActionAddRow;
    private float parseDelayAddRow;
    private float parseDelayAddRowMinimum;
    private float parseDelayAddRowDecrease;
    /// <summary>
    /// The sign gives the route direction: positive means the route grows toward higher column
    /// indexes, negative toward lower. It is set from the second picked column.
    /// </summary>
    private int _selectedSens;
    private int _totalScore;
    private int parseNumColors;
    private int parseNumTotalColors;
    private int parseStepAddColor;
    private int parseAddRowAfterMatch;
    private int parseMinStartingHeight;
    private int parseMaxStartingHeight;
    private int parseRushModePoints;
    private int parseTimeAttackModePerfectBonusTime;
    private int _gameMode;
    private int colorPack;
    private bool _isPaused;
    private bool startToFill;
    private bool _isStart;
    /// <summary>
    /// Raised while the pushed-row warning is showing, so WarningAddAutomaticLine(true) runs once
    /// per countdown.
    /// </summary>
    private bool _willUpWarning;
    /// <summary>
    /// While true, ItemHasExplosed does not schedule column compaction. RemoveThreeLastItem sets
    /// it; TouchEnd and CheckNearLimit clear it.
    /// </summary>
    private bool _exploseRevive;

    /// <summary>
    /// One list per column. An item's list index must equal its row, because
    /// GetRecursiveNeighborsWithItem looks up neighbours by row.
    /// </summary>
    private List<List<Item>> _items;
    /// <summary>
    /// One preview item per column, created at row -1; a slot becomes null once its item moves onto
    /// the board.
    /// </summary>
    private List<Item> _nextItems;
    /// <summary>
    /// One entry per picked column, in route order: the topmost item of that column's run.
    /// </summary>
    private List<Item> _selectedItems;
    /// <summary>
    /// Items whose explosion is pending; once ItemHasExplosed empties it, compaction follows.
    /// </summary>
    private List<Item> explosingItems;
    private List<GameObject> _dots;
    /// <summary>
    /// Columns touched by the last explosion. A row push neither raises these columns nor feeds
    /// them a new item, unless the column is empty.
    /// </summary>
    private List<int> _selectedColIndexes;
    /// <summary>
    /// Columns that already have a route point, so each column adds only one dot.
    /// </summary>
    private List<int> colIndexesForSegment;
    /// <summary>
    /// Indexed by column once sorted by object name in CreateColumnScoresLabel.
    /// </summary>
    private List<ScoreLabel> _columnScoresLabel;
    private List<ScoreBonus> _labelScoreBonus;
    /// <summary>
    /// The first VectorLine on the camera holds the route through the dots; the second is a
    /// two-point segment from the last dot toward the pointer.
    /// </summary>
    private VectorLine vectorLine;
    private VectorLine vectorLineEnd;
    private Vector3 lastPos;
    private Vector3 mouseWorld;
    private Vector3 itemBounds;

    /// <summary>
    /// Screen-based sizes are set first, and ParseConstants must run before _delayAddRow copies
    /// parseDelayAddRow. The camera must carry at least two VectorLine components.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        SetItemProperties();
        ParseConstants();

        _isStart = false;
        _isLocked = false;
        _willUpWarning = false;
        _noActionDelay = 0;
        _delayAddRow = parseDelayAddRow;
        _gameMode = (int)Tools.ModeGame.Classic;

        poolItem = GameObject.Find("ItemPool").GetComponent<ObjectPoolScript>();
        VectorLine[] vectorLines = GameObject.Find("Main Camera").GetComponents<VectorLine>();
        vectorLine = vectorLines[0];
        vectorLine.lineWidth = screenMax.y / vectorlineFactor;
        vectorLineEnd = vectorLines[1];
        vectorLineEnd.lineWidth = screenMax.y / vectorlineFactor;
        poolDot = GameObject.Find("DotPool").GetComponent<ObjectPoolScript>();

        _items = new List<List<Item>>();
        _selectedItems = new List<Item>();
        explosingItems = new List<Item>();
        _selectedColIndexes = new List<int>();
        colIndexesForSegment = new List<int>();
        _nextItems = new List<Item>();
        _dots = new List<GameObject>();
    }

    /// <summary>
    /// The handlers are attached only while the component is enabled; ChangeScore keeps _totalScore
    /// in step with the score events.
    /// </summary>
    private void OnEnable () {
		GameEventManager.OnScoreChange += ChangeScore;
        GameEventManager.OnMessageEnd += OnMessageEnd;
	}

	private void OnDisable () {
		GameEventManager.OnScoreChange -= ChangeScore;
        GameEventManager.OnMessageEnd -= OnMessageEnd;
	}

    private void OnDestroy () {
        gameController = null;
    }

    /// <summary>
    /// Order matters: the grid and preview row are built before input is unlocked, and colorPack is
    /// read before it tints the lines and labels.
    /// </summary>
    private void Start () {
		CreateItems();
		CreateNextItems();
		Unlock();
		UpdateColorPackFromPref();
		vectorLine.lineColor = Constant.kLineColor[colorPack];
		vectorLineEnd.lineColor = Constant.kLineColor[colorPack];
		CreateColumnScoresLabel();
        CreateScoreBonusLabel();
	}

    #region Item Properties
    private void SetItemProperties () {
    	// Horizontal space is split into kNumCol + 3 equal slots. For example, a screenMax.x of 9
    	// with 6 columns gives slots 1 wide.
    	itemScaleX = screenMax.x / (Constant.kNumCol + 3);
        itemScaleY = screenMax.y / (Constant.kNumRow - 0.8f);
        itemShiftLeft = screenMin.x + (screenMax.x / 4);
        itemShiftDown = screenMin.y + (screenMax.y / 2);
        // Abs keeps the margins positive even if screenMax is negative.
        itemMarginX = Mathf.Abs(screenMax.x/itemMargin);
        itemMarginY = Mathf.Abs(screenMax.y/itemMargin);
    }

    /// <summary>
    /// Each setting reads a PlayerPrefs override and falls back to the Constant default when the
    /// key is absent.
    /// </summary>
    private void ParseConstants () {
        parseNumColors = PlayerPrefs.GetInt("kNumInitColors", Constant.kNumInitColors);
        parseNumTotalColors = PlayerPrefs.GetInt("kNumTotalColors", Constant.kNumTotalColors);
        parseStepAddColor = PlayerPrefs.GetInt("kStepAddColor", Constant.kStepAddColor);
        parseDelayNoActionAddRow = PlayerPrefs.GetFloat("kDelayNoActionAddRow", (float)Constant.kDelayNoActionAddRow);
        parseDelayAddRow = PlayerPrefs.GetFloat("kDelayAddRow", (float)Constant.kDelayAddRow);
        parseDelayAddRowMinimum = PlayerPrefs.GetFloat("kDelayAddRowMinimum", (float)Constant.kDelayAddRowMinimum);
        parseDelayAddRowDecrease = PlayerPrefs.GetFloat("kDelayAddRowDecrease", Constant.kDelayAddRowDecrease);
        parseAddRowAfterMatch = PlayerPrefs.GetInt("kAddRowAfterMatch", Constant.kAddRowAfterMatch);
        parseMinStartingHeight = PlayerPrefs.GetInt("kMinStartingHeight", Constant.kMinStartingHeight);
        parseMaxStartingHeight = PlayerPrefs.GetInt("kMaxStartingHeight", Constant.kMaxStartingHeight);
    }

    /// <summary>
    /// Applies mode settings on top of ParseConstants; Classic and Survival keep the defaults.
    /// </summary>
    public void SetGameMode (int gameMode) {

        _gameMode = gameMode;

        switch (_gameMode) {
            case (int)Tools.ModeGame.Classic: {

            } break;
            case (int)Tools.ModeGame.RushMode: {
                _gameDuration = 0;
                // With no default given, a missing key yields 0.
                parseRushModePoints = PlayerPrefs.GetInt("kRushModePoints");
            } break;
            case (int)Tools.ModeGame.TimeAttack: {
                // The duration is in seconds, since UpdateTimer subtracts Time.deltaTime from it.
                _gameDuration = PlayerPrefs.GetInt("kTimeAttackModeDuration", Constant.kTimeAttackModeDuration);
                parseDelayNoActionAddRow = PlayerPrefs.GetFloat("kTimeAttackModeDelayNoActionAddRow", Constant.kTimeAttackModeDelayNoActionAddRow);
                parseTimeAttackModePerfectBonusTime = PlayerPrefs.GetInt("kTimeAttackModePerfectBonus", Constant.kTimeAttackModePerfectBonus);
                // No time has gone by yet: the countdown starts from the full duration.
                UpdateTimer(0);
                break;
            }
            case (int)Tools.ModeGame.Survival: {

            } break;
        }
    }
    #endregion

    #region Create Grid
    /// <summary>
    /// Takes an Item from the pool and places it at row r, column c with the given colour type;
    /// CreateNextItems passes row -1 for preview items.
    /// </summary>
    private Item CreateItem (int r, int c, int type) {
    	Item item = poolItem.GetPooledType<Item>();
        item.SetWorldInfo(this, r, c, type);
        return item;
    }

    /// <summary>
    /// Column heights are uniform over the range from parseMinStartingHeight to
    /// parseMaxStartingHeight, both included. For example, with 2 and 4, Range(0, 3) yields 0 to 2,
    /// so heights run from 2 to 4. Types are drawn from 0 up to parseNumColors - 1.
    /// </summary>
    private void CreateItems ()
     {
        for (int c = 0; c < Constant.kNumCol; ++c)
        {
            List<Item> column = new List<Item>();
            int numItemToStart = (parseMinStartingHeight + UnityEngine.Random.Range(0, parseMaxStartingHeight - parseMinStartingHeight + 1));

            for (int r = 0; r < Constant.kNumRow; ++r)
            {
                int type = (r < numItemToStart) ? UnityEngine.Random.Range(0, parseNumColors) : -1;
                if (type == -1) continue;

                column.Insert(r, CreateItem(r, c, type));
            }
            _items.Insert(c, column);
        }
        _isPaused = false;
        // Reads the collider of the first item in column 0, so that column must not start empty;
        // the dot size is derived from it.
        itemBounds = _items[0][0].gameObject.GetComponent<BoxCollider2D>().bounds.size;
        dotScale = itemBounds.x / 3;
    }

    /// <summary>
    /// On the first call it builds the preview list with one item per column. After a row has been
    /// pushed (startToFill), it refills only the slots left null.
    /// </summary>
    private void CreateNextItems () {
        if (startToFill) {
            for (int c = 0; c < Constant.kNumCol; ++c) {
                if (_nextItems[c] == null) {
                    _nextItems[c] = CreateItem(-1, c, UnityEngine.Random.Range(0, parseNumColors)).Scale(false);
                }
            }
        } else {
            for (int c = 0; c < Constant.kNumCol; ++c) {
                _nextItems.Insert(c, CreateItem(-1, c, UnityEngine.Random.Range(0, parseNumColors)).Scale(false));
            }
        }
    }

    /// <summary>
    /// Sorting by object name is what matches label index to column index;
    /// SetColumnScoreLabelWithValue and HideScoreLabel both index by column.
    /// </summary>
    private void CreateColumnScoresLabel () {
        _columnScoresLabel = new List<ScoreLabel>();
        _columnScoresLabel.AddRange(FindObjectsOfType<ScoreLabel>());

        _columnScoresLabel.Sort(delegate(ScoreLabel p1, ScoreLabel p2) {
            return String.Compare(p1.gameObject.name, p2.gameObject.name);
        });

        _columnScoresLabel.ForEach(obj => {
            obj.GetComponent<UnityEngine.UI.Image>().color = Constant.kLineColor[colorPack];
        });

        HideScoreLabel(-1); // all
    }

    /// <summary>
    /// Bonus labels are sorted the same way, because UpdateBonusValue shows the label at index maxR
    /// - 1.
    /// </summary>
    private void CreateScoreBonusLabel () {
        _labelScoreBonus = new List<ScoreBonus>();
        _labelScoreBonus.AddRange(FindObjectsOfType<ScoreBonus>());

        _labelScoreBonus.Sort(delegate(ScoreBonus p1, ScoreBonus p2) {
            return String.Compare(p1.gameObject.name, p2.gameObject.name);
        });

        _labelScoreBonus.ForEach(obj => {
            obj.SetVisible(false);
            obj.GetComponent<UnityEngine.UI.Image>().color = Constant.kLineColor[colorPack];
        });
    }
    #endregion

    #region Select Item
    /// <summary>
    /// A valid step selects the run and extends the route; the first valid pick also starts the
    /// mode timer through _isStart. With two or more columns picked, an invalid touch on the column
    /// that _selectedItems.Last(1) sits in steps the route back one column.
    /// </summary>
    private void SelectItemWithPosition (Item item) {
        if (IsValidItem(item)) {
            if (!_isStart) _isStart = true;

            GetItemAndNeighborsAnd(true, item);
            DrawLineToLastPoint(item);
            return;
        }

        if (_selectedItems.Count >= 2 && item.col == _selectedItems.Last(1).col) {
            UndoRoute();
        }
    }

    /// <summary>
    /// Undoes one route step in this order: deselect the last column, refresh the bonus label, then
    /// drop the last line point, segment column and dot. Finally both ends of the pointer segment
    /// move onto the new last dot, so the segment no longer starts from the removed one.
    /// </summary>
    private void UndoRoute () {
        DeselectLastColumn();
        SetBonusScoreMaxCol();
        if (vectorLine.points.IsNotEmpty()) vectorLine.points.RemoveLast();
        if (colIndexesForSegment.IsNotEmpty()) colIndexesForSegment.RemoveLast();
        Singleton<SoundManager>.Instance.PlaySound(deselect);
        if (_dots.IsNotEmpty()) {
            poolDot.ReturnObject(_dots.Last());
            _dots.RemoveLast();
        }
        if (vectorLineEnd.points.IsNotEmpty() && _dots.IsNotEmpty()) {
            vectorLineEnd.points[0] = _dots.Last().Position();
            vectorLineEnd.points[1] = _dots.Last().Position();
        }
    }

    /// <summary>
    /// duringClick is set even when the touch is refused. A route starts only when the grid is
    /// unpaused and unlocked and the game is still running.
    /// </summary>
    public void TouchBegan (Item item) {
        duringClick = true;

        if (!_isPaused && !_isLocked && !gameController._isEnded)
        {
            _isLocked = true;
            GameEventManager.TouchBegan();
            SelectItemWithPosition(item);
        }
    }

    /// <summary>
    /// Drawing state is cleared first in every case. With at least kMinMatchCol picked columns the
    /// runs score and explode and the idle timer restarts; otherwise every pick is rolled back.
    /// Neither path clears _isLocked directly.
    /// </summary>
    public void TouchEnd (Item item) {

        _exploseRevive = false;
        vectorLine.Clear();
        vectorLineEnd.Clear();
        ClearDot();
        colIndexesForSegment.Clear();

        if (!_isPaused && !gameController._isEnded)
        {
            duringClick = false;
            if (_selectedItems.Count >= Constant.kMinMatchCol)
            {
                _noActionDelay = 0;
                ExploseSelectedItems();
                if (parseDelayNoActionAddRow > 0) {
                    _noActionDelay = 0;
                    // Stops the warning shake on the preview row.
                    WarningAddAutomaticLine(false);
                }
            }
            else
            {
                DeselectAllItems();
            }
        }
    }

    /// <summary>
    /// Moves extend or undo the route; unlike TouchBegan, this makes no lock check.
    /// </summary>
    public void TouchMove (Item item) {
        if (!_isPaused && !gameController._isEnded) {
            SelectItemWithPosition(item);
        }
    }

    /// <summary>
    /// Selects or deselects the whole vertical run that contains item. Sorting by descending row
    /// puts the topmost run item first, and only that item is added to or removed from
    /// _selectedItems; only items above it are moved. For example, a run in rows 1 to 3 stores the
    /// row-3 item and moves rows 4 and up. When a deselection leaves at most one entry, the whole
    /// selection is dropped and input unlocks 0.2 s later.
    /// </summary>
    private void GetItemAndNeighborsAnd (bool selectItem, Item item) {
        Singleton<SoundManager>.Instance.PlaySound(selectItem ? select : deselect);
        List<Item> inArray = new List<Item>();
        inArray.Add(item);
        inArray = GetRecursiveNeighborsWithItem(item, inArray);

        inArray.Sort(delegate(Item i1, Item i2) { return i2.row.CompareTo(i1.row); });
        for (int i = 0 ; i < inArray.Count ; i++)
        {
            Item it = inArray[i];
            if (i == 0) {
                UpdateItemsPositionFromRow(it.row, it.col, selectItem);
                if (selectItem) {
                    _selectedItems.Add(it);
                } else {
                    _selectedItems.Remove(it);
                }
            }

            if (selectItem) {
                it.SelectItem();
            } else {
                it.DeselectItem();
            }
        }

        if (selectItem) {
            // The column label shows the run length.
            SetColumnScoreLabelWithValue(inArray.Count, item.col);
        } else {
            HideScoreLabel(item.col);
        }

        SetBonusScoreMaxCol();

        if (_selectedItems.Count <= 1 && !selectItem) {
            _selectedItems.Clear();
            item.DeselectItem();
            HideScoreLabel(-1);
            UpdateBonusValue(-1);
            Invoke("Unlock", 0.2f);
        }
    }

    private void DeselectAllItems () {
        int selectedItemCount = _selectedItems.Count;
        // A copy, since each call removes from _selectedItems and the last one clears it.
        List<Item> selectedItems = new List<Item>(_selectedItems);

        if (selectedItemCount > 0) {
            for (int index = 0 ; index < selectedItemCount ; index++)
            {
                GetItemAndNeighborsAnd(false, selectedItems[index]);
            }
        }

        vectorLine.Clear();
        vectorLineEnd.Clear();
    }

    /// <summary>
    /// Walks depth-first up and down one column through contiguous items of itemRef's type, adding
    /// each to inArray, and returns that same list. Neighbours are read at list index r - 1 and r +
    /// 1, so rows must match list positions. Contains stops an item from being visited twice.
    /// </summary>
    private List<Item> GetRecursiveNeighborsWithItem (Item itemRef, List<Item> inArray)
    {
        Item nextItem;
        int r = itemRef.row;
        int c = itemRef.col;

        if ((r > 0)) {
            nextItem = _items[c][r-1];
            if ((nextItem != null) && (nextItem._type == itemRef._type) && (!inArray.Contains(nextItem)))
            {
                inArray.Add(nextItem);
                GetRecursiveNeighborsWithItem(nextItem, inArray);
            }
        }

        if ( (r < Constant.kNumRow - 1) && (r + 1 < _items[c].Count) ) {
            nextItem = _items[c][r+1];
            if ((nextItem != null) && (nextItem._type == itemRef._type) && (! inArray.Contains(nextItem)))
            {
                inArray.Add(nextItem);
                GetRecursiveNeighborsWithItem(nextItem, inArray);
            }
        }
        return inArray;
    }

    /// <summary>
    /// A first pick of any unselected item with a type of 0 or more is valid. The second pick fixes
    /// _selectedSens as its column minus the first column. After that, a pick needs the last picked
    /// type and the next column in that direction, not already used. For example, a first pick in
    /// column 2 and a second in column 3 gives +1, so column 4 comes next; a second pick in the
    /// same column gives 0 and fails.
    /// </summary>
    private bool IsValidItem (Item item) {
        if ((!item.isSelected) && (item._type >= 0))
        {
            if (_selectedItems.Count == 0) {
                return true;
            }
			if(_selectedItems.Count == 1) _selectedSens = item.col - _selectedItems.First().col;
            if (item._type == _selectedItems.Last()._type)
            {
				if ( _selectedSens > 0 ) {
                    if( item.col == _selectedItems.Last().col + 1 ) return !IsSelectedItemsContainsCol(item.col);
				} else if ( _selectedSens < 0 ) {
                    if( item.col == _selectedItems.Last().col - 1 ) return !IsSelectedItemsContainsCol(item.col);
				}
            }
        }
        return false;
    }

    /// <summary>
    /// Linear scan: true when any picked entry lies in col.
    /// </summary>
    private bool IsSelectedItemsContainsCol (int col) {

        if (_selectedItems.Count == 0) return false;

        foreach (Item it in _selectedItems)
        {
            if (it.col == col) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Moves every item above row in column col, with MoveTop when selecting and MoveBottom when
    /// deselecting.
    /// </summary>
    private void UpdateItemsPositionFromRow (int row, int col, bool top) {
        int count = _items[col].Count;

        for (int i = row + 1 ; i < count ; i++)
        {
            if (top) {
                _items[col][i].MoveTop();
            } else {
                _items[col][i].MoveBottom();
            }
        }
    }
    #endregion

    #region Explose Item

    /// <summary>
    /// Scores before anything explodes, because ComputeScore and AreAllColumnsUsed read the current
    /// runs. A perfect match (every column used) adds kPerfectBonusPoints, plus bonus time in
    /// TimeAttack. Once _totalScore, as last set by ChangeScore, reaches parseStepAddColor, each
    /// match unlocks one more colour, up to parseNumTotalColors.
    /// </summary>
    private void ExploseSelectedItems () {

        bool allColumnsUsed = AreAllColumnsUsed();
        int points = ComputeScore();
        if (allColumnsUsed) // score bonus for match all columns
        {
            points += PlayerPrefs.GetInt("kPerfectBonusPoints", Constant.kPerfectBonusPoints);
        }

        GameEventManager.AddScore(points);

        if (_totalScore >= parseStepAddColor && parseNumColors < parseNumTotalColors)
        {
            parseNumColors++;
        }

        // Custom
        if (_gameMode == (int)Tools.ModeGame.TimeAttack && allColumnsUsed)
        {
            _gameDuration += parseTimeAttackModePerfectBonusTime;
        }
        else if (_gameMode == (int)Tools.ModeGame.RushMode)
        {
            // RushMode ends once the running total reaches parseRushModePoints.
            if (_totalScore >= parseRushModePoints)
            {
                EndModeRush();
            }
        }

        AnimeExplosionEnd();

        if (allColumnsUsed) // score bonus for match all columns
        {
            AddOnePerfect();
        }

        UpdateBonusValue(-1);
        HideScoreLabel(-1);
    }

    /// <summary>
    /// Collects every picked run into explosingItems and _selectedColIndexes, then schedules
    /// Explose on each item from the lowest row upward. Items within a run go 0.08 s apart, so a
    /// three-item run explodes at 0, 0.08 and 0.16 s; runs in different columns start together.
    /// </summary>
    private void AnimeExplosionEnd () {

        _selectedColIndexes.Clear();
        explosingItems.Clear();

        foreach (Item it in _selectedItems)
        {
            float delay = 0;
            List<Item> inArray = new List<Item>();
            inArray.Add(it);
            inArray = GetRecursiveNeighborsWithItem(it, inArray);

            inArray.Sort(delegate(Item i1, Item i2) { return i1.row.CompareTo(i2.row); });
            explosingItems.AddRange(inArray);

            foreach (Item inArrayIt in inArray) {

                if(! _selectedColIndexes.Contains(inArrayIt.col) ) {
                    _selectedColIndexes.Add(inArrayIt.col);
                }
                inArrayIt.Invoke("Explose", delay);
                delay += explodeAnim;
            }

            SetColumnScoreLabelWithValue(0, it.col);
        }

    }

    private void AddOnePerfect () {
        string txt = Localization.GetText("game.perfect");
        DisplayInfosMessage(txt, 0.65f, new Color(1.0f, 0.9490196f, 0.29411766f), true);
        GameEventManager.AddPerfect();
        Singleton<SoundManager>.Instance.PlaySound(perfect);
    }

    /// <summary>
    /// index is a 1-based label number. Any value below 1 hides every bonus label; otherwise only
    /// the label at index - 1 shows. For example, 3 shows the label at index 2.
    /// </summary>
    private void UpdateBonusValue (int index) {

        if (index < 1) {
            _labelScoreBonus.ForEach(obj => {
                obj.SetVisible(false);
            });
        } else {
            int totalCount = _labelScoreBonus.Count;
            for (int i = 0 ; i < totalCount ; ++i) {
                _labelScoreBonus[i].SetVisible( i == (index-1) );
            }
        }
    }

    /// <summary>
    /// Handler for OnScoreChange and the only writer of _totalScore.
    /// </summary>
    private void ChangeScore (int totalScore) {
        _totalScore = totalScore;
    }

    /// <summary>
    /// Compacts each column after its runs are gone: every item takes its list index as its row. At
    /// the first index whose stored row differs, the item just below the gap plays Tombe, once per
    /// column. A row push follows after the move animation, unless parseAddRowAfterMatch is -1 or
    /// the game has ended.
    /// </summary>
    private void UpdateItemsPositionAfterExplosion () {
        _selectedItems.Clear();

        for (int i = 0 ; i < Constant.kNumCol ; i++) {
            int countI = _items[i].Count;

            if (countI == 0) continue;

            bool tombe = true;
            for (int j = 0 ; j < countI ; j++) {
                if (_items[i][j].row != j && j > 0 && tombe) {
                    _items[i][j-1].Tombe();
                    tombe = false;
                }

                _items[i][j].UpdateRow(j, i, true, true, false);
            }
        }

        if (parseAddRowAfterMatch != -1 && !gameController._isEnded) {
            Invoke("AddNextItemsToGrid", Item.ANIM_DURATION_MOVE + 0.1f);
        }
    }

    /// <summary>
    /// Points are the sum of the run lengths plus the highest row reached plus 1. For example, runs
    /// of 2, 1 and 3 items whose top item is in row 4 give 6 + 5 = 11. An empty selection scores 0.
    /// </summary>
    private int ComputeScore () {
        int points = 0;
        if (_selectedItems.Count > 0) {
            int maxR = 0;
            foreach (Item item in _selectedItems)
            {
                int score = 0;
                List<Item> inArray = new List<Item>();
                inArray.Add(item);
                inArray = GetRecursiveNeighborsWithItem(item, inArray);
                score = inArray.Count;
                points += score;
                foreach (Item it in inArray) {
                    if (it.row > maxR) {
                        maxR = it.row;
                    }
                }
            }
            maxR++;
            points += maxR;
        }
        return points;
    }

    private void SetColumnScoreLabelWithValue (int val, int col) {
        _columnScoresLabel[col].UpdateValue(val);
    }

    /// <summary>
    /// A col of -1 hides every column label.
    /// </summary>
    private void HideScoreLabel (int col) {
        if (col == -1) {
            _columnScoresLabel.ForEach(obj => {
                obj.SetVisible(false);
            });
        } else {
            _columnScoresLabel[col].SetVisible(false);
        }
    }

    /// <summary>
    /// Finds the highest row among the picked runs, adds 1 and passes the result to
    /// UpdateBonusValue. An empty selection passes 0, which hides all bonus labels.
    /// </summary>
    private void SetBonusScoreMaxCol () {
        int maxR = 0;
        if (_selectedItems.IsNotEmpty())
        {
            foreach (Item item in _selectedItems)
            {
                List<Item> inArray = new List<Item>();
                inArray.Add(item);
                inArray = GetRecursiveNeighborsWithItem(item, inArray);
                foreach (Item it in inArray)
                {
                    if (it.row > maxR)
                    {
                        maxR = it.row;
                    }
                }
            }
            maxR++;
        }
        UpdateBonusValue(maxR);
    }

    /// <summary>
    /// True only when the number of distinct picked columns equals kNumCol; an empty selection
    /// gives false.
    /// </summary>
    private bool AreAllColumnsUsed () {
        List<int> cols = new List<int>();
        if (!_selectedItems.IsEmpty()) {
            int col;

            foreach (Item it in _selectedItems)
            {
                col = it.col;
                if (! cols.Contains(col)) {
                    cols.Add(col);
                }
            }
        } else {
            return false;
        }
        return (cols.Count == Constant.kNumCol);
    }
    #endregion

    #region Line DrawColor
    /// <summary>
    /// Adds one route point per column, placed at the item's x and the mean y of its run raised by
    /// 0.2, at z -4. The pointer segment starts as two equal points there; later steps move both
    /// points onto the new point, and FollowFinger then pulls point 1 toward the pointer.
    /// </summary>
    private void DrawLineToLastPoint (Item item) {
        if (!_selectedItems.IsEmpty() && colIndexesForSegment.NotContainsOrIsEmpty(item.col)) {
            colIndexesForSegment.Add(item.col);

            Vector3 pos = AverageSelectedPositionForItem(item);
            pos = pos.WithY(pos.y + 0.2f);
            DrawDot(pos, Constant.kLineDotRadius, Constant.kLineColor[colorPack]);

            if (vectorLineEnd.points.IsEmpty()) {
                vectorLineEnd.points.Add(pos);
                vectorLineEnd.points.Add(pos);
            } else {
                vectorLineEnd.points[0] = pos;
                vectorLineEnd.points[1] = pos;
            }
        }
    }

    /// <summary>
    /// A missing key yields colour pack 0.
    /// </summary>
    private void UpdateColorPackFromPref()
    {
        colorPack = PlayerPrefs.GetInt("kColorPack");
    }

    /// <summary>
    /// Appends the point to the route line and places a pooled dot there at z -5. The dot is
    /// tracked in _dots so that UndoRoute and ClearDot can hand it back.
    /// </summary>
    private void DrawDot (Vector3 pos, float radius, Color color)
    {
        vectorLine.AddPoint(pos);
        GameObject go = poolDot.GetPooledObject();
        go.GetComponent<SpriteRenderer>().color = color;
        go.Position(pos.WithZ(-5.0f));
        go.LocaleScale(new Vector3(dotScale, dotScale, 1));
        _dots.Add(go);
    }

    /// <summary>
    /// For example, a run at y 1.0 and 2.0 gives 1.5; the x comes from item alone.
    /// </summary>
    private Vector3 AverageSelectedPositionForItem (Item item) {
        float yPosition = 0;

        List<Item> inArray = new List<Item>();
        inArray.Add(item);
        inArray = GetRecursiveNeighborsWithItem(item, inArray);

        inArray.ForEach(i => yPosition += i.Position().y);
        yPosition /= inArray.Count;

        return new Vector3(item.Position().x, yPosition, -4.0f);
    }
    #endregion

    #region NextItems
    /// <summary>
    /// Flags the end when any column already holds 7 items. In columns the last explosion did not
    /// touch, it walks from the top down and raises every item's row by one, which frees row 0; the
    /// item at index 0 also plays Monte. A one-item column is left as it is here and is raised
    /// later through CheckIfColumnMustGoAbove. Input unlocks 0.35 s later.
    /// </summary>
    private void MoveItemToTheNextRow () {
        for (int i = 0 ; i < Constant.kNumCol ; ++i) {
            int count = _items[i].Count;

            // no items
            if (count == 0) continue;

            if (count == 7) {
                gameController._isEnded = true;
            }

            if (! _selectedColIndexes.Contains(i)) {
                for (int j = count-1 ; j > 0 ; j--) {
                    Item item2 = _items[i][j];
                    if (item2 != null) {
                        Item item1 = _items[i][j-1];
                        if (item1 != null) {
                            item2.UpdateRow(j + 1, i, true, true, false);
                            item1.UpdateRow(j, i, true, true, false);
                            if (j == 1) item1.Monte();
                        }
                    }
                }
            }
        }

        Invoke("Unlock", 0.35f);
    }

    /// <summary>
    /// Pushes each preview item into row 0 of every column that is empty or was not touched by the
    /// last explosion. If an item still sits at row 0, the whole column is raised first. Each used
    /// preview slot becomes null, and startToFill switches CreateNextItems to refilling.
    /// </summary>
    private void AddNextLineItemsToGrid () {
        for (int c = 0 ; c < Constant.kNumCol ; ++c) {
            if (IsEmptyColumn(c) || ! _selectedColIndexes.Contains(c)) {
                Item nextItem = _nextItems[c].Scale(true);
                nextItem.gameObject.LocaleScaleX(itemScaleX);

                if (_items[c].Count == 0) {
                    nextItem.UpdateRow(0, c, true, false);
                    _items[c].Add(nextItem);
                } else {
                    if (CheckIfColumnMustGoAbove(c)) {
                        _items[c].ForEach(it => { it.UpdateRow(it.row + 1, c, true, false); });
                    }

                    // Update row to where item will move (why? because can cause a factory bug)
                    nextItem.UpdateRow(0, c, true, false);
                    _items[c].Insert(0, nextItem);
                }

                _nextItems[c] = null;
                startToFill = true;
            }
        }
    }

    /// <summary>
    /// A full row push: raise the columns, insert the preview row, update the shaking, refill the
    /// preview and forget the matched columns. Raising must come before inserting so that row 0 is
    /// free. If no pair of adjacent columns shares a type, a message shows and another row is
    /// pushed after 1 s. CheckEndGame runs last.
    /// </summary>
    private void AddNextItemsToGrid () {
        _isLocked = true;

        MoveItemToTheNextRow();
        AddNextLineItemsToGrid();
        CheckNearLimit();
        CreateNextItems();

        _selectedColIndexes.Clear();

        if (! HasSolutions()) {
            DisplayInfosMessage(Localization.GetText("game.nosolutions"), 0.75f, new Color(0.9764706f, 0.96862745f, 0.87058824f), false);
            Invoke("AddAutomaticLine", 1);
            Singleton<SoundManager>.Instance.PlaySound(noMatch);
        }

        CheckEndGame();
    }

    private void Unlock () {
        _isLocked = false;
    }

    /// <summary>
    /// Marks every still-picked column as matched, so this push neither raises nor feeds those
    /// columns unless they are empty.
    /// </summary>
    private void AddAutomaticLine () {
        _selectedItems.ForEach(item => _selectedColIndexes.Add(item.col));

        Singleton<SoundManager>.Instance.PlaySound(addLine);
        AddNextItemsToGrid();
    }

    /// <summary>
    /// Shakes or stills each preview item; null slots are skipped.
    /// </summary>
    private void WarningAddAutomaticLine (bool state) {
        _willUpWarning = state;
        if (!_nextItems.IsEmpty())
        {
            _nextItems.ForEach(item =>
            {
                if (item != null)
                {
                    item.Shake(state);
                }
            });
        }
    }
    #endregion

    #region GameOver
    private bool IsEmptyColumn(int col) {
        return (_items[col].Count == 0);
    }

    /// <summary>
    /// Clears the route drawing. If any column holds 7 items, it marks the game ended and raises
    /// EndGame(false).
    /// </summary>
    public void CheckEndGame () {
        vectorLine.Clear();
        vectorLineEnd.Clear();
        ClearDot();

        if (IsFinishedGame()) {
            gameController._isEnded = true;
            UpdateColorPackFromPref();
            GameEventManager.EndGame(false);
        }
    }

    /// <summary>
    /// Explodes the items above row 3 in every column holding more than 3 items; in a full column
    /// of 7 that is rows 4 to 6.
    /// </summary>
    public void RemoveThreeLastLine()
    {
        int count;

        for (int i = 0 ; i < Constant.kNumCol ; ++i)
        {
            count = _items[i].Count;

            if( count > 3 ) {
                RemoveThreeLastItem(i);
            }
        }
    }

    /// <summary>
    /// _exploseRevive stops ItemHasExplosed from compacting the grid while these items go. Items
    /// are scheduled from the top down, 0.15 s apart, and index 0 is never visited.
    /// </summary>
    private void RemoveThreeLastItem(int col)
    {
        ShakeColumn(col, false);
        explosingItems.Clear();

        int i = _items[col].Count - 1;

        float delay = 0;
        _exploseRevive = true;

        for (; i > 0; i--) {
            if(_items[col][i].row > 3) {
                explosingItems.Add( _items[col][i] );
                _items[col][i].Invoke("Explose", delay);
                delay += 0.15f;
            }
        }
    }

    /// <summary>
    /// Only the end of the game-over message opens the game-over screen, 0.35 s later.
    /// </summary>
    private void OnMessageEnd (string txt){
        if(txt.Equals( Localization.GetText("game.gameover")) ){
            GameEventManager.ShowGameOverScreen(0.35f);
        }
    }

    /// <summary>
    /// True when any column holds 7 items.
    /// </summary>
    private bool IsFinishedGame()
    {
        int count;

        for (int i = 0; i < Constant.kNumCol; ++i)
        {
            count = _items[i].Count;

            if (count == 7)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Plays the game-over sound, then goes column by column: each item stops shaking, drops to y
    /// -3 over 0.25 s and fades over 0.75 s. The wait after each item grows with the column index,
    /// for example 0.03 s in column 3.
    /// </summary>
    private IEnumerator Hide()
    {
        Singleton<SoundManager>.Instance.PlaySound(gameOver);

        float timeDelay = 0;
        float animTime = 0.25f;

        for (int i = 0 ; i < Constant.kNumCol ; i++) {
            timeDelay = i * 0.01f;
            int len = _items[i].Count;

            for (int j = 0 ; j < len ; j++) {
                if (_items[i][j] != null) {
                    _items[i][j].Shake(false);
                    _items[i][j].gameObject.transform.DOMoveY(-3, animTime);
                    _items[i][j].gameObject.transform.GetComponent<SpriteRenderer>().DOFade(0, animTime + 0.5f);
                }
                yield return new WaitForSeconds(timeDelay);
            }
        }
    }

    /// <summary>
    /// this == null uses Unity's overloaded equality, which is true for a destroyed component.
    /// </summary>
    public void AnimEndGame()
    {
        if (this == null) {
            return;
        }

        DisplayInfosMessage(Localization.GetText("game.gameover"), 0.65f, Constant.kGameOverColor[colorPack], false);
        StartCoroutine(Hide());
    }
    #endregion

    #region Items Near Limit
    /// <summary>
    /// Clears _exploseRevive, then shakes columns holding more than 5 items and stills the others;
    /// empty columns are skipped.
    /// </summary>
    void CheckNearLimit () {
        _exploseRevive = false;
        int count = 0;

        for (int i = 0 ; i < Constant.kNumCol ; ++i) {
            count = _items[i].Count;

            if (count == 0) continue;

            ShakeColumn(i, count > 5);
        }
    }

    private void ShakeColumn (int col, bool shake) {
        if(_items[col].IsEmpty()) return;

        _items[col].ForEach(obj => {
            obj.Shake(shake);
        });
    }
    #endregion

    /// <summary>
    /// A solution exists when some type in column i also appears anywhere in column i + 1; the last
    /// column is checked only as a right-hand neighbour.
    /// </summary>
    private bool HasSolutions() {
        Item it;
        int count;

        for (int i = 0 ; i < Constant.kNumCol-1 ; i++) {
            count = _items[i].Count;

            for (int j = 0 ; j < count ; j++) {
                it = _items[i][j];
                if(IsColumn(i+1, it._type)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when any item in col has the given type and that type is 0 or more.
    /// </summary>
    private bool IsColumn (int col, int type) {
        Item it;
        int count = _items[col].Count;

        for (int i = 0 ; i < count ; i++) {
            it = _items[col][i];
            if(it._type >= 0) {
                if(it._type == type) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Each frame while the game runs, this advances the mode timer once play has started and
    /// checks every 0.25 s whether the pointer has fallen back behind the last picked item. It also
    /// runs the idle timers. FollowFinger runs every frame, even after the game ends.
    /// </summary>
    void Update () {
        if (!gameController._isEnded && !_isPaused) {

            if (_isStart) {
                UpdateTimer(Time.deltaTime);
            }

            if (duringClick && _selectedItems.IsNotEmpty() && checkMouse < 0.25f) {
                checkMouse += Time.deltaTime;

                if (checkMouse >= 0.25f) {
                    checkMouse = 0;

                    // if dir right and mouse inferior j position
                    if ((_selectedSens > 0 && GetMouseWorldPosition().x < _selectedItems.Last().Position().x - _selectedItems.Last().spriteRenderer.bounds.size.x / 2) ||
                            (_selectedSens < 0 && GetMouseWorldPosition().x > _selectedItems.Last().Position().x + _selectedItems.Last().spriteRenderer.bounds.size.x / 2)) {

                        // Behind means more than half a sprite width past the last item's centre,
                        // against the route direction.
                        UndoRoute();
                    }
                }
            }

            // Shrinking-interval mode. The warning starts 2 s before parseDelayNoActionAddRow, and
            // a row is pushed after _delayAddRow idle seconds. Each push cuts the interval by
            // parseDelayAddRowDecrease, down to the minimum. For example, 10 s with a decrease of
            // 1 and a minimum of 7 gives waits of 10, 9, 8, 7 and 7.
            if (parseDelayAddRow > 0) {
                _noActionDelay += Time.deltaTime;

                if (!_willUpWarning && _noActionDelay >= (parseDelayNoActionAddRow - 2)) {
                    WarningAddAutomaticLine(true);
                }

                if (_noActionDelay > _delayAddRow) {
                    _willUpWarning = false;
                    _noActionDelay = 0;
                    _delayAddRow -= parseDelayAddRowDecrease;
                    if (_delayAddRow < parseDelayAddRowMinimum) {
                        _delayAddRow = parseDelayAddRowMinimum;
                    }

                    // During a touch, UnTouch unwinds the route first and then pushes the row
                    // itself.
                    if (_isLocked) {
                        StartCoroutine(UnTouch());
                        return;
                    }

                    AddAutomaticLine();
                }
            } else if (parseDelayNoActionAddRow > 0) {
                _noActionDelay += Time.deltaTime;

                if (_noActionDelay > parseDelayNoActionAddRow) {
                    _noActionDelay = 0;
                    if(_isLocked) {
                        DeselectAllItems();
                    }
                    AddAutomaticLine();
                }
            }
        }
        FollowFinger();
    }

    /// <summary>
    /// Hides the last picked column's label, deselects that column's run and drops the column from
    /// the selection.
    /// </summary>
    private void DeselectLastColumn () {
        HideScoreLabel(_selectedItems.Last().col);

        List<Item> inArray = new List<Item>();	
        inArray.Add(_selectedItems.Last());
        inArray = GetRecursiveNeighborsWithItem(inArray[0], inArray);
        inArray.ForEach(it => it.DeselectItem());

        _selectedItems.RemoveLast();
    }

    /// <summary>
    /// Rolls the selection back one column every 0.1 s, skipping indexes the list no longer has. It
    /// then resets the selection, labels, dots, lock and drag flag before pushing a row.
    /// </summary>
    private IEnumerator UnTouch () {
        int len = _selectedItems.Count;

        List<Item> inArray = new List<Item>();
        for (int i = 0 ; i < len ; ++i) {
            inArray.Clear();
            if (i >= _selectedItems.Count) continue;
            inArray.Add(_selectedItems[i]);
            inArray = GetRecursiveNeighborsWithItem(_selectedItems[i], inArray);
            inArray.ForEach(item => item.DeselectItem());
            yield return new WaitForSeconds(0.1f);
        }

        _selectedItems.Clear();
        HideScoreLabel(-1);
        UpdateBonusValue(-1);
        ClearDot();
        Unlock();
        duringClick = false;

        AddAutomaticLine();
    }

    /// <summary>
    /// Moves the pointer segment's end to the pointer when the pointer lies ahead of it in the
    /// route direction; during a drag, moves up to threshold are ignored.
    /// </summary>
    private void FollowFinger () {
        mouseWorld = GetMouseWorldPosition().WithZ(-4.0f);

        float dist = Vector3.Distance(lastPos, mouseWorld);
        if (dist <= threshold && duringClick){
            return;
        }

        lastPos = mouseWorld;
        if (duringClick && vectorLineEnd.points.IsNotEmpty()) {

            if ( (mouseWorld.x > vectorLineEnd.points[1].x && _selectedSens > 0) ||
                    (mouseWorld.x < vectorLineEnd.points[1].x && _selectedSens < 0) ) {

                vectorLineEnd.points[1] = mouseWorld.WithZ(-4.0f);
            }
        }
    }
    #endregion

    /// <summary>
    /// Hands every dot back through Recycle and empties the list.
    /// </summary>
    private void ClearDot () {
        poolDot.Recycle();
        _dots.Clear();
    }

    /// <summary>
    /// Pauses every item on the board; the preview items are not included.
    /// </summary>
    public void PauseGrid (bool paused) {
    	_isPaused = paused;
        _items.ForEach(list => 
            list.ForEach(item => 
                {
                    item.PauseItem(paused);
                }
            )
        );
    }

    /// <summary>
    /// pos is treated as a screen position: it is converted to world space, and the result is true
    /// when any 2D collider covers it.
    /// </summary>
    public override bool HitTestWithWorldPos (Vector2 pos) {
        return Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(pos).xy());
    }

    void DisplayInfosMessage (string message, float time, Color color, bool DisplayStars) {
        MessageController.Instance().Show(message, time, color, DisplayStars);
    }

    /// <summary>
    /// Counts up in Classic and RushMode and down in TimeAttack, where reaching 0 clamps the time
    /// and ends the game. Survival is not timed.
    /// </summary>
    void UpdateTimer (float delta) {
        if (!_isPaused)
        {
            if (_gameMode == (int)Tools.ModeGame.RushMode || _gameMode == (int)Tools.ModeGame.Classic)
            {
                _gameDuration += delta;
            }
            else if (_gameMode == (int)Tools.ModeGame.TimeAttack)
            {
                _gameDuration -= delta;
                if (_gameDuration <= 0)
                {
                    _gameDuration = 0;
                    EndModeTimeAttack();
                }
            }
        }
    }

    /*
    ** Game Mode
    */
    void EndModeRush()
    {
        _isLocked = true;
        gameController._isEnded = true;
        UpdateColorPackFromPref();
        AnimEndGame();
    }

    void EndModeTimeAttack()
    {
        _isLocked = true;
        gameController._isEnded = true;
        UpdateColorPackFromPref();
        AnimEndGame();
    }

    /// <summary>
    /// Callback for an item that has finished exploding: returns it to the pool and removes it from
    /// its column and from the pending list. When the last pending item is gone, compaction runs
    /// 0.1 s later, unless RemoveThreeLastItem set _exploseRevive.
    /// </summary>
    public void ItemHasExplosed (Item it) {
        poolItem.ReturnObject(it.gameObject);
        _items[it.col].Remove(it);
        explosingItems.Remove(it);
        if (explosingItems.IsEmpty() && !_exploseRevive) {
            Invoke("UpdateItemsPositionAfterExplosion", 0.1f);
        }
    }

    /// <summary>
    /// True when an item in column c still sits at row 0, in which case the column must be raised
    /// before a new item can take row 0.
    /// </summary>
    public bool CheckIfColumnMustGoAbove (int c) {
        int count = _items[c].Count;

        for (int i = 0 ; i < count ; ++i) {
            if (_items[c][i].row == 0 && _items[c][i].col == c) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns every object tagged Item to the pool; the column lists are left as they are.
    /// </summary>
    public void ClearGrid () {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Item");
        foreach (GameObject obj in objs)
        {
            poolItem.ReturnObject(obj);
        }

        ClearDot();
    }

    public void ResetColPosition (int col0) {
        if (_items[col0].IsNotEmpty()) {
            _items[col0].ForEach(item => item.ResetPosition());
        }
    }

    public int GetTotalScore()
    {
        return _totalScore;
    }

    /// <summary>
    /// Must be called before Update or any touch callback runs, since those read gameController
    /// without a null check.
    /// </summary>
    public void SetController (GameController t0)
    {
        gameController = t0;
    }
}
