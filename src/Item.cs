/*
 * Represents one coloured tile on a grid and handles how it is placed, animated and clicked.
 * SetWorldInfo must run first: it copies the grid's scale, shifts and margin that every position
 * calculation reads, then places the item through InitWithRow. Mouse presses, drags and releases
 * are passed on to the grid as TouchBegan, TouchMove and TouchEnd. Each item tracks whether it or
 * another item started the current press. Moves go through UpdateRow, which rebuilds the DOTween
 * sequences so selection and lift tweens start from the new resting height. Animator triggers are
 * tracked in currentAnim.
 */
using UnityEngine;
using DG.Tweening;

public class Item : Node
{

  /// <summary>
  /// Ids stored in currentAnim; PlayAnimation turns the first four into Animator triggers.
  /// </summary>
  private const int ideAnim = 0;
  private const int monteAnim = 1;
  private const int tombeAnim = 2;
  private const int disparitionAnim = 3;
  private const int empilementAnim = 4;

  /// <summary>
  /// Tween durations in seconds.
  /// </summary>
  readonly private static float ANIM_DURATION_ROTATE = 0.1f;
  readonly private static float ANIM_DURATION_SCALE = 0.4f;
  readonly private static float ANIM_DURATION_BOTTOM = 0.2f;
  readonly private static float ANIM_DURATION_TOP = 0.1f;
  /// <summary>
  /// Duration of the move tween UpdateRow plays when anim is true.
  /// </summary>
  public static float ANIM_DURATION_MOVE = 0.25f;

  /// <summary>
  /// Degrees of Z rotation to each side while shaking.
  /// </summary>
  readonly private static float rotateAngle = 2f;
  /// <summary>
  /// Scale multiplies or divides the local Y scale by this, so 0.5 becomes 2 and back to 0.5.
  /// </summary>
  readonly private static int itemScaleMultiplier = 4;

  public AudioClip explosion;

  /// <summary>
  /// A negative type hides the sprite in UpdateType.
  /// </summary>
  public int _type = -1;

  /// <summary>
  /// Starts at 0, which equals ideAnim, so the first PlayAnimation(ideAnim) sets no trigger.
  /// </summary>
  public int currentAnim;
  /// <summary>
  /// A row of -1 marks an item not yet in the grid: its mouse events are ignored, and it is placed
  /// with GetInitPositionForNextItem.
  /// </summary>
  public int row, col;

  public bool isSelected, isShaking = false;

  private Grid grid;

  private BoxCollider2D _boxCollider2D;
  private Animator _animator;

  /// <summary>
  /// shakeSequence is built once in Start; the other four are rebuilt by UpdateSequence after each
  /// move.
  /// </summary>
  Sequence shakeSequence;
  Sequence upScaleSequence;
  Sequence downScaleSequence;
  Sequence moveBottomSequence;
  Sequence moveTopSequence;

  /// <summary>
  /// Captured in SetWorldInfo after the grid scale is applied, and restored before every move.
  /// </summary>
  private Vector3 baseScale;
  private float scaleX, scaleY;

  /// <summary>
  /// firstItemClicked is set when the press started on this item; anItemWasClicked is set when a
  /// touch began while this item was not the first one clicked.
  /// </summary>
  private bool firstItemClicked, anItemWasClicked;

  private bool _isPaused;
  float shiftLeft;
  float shiftDown;
  float marginX;

  public override string ToString()
  {
    // Column is printed before row.
    return string.Format("Item[{1},{2}] (type:{0} selected:{3} firstItemClicked:{4} anItemWasClicked:{5})", _type, col, row, isSelected, firstItemClicked, anItemWasClicked);
  }

  public string ToStringSimple()
  {
    return string.Format("Item[{0},{1}]", col, row);
  }

  bool IsInvalidMouseEvent()
  {
    return row == -1 || _isPaused;
  }

  void OnEnable()
  {
    GameEventManager.OnTouchBegan += TouchBegan;
  }

  void OnDisable()
  {
    GameEventManager.OnTouchBegan -= TouchBegan;
  }

 
  /// <summary>
  /// Passes a drag over this item to the grid only while a press started on another item is still
  /// held.
  /// </summary>
  void OnMouseEnter()
  {
    if (IsInvalidMouseEvent()) return;

    // If i wasnt click first, but an item was click first and 
    // the mouse is pressing
    if (!firstItemClicked && anItemWasClicked && grid.duringClick) {
      // Invoke mouse enter on grid
      grid.TouchMove(this);
    }
  }

