using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Drives one game session: builds the grid, applies the colour pack, tracks score and perfect
/// moves, and handles end of game, revive and pause through the base controller.
/// </summary>
public class GameController : GameSocleController {

	public GameObject background0,background1,background2,background3,background4,background5,backScore,backTimer,labelScore,labelTimer,tutorial_panel;

    public UnityEngine.UI.Button _pauseButton;
    
    private GameObject gameOverBack;
    // grid puis son script
    private GameObject gridObj;
	private Grid _grid;

    //score total dans la partie
    private  int _totalScore;

    //nb de perfect dans la partie
    private  int _totalPerfectInGame;

    //mode de jeu : timer,classic,...
    int _gameMode=0;
    
    
    void Start()
    {
        Initialize();
        _isStarted = false;
        _isEnded = false;
        // Sets the score backdrop's local X to zero each time the controller starts.
        backScore.Localeposition (GameObjectExtensions.Degree.X, 0f);
        StartGame ();
    }

    protected override void OnEnable(){

        base.OnEnable ();
		GameEventManager.OnAddScore += AddScore;
		GameEventManager.OnAddPerfect += AddPerfect;
		GameEventManager.OnEndGame += EndGame;
		GameEventManager.OnShowGameOver += ShowGameOver;
        
        //Charge a nouveau la grille si elle a été détruite
        if(gridObj==null){
            // The grid is destroyed when returning home, so re-enabling the controller must rebuild
            // it and start a new game before play can resume.
            this.Awake();
            StartGame();
        }
        
        
	}

	/// <summary>
	/// Unsubscribes from the same static events as OnEnable; otherwise a disabled controller would
	/// still receive score and end-game calls.
	/// </summary>
	protected override void OnDisable(){

		base.OnDisable ();
		GameEventManager.OnAddScore -= AddScore;
		GameEventManager.OnAddPerfect -= AddPerfect;
		GameEventManager.OnEndGame -= EndGame;
		GameEventManager.OnShowGameOver -= ShowGameOver;
	}
    
    //recharge le jeu si le tuto en relancé
    void Awake()
	{
        //récupere le mode de jeu en cours
        _gameMode=PlayerPrefs.GetInt ("gameMode", 0);
        // Awake creates a new grid each time it runs, so any previous gridObj must be destroyed
        // first, as Replay does, or two grids stay alive.
        gridObj = (GameObject) Instantiate (Resources.Load ("prefabs/game/Grid"));
        gridObj.ResizeSpriteToScreen (Camera.main, 1, 0);
        _grid=gridObj.GetComponent<Grid>();
        _grid.SetGameMode (_gameMode);
        _grid.SetController(this);
        _grid.Position (gridObj.Position());
        // The grid starts paused; it is only unpaused when the tutorial ends.
        _grid.PauseGrid (true);
        _totalScore=0;
        labelScore.Text("0");
        _totalPerfectInGame=0;
        
        
        
        //récupere le pack de couleur
		int idPack=PlayerPrefs.GetInt("kColorPack");

		//applique les couleurs sur le score et le timer
		labelScore.TextColor (Constant.KitemColor[idPack,4]);
		// Column 4 of the pack is the text colour; the backgrounds use columns 0 to 4, and
		// background0 and background5 share column 0.
		labelTimer.TextColor (Constant.KitemColor[idPack,4]);
        
        //applique les couleurs au différent background plan du jeu
        background0.SetActive(true);
        background1.SetActive(true);
        background2.SetActive(true);
        background3.SetActive(true);
        background4.SetActive(true);
        background5.SetActive(true);
        
		background0.SpriteColor (Constant.KitemColor[idPack,0]);
		background1.SpriteColor (Constant.KitemColor[idPack,4]); 
		background2.SpriteColor (Constant.KitemColor[idPack,3]); 
		background3.SpriteColor (Constant.KitemColor[idPack,2]);
		background4.SpriteColor (Constant.KitemColor[idPack,1]);
		background5.SpriteColor (Constant.KitemColor[idPack,0]); 

		//Metytre en place le décors en fonction de l'écran
		AdaptBackground ();


		//Gere le timer, en mode classique on le cache
		if (_gameMode == 0) {
			// Mode 0 is classic, which has no timer, so the timer box and label are hidden.
			backTimer.ImageVisibility(false);
			labelTimer.TextVisibility(false);
		}
	}
    
