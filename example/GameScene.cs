/*
 * Builds every object of the game in one pass between Engine.BeginScene and Engine.EndScene: the
 * prefabs first, then the camera, the pools and three canvases with their panels and popups.
 * Private helpers do the repetitive part. UI creates an object with a RectTransform under an
 * optional parent, and the other helpers add components, label children and click listeners on top
 * of it. Controllers are wired by assigning their public fields and by persistent listeners that
 * name a method on a target. Each object is built before anything that takes a reference to it,
 * such as the pools holding the item and dot prefabs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code the scene that Unity would load, sets the fields as the
/// inspector would, and registers the prefabs and the animator controllers.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// The locals carry references from one section to the next. Prefabs built first are handed to
    /// pools and controllers, and panels are kept until the menu and HelperHierarchy fields are set
    /// near the end.
    /// </summary>
    public static void Build()
    {
        Engine.BeginScene();

        // Most SpriteRenderers and Images below share this one sprite; the Button and Badge
        // helpers load the same path again on their own.
        Sprite block = Resources.Load<Sprite>("ui/images/block");
        // One Material is given to both paginations as their dot color.
        Material dotMaterial = new Material();

        // Prefabs
        GameObject itemPrefab = new GameObject("Item", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator), typeof(Item));
        itemPrefab.tag = "Item";
        itemPrefab.GetComponent<SpriteRenderer>().sprite = block;
        // Four states, each given as trigger, clip and end-event method. Only the Disparition clip
        // names a method, DestroyHimself; the other three pass null.
        itemPrefab.GetComponent<Animator>().runtimeAnimatorController = Controller(
            "Idle", "ItemIdle", null, "Monte", "ItemMonte", null, "Tombe", "ItemTombe", null, "Disparition", "ItemDisparition", "DestroyHimself");
        itemPrefab.GetComponent<Item>().explosion = Clip("explosion");
        Engine.MakePrefab(itemPrefab);

        GameObject dotPrefab = new GameObject("Dot", typeof(SpriteRenderer));
        dotPrefab.GetComponent<SpriteRenderer>().sprite = block;
        Engine.MakePrefab(dotPrefab);

        GameObject gridPrefab = new GameObject("Grid", typeof(SpriteRenderer), typeof(Grid));
        gridPrefab.GetComponent<SpriteRenderer>().sprite = block;
        // The grid's six sounds are set on its component before MakePrefab, as the item's
        // explosion is.
        Grid grid = gridPrefab.GetComponent<Grid>();
        grid.addLine = Clip("addLine");
        grid.deselect = Clip("deselect");
        grid.gameOver = Clip("gameOver");
        grid.noMatch = Clip("noMatch");
        grid.perfect = Clip("perfect");
        grid.select = Clip("select");
        // Only the grid prefab is registered under a resource path, using the value MakePrefab
        // returns. Every other prefab is passed to its user through a field below.
        Engine.RegisterResource("prefabs/game/Grid", Engine.MakePrefab(gridPrefab));

        // MissionController gets no fields here; its three children are marked only by the
        // MissionDescription, MissionCounter and MissionJauge tags.
        GameObject missionPrefab = UI("mission", null, typeof(MissionController));
        Label("description", missionPrefab).tag = "MissionDescription";
        Label("counter", missionPrefab).tag = "MissionCounter";
        GameObject jauge = UI("jauge", missionPrefab, typeof(Image));
        jauge.tag = "MissionJauge";
        jauge.GetComponent<Image>().sprite = block;
        Engine.MakePrefab(missionPrefab);

        // A game mode page keeps its Text on the root object, beside GameModeController.
        GameObject modePrefab = UI("mode", null, typeof(Text), typeof(GameModeController));
        Engine.MakePrefab(modePrefab);

        // A tutorial page is a bare root with an image child and a description label;
        // OptionsController receives it as tutoComponentPrefab.
        GameObject tutoPagePrefab = UI("tutoPage", null);
        UI("image", tutoPagePrefab, typeof(Image));
        Label("description", tutoPagePrefab);
        Engine.MakePrefab(tutoPagePrefab);

        // The dot prefab used by both paginations, starting with the nav-default sprite.
        GameObject navDotPrefab = UI("nav", null, typeof(Image));
        navDotPrefab.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/images/nav-default");
        Engine.MakePrefab(navDotPrefab);

        // The type list already puts a Button on the root, so Bind only adds the ItemClicked
        // listener to it instead of a second Button.
        GameObject customizationPrefab = UI("customization", null, typeof(CustomizationItemController), typeof(Image), typeof(Button));
        CustomizationItemController customization = customizationPrefab.GetComponent<CustomizationItemController>();
        customization.icon = UI("icon", customizationPrefab, typeof(Image)).GetComponent<Image>();
        customization.value = Label("value", customizationPrefab);
        Bind(customizationPrefab, customization, "ItemClicked");
        Engine.MakePrefab(customizationPrefab);

        GameObject coinsPrefab = UI("coins", null, typeof(CoinsItemController), typeof(Image), typeof(Button));
        CoinsItemController coins = coinsPrefab.GetComponent<CoinsItemController>();
        coins.icon = UI("icon", coinsPrefab, typeof(Image)).GetComponent<Image>();
        coins.priceValue = Label("priceValue", coinsPrefab);
        coins.coinsValue = Label("coinsValue", coinsPrefab);
        coins.priceTag = UI("priceTag", coinsPrefab, typeof(Image)).GetComponent<Image>();
        coins.priceTag.sprite = block;
        coins.priceTagValue = Label("priceTagValue", coinsPrefab);
        Bind(coinsPrefab, coins, "ItemClicked");
        Engine.MakePrefab(coinsPrefab);

        GameObject freeCoinsPrefab = UI("freeCoins", null, typeof(FreeCoinsItemController), typeof(Image), typeof(Button));
        FreeCoinsItemController freeCoins = freeCoinsPrefab.GetComponent<FreeCoinsItemController>();
        freeCoins.icon = UI("icon", freeCoinsPrefab, typeof(Image)).GetComponent<Image>();
        freeCoins.coinsValue = Label("coinsValue", freeCoinsPrefab);
        freeCoins.actionValue = Label("actionValue", freeCoinsPrefab);
        Bind(freeCoinsPrefab, freeCoins, "ItemClicked");
        Engine.MakePrefab(freeCoinsPrefab);

        // Camera, services and pools
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(VectorLine), typeof(VectorLine), typeof(Rating));
        // The MainCamera tag is what Camera.main finds, and Node and Host both convert positions
        // through Camera.main.
        camera.tag = "MainCamera";
        // At z = -10 the camera sits in front of the z = 0 plane; Host projects object positions
        // through it to screen points.
        camera.transform.position = new Vector3(0, 0, -10);

        new GameObject("_sdk_admob", typeof(HelperAdMob));
        // Each pool keeps one of the prefabs built above as its pooledObject, which is why the
        // prefabs come first.
        new GameObject("ItemPool", typeof(ObjectPoolScript)).GetComponent<ObjectPoolScript>().pooledObject = itemPrefab;
        new GameObject("DotPool", typeof(ObjectPoolScript)).GetComponent<ObjectPoolScript>().pooledObject = dotPrefab;

        // Kept here but filled only at the end, once every panel it points to exists.
        HelperHierarchy hierarchy = new GameObject("HelperHierarchy", typeof(HelperHierarchy)).GetComponent<HelperHierarchy>();

        // canvas_ui_menu
        GameObject canvasMenu = UI("canvas_ui_menu", null, typeof(MenuController), typeof(Animator));
        // Each trigger's clip calls a MenuController method when it ends; homeEnterFast plays
        // panel_home_enter and ends in HomeEnterAnimEnd.
        canvasMenu.GetComponent<Animator>().runtimeAnimatorController = Controller(
            "optionOpen", "panel_option_open", "OptionsEnterAnimEnd", "optionClose", "panel_option_close", "OptionsCloseAnimEnd",
            "homeClose", "panel_home_close", "HomeCloseAnimEnd", "homeEnterFast", "panel_home_enter", "HomeEnterAnimEnd");
        // Marks home_panel false in the closing clip's activeAtEnd. First throws
        // InvalidOperationException if no clip has that name, so this must follow the Controller
        // call above.
        canvasMenu.GetComponent<Animator>().runtimeAnimatorController.animationClips.First(c => c.name == "panel_home_close").activeAtEnd["home_panel"] = false;
        MenuController menu = canvasMenu.GetComponent<MenuController>();
        menu.musicMenu = Clip("music-menu");

        GameObject home = UI("home_panel", canvasMenu, typeof(HomeController));
        HomeController homeController = home.GetComponent<HomeController>();
        homeController.bestScore = Label("bestScore", home);
        homeController.gamesPlayed = Label("gamesPlayed", home);
        homeController.tapToPlay = Label("tapToPlay", home);
        // The label has no Button yet, so Bind adds one before the listener, and tapping the text
        // calls TapToPlayClicked.
        Bind(homeController.tapToPlay.gameObject, homeController, "TapToPlayClicked");
        // gameModes holds the ScrollRectSnap, with content and pagination as its children;
        // ScrollRectSnap slides whatever object parents its first page.
        GameObject carousel = UI("gameModes", home, typeof(ScrollRectSnap));
        GameObject content = UI("content", carousel, typeof(HomeGameModeController));
        HomeGameModeController modes = content.GetComponent<HomeGameModeController>();
        modes.prefab = modePrefab;
        modes.pagination = Pagination("pagination", carousel, navDotPrefab, dotMaterial);
        ScrollRectSnap modeSnap = carousel.GetComponent<ScrollRectSnap>();
        // The snap and HomeGameModeController share one Pagination, the component on the object
        // that Pagination(...) returned.
        modeSnap.pagination = modes.pagination.GetComponent<Pagination>();
        // Each arrow also refreshes the home texts for the mode it selects; a swipe on the modes clicks the arrow.
        modeSnap.previousButton = Button("PreviousArrowClicked", home, modes, "PreviousArrowClicked");
        modeSnap.nextButton = Button("NextArrowClicked", home, modes, "NextArrowClicked");
        // UpdateText is the second listener on each arrow, after the HomeGameModeController method
        // that Button bound first.
        modeSnap.previousButton.onClick.AddPersistentListener(homeController, "UpdateText");
        modeSnap.nextButton.onClick.AddPersistentListener(homeController, "UpdateText");

        GameObject options = UI("options_panel", canvasMenu, typeof(OptionsController));
        OptionsController optionsController = options.GetComponent<OptionsController>();
        optionsController.title = Label("title", options);
        // Labelled gives each of these buttons a text child; the sprites are the music-on,
        // sound-on and English variants.
        optionsController.btMusic = Labelled(Button("btMusic", options, optionsController, "MusicClicked", "ui/images/options/options-bt-music-on"));
        optionsController.btSound = Labelled(Button("btSound", options, optionsController, "SoundClicked", "ui/images/options/options-bt-sound-on"));
        optionsController.btLang = Labelled(Button("btLang", options, optionsController, "LangClicked", "ui/images/options/options-bt-lang-english"));
        optionsController.btRestore = Button("btRestore", options, optionsController, "RestoreClicked");
        optionsController.version = Label("version", options);
        optionsController.tutoComponentPrefab = tutoPagePrefab;
        // The tutorial carousel has its own ScrollRectSnap and pagination, and tutoPanelContent is
        // created under it as an empty child.
        optionsController.tutoPanel = UI("tutoPanel", options, typeof(ScrollRectSnap));
        optionsController.tutoPanelContent = UI("tutoPanelContent", optionsController.tutoPanel);
        optionsController.tutoPanel.GetComponent<ScrollRectSnap>().pagination = Pagination("tutoPagination", optionsController.tutoPanel, navDotPrefab, dotMaterial).GetComponent<Pagination>();
        optionsController.homePanel = home;

        GameObject missions = UI("missions_panel", canvasMenu, typeof(MissionsController));
        MissionsController missionsController = missions.GetComponent<MissionsController>();
        missionsController.prefab = missionPrefab;
        missionsController.missionsContainer = UI("missionsContainer", missions);
        missionsController.missionsCompleted = Label("missionsCompleted", missions);

        GameObject shop = UI("shop_panel", canvasMenu, typeof(ShopController));
        ShopController shopController = shop.GetComponent<ShopController>();
        // The three shop pages start as empty children, and the three item prefabs are handed to
        // ShopController beside them.
        shopController.customizationsPage = UI("customizations", shop);
        shopController.coinsPage = UI("coinPacks", shop);
        shopController.freeCoinsPage = UI("freeCoins", shop);
        shopController.customizationPrefab = customizationPrefab;
        shopController.coinsPrefab = coinsPrefab;
        shopController.freeCoinsPrefab = freeCoinsPrefab;
        // The button is not stored; its listener calls ShopClicked on the MenuController with 1 as
        // the argument.
        Button("btCoinPacks", shop, menu, "ShopClicked", null, 1);

        // The menu takes a reference to each panel and to the six navigation buttons built under
        // navigation_panel.
        GameObject navigation = UI("navigation_panel", canvasMenu);
        menu.navigation = navigation;
        menu.home = home;
        menu.options = options;
        menu.missions = missions;
        menu.shop = shop;
        menu.btOptions = NavButton("btOptions", navigation);
        menu.btMissions = NavButton("btMissions", navigation);
        menu.btGifts = NavButton("btGifts", navigation);
        menu.btShop = NavButton("btShop", navigation);
        menu.btGameCenter = NavButton("btGameCenter", navigation);
        menu.btRate = NavButton("btRate", navigation);

        // canvas_ui_game
        GameObject canvasUiGame = UI("canvas_ui_game", null);
        GameObject end = UI("end_panel", canvasUiGame, typeof(EndGameController), typeof(Animator));
        // Only the open and close clips; each one ends by calling an EndGameController method.
        end.GetComponent<Animator>().runtimeAnimatorController = Controller(
            "endOpen", "panel_end_open", "EndEnterAnimEnd", "endClose", "panel_end_close", "EndCloseAnimEnd");
        EndGameController endController = end.GetComponent<EndGameController>();
        endController.title = Label("title", end);
        endController.subtitle = Label("subtitle", end);
        endController.scoreText = Label("scoreText", end);
        endController.bestScoreText = Label("bestScoreText", end);
        endController.newBestImage = UI("newBestImage", end, typeof(Image)).GetComponent<Image>();
        endController.newBestImage.sprite = Resources.Load<Sprite>("ui/images/end/new-best");
        // CoinsCounterController writes the coin count into the Text on its own object, so both go
        // on one object.
        endController.coinsCounter = UI("coinsCounter", end, typeof(Text), typeof(CoinsCounterController)).GetComponent<CoinsCounterController>();
        // The controller keeps the share button's Image, not the Button.
        endController.buttonShare = Button("buttonShare", end, endController, "ShareClicked").GetComponent<Image>();
        // The replay and home buttons are not stored; they only call their EndGameController
        // methods.
        Button("ReplayClicked", end, endController, "ReplayClicked");
        Button("HomeClicked", end, endController, "HomeClicked");

        GameObject pause = UI("pause_panel", canvasUiGame, typeof(PauseGameController), typeof(Animator));
        pause.GetComponent<Animator>().runtimeAnimatorController = Controller(
            "pauseOpen", "panel_pause_open", null, "pauseClose", "panel_pause_close", "PauseCloseAnimEnd");
        PauseGameController pauseController = pause.GetComponent<PauseGameController>();
        pauseController.title = Label("title", pause);
        pauseController.btMusic = Labelled(Button("btMusic", pause, pauseController, "MusicClicked", "ui/images/options/options-bt-music-on"));
        pauseController.btSound = Labelled(Button("btSound", pause, pauseController, "SoundClicked", "ui/images/options/options-bt-sound-on"));
        pauseController.btLang = Labelled(Button("btLang", pause, pauseController, "LangClicked", "ui/images/options/options-bt-lang-english"));
        Button("PlayClicked", pause, pauseController, "PlayClicked");
        pauseController.btReplay = Button("btReplay", pause, pauseController, "ReplayClicked");
        pauseController.btHome = Button("btHome", pause, pauseController, "HomeClicked");

        GameObject notEnoughCoin = UI("popup_panel_notEnoughCoin", canvasUiGame);

        GameObject quitConfirm = UI("popup_panel_quitConfirm", canvasUiGame, typeof(PopupQuit));
        PopupQuit popupQuit = quitConfirm.GetComponent<PopupQuit>();
        popupQuit.title = Label("title", quitConfirm);
        popupQuit.message = Label("message", quitConfirm);
        // The yes and no buttons call PauseGameController, not PopupQuit. PopupQuit only gets the
        // Text that Labelled put in each button's child.
        popupQuit.yesButton = Labelled(Button("HomeClickedConfirm", quitConfirm, pauseController, "HomeClickedConfirm")).GetComponentInChildren<Text>();
        popupQuit.noButton = Labelled(Button("HomeClickedCancel", quitConfirm, pauseController, "HomeClickedCancel")).GetComponentInChildren<Text>();
        pauseController.popupQuitConfirm = quitConfirm;

        GameObject revive = UI("popup_panel_revive", canvasUiGame, typeof(PopupRevive));
        // The unlock and notEnoughCoin popups are bare objects, reached only through
        // HelperHierarchy.
        GameObject unlock = UI("popup_panel_unlock", canvasUiGame);

        // canvas_game
        GameObject canvasGame = UI("canvas_game", null, typeof(GameController), typeof(MessageController), typeof(Animator));
        // Inactive from the start, so GameObject.Find in Host and the Show printout skip it and
        // everything under it until it is activated.
        canvasGame.SetActive(false);
        // A single state: the message_show clip ends by calling OnMessageEnd.
        canvasGame.GetComponent<Animator>().runtimeAnimatorController = Controller("showMessage", "message_show", "OnMessageEnd");
        GameController game = canvasGame.GetComponent<GameController>();
        game.musicGame = Clip("music-game");
        game.popupRevive = revive;
        menu.pause = pause;
        menu.end = end;
        menu.game = canvasGame;

        PopupRevive popupRevive = revive.GetComponent<PopupRevive>();
        popupRevive.title = Label("title", revive);
        popupRevive.message = Label("message", revive);
        // The revive answers call GameController, which also holds this popup as popupRevive.
        popupRevive.yesButton = Labelled(Button("ReviveAccepted", revive, game, "ReviveAccepted")).GetComponentInChildren<Text>();
        popupRevive.noButton = Labelled(Button("ReviveCancelled", revive, game, "ReviveCancelled")).GetComponentInChildren<Text>();

        GameObject main = UI("game_panel_main", canvasGame);
        // Six background sprites under the main game panel, each assigned to its own numbered
        // GameController field below.
        GameObject[] backgrounds = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            backgrounds[i] = new GameObject("background" + i, typeof(SpriteRenderer));
            // false keeps the child's local position, rotation and scale as they are, instead of
            // preserving its world placement.
            backgrounds[i].transform.SetParent(main.transform, false);
            backgrounds[i].GetComponent<SpriteRenderer>().sprite = block;
        }
        game.background0 = backgrounds[0];
        game.background1 = backgrounds[1];
        game.background2 = backgrounds[2];
        game.background3 = backgrounds[3];
        game.background4 = backgrounds[4];
        game.background5 = backgrounds[5];
        game.backScore = UI("backScore", main, typeof(Image));
        game.backTimer = UI("backTimer", main, typeof(Image));
        game.backScore.GetComponent<Image>().sprite = game.backTimer.GetComponent<Image>().sprite = block;
        game.labelScore = Label("labelScore", main).gameObject;
        game.labelTimer = Label("labelTimer", main).gameObject;
        // The pause button calls SetPause on the GameController, which keeps it as _pauseButton.
        game._pauseButton = Button("_pauseButton", main, game, "SetPause");

        GameObject tutorial = UI("tutorial_panel", canvasGame, typeof(TutoScreen));
        TutoScreen tuto = tutorial.GetComponent<TutoScreen>();
        tuto.labelTutoTitle = Label("labelTutoTitle", tutorial).gameObject;
        tuto.labelTutoMessage = Label("labelTutoMessage", tutorial).gameObject;
        tuto.labelTuto1 = Label("labelTuto1", tutorial).gameObject;
        tuto.labelTuto2 = Label("labelTuto2", tutorial).gameObject;
        tuto.labelTuto3 = Label("labelTuto3", tutorial).gameObject;
        // Three tutorial images, each loading its own sprite from ui/images/tuto.
        tuto.spriteTuto1 = UI("spriteTuto1", tutorial, typeof(Image));
        tuto.spriteTuto2 = UI("spriteTuto2", tutorial, typeof(Image));
        tuto.spriteTuto3 = UI("spriteTuto3", tutorial, typeof(Image));
        tuto.spriteTuto1.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/images/tuto/tuto-01");
        tuto.spriteTuto2.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/images/tuto/tuto-02");
        tuto.spriteTuto3.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/images/tuto/tuto-03");
        game.tutorial_panel = tutorial;
        Button("PlayTapped", tutorial, tuto, "PlayTapped");

        // The message label sits under AnimationPanel, and the two start images are children of
        // that label.
        GameObject messageText = Label("Text", UI("AnimationPanel", canvasGame)).gameObject;
        UI("AnimationStartLeft", messageText, typeof(Image)).GetComponent<Image>().sprite = block;
        UI("AnimationStartRight", messageText, typeof(Image)).GetComponent<Image>().sprite = block;
        UI("AnimationBack", canvasGame, typeof(Image)).GetComponent<Image>().sprite = block;
        // One score label per column, each with an empty Text.
        for (int i = 0; i < Constant.kNumCol; i++)
        {
            Badge("ScoreLabel" + i, canvasGame, typeof(ScoreLabel), "");
        }
        // One bonus badge per row, counted from 1: for i = 2 the badge is ScoreBonus2 showing
        // "+2".
        for (int i = 1; i <= Constant.kNumRow; i++)
        {
            Badge("ScoreBonus" + i, canvasGame, typeof(ScoreBonus), "+" + i);
        }

        // Filled last, when every panel it names has been built; each field takes the object of
        // the same name.
        hierarchy.canvas_ui_menu = canvasMenu;
        hierarchy.home_panel = home;
        hierarchy.options_panel = options;
        hierarchy.missions_panel = missions;
        hierarchy.shop_panel = shop;
        hierarchy.navigation_panel = navigation;
        hierarchy.canvas_ui_game = canvasUiGame;
        hierarchy.end_panel = end;
        hierarchy.pause_panel = pause;
        hierarchy.popup_panel_notEnoughCoin = notEnoughCoin;
        hierarchy.popup_panel_quitConfirm = quitConfirm;
        hierarchy.popup_panel_revive = revive;
        hierarchy.popup_panel_unlock = unlock;
        hierarchy.canvas_game = canvasGame;
        hierarchy.game_panel_main = main;
        hierarchy.tutorial_panel = tutorial;

        Engine.EndScene();
    }

    /// <summary>
    /// RectTransform always comes first, then the given components: UI("x", p, typeof(Image))
    /// creates x with RectTransform and Image. A null parent leaves the object at the root;
    /// otherwise SetParent with false keeps its local values.
    /// </summary>
    static GameObject UI(string name, GameObject parent, params Type[] components)
    {
        Type[] types = new Type[components.Length + 1];
        types[0] = typeof(RectTransform);
        components.CopyTo(types, 1);
        GameObject go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// A UI object whose only added component is Text, returned as that Text.
    /// </summary>
    static Text Label(string name, GameObject parent)
    {
        return UI(name, parent, typeof(Text)).GetComponent<Text>();
    }

    // A button bound to a method as the inspector binds it, with an optional sprite.
    static Button Button(string name, GameObject parent, UnityEngine.Object target, string method, string sprite = null, object argument = null)
    {
        GameObject go = UI(name, parent, typeof(Image), typeof(Button));
        // A null sprite falls back to the shared block sprite.
        go.GetComponent<Image>().sprite = sprite == null ? Resources.Load<Sprite>("ui/images/block") : Resources.Load<Sprite>(sprite);
        // The optional argument is passed on as given, so most buttons pass null.
        go.GetComponent<Button>().onClick.AddPersistentListener(target, method, argument);
        return go.GetComponent<Button>();
    }

    /// <summary>
    /// Adds a child named text with a Text and returns the same button, so the call can wrap
    /// Button(...) inline.
    /// </summary>
    static Button Labelled(Button button)
    {
        Label("text", button.gameObject);
        return button;
    }

    static void Bind(GameObject go, UnityEngine.Object target, string method)
    {
        // Adds a Button only when none exists, so a root that already has one keeps a single
        // Button.
        if (go.GetComponent<Button>() == null) go.AddComponent<Button>();
        go.GetComponent<Button>().onClick.AddPersistentListener(target, method);
    }

    // The navigation buttons get their listeners from MenuController; the image is the first child.
    static Button NavButton(string name, GameObject parent)
    {
        GameObject go = UI(name, parent, typeof(Button));
        UI("image", go, typeof(Image));
        return go.GetComponent<Button>();
    }

    static GameObject Pagination(string name, GameObject parent, GameObject dotPrefab, Material color)
    {
        // The Pagination component gets the dot prefab and the shared Material, and a
        // GridLayoutGroup sits beside it on the same object.
        GameObject go = UI(name, parent, typeof(Pagination), typeof(GridLayoutGroup));
        go.GetComponent<Pagination>().prefab = dotPrefab;
        go.GetComponent<Pagination>().color = color;
        return go;
    }

    static void Badge(string name, GameObject parent, Type type, string text)
    {
        // A badge is an Image with the shared sprite, the given component type, and a child Text
        // named Text that holds the badge's text.
        GameObject go = UI(name, parent, typeof(Image), type);
        go.GetComponent<Image>().sprite = Resources.Load<Sprite>("ui/images/block");
        Label("Text", go).text = text;
    }

    static AudioClip Clip(string name)
    {
        // The clip has only a name; nothing is loaded for it.
        return new AudioClip { name = name };
    }

    // Trigger, clip name and the method its end event calls, by threes.
    static RuntimeAnimatorController Controller(params string[] triggers)
    {
        // Reads the strings in threes. ("showMessage", "message_show", "OnMessageEnd") adds
        // trigger showMessage with a clip message_show of length 0.3 that ends in OnMessageEnd. If
        // the count is not a multiple of three, the index runs past the array end.
        RuntimeAnimatorController controller = new RuntimeAnimatorController();
        for (int i = 0; i < triggers.Length; i += 3)
        {
            controller.Add(triggers[i], new AnimationClip(triggers[i + 1], 0.3f, triggers[i + 2]));
        }
        return controller;
    }
}