  void OnMouseDown()
  {
    // A locked grid blocks only the start of a press, not enter or release.
    if (IsInvalidMouseEvent() || grid._isLocked) return;

    firstItemClicked = true;

    // Invoke mouse down on grid
    grid.TouchBegan(this);
  }

  void OnMouseUp()
  {
    if (IsInvalidMouseEvent()) return;

    // Clearing duringClick stops later OnMouseEnter calls from sending moves.
    grid.duringClick = false;
    grid.TouchEnd(this);
  }

  public void Colorize()
  {
    spriteRenderer.material.color = Color.red;
  }

  // --- EVENTS 
  private void TouchBegan()
  {
    // Runs on every item; the item that got the press has already set firstItemClicked, so only
    // the others record anItemWasClicked.
    if (!firstItemClicked)
    {
      anItemWasClicked = true;
    }
  }

  protected override void Awake()
  {
    base.Awake();

    isSelected = false;
    isShaking = false;

    _boxCollider2D = GetComponent<BoxCollider2D>();
    _animator = GetComponent<Animator>();
  }

  // Use this for initialization
  void Start()
  {
    // Rotates to -2 and then +2 degrees, 0.1 s each, with endless yoyo loops. Auto-kill is off, so
    // Shake can pause and resume the same sequence.
    shakeSequence = DOTween.Sequence()
    .Append(Rotate(-1 * rotateAngle))
    .Append(Rotate(rotateAngle))
    .SetLoops(-1, LoopType.Yoyo)
    .SetAutoKill(false);
  }
    
  /// <summary>
  /// Each sequence stores the y from Position() when it is built, so it must be rebuilt after every
  /// move. For example, at y 3 the up-scale tween goes to 3.2 and widens X by 0.1, move-top goes to
  /// 3.4, and the other two return to 3.
  /// </summary>
  void UpdateSequence()
  {
    upScaleSequence = DOTween.Sequence()
     .Append(transform.DOMoveY(Position().y + 2 * 0.1f, ANIM_DURATION_SCALE))
     .Join(transform.DOScaleX(scaleX + 0.1f, ANIM_DURATION_SCALE))
      .SetEase(Ease.OutExpo)
      .SetAutoKill(false);

    downScaleSequence = DOTween.Sequence()
     .Append(transform.DOMoveY(Position().y, ANIM_DURATION_SCALE))
     .Join(transform.DOScaleX(scaleX, ANIM_DURATION_SCALE))
     .SetEase(Ease.OutExpo)
     .SetAutoKill(false)
     .OnComplete(OnDeselectItemComplete);

    moveBottomSequence = DOTween.Sequence()
      .Append(transform.DOMoveY(Position().y, ANIM_DURATION_BOTTOM))
      .SetAutoKill(false);

    moveTopSequence = DOTween.Sequence()
     .Append(transform.DOMoveY(Position().y + 2 * 0.2f, ANIM_DURATION_TOP))
     .SetAutoKill(false);
  }

  public void InitWithRow(int row, int col, int type)
  {
    UpdateRow(row, col, false, false);
    UpdateType(type);

    gameObject.Position(GameObjectExtensions.Degree.Z, -1.0f);
    // For example, col 2, row 5, type 1 gives the name Item(2,5)1.
    gameObject.name = string.Format("Item({0},{1}){2}", col, row, type);
  }

  public void UpdateRow(int row, int col, bool anim, bool ease)
  {
    UpdateRow(row, col, anim, ease, true);
  }

  /// <summary>
  /// row and col are set first because GetInitPosition and ResetPosition read them. With enable,
  /// BeforeAnimMove snaps the item to the position for the row and col just assigned. Without anim,
  /// the completion step runs at once.
  /// </summary>
  public void UpdateRow(int mrow, int mcol, bool anim, bool ease, bool enable)
  {
    row = mrow;
    col = mcol;

    BeforeAnimMove(enable);
    if (anim)
    {
      if (ease)
      {
        transform.DOMove(GetInitPosition(), ANIM_DURATION_MOVE)
              .SetEase(Ease.OutBack)
              .OnComplete(OnAnimMoveComplete);
      }
      else
      {
        transform.DOMove(GetInitPosition(), ANIM_DURATION_MOVE)
              .OnComplete(OnAnimMoveComplete);
      }
    }
    else
    {
      // An item waiting above the grid (row -1) uses the offset next-item position.
      LocalePosition(row == -1 ? GetInitPositionForNextItem() : GetInitPosition());
      OnAnimMoveComplete();
    }

    gameObject.name = string.Format("Item({0},{1}){2}", col, row, _type);
  }

