/*
 * Builds the Menu and Game scenes in code, the way the scene files would hold them. Each builder
 * creates root objects, adds the game's scripts and fills their public fields, or their private
 * serialized ones through Set. Start registers both builders with Engine once and loads index 0,
 * the Menu. The Slider helper also records the drop action that the set command fires. Customize
 * gives the menu's preview model and the Game scene's player the same four looks, so choices saved
 * in the shop apply to both.
 */
using System.Linq;
using System.Reflection;
using BraroLia;
using BraroLia.Localization;
using BraroLia.LANRIDORShop.CustomShop;
using BraroLia.LANRIDORShop.ItemsShop;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Menu (build index 0) and Game (1) scenes, built in code as the scene files would hold
/// them: just the objects, references and blank placeholder art that the scripts read.
/// </summary>
public static class Scenes
{
    /// <summary>The Menu's levelMax, as set on its MenuManager.</summary>
    public static int levelMax = 6;

    /// <summary>
    /// There is one look per shop tab. Each string is also the PlayerPrefs prefix for that tab's
    /// items, and Customize gives its customize items the same strings.
    /// </summary>
    static readonly string[] looks = { "hair", "location", "skis", "suit" };
    /// <summary>
    /// Keeps a second Start from adding both scenes again; later calls only reload Menu.
    /// </summary>
    static bool registered;

    /// <summary>Registers both scenes once and loads Menu.</summary>
    public static void Start()
    {
        if (!registered)
        {
            Engine.AddScene("Menu", BuildMenu);
            Engine.AddScene("Game", BuildGame);
            registered = true;
        }
        Application.productName = "Skier";
        Application.bundleIdentifier = "com.lanridor.skier";
        // Index 0 is Menu because it was added first.
        Engine.LoadScene(0);
    }

    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the root.
        if (parent != null)
            go.transform.SetParent(parent.transform);
        // Set after parenting, so a child built inactive, such as Levels, stays hidden until
        // something activates it.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // The Text sits on the label's own object, so components added to label.gameObject later,
        // such as LANRIDORLocalizedText or TextStyle, find it there.
        Text label = Child(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent)
    {
        return Child(name, parent).AddComponent<Image>();
    }

    static Slider Slider(string name, GameObject parent, System.Action drop)
    {
        Slider slider = Child(name, parent).AddComponent<Slider>();
        // Keyed by the component, so the set command can find the drop for the slider it just
        // changed.
        Commands.sliderDrops[slider] = drop;
        return slider;
    }

    static AudioSource Sound(string name)
    {
        // Sounds are root objects that are found by name, as in GameManager.SoundStop("Music").
        return Child(name, null).AddComponent<AudioSource>();
    }