    /// <summary>
    /// Shows the tutorial for the current mode at most 3 times; the counter is kept per mode under
    /// "tutoDisplayed" plus the mode number.
    /// </summary>
    public void TestNeedOfTutorial(){
        // The counter is raised and saved before the tutorial is shown, so a tutorial that is quit
        // part way still counts.
        int tutoDisplayed=PlayerPrefs.GetInt("tutoDisplayed"+_gameMode,0);
        if(tutoDisplayed<3){ //max 3 fois
            tutoDisplayed++;
            PlayerPrefs.SetInt("tutoDisplayed"+_gameMode,tutoDisplayed);
            PlayerPrefs.Save();
            //affiche le tutorial pour ce mode
            DisplayTuto(_gameMode);
        }else{
            tutorial_panel.SetActive(false);
        }
    }
    
    private void DisplayTuto(int mode){
        tutorial_panel.SetActive(true);
        TutoScreen tutoScreen=tutorial_panel.GetComponent<TutoScreen>();
        // The callback is replaced rather than added, so only this controller is told when the
        // tutorial ends.
        tutoScreen.onEndTuto=new TutoScreen.OnEndTuto(EndTuto);
        _grid.PauseGrid(true);
    }
    
    private void  EndTuto(int mode){
        _grid.PauseGrid (false);
    }

	// Update is called once per frame
	protected override void Update () {

		base.Update();

		// The Escape key, which is also the Android back button, quits the app from any screen.
		if( Input.GetKeyDown(KeyCode.Escape) ){
            Application.Quit();
			
		}

        if ( Input.GetKeyDown(KeyCode.C) ){
            //clear console
			CodeUtils.ClearConsole();
        }
        
        /*Debug*/
		if ( Input.GetKeyDown(KeyCode.Space) && Application.isEditor){
			Debug.Break();
		}

	}

	/// <summary>
	/// Picks a new colour pack before Awake rebuilds the grid, because Awake reads the pack from
	/// PlayerPrefs.
	/// </summary>
	public override void Replay()
	{
		base.Replay ();
        
		ChangeColorPack();
        _grid.PauseGrid (true);
        _grid.ClearGrid();
        _grid=null;
		// The grid is destroyed at once so the old one is gone before Awake creates the new one in
		// the same frame.
		DestroyImmediate(gridObj);
		this.Awake ();
        
	}

    //change le pack de couleur
	private void ChangeColorPack()
	{
		// Random.Range with ints excludes its upper bound, so packs drawn at random run from 0 to
		// kNumTotalColors-2.
		int lenght =Constant.kNumTotalColors-1;
		int current=PlayerPrefs.GetInt("kColorPack");
		int random;
        int counter=0;
		do{
			random=UnityEngine.Random.Range(0, lenght);
            counter++;
            // After 5 draws the next pack is forced, so the loop always ends. For example, with
            // current = 3 the fifth draw becomes 4.
            if(counter==5){
                random= current>Constant.kNumTotalColors?current-1:current+1;
            }
        }while (random == current);

		PlayerPrefs.SetInt("kColorPack", random);
		PlayerPrefs.Save();
	}

	private void AddScore(int scoreAdd){
		//incremente et affiche le total du score
		_totalScore+=scoreAdd;
		labelScore.Text (string.Format("{0}", _totalScore));
        GameEventManager.ChangeScore (_totalScore);
	}