  /// <summary>
  /// Clears the selection state and rebuilds the sequences from the new resting y.
  /// </summary>
  void OnAnimMoveComplete()
  {
    isSelected = false;
    firstItemClicked = false;

    UpdateSequence();
  }

  /// <summary>
  /// Resets scale, stops shaking and sets the idle trigger before any move, so a selected or
  /// shaking item moves in its neutral state.
  /// </summary>
  void BeforeAnimMove(bool enable)
  {
    transform.localScale = baseScale;

    Shake(false);
    PlayAnimation(ideAnim);
    if (enable) ResetPosition();

    UpdateSequence();
  }

  public void ResetPosition()
  {
    LocalePosition(GetInitPosition());
  }

  void UpdateType(int type)
  {
    _type = type;
    // Only non-negative types have a colour entry, so negative types just hide the sprite.
    if (_type >= 0)
    {
      spriteRenderer.enabled = true;
      ApplyEffectsOnNode(spriteRenderer);
    }
    else
    {
      spriteRenderer.enabled = false;
    }
  }

  private Vector2 GetLocalPosition(int col, int row)
  {
    // Uses only the collider size and margin, without shiftLeft or shiftDown.
    return new Vector2(col * (_boxCollider2D.bounds.size.x + marginX), row * _boxCollider2D.bounds.size.y);
  }

  public bool IsInRow(int row)
  {
    // Exact float comparison of the row height with the local y.
    return row * _boxCollider2D.bounds.size.y == LocalePosition().y;
  }

  /** Opposé de Translate pour GridController */
  public int Sens(int row)
  {
    // With a cell height of 1 and row 2, itemY is 2: a local y of 3 returns -1, a local y of 1
    // returns 1, and a local y of 2 returns 0.
    float itemY = row * _boxCollider2D.bounds.size.y;
    if (itemY == LocalePosition().y) return 0;
    if (itemY < LocalePosition().y) return -1; // Monte;
    return 1;
  }

  private Vector3 GetInitPosition()
  {
    // Negative rows are clamped to 0. For example, shiftLeft 0.5, col 3, width 1 and margin 0.1
    // give x = 0.5 + 3 × 1.1 = 3.8.
    return new Vector3(shiftLeft + col * (_boxCollider2D.bounds.size.x  + marginX),
          shiftDown +(row < 0 ? 0 : row) * _boxCollider2D.bounds.size.y, -1.0f);
  }

  private Vector3 GetInitPositionForNextItem()
  {
    // Negative rows are scaled by 0.9 and stack waiting items below shiftDown; row -2 with height
    // 1 gives y = shiftDown - 1.8.
    return new Vector3(shiftLeft + col * (_boxCollider2D.bounds.size.x  + marginX),
          shiftDown + (row < 0 ? row * 0.9f : row) * _boxCollider2D.bounds.size.y, -1.0f);
  }

  private bool IsAtInitialPosition()
  {
    Vector3 position = GetInitPosition();
    return position == Position();
  }

  void ApplyEffectsOnNode(SpriteRenderer sprite)
  {
    // PlayerPrefs returns 0 when the key is unset, so the first colour pack is the default.
    int colorPack = PlayerPrefs.GetInt("kColorPack");
    sprite.color = Constant.KitemColor[colorPack, _type];
  }

  private void PlayOrRestart(Sequence sequence)
  {
    // A finished sequence must be restarted to replay; Restart(false) skips any delay.
    if (sequence.IsComplete())
    {
      sequence.Restart(false);
    }
    else
    {
      sequence.Play();
    }
  }