    /// <summary>A [SerializeField] private field, as the inspector sets it.</summary>
    static void Set(object target, string field, object value)
    {
        // Only non-public instance fields declared on the target's own type are found. A
        // misspelled or inherited name makes GetField return null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    static Material[] Materials(string look)
    {
        // Materials("Skis") gives Skis0 to Skis3, one for each item of a four-item shop tab.
        return Enumerable.Range(0, 4).Select(i => new Material(look + i)).ToArray();
    }

    /// <summary>The skier's model with the four kinds of look that the shop sells.</summary>
    static PlayerCustomize Customize(GameObject model)
    {
        PlayerCustomize customize = model.AddComponent<PlayerCustomize>();
        // Both skis get MeshRenderers and the body a SkinnedMeshRenderer, on the objects that the
        // skis and suit items point at.
        GameObject skiLeft = Child("SkiLeft", model), skiRight = Child("SkiRight", model), body = Child("Body", model);
        skiLeft.AddComponent<MeshRenderer>();
        skiRight.AddComponent<MeshRenderer>();
        body.AddComponent<SkinnedMeshRenderer>();
        // Four children, Hair0 to Hair3, under the model, one for each hair item.
        customize.customizeItems.Add(new PlayerCustomize.CustomizeItemHair { playerPrefsString = "hair", gameObjectsItems = Enumerable.Range(0, 4).Select(i => Child("Hair" + i, model)).ToArray() });
        // Four skybox materials, with one color for each.
        customize.customizeItems.Add(new PlayerCustomize.CustomizeItemLocation { playerPrefsString = "location", materialsItem = Materials("Skybox"),
            colors = new[] { new Color(1f, 1f, 1f), new Color(0.6f, 0.8f, 1f), new Color(1f, 0.7f, 0.5f), new Color(0.3f, 0.3f, 0.4f) } });
        customize.customizeItems.Add(new PlayerCustomize.CustomizeItemSkis { playerPrefsString = "skis", materialsItem = Materials("Skis"), targetObj1 = skiLeft, targetObj2 = skiRight });
        customize.customizeItems.Add(new PlayerCustomize.CustomizeItemSuit { playerPrefsString = "suit", materialsItem = Materials("Suit"), targetObj1 = body });
        return customize;
    }

    static void BuildMenu()
    {
        // Camera, canvas and manager are roots; the popups hang under Canvas.
        GameObject camera = Child("MainCamera", null);
        GameObject canvas = Child("Canvas", null);
        MenuManager menu = Child("MenuManager", null).AddComponent<MenuManager>();
        menu.cameraMain = camera.AddComponent<Camera>();
        menu.cameraAudioListener = camera.AddComponent<AudioListener>();
        menu.soundEffects = Sound("SoundEffects");
        menu.music = Sound("Music");
        // Only MainMenu, TextLoading and CanvasLoading start active; Levels, Options,
        // TextLoadingLevel and PopupNoMoney are built hidden.
        menu.popupMainMenu = Child("MainMenu", canvas);
        menu.popupLevels = Child("Levels", canvas, false);
        menu.popupOptions = Child("Options", canvas, false);
        menu.textLoading = Child("TextLoading", canvas);
        menu.textLoadingLevel = Child("TextLoadingLevel", canvas, false);
        menu.canvasLoading = Child("CanvasLoading", canvas);
        menu.popupNoMoney = Child("PopupNoMoney", canvas, false);
        // Copied when the scene is built, so a change to Scenes.levelMax takes effect at the next
        // Menu load.
        menu.levelMax = levelMax;

        GameObject panel = Child("PanelLevel", menu.popupLevels);
        // Screen.width / 2 is integer division, so a width of 801 puts the panel at x 400.
        // SwipePanelLevel records this x in its Start as its right limit. With leftBorderX left at
        // 0, a drag of -1000 from 400 stops at 0.
        panel.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
        menu.panelLevels = panel;
        menu.panelLevel = panel.AddComponent<GridLayoutGroup>();
        menu.panelLevelSwipe = panel.AddComponent<SwipePanelLevel>();
        // The single level button template; its name and the "1" below match levelNumber's default
        // of 1.
        menu.levelButton = Child("btnLevel1", panel);
        LevelButton level = menu.levelButton.AddComponent<LevelButton>();
        level.menuManager = menu;
        level.button = menu.levelButton.AddComponent<Button>();
        level.textLevelNumber = Label("Number", menu.levelButton, "1");
        // Label adds the Text first, because LANRIDORLocalizedText writes its string to the Text
        // on its own object.
        level.title = Label("Title", menu.levelButton).gameObject.AddComponent<LANRIDORLocalizedText>();
        level.imageLock = Child("Lock", menu.levelButton);
        // Three stars, so SetStars(2) shows Star1 and Star2 and hides Star3.
        level.stars = Enumerable.Range(1, 3).Select(i => Child("Star" + i, menu.levelButton)).ToArray();

        menu.imageSoundButton = Picture("SoundButton", menu.popupOptions);
        menu.soundEnabled = new Sprite("soundOn");
        menu.soundDisabled = new Sprite("soundOff");
        // The drop is this menu's SaveSoundValue, run by the set command after the held frame.
        menu.soundSlider = Slider("SoundSlider", menu.popupOptions, menu.SaveSoundValue);
        menu.imageMusicButton = Picture("MusicButton", menu.popupOptions);
        menu.musicEnabled = new Sprite("musicOn");
        menu.musicDisabled = new Sprite("musicOff");
        menu.musicSlider = Slider("MusicSlider", menu.popupOptions, menu.SaveMusicValue);
        menu.senseSlider = Slider("SenseSlider", menu.popupOptions, menu.SaveSensitivityValue);
        menu.senseMin = 0.1f;
        menu.controlTypeImage = new[] { Picture("ControlButtons", menu.popupOptions), Picture("ControlTilt", menu.popupOptions) };

        // Its Start calls the load listeners with true and triggers CLOUD_LOADED.
        Child("GBNHZinit", null).AddComponent<GBNHZinit>();
        Child("NotFinalVersion", null).AddComponent<NotFinalVersionAddMoney>();
        Child("Policy", menu.popupMainMenu).AddComponent<BtnUrl>();
        Child("Store", menu.popupMainMenu).AddComponent<BtnUrl>();
        Child("MoreGames", menu.popupMainMenu).AddComponent<BtnUrl>().isMoreGames = true;
        RateAs rate = Child("RateUs", menu.popupMainMenu).AddComponent<RateAs>();
        // The five lit stars start hidden and the five unlit ones start shown.
        rate.starsOn = Enumerable.Range(1, 5).Select(i => Child("StarOn" + i, rate.gameObject, false)).ToArray();
        rate.starsOff = Enumerable.Range(1, 5).Select(i => Child("StarOff" + i, rate.gameObject)).ToArray();

        TextStylesBase styles = Child("TextStyles", null).AddComponent<TextStylesBase>();
        // One style for each TextStyleType used here; fields left unset keep the Style defaults.
        styles.styles = new[]
        {
            new Style { type = TextStyleType.TitleBig, textSize = 72, textColor = new Color(1f, 1f, 1f) },
            new Style { type = TextStyleType.TitleContent, textSize = 56, textColor = new Color(1f, 1f, 1f), useShadow = false },
            new Style { type = TextStyleType.Text, textSize = 32, textColor = new Color(0.2f, 0.2f, 0.3f), useShadow = false, useOutline = false },
            new Style { type = TextStyleType.Button, textSize = 40, textColor = new Color(1f, 1f, 1f), useOutline = false, shadowOffset = new Vector2(2f, -2f) },
            new Style { type = TextStyleType.BigContent, textSize = 48, textColor = new Color(0.2f, 0.2f, 0.3f), useOutline = false },
            new Style { type = TextStyleType.BigButton, textSize = 56, textColor = new Color(1f, 0.9f, 0.3f), outlineOffset = new Vector2(1f, 1f) }
        };
        // Each label's TextStyle type picks one of the styles above.
        Label("GameTitle", menu.popupMainMenu, "Skier").gameObject.AddComponent<TextStyle>().type = TextStyleType.TitleBig;
        Label("StartText", menu.popupMainMenu, "Start").gameObject.AddComponent<TextStyle>().type = TextStyleType.BigButton;
        Label("Info", menu.popupMainMenu, "Dodge and collect").gameObject.AddComponent<TextStyle>().type = TextStyleType.Text;

        ShopController shop = Child("Shop", canvas).AddComponent<ShopController>();
        shop.activeTabSprite = new Sprite("tabActive");
        shop.inactiveTabSprite = new Sprite("tabInactive");
        // Two money labels: one on the main menu and one inside the shop.
        shop.moneyCounters = new[] { Label("Money", menu.popupMainMenu), Label("MoneyShop", shop.gameObject) };
        // One slot prefab is shared by all four tabs; each LANRIDORItemsShop copies it once per
        // item in its Start.
        LANRIDORItemSlot slot = SlotPrefab();
        shop.tabs = looks.Select(look =>
        {
            ShopController.Tab tab = new ShopController.Tab { panel = Child("Tab_" + look, shop.gameObject), button = Picture("BtnTab_" + look, shop.gameObject) };
            LANRIDORItemsShop items = tab.panel.AddComponent<LANRIDORItemsShop>();
            // Owned items are saved as the look plus an index and the choice as the look plus
            // "selected", e.g. "skis2" and "skisselected".
            items.playerPrefsString = look;
            items.slotPrefab = slot;
            items.slotsParent = tab.panel.transform;
            // Item 0 has no cost, and the shop's Start marks it owned anyway. Items 1 and 2 cost
            // 100 and 1000 coins. TrySelectItem returns early for item 3 until the slot's reward
            // button fires onShow and SetBought runs.
            items.items = new[]
            {
                new LANRIDORItemsShop.ItemParamShop { titleText = look + " 0", descriptionText = "The first", itemSprite = new Sprite(look + "0") },
                new LANRIDORItemsShop.ItemParamShop { titleText = look + " 1", descriptionText = "For 100 coins", cost = 100, itemSprite = new Sprite(look + "1") },
                new LANRIDORItemsShop.ItemParamShop { titleText = look + " 2", descriptionText = "For 1000 coins", cost = 1000, itemSprite = new Sprite(look + "2") },
                new LANRIDORItemsShop.ItemParamShop { titleText = look + " 3", descriptionText = "For a video", cost = 0, openByAds = true, itemRendereSprite = new RenderTexture() }
            };
            return tab;
        }).ToArray();
        // rewardType keeps its default of 0 here, and the onShow listener adds 100 to the shop's
        // money.
        GBNHZbtnReward freeCoins = Child("FreeCoins", shop.gameObject).AddComponent<GBNHZbtnReward>();
        freeCoins.loading = Child("FreeCoinsLoading", freeCoins.gameObject, false);
        freeCoins.onShow.AddListener(() => shop.AddMoney(100));

        // A root preview model with the same looks as the player, turned by SpinSkinModel.
        GameObject model = Child("SkinModel", null);
        Customize(model);
        model.AddComponent<SpinSkinModel>();
    }

    static LANRIDORItemSlot SlotPrefab()
    {
        // Made with new GameObject rather than Child, so it has no parent.
        GameObject go = new GameObject("Slot");
        LANRIDORItemSlot slot = go.AddComponent<LANRIDORItemSlot>();
        // The slot's image and text fields are private, so they are set through reflection.
        Set(slot, "slotImage", Picture("Image", go));
        Set(slot, "slotRawImage", Child("RawImage", go).AddComponent<RawImage>());
        Set(slot, "discription", Label("Description", go));
        Set(slot, "costText", Label("Cost", go));
        Set(slot, "titleText", Label("Title", go));
        slot.buttonBuyItem = Child("BtnBuy", go);
        slot.selectText = Label("Select", go, "Select");
        slot.closeText = Label("Close", go, "Closed");
        slot.rewardtext = Label("Reward", go, "Watch a video");
        GBNHZbtnReward reward = Child("BtnReward", go).AddComponent<GBNHZbtnReward>();
        // Type 1, where FreeCoins keeps 0. LANRIDORItemsShop finds this component with
        // GetComponentInChildren and hooks its onShow to mark the item bought.
        reward.rewardType = 1;
        reward.loading = Child("Loading", reward.gameObject, false);
        Engine.Asset(go);
        return slot;
    }

    static ObstacleItem Obstacle(string name, string tag)
    {
        // The tag is set at creation: "money" for the coin and "obstacle" for the rest.
        GameObject go = new GameObject(name) { tag = tag };
        go.AddComponent<Collider>();
        ObstacleItem item = go.AddComponent<ObstacleItem>();
        Engine.Asset(go);
        return item;
    }

    static btnCD Booster(string name, GameObject canvas)
    {
        GameObject go = Child(name, canvas);
        go.AddComponent<Button>();
        btnCD button = go.AddComponent<btnCD>();
        // There are no filled images, and the one button image is named after the booster, e.g.
        // BtnTimeFill.
        button.imageFilled = new Image[0];
        button.imageButton = new[] { Picture(name + "Fill", go) };
        return button;
    }

    static void BuildGame()
    {
        // The Game scene has its own camera and canvas, built fresh at each load.
        Child("MainCamera", null).AddComponent<Camera>();
        GameObject canvas = Child("Canvas", null);
        GameManager game = Child("GameManager", null).AddComponent<GameManager>();
        game.scoreText = Label("Score", canvas, "0");
        game.loseWindow = Child("LoseWindow", canvas, false);
        game.sounds = new[] { Sound("Music") };
        // Music starts while the scene is built; GameManager.SoundStop("Music") stops it by this
        // name.
        game.sounds[0].Play();

        GameObject player = Child("Player", null);
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.speed = 5;
        controller.amplitude = 3f;
        controller.prizeAmount = 1;
        controller.buttonsMove = new[] { Child("BtnLeft", canvas), Child("BtnRight", canvas) };
        controller.buttonTimeScale = Booster("BtnTime", canvas);
        controller.buttonShield = Booster("BtnShield", canvas);
        // Both boosters last 5, and the time booster uses a factor of 0.5.
        controller.timeTimeActive = 5f;
        controller.timeShildActive = 5f;
        controller.timeScaleFactor = 0.5f;
        controller.textTimeCount = Label("TimeCount", canvas);
        controller.textShildCount = Label("ShieldCount", canvas);
        controller.deadSound = new[] { Sound("DeadSound1"), Sound("DeadSound2") };
        controller.collectSound = Sound("CollectSound");
        // The same looks as the menu's model, so the selection saved in the shop shows on the
        // player.
        Customize(player);
        game.player = controller;

        ObstacleManager obstacles = Child("ObstacleManager", null).AddComponent<ObstacleManager>();
        obstacles.timerRage = 1f;
        Set(obstacles, "generatePoint", Enumerable.Range(0, 3).Select(i =>
        {
            Transform lane = Child("Lane" + i, obstacles.gameObject).transform;
            // For i of 0, 1 and 2 this gives x of -2, 0 and 2: three lanes 2 apart, all at z 60.
            lane.position = new Vector3(2f * i - 2f, 0f, 60f);
            // Turned to face the player, so that an item's forward leads to it.
            lane.rotation = Quaternion.Euler(0f, 180f, 0f);
            return lane;
        }).ToArray());
        Set(obstacles, "money", Obstacle("Coin", "money"));
        Set(obstacles, "obstaclesItemsRock", new[] { Obstacle("Rock", "obstacle") });
        // Rocks get their own private array, apart from trees and fences.
        Set(obstacles, "obstaclesItems", new[] { Obstacle("Tree", "obstacle"), Obstacle("Fence", "obstacle") });
        game.obstacleManager = obstacles;

        // A separate root with a collider for Triger.
        GameObject zone = Child("TrigerZone", null);
        zone.AddComponent<Collider>();
        zone.AddComponent<Triger>();
    }
}
