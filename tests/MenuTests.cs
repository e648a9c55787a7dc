/*
 * Exercises the menu scene: the level list, first-run defaults, option sliders and toggles,
 * external links, rating, text styles, debug helpers and the named event manager. Most tests call
 * menu handlers by object name through Start or Run. They then read back PlayerPrefs, active
 * objects, component state or the captured console output, where OpenURL, LoadScene and Quit each
 * print a line.
 */
using System.Linq;
using BraroLia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void StartWithSeveralLevelsOpensTheLevelList()
    {
        Start("call MenuManager OnBtnStart");
        Assert.True(Active("Levels"));
        Assert.False(Active("MainMenu"));
        // With the default six levels, Start only swaps the menu for the level list and stays in
        // scene 0.
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void StartWithOneLevelLoadsTheGame()
    {
        Scenes.levelMax = 1;
        Start("call MenuManager OnBtnStart");
        Assert.Contains("LoadScene: Game", Output);
        Assert.Equal(1, Application.loadedLevel);
        // A single level skips the list: the game scene loads directly and level 1 is recorded as
        // current.
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
    }

    [Fact]
    public void LevelListShowsLocksAndStarsAndATapLoadsItsLevel()
    {
        // The first Start writes the defaults. The star count set after it is read by the second
        // Start when that Start builds the buttons.
        Start();
        PlayerPrefs.SetInt("levelStars1", 2);
        Start("call MenuManager OnBtnStart");
        Assert.True(Part("btnLevel1", "Star2").activeSelf);
        Assert.False(Part("btnLevel1", "Star3").activeSelf);
        // A star count of −1 marks a locked level and 0 an open level with no stars yet. Stars on
        // level 1 opened level 2, while level 3 stays locked.
        Assert.False(Part("btnLevel2", "Lock").activeSelf);
        Assert.False(Part("btnLevel2", "Star1").activeSelf);
        Assert.Equal("Level 2", Part("btnLevel2", "Title").GetComponent<Text>().text);
        Assert.True(Part("btnLevel3", "Lock").activeSelf);

        Run("call btnLevel3 OnBtnLevel");
        // A tap on a locked level is refused with a message and loads nothing.
        Assert.Contains("btnLevel3 is not interactable", Output);
        Run("call btnLevel2 OnBtnLevel");
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void FirstRunWritesDefaultsAndAPassedLevelOpensTheNext()
    {
        Start();
        Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("musicOnOff"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("sense"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelStars1"));
        Assert.Equal(-1, PlayerPrefs.GetInt("levelStars2"));

        PlayerPrefs.SetFloat("music", 0.3f);
        PlayerPrefs.SetInt("levelStars1", 1);
        Start();
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("music"));
        // One star on level 1 lifts level 2 from −1 to 0 on the next Start. A value already
        // stored, such as music, is not reset to its default.
        Assert.Equal(0, PlayerPrefs.GetInt("levelStars2"));
        Assert.Equal(-1, PlayerPrefs.GetInt("levelStars3"));
    }

    [Fact]
    public void SwipeMovesManyLevelsWithinTheirBorders()
    {
        Scenes.levelMax = 10;
        Start("call MenuManager OnBtnStart", "drag PanelLevel -100");
        // The panel rests at 960, and a 100-unit drag to the left moves it by exactly that amount.
        Assert.Equal(860f, Get("PanelLevel").transform.position.x);
        Run("drag PanelLevel -5000");
        // An oversized drag stops at the lower border, 236.4 for ten levels, and the next one
        // stops at the upper border of 960.
        Assert.Equal(236.4f, Get("PanelLevel").transform.position.x, 3);
        Run("drag PanelLevel 9000");
        Assert.Equal(960f, Get("PanelLevel").transform.position.x);
    }

    [Fact]
    public void SoundAndMusicToggleByButtonAndSlider()
    {
        Start("call Options SetActive true", "set SoundSlider 0.02");
        // A slider value as low as 0.02 counts as off for the sound toggle and its sprite.
        Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
        Assert.Equal("soundOff", Script<Image>("SoundButton").sprite.name);
        Run("set SoundSlider 0.7");
        Assert.Equal("soundOn", Script<Image>("SoundButton").sprite.name);
        Assert.Equal(0.7f, Script<Slider>("SoundSlider").value);

        // The toggle remembers the last slider value: off sets 0 and on restores 0.7.
        Run("call MenuManager OnBtnSoundOnOff");
        Assert.Equal(0f, Script<Slider>("SoundSlider").value);
        Run("call MenuManager OnBtnSoundOnOff");
        Assert.Equal(0.7f, Script<Slider>("SoundSlider").value);

        Run("set MusicSlider 0.4", "call MenuManager OnBtnMusicOnOff");
        Assert.Equal("musicOff", Script<Image>("MusicButton").sprite.name);
        Assert.Equal(0f, Script<Slider>("MusicSlider").value);
        Run("call MenuManager OnBtnMusicOnOff");
        Assert.Equal(0.4f, Script<Slider>("MusicSlider").value);
    }

    [Fact]
    public void SensitivityMapsTheSliderAndControlTypeIsSaved()
    {
        Start("call Options SetActive true", "set SenseSlider 0.5", "call MenuManager SetControlType 1");
        // The slider value 0.5 is stored as sensitivity 0.55, and reloading maps 0.55 back to 0.5.
        // The mapping therefore round-trips, checked to 4 decimals.
        Assert.Equal(0.55f, PlayerPrefs.GetFloat("sense"), 4);
        Assert.Equal(1, PlayerPrefs.GetInt("controlType"));
        // The chosen control type is shown at full alpha and the other is dimmed to 0.25.
        Assert.Equal(1f, Script<Image>("ControlTilt").color.a);
        Assert.Equal(0.25f, Script<Image>("ControlButtons").color.a);

        Start();
        Assert.Equal(0.5f, Script<Slider>("SenseSlider").value, 4);
        Assert.Equal(1f, Script<Image>("ControlTilt").color.a);
    }

    [Fact]
    public void LoadingHidesOnceLoadedAndNoMoneyOpensItsPopup()
    {
        Start("frames 1");
        Assert.False(Active("TextLoading"));
        Assert.False(Active("CanvasLoading"));
        Assert.False(Active("PopupNoMoney"));
        // Raising NO_MONEY through the event manager is enough to open the popup.
        LANRIDOREventManager.TriggerEvent(LANRIDOREvent.NO_MONEY);
        Assert.True(Active("PopupNoMoney"));
    }

    [Fact]
    public void QuitAndLinksOpenTheCompanysPages()
    {
        Start("call MenuManager OpenGameUrl https://example.org/", "call Policy OpenPolicy", "call Store OpenGameURL", "call MoreGames OpenGameURL", "call MenuManager OnBtnQuit");
        Assert.Contains("OpenURL: https://example.org/", Output);
        Assert.Contains("OpenURL: http://lanridor.example/privacy-policy", Output);
        Assert.Contains("OpenURL: market://details?id=com.lanridor.skier", Output);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=LANRIDOR,+Llc", Output);
        // Quit must be the last line printed. Carriage returns are dropped so the check holds with
        // either line ending.
        Assert.EndsWith("Quit\n", Output.Replace("\r", ""));
    }

    [Theory]
    [InlineData("Fensa Zo", "", "OpenURL: http://fensazo.example/privacy-policy")]
    [InlineData("Nobody", "", "OpenURL: ")]
    [InlineData("LANRIDOR", "https://policy.example/", "OpenURL: https://policy.example/")]
    public void PolicyUsesTheLoadersUrlElseTheCompanysDefault(string company, string url, string expected)
    {
        Application.companyName = company;
        Start();
        // The loader's URL is set after Start. An empty one falls back to the company's default
        // page, and an unknown company gets an empty URL.
        Script<GBNHZinit>("GBNHZinit").urlPolicy = url;
        Run("call Policy OpenPolicy");
        Assert.Equal(expected, Output.Replace("\r", "").TrimEnd('\n'));
    }

    [Fact]
    public void RateUsMailsALowScoreAndSendsAHighOneToTheStore()
    {
        // The company name comes with extra spaces and a trailing dot, yet the expected mail
        // address is unchanged.
        Application.companyName = " Lan Ridor.";
        Start("call RateUs RateAsButton 3");
        // A rating of 3 opens a mail draft with the rating in its body, while a rating of 4 opens
        // the store page.
        Assert.Contains("OpenURL: mailto:support@lanridor.example?subject=Skier&body=I rate this game at 3", Output);
        Assert.True(Active("StarOn3"));
        Assert.False(Active("StarOn4"));
        Run("call RateUs RateAsButton 4");
        Assert.Contains("OpenURL: market://details?id=com.lanridor.skier", Output);

        // Closing and reopening the window clears the shown rating.
        Run("call RateUs SetActive false", "call RateUs SetActive true");
        Assert.False(Active("StarOn1"));
        Assert.True(Active("StarOff1"));
    }

    [Fact]
    public void TextStylesFollowTheirStyle()
    {
        Start();
        Text title = Script<Text>("GameTitle");
        Assert.Equal(72, title.fontSize);
        Assert.NotNull(Get("GameTitle").GetComponent<Outline>());
        Assert.Equal(32, Script<Text>("Info").fontSize);
        Assert.Equal(0.3f, Script<Text>("Info").color.b);
        Assert.Null(Get("Info").GetComponent<Shadow>());
        Assert.Equal(new Vector2(1f, 1f), Script<Outline>("StartText").effectDistance);

        // Restyled every frame to a style with an outline and no shadow: the outline is kept.
        Outline outline = Script<Outline>("GameTitle");
        Script<TextStyle>("GameTitle").type = TextStyleType.TitleContent;
        Script<TextStyle>("GameTitle").isTest = true;
        Run("frames 2");
        // Two frames are enough for the new style to apply, and TitleContent sets size 56.
        Assert.Equal(56, title.fontSize);
        Assert.Same(outline, Script<Outline>("GameTitle"));
        // Outline derives from Shadow, so a single Shadow here is the kept outline and no separate
        // shadow was added.
        Assert.Single(Get("GameTitle").GetComponents<Shadow>());
    }

    [Fact]
    public void NotFinalHelpersAddMoneyAndClearPrefsUntilTheyAreRemoved()
    {
        Start("call NotFinalVersion AddMoney 1");
        Assert.Equal(1000f, PlayerPrefs.GetFloat("%MONEY%"));
        // After its call, the helper object is gone from the scene.
        Assert.DoesNotContain(Engine.Objects, go => go.name == "NotFinalVersion");

        PlayerPrefs.SetInt("levelStars2", 3);
        Start("call NotFinalVersion ClearPlayerPrefs");
        Assert.Contains("LoadScene: 0", Output);
        // Clearing reloads scene 0, which writes the defaults again. Level 2 is back to locked and
        // the money key is gone.
        Assert.Equal(-1, PlayerPrefs.GetInt("levelStars2"));
        Assert.False(PlayerPrefs.HasKey("%MONEY%"));
    }

    [Fact]
    public void EventManagerCallsTheListenersOfAName()
    {
        int calls = 0;
        UnityEngine.Events.UnityAction listener = () => calls++;
        // Triggering a name nobody listens to does nothing. After removal the listener is not
        // called again, leaving exactly one call.
        LANRIDOREventManager.TriggerEvent("never_listened");
        LANRIDOREventManager.AddEventListener("test_event", listener);
        LANRIDOREventManager.TriggerEvent("test_event");
        LANRIDOREventManager.RemoveEventListener("test_event", listener);
        LANRIDOREventManager.TriggerEvent("test_event");
        Assert.Equal(1, calls);
    }
}