  public void Shake(bool shake)
  {
    // Does nothing until Start has built the sequence, or if the state does not change. Stopping
    // also resets the rotation to 0.
    if (shakeSequence == null || isShaking == shake) return;

    isShaking = shake;
    if (isShaking)
    {
      shakeSequence.Play();
    }
    else
    {
      shakeSequence.Pause();
      this.setRotation(0f);
    }
  }

  public void SelectItem()
  {
    if (!isSelected)
    {
      isSelected = true;
      PlayOrRestart(upScaleSequence);
    }
  }

  public void DeselectItem()
  {
    // Always clears the press flag, even when the item was not selected.
    firstItemClicked = false;
    if (isSelected)
    {
      isSelected = false;
      PlayOrRestart(downScaleSequence);
    }
  }

  /// <summary>
  /// Snaps the item back to the exact grid scale after the tween, then asks the grid to reset this
  /// column.
  /// </summary>
  void OnDeselectItemComplete()
  {
    gameObject.LocaleScaleX(scaleX);
    gameObject.LocaleScaleY(scaleY);
    grid.ResetColPosition(col);
  }

  public void MoveTop()
  {
    PlayOrRestart(moveTopSequence);
  }

  public void MoveBottom()
  {
    PlayOrRestart(moveBottomSequence);
  }

  private Tweener Rotate(float angle)
  {
    // Keeps the current X and Y rotation and replaces only Z.
    return transform.DORotate(Rotation().WithZ(angle), ANIM_DURATION_ROTATE);
  }

  private void Explose()
  {
    PlayAnimation(disparitionAnim);
    Singleton<SoundManager>.Instance.PlaySound(explosion);
  }

  public void Monte()
  {
    PlayAnimation(monteAnim);
  }

  /// <summary>
  /// Repeating the current animation sets no trigger. An id without a case sets no trigger but is
  /// still stored.
  /// </summary>
  public void PlayAnimation(int anim)
  {
    if (currentAnim == anim) return;

    switch (anim)
    {
      case monteAnim:
        _animator.SetTrigger("Monte");
        break;

      case tombeAnim:
        _animator.SetTrigger("Tombe");
        break;

      case disparitionAnim:
        _animator.SetTrigger("Disparition");
        break;

      case ideAnim:
        _animator.SetTrigger("Idle");
        break;
    }

    currentAnim = anim;
  }

  public float GetMonteAnimLenght()
  {
    return _animator.GetAnimationClipLenght("ItemMonte");
  }

  public float GetExplosionAnimLenght()
  {
    return _animator.GetAnimationClipLenght("ItemDisparition");
  }

  // Verifie qu'une position du monde est a l'interieur de mon node
  // NOTE : Est utilisé seulement par la grid pour detecter les mouvemenet de la souris
  public override bool HitTestWithWorldPos(Vector2 pos)
  {
    // True only if the 2D collider under the screen point is this tile's.
    return Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(pos).xy()) == GetComponent<Collider2D>();
  }

  public void DestroyHimself()
  {
    // The grid handles removal; this only clears the press flag first.
    firstItemClicked = false;
    grid.ItemHasExplosed(this);
  }

  public void PauseItem(bool pause)
  {
    // Pausing also blocks mouse events through IsInvalidMouseEvent. Animator speed 0 freezes the
    // clips, but the DOTween sequences are not touched here.
    _isPaused = pause;
    _animator.speed = pause ? 0 : 1;
  }

  public Item SetWorldInfo(Grid grid, int r, int c, int type)
  {
    this.grid = grid;
    scaleX = grid.itemScaleX;
    scaleY = grid.itemScaleY;
    shiftLeft = grid.itemShiftLeft;
    shiftDown = grid.itemShiftDown;
    marginX = grid.itemMarginX;

    // Scaling comes before baseScale is captured, so later moves restore the grid's item scale.
    gameObject.LocaleScaleX(scaleX);
    gameObject.LocaleScaleY(scaleY);
    baseScale = LocaleScale();
    PauseItem(false);

    InitWithRow(r, c, type);
    return this;
  }

  public Item Scale(bool scale)
  {
    // Multiplies or divides the Y scale by itemScaleMultiplier and returns this for chaining.
    gameObject.LocaleScaleY(scale ? gameObject.LocaleScaleY() * itemScaleMultiplier : gameObject.LocaleScaleY() / itemScaleMultiplier);
    return this;
  }

  public void Tombe()
  {
    PlayAnimation(tombeAnim);
  }
}