	/// <summary>
	/// Counts the perfect move for this game and adds it to a lifetime total kept in PlayerPrefs.
	/// </summary>
	private void AddPerfect(){
		_totalPerfectInGame++;

		//Store perfect moves
		int totalPerfect=PlayerPrefs.GetInt("kUserDefaultsKeyNumTotalPerfect");
		totalPerfect++;
		PlayerPrefs.SetInt("kUserDefaultsKeyNumTotalPerfect",totalPerfect);
		PlayerPrefs.Save();
    }



	private void UpdateTimer(float value)
	{
        //affichage du textMesh du timer
		labelTimer.Text(TimeUtils.FormatInMSMS(value));
	}
    
    private void ShowGameOver(float val){

        StartCoroutine(GameOver(_score,_coins,val));
            
    }


	/// <summary>
	/// The final score comes from the grid, not from _totalScore, and it must be set before
	/// base.EndGame uses it.
	/// </summary>
	public override void EndGame(bool win){
        //pause le jeu
        _grid.PauseGrid (true);

		//on calcule le score final
		_score=_grid.GetTotalScore();

		base.EndGame (win);
		
	}
    
    protected override void EndRevive(bool revive){
		base.EndRevive (revive);
		// Revive removes the three last lines to make room and clears _isEnded so that pause works
		// again.
		if (revive) {
            //delete 3 lines and relaunch
            _grid.RemoveThreeLastLine ();
			_grid.PauseGrid (false);
            _isEnded=false;
        } else {
            _grid.AnimEndGame();
        }
    }
	
	public override void SetPause(){
        // Pausing is ignored after the game has ended, so the pause screen cannot appear over the
        // end-game sequence.
        if(_isEnded) return;
        _grid.PauseGrid (true);
        base.SetPause();
    }
    
    public override void QuitPause(){
        base.QuitPause();
        _grid.PauseGrid (false);
        // If the game ended while paused, the end-game check is run again now that the grid is
        // live.
        if(_isEnded){
            //on relance l’anim de check
            _grid.CheckEndGame();
        }
    }
    
    //quitPause mais pour aller à la home (depuis la pause uniquement)
    public void QuitPauseToHome(){
        _grid.PauseGrid (true);
        _grid.ClearGrid();
        _grid=null;
        // Unlike Replay, this uses deferred Destroy; gridObj becomes null later, and OnEnable then
        // rebuilds the grid.
        Destroy(gridObj);
        this.gameObject.SetActive(false);
        _isEnded=false;
    }

	/// <summary>
	/// Stacks the backgrounds left of the origin in steps of one twelfth of background1's width.
	/// For a width of 12 units, background1 moves by 5 and background5 by 1.
	/// </summary>
	private void AdaptBackground()
	{
        //on verifie si on est pas déjà placé
        if(background1.Position().x!=0) return;
        
        background0.ResizeSpriteToScreen (Camera.main, 1, 1);
		background1.ResizeSpriteToScreen (Camera.main, 1, 1); 
		background2.ResizeSpriteToScreen (Camera.main, 1, 1); 
		background3.ResizeSpriteToScreen (Camera.main, 1, 1);
		background4.ResizeSpriteToScreen (Camera.main, 1, 1);
		background5.ResizeSpriteToScreen (Camera.main, 1, 1); 
        
        //on recupere la largeur minimale du sprite la plus petite (background1)
        float minSprite=background1.GetComponent<SpriteRenderer>().bounds.size.x/12;
        
        //on place les autres background derrière selon la taille du background1
        background1.Position (GameObjectExtensions.Operation.Sub, GameObjectExtensions.Degree.X,minSprite*5); 
		background2.Position (GameObjectExtensions.Operation.Sub, GameObjectExtensions.Degree.X,minSprite*4); 
		background3.Position (GameObjectExtensions.Operation.Sub, GameObjectExtensions.Degree.X,minSprite*3); 
		background4.Position (GameObjectExtensions.Operation.Sub, GameObjectExtensions.Degree.X,minSprite*2);
		background5.Position (GameObjectExtensions.Operation.Sub, GameObjectExtensions.Degree.X,minSprite); 
    }
}
