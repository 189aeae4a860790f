/*
 * Walks the game scene's menu as a player would: pausing and reloading, settings that survive a
 * restart, buying and choosing a robot, the tutorial, and the popups. Open reduces the host's show
 * listing to the text after its last "open:" marker, which the tests expect to be empty when no
 * popup is open. Get and Y look objects up by name through Player.Objects and read anchored UI
 * heights. Restarts through Scenes.Start reuse the test's prefs file, so settings and purchases
 * carry over.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs G10-G14: the menu of the host's game scene, driven as a player would.
public class MenuTests : GameSceneTest
{
    static string Open() => Commands.Run("show").Split("\nopen: ").Last();
    static GameObject Get(string name) => Player.Objects.First(g => g.name == name);
    static float Y(string name) => ((RectTransform)Get(name).transform).anchoredPosition.y;
    static GameController Game => GameController.Instance;

    [Fact]
    public void G10_PauseContinueReloadEscapeAndExit()
    {
        Run("click Play", "wait 1", "click Pause", "wait 0.5");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Game.IsPaused);
        // The pause buttons are expected at y -800 once the pause menu is shown.
        Assert.All(new[] { "Continue", "Reload", "SettingsDuringGame" }, b => Assert.Equal(-800f, Y(b)));
        Run("click Continue");
        Assert.Equal(1f, Time.timeScale);
        Run("key Escape", "key Escape"); // the second within half a second is ignored
        Assert.Equal(0f, Time.timeScale);
        // After 0.6 seconds the next Escape counts again and resumes.
        Run("wait 0.6", "key Escape");
        Assert.False(Game.IsPaused);
        Assert.Equal(1f, Time.timeScale);

        var game = Game;
        Run("click Pause", "click Reload");
        // Reload makes a new GameController, back in the menu with time running.
        Assert.NotSame(game, Game);
        Assert.False(Game.IsGameStarted);
        Assert.Equal(1f, Time.timeScale);

        Run("wait 1", "key Escape", "wait 0.5");
        // Escape in the menu opens the exit popup, and Quit sets the host's quitting flag.
        Assert.Equal("PopupExit", Open());
        Assert.Equal(0f, Y("ExitWindow"));
        Run("click Quit");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void G11_SettingsPlayMusicEffectsVolumeAndRestoreThemAtTheNextStart()
    {
        var music = BackgroundMusicManager.Instance;
        Run("wait 1", "click Settings", "wait 0.5");
        Assert.Equal("PopupSettings", Open());
        Assert.True(Get("DarkBackground").activeSelf);
        Run("toggle BackgroundMusic off");
        Assert.False(music.IsBackgroundMusicOn());
        Run("toggle BackgroundMusic on");
        Assert.True(music.IsBackgroundMusicOn());
        // Music off, effects off, volume 0.3 and quality level 0 are what the restart below must
        // bring back.
        Run("toggle BackgroundMusic off", "toggle SoundEffects off", "slider AudioVolume 0.3", "slider VideoQuality 0");
        Assert.False(PlaySound.Instance.AreEffectsOn);
        Assert.Equal(0.3f, AudioListener.volume);
        Run("click Apply", "wait 1");
        Assert.Equal("", Open());
        Assert.False(Get("DarkBackground").activeSelf);

        Run("click Play", "wait 1", "click Pause", "click SettingsDuringGame", "wait 0.5");
        Assert.Contains("PopupSettings", Open());
        Run("click Apply", "wait 0.5");
        Assert.DoesNotContain("PopupSettings", Open());

        // The restart reads the saved settings back, including the music toggle's on and off icons
        // and both sliders.
        Scenes.Start(Prefs);
        Assert.False(BackgroundMusicManager.Instance.IsBackgroundMusicOn());
        Assert.True(Get("MusicOff").activeSelf && !Get("MusicOn").activeSelf);
        Assert.False(PlaySound.Instance.AreEffectsOn);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, Get("AudioVolume").GetComponent<Slider>().value);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Run("click Settings", "wait 0.5");
        Assert.Equal(0f, Get("VideoQuality").GetComponent<Slider>().value);
        Run("toggle BackgroundMusic on", "click Apply");
        Assert.True(BackgroundMusicManager.Instance.IsBackgroundMusicOn());
        // Turning music back on and applying saves 1 under BackgroundMusic.
        Assert.Equal(1, PlayerPrefs.GetInt("BackgroundMusic"));
    }

    [Fact]
    public void G12_BrowseBuyAndUseARobotThatTheNextMatchSpawns()
    {
        var chooser = UnityEngine.Object.FindObjectOfType<RobotChooser>();
        bool Shown(int i) => chooser.RobotList[i].activeSelf;
        var buy = Get("Buy").GetComponent<Button>();
        Run("wait 1", "click ChooseRobot", "wait 1");
        Assert.True(Camera.main.GetComponent<CameraManager>().VCamRobotChooser.enabled);
        // Robot 0 is owned, so UseThis is shown and Buy hidden.
        Assert.True(Shown(0) && Get("UseThis").activeSelf && !buy.gameObject.activeSelf);

        // Previous from the first wraps to the last; it costs more than the currency, so Buy is off and the shop shows; unowned, it can't be used.
        Run("click Left", "wait 2");
        Assert.True(Shown(5) && !Shown(0));
        Assert.Equal("2500", Get("Price").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.False(buy.interactable);
        Assert.True(Get("GoToShop").activeSelf);
        // Neither the disabled Buy nor a direct ChooseRobot call changes currency or the current
        // robot for an unowned robot.
        Run("click Buy");
        Assert.Equal(1000, UserData.Currency);
        chooser.ChooseRobot();
        Assert.Equal(0, UserData.CurrentRobot);

        // From robot 5, two Rights wrap through 0 to 1.
        Run("click Right", "wait 1", "click Right", "wait 2");
        Assert.True(Shown(1));
        Assert.True(Get("DemoRocket").activeSelf);
        // Robot 2 costs the whole 1000: it is bought, marked owned and chosen, leaving 0.
        Run("click Right", "wait 1", "click Buy", "click UseThis");
        Assert.Equal(0, UserData.Currency);
        Assert.True(UserData.RobotAvailableState[2]);
        Assert.Equal(2, UserData.CurrentRobot);

        // The next match spawns Robot2 with the force-field weapon, and a bare tap fires it.
        Run("click Back", "wait 1.5", "click Play", "wait 2", "tap");
        Assert.Equal("Robot2(Clone)", Game.peopleLineController.GetMoreImportantObject().name);
        Assert.Equal(WeaponID.FORCE_FIELD, Game.ChosenWeaponID);
        Assert.True(Get("Impact").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void G13_TutorialStepsByGestureOrTimeoutAndTheToggleReplaysIt()
    {
        // A step counts as visible only with its canvas enabled and fully opaque.
        bool Visible(string step) => Get(step).GetComponent<Canvas>().enabled && Get(step).GetComponent<CanvasGroup>().alpha == 1f;
        Run("click Play", "wait 1.5");
        Assert.True(Visible("SwipeTutorial"));
        Run("swipe left", "wait 1");
        Assert.True(Get("SwipeTutorial").activeSelf); // too soon: the step stays until its minimum visibility
        // A second swipe, after the minimum time, closes the step.
        Run("swipe right", "wait 0.5");
        Assert.False(Get("SwipeTutorial").activeSelf);
        Run("wait 1");
        Assert.True(Visible("AttackTutorial"));
        // A tap ends the attack step. The weapon-charging step then closes by itself within 5.5
        // seconds and marks the tutorial passed.
        Run("wait 0.5", "tap", "wait 1.5");
        Assert.False(Get("AttackTutorial").activeSelf);
        Assert.True(Visible("WeaponChargingTutorial"));
        Run("wait 5.5");
        Assert.False(Get("WeaponChargingTutorial").activeSelf);
        Assert.True(UserData.PassedTutorial);

        // Reloading returns to the menu, where the tutorial toggle clears the passed flag so the
        // next match shows it again.
        Run("click Pause", "click Reload", "wait 1", "click Settings", "toggle Tutorial on", "click Apply");
        Assert.False(UserData.PassedTutorial);
        Run("click Play", "wait 1.5");
        Assert.True(Visible("SwipeTutorial"));
    }

    [Fact]
    public void G14_LeaderboardShopExitAndInfoPopupsAndLink()
    {
        Run("wait 1", "click Leaderboard", "wait 0.5");
        Assert.Equal("PopupLeaderboard", Open());
        Assert.True(Get("DarkBackground").activeSelf);
        Run("click CloseLeaderboard", "wait 0.5");
        Assert.Equal("", Open());
        Assert.False(Get("DarkBackground").activeSelf);

        // The shop is reached through the unaffordable robot's GoToShop button.
        Run("click ChooseRobot", "wait 1", "click Left", "wait 1", "click GoToShop", "wait 0.5");
        Assert.Equal("PopupIAP", Open());
        Assert.True(Get("DarkBackground").activeSelf);
        Run("click CloseIAP", "wait 0.5");
        Assert.Equal("", Open());

        Run("click Exit", "wait 0.5");
        Assert.Equal("PopupExit", Open());
        Run("click CloseExit", "wait 0.5");
        Assert.Equal("", Open());

        // The info popup is driven through its own methods: loading shows only the loader, while
        // info shows the text and the close button, which hides the popup.
        var info = Get("PopupInfo").GetComponent<MisaTia.PopUpInfoScript>();
        info.ShowLoadingPopUp();
        Assert.True(info.LoaderPanel.activeSelf && !info.ConfirmAndCloseButton.activeSelf);
        info.ShowInfoPopUp("Saved");
        Assert.True(!info.LoaderPanel.activeSelf && info.ConfirmAndCloseButton.activeSelf && info.InfoText.text == "Saved");
        Run("click ConfirmAndClose");
        Assert.False(info.gameObject.activeSelf);

        // The privacy button opens its address, which the host records as the last opened URL.
        Run("click PrivacyPolicy");
        Assert.Equal("https://example.com/privacy", Application.lastOpenedURL);
    }
}
