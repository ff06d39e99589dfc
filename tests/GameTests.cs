/*
 * Drives the game's scenes through Host and Scenes and checks scene names, which objects are
 * active, UI text and console output. xUnit builds a new instance for each test, so the
 * constructor resets the engine and registers the scenes before every test, and the assembly
 * switch below keeps tests from overlapping on the engine's static state. Helpers look objects up
 * by name, so renaming an object in a scene breaks every test that names it. Load queues a scene
 * through SceneManager and then waits, because the stub applies loads at the end of a frame.
 * ToMainMenu and ToGame chain these waits to reach a playable state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CoverShooter;
using EvraTix.Common;
using EvraTix.Common.Singleton;
using EvraTix.Common.UI;
using EvraTix.CoverShooter;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each part of the game, played through the example's scenes as the engine would join them.</summary>
public class GameTests
{
    /// <summary>
    /// Runs before each test, so no test sees objects, time or scenes left over by another, apart
    /// from whatever Host.Reset keeps.
    /// </summary>
    public GameTests()
    {
        Host.Reset();
        Scenes.Register();
    }

    /// <summary>
    /// The tests show the build order: index 0 is "Splash", 1 is "MainMenu" and 2 is "Game".
    /// </summary>
    static string Active => SceneManager.GetActiveScene().name;
    static GameObject Find(string name) => Scenes.Find(name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static string Text(string name) => Get<Text>(name).text;
    static void Click(string name) => Host.Click(Get<Button>(name));

    /// <summary>
    /// LoadScene only queues the load, so waiting 0.1 s lets frames pass until the scene is active
    /// and its objects can be found.
    /// </summary>
    static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Scenes.Wait(0.1f);
    }

    /// <summary>
    /// The splash test finds the switch to the main menu between 4.9 s and 5.1 s after the load
    /// request, so 0.1 + 5.2 = 5.3 s leaves a margin.
    /// </summary>
    static void ToMainMenu()
    {
        Load(0);
        Scenes.Wait(5.2f);
    }

    /// <summary>
    /// The Play test shows that after a click on Play, the Game scene is active within the next 0.5
    /// s.
    /// </summary>
    static void ToGame()
    {
        ToMainMenu();
        Click("Play");
        Scenes.Wait(0.5f);
    }

    /// <summary>
    /// These tests read error messages and ad, leaderboard and link reports through Console. The
    /// finally restores the previous writer even if act throws, so later output goes back to the
    /// real console.
    /// </summary>
    static string Output(Action act)
    {
        var was = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { act(); }
        finally { Console.SetOut(was); }
        return output.ToString();
    }

    [Fact]
    public void SplashShowsForItsTimeThenTheLoadingScreenAndTheMainMenu()
    {
        Load(0);
        var splashUI = Find("SplashScreen");
        var loadingUI = Find("LoadingScreen");
        Assert.True(splashUI.activeSelf);
        Assert.False(loadingUI.activeSelf);
        Assert.Equal("0%", Text("Percent"));
        // After 0.1 + 4.8 = 4.9 s the splash is still active. 0.2 s more (5.1 s) shows the loading
        // screen and the main menu.
        Scenes.Wait(4.8f);
        Assert.Equal("Splash", Active);
        Scenes.Wait(0.2f);
        Assert.True(loadingUI.activeSelf);
        Assert.Equal("MainMenu", Active);
    }

    [Theory]
    [InlineData(SplashLoading.SkipScreen.SplashScreen, false, true, "MainMenu")]
    [InlineData(SplashLoading.SkipScreen.LoadingScreen, true, false, "MainMenu")]
    [InlineData(SplashLoading.SkipScreen.Both, false, false, "Game")]
    public void SkipModesChooseTheScreensAndLoadAtOnce(SplashLoading.SkipScreen mode, bool splashShown, bool loadingShown, string target)
    {
        // Single 0.05 s frames are used instead of Load, so the skip mode and target can be set on
        // SplashLoading after its scene is up and before it acts. One more frame must then reach
        // the target. With Both, loadMainMenu is false, so sceneNameToLoad ("Game") picks the
        // scene.
        SceneManager.LoadScene(0);
        Host.Frame(0.05f);
        var splash = Get<SplashLoading>("Splash");
        splash.skipScreen = mode;
        splash.loadMainMenu = target == "MainMenu";
        splash.sceneNameToLoad = target;
        var splashUI = Find("SplashScreen");
        var loadingUI = Find("LoadingScreen");
        Host.Frame(0.05f);
        Assert.Equal(splashShown, splashUI.activeSelf);
        Assert.Equal(loadingShown, loadingUI.activeSelf);
        Assert.Equal(target, Active);
    }

    [Fact]
    public void SceneLoadingManagerSwitchesScenesAndRejectsOnesNotInTheBuild()
    {
        ToMainMenu();
        var manager = SingletonPersistant<SceneLoadingManager>.Instance;
        // From MainMenu (index 1), next goes to Game and previous goes back to 1, each within one
        // 0.05 s frame.
        manager.LoadNextSceneInBuild();
        Host.Frame(0.05f);
        Assert.Equal("Game", manager.CurrentSceneName);
        manager.LoadPreviousScenceInBuild();
        Host.Frame(0.05f);
        Assert.Equal(1, manager.CurrentSceneIndex);

        // A missing name and index 3, past the three scenes 0 to 2, must each print an error and
        // leave MainMenu active.
        var errors = Output(() =>
        {
            manager.LoadScene("Nowhere");
            manager.LoadSceneAsync(3);
            Scenes.Wait(0.5f);
        });
        Assert.Contains("Scene not available of name: Nowhere", errors);
        Assert.Contains("Scene not available at buildIndex 3", errors);
        Assert.Equal("MainMenu", Active);

        manager.LoadSceneAsync("Game");
        var progress = new List<int>();
        // The loop stops at the switch or after 20 frames (1 s), so a load that never finishes
        // fails the assertion instead of hanging. Among the sampled LoadingProgress values, 90
        // must appear.
        while (Active != "Game" && progress.Count < 20)
        {
            Host.Frame(0.05f);
            progress.Add(manager.LoadingProgress);
        }
        Assert.Equal("Game", Active);
        Assert.Contains(90, progress);
    }

    [Fact]
    public void TheFirstPersistentSingletonOutlivesLoadsAndLaterCopiesRemoveThemselves()
    {
        ToMainMenu();
        var data = SingletonPersistant<GlobalData>.Instance;
        Assert.Equal("GlobalData", data.gameObject.name);

        // Reloading scene 0 brings a second GlobalData, which must remove itself: the object found
        // by that name has no GlobalData component left, and Instance still names the first one,
        // here and after loading scene 1.
        Load(0);
        Assert.Null(Get<GlobalData>("GlobalData"));
        Assert.Same(data, SingletonPersistant<GlobalData>.Instance);

        Load(1);
        Assert.Same(data, SingletonPersistant<GlobalData>.Instance);
        Assert.Equal(HideFlags.HideAndDontSave, Singleton<LevelDataHolder>.Instance.gameObject.hideFlags);
    }

    [Fact]
    public void TheShopSellsOnlyWhatIsUnownedAndAffordableAndKeepsThePurchase()
    {
        // With 650 under PM, Rifle is affordable and Shotgun is not, so Shotgun is greyed out and
        // clicking it keeps 650. Buying Pistol leaves 350, so the Pistol costs 300. Rifle then
        // turns unaffordable, so its price lies between 351 and 650, while Bat still costs at most
        // 350.
        PlayerPrefs.SetInt("PM", 650);
        ToMainMenu();
        var menu = Get<MenuInterfaceManager>("Menu");
        Assert.Equal("650", Text("Money"));
        Click("Shop");
        Assert.True(Find("GunShop").activeSelf);
        Assert.True(Get<Button>("Rifle").interactable);
        Assert.False(Get<Button>("Shotgun").interactable);
        Assert.Equal(menu.cantBuyButtonColor, Get<Image>("Shotgun").color);

        Click("Shotgun");
        Assert.Equal(650, PlayerPrefs.GetInt("PM"));

        Click("Pistol");
        Assert.Equal("350", Text("Money"));
        Assert.Equal(350, PlayerPrefs.GetInt("PM"));
        Assert.True(SingletonPersistant<GlobalData>.Instance.HavePistol);
        Assert.Equal("EQUIPPED", Text("Pistol label"));
        Assert.False(Get<Button>("Pistol").interactable);
        Assert.Equal(menu.canBuyButtonColor, Get<Image>("Pistol").color);
        Assert.False(Get<Button>("Rifle").interactable);
        Assert.Equal("BUY", Text("Bat label"));
        Assert.True(Get<Button>("Bat").interactable);

        Click("Close");
        Assert.False(Find("GunShop").activeSelf);
    }

    [Fact]
    public void PlayShowsTheLoadingPanelAndLoadsTheGame()
    {
        ToMainMenu();
        Click("Play");
        Assert.True(Find("Loading").activeSelf);
        Assert.Equal("MainMenu", Active);
        Scenes.Wait(0.5f);
        Assert.Equal("Game", Active);
    }

    [Fact]
    public void ThePlayerGetsSlotZeroAndEveryOwnedWeaponOnItsBonesAndAGrenadeInEachHand()
    {
        // With PI and BB at 1 there are three slots. Slot 0 holds no item and is the motor's
        // starting weapon. The pistol goes to the right hand with its holster on the hips. The bat
        // is an instantiated copy, as its (Clone) name shows.
        PlayerPrefs.SetInt("PI", 1);
        PlayerPrefs.SetInt("BB", 1);
        Load(2);
        var weapons = Get<CharacterInventory>("Player").Weapons;
        var motor = Get<CharacterMotor>("Player");
        Assert.Equal(3, weapons.Length);
        Assert.Equal(weapons[0], motor.Weapon);
        Assert.Null(weapons[0].RightItem);
        Assert.Same(Find("RightHand").transform, weapons[1].RightItem.transform.parent);
        Assert.Equal("Pistol", weapons[1].RightItem.GetComponent<IC_Gun>().Icon.name);
        Assert.Same(Find("Hips").transform, weapons[1].RightHolster.transform.parent);
        Assert.Equal("Bat(Clone)", weapons[2].RightItem.name);
        Assert.Same(Find("LeftHand").transform, motor.Grenade.Left.transform.parent);
        Assert.Same(Find("RightHand").transform, motor.Grenade.Right.transform.parent);
    }

    [Fact]
    public void TheHudShowsTheHeldWeaponAndHidesWhenDeadOrEmptyHanded()
    {
        PlayerPrefs.SetInt("PI", 1);
        PlayerPrefs.SetInt("BB", 1);
        ToGame();
        var icon = Get<Image>("GunIcon");
        var weaponImage = Get<Image>("WeaponImage");
        // Each weapon switch needs one frame before the HUD shows it. Slot 0 hides the icon and
        // shows the Unarmed image.
        Scenes.Command("weapon 1");
        Host.Frame(0.05f);
        Assert.Equal("Pistol", icon.sprite.name);
        Assert.Equal("Pistol", weaponImage.sprite.name);
        Scenes.Command("weapon 2");
        Host.Frame(0.05f);
        Assert.Equal("Bat", icon.sprite.name);
        Assert.True(icon.enabled);
        Scenes.Command("weapon 0");
        Host.Frame(0.05f);
        Assert.False(icon.enabled);
        Assert.Equal("Unarmed", weaponImage.sprite.name);

        // Right after the command, before any frame, the image is unchanged. After a frame the
        // icon shows again although GameplayCanvas is disabled, and the player's death hides it.
        Get<GameplayCanvas>("HUD").enabled = false;
        Scenes.Command("weapon 1");
        Assert.Equal("Unarmed", weaponImage.sprite.name);
        Host.Frame(0.05f);
        Assert.True(icon.enabled);
        Get<CharacterMotor>("Player").Die();
        Host.Frame(0.05f);
        Assert.False(icon.enabled);
    }

    [Fact]
    public void PauseStopsTimeRestartReloadsTheLevelAndMenuReturns()
    {
        PlayerPrefs.SetInt("PM", 40);
        ToGame();
        Assert.Equal("40", Text("Money"));
        // Pause sets timeScale to 0 and Resume sets it back to 1. Restart after a kill must bring
        // back a score of 0 and a timeScale of 1 in the reloaded level.
        Click("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("Paused").activeSelf);
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("Paused").activeSelf);

        Get<CharacterMotor>("Enemy1").Die();
        Click("Pause");
        Click("Restart");
        Assert.True(Find("Loading").activeSelf);
        Scenes.Wait(0.5f);
        Assert.Equal("0", Text("Score"));
        Assert.Equal(1, Time.timeScale);

        Click("Pause");
        Click("Menu");
        Scenes.Wait(0.5f);
        Assert.Equal("MainMenu", Active);
    }

    [Fact]
    public void EachEnemyDeathCountsOneKillAndShowsIt()
    {
        Load(2);
        // Each enemy's Die adds one kill at once, without waiting a frame, and the Score text
        // follows.
        Get<CharacterMotor>("Enemy1").Die();
        Get<CharacterMotor>("Enemy3").Die();
        Assert.Equal(2, Singleton<LevelDataHolder>.Instance.enemiesDead);
        Assert.Equal("2", Text("Score"));
    }

    [Fact]
    public void PlayerDeathRaisesTheHighScoreAndShowsGameOverAfterTheDelay()
    {
        // HS starts at 1. Two kills and then the player's death raise it to 2 at once. GameOver
        // appears between 2.9 s and 3.1 s after the death. After Restart, a death with no kills
        // shows FinalScore 0 and leaves HighScore at 2.
        PlayerPrefs.SetInt("HS", 1);
        ToGame();
        Get<CharacterMotor>("Enemy1").Die();
        Get<CharacterMotor>("Enemy2").Die();
        Get<CharacterMotor>("Player").Die();
        Assert.Equal(2, PlayerPrefs.GetInt("HS"));
        Scenes.Wait(2.9f);
        Assert.False(Find("GameOver").activeSelf);
        Scenes.Wait(0.2f);
        Assert.True(Find("GameOver").activeSelf);
        Assert.False(Find("Main").activeSelf);
        Assert.Equal("2", Text("FinalScore"));
        Assert.Equal("2", Text("HighScore"));

        Click("Restart");
        Scenes.Wait(0.5f);
        Get<CharacterMotor>("Player").Die();
        Scenes.Wait(3.1f);
        Assert.Equal("0", Text("FinalScore"));
        Assert.Equal("2", Text("HighScore"));
    }

    [Fact]
    public void TheLeaderboardButtonOpensTheBoardTheScoreIsReportedTo()
    {
        ToGame();
        // One kill before the death makes 1 the best score, which the Leaderboard button in the
        // main menu prints.
        Get<CharacterMotor>("Enemy1").Die();
        Get<CharacterMotor>("Player").Die();
        Scenes.Wait(3.1f);
        Click("Menu");
        Scenes.Wait(0.5f);
        Assert.Contains("Leaderboard LEADERBOARD_ID_PLACEHOLDER: best 1", Output(() => Click("Leaderboard")));
    }

    [Fact]
    public void PlayGamesSignsInAtStartAndTheButtonsSignOutInAndShowAchievements()
    {
        // By the time the main menu shows, Play Games must be the active Social platform and
        // signed in. The SignOut and SignIn buttons switch authenticated. An achievement updated
        // without a value reads 100%, and 40.0 reads 40%.
        ToMainMenu();
        var user = PlayGamesPlatform.Instance.localUser;
        Assert.Same(PlayGamesPlatform.Instance, Social.Active);
        Assert.True(user.authenticated);
        Click("SignOut");
        Assert.False(user.authenticated);
        Click("SignIn");
        Assert.True(user.authenticated);
        GPGSManager.Instance.UpdateAchievement("first_kill");
        GPGSManager.Instance.UpdateAchievement("ten_kills", 40.0);
        Assert.Contains("first_kill 100%, ten_kills 40%", Output(() => Click("Achievements")));
    }

    [Fact]
    public void AdsCachedAtStartAreShownWhereLoadedAndRequestedWhereNot()
    {
        // An interstitial shows at the main menu and at the first Shop open. The second open
        // prints nothing, and the third shows one again.
        Assert.Contains("interstitial shown at Main Menu", Output(ToMainMenu));
        Assert.Contains("interstitial shown at Item Store", Output(() => Click("Shop")));
        Click("Close");
        Assert.Equal("", Output(() => Click("Shop")));
        Click("Close");
        Assert.Contains("interstitial shown at Item Store", Output(() => Click("Shop")));
    }

    [Fact]
    public void PromoButtonsOpenTheirLinks()
    {
        ToMainMenu();
        var links = Output(() =>
        {
            // Each button prints one Open URL line in click order. Trim drops the last newline
            // before the lines are compared one by one.
            foreach (var name in new[] { "RateUs", "MoreGames", "Facebook", "Privacy" }) Click(name);
        });
        Assert.Equal(new[]
        {
            "Open URL: https://play.google.com/store/apps/details?id=com.example.covershooter",
            "Open URL: https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID",
            "Open URL: https://www.facebook.com/example.covershooter",
            "Open URL: http://privacy.sample-studio.example",
        }, links.Trim().Split(Environment.NewLine));
    }

    [Fact]
    public void TheCivilianIsNotAggressiveAndFleesFromTheLastKnownThreat()
    {
        Load(2);
        var civilian = Find("Civilian");
        Assert.False(civilian.GetComponent<Actor>().IsAggressive);
        // With the threat at the origin, the OnAlert message must move the civilian to z = 15, to
        // three decimal places, without any frame passing.
        civilian.GetComponent<IC_CivilianBrain>().LastKnownThreatPosition = new Vector3(0, 0, 0);
        civilian.SendMessage("OnAlert", new GeneratedAlert());
        Assert.Equal(15, civilian.transform.position.z, 3);
    }

    [Fact]
    public void IsOnScreenTellsWhetherAPointIsInsideTheCameraView()
    {
        // A new camera must see a point 10 units ahead, but not a point behind it or one 20 units
        // up at that distance.
        var camera = new GameObject("Camera").AddComponent<Camera>();
        Assert.True(CameraUtils.IsOnScreen(camera, new Vector3(1, 1, 10)));
        Assert.False(CameraUtils.IsOnScreen(camera, new Vector3(0, 0, -10)));
        Assert.False(CameraUtils.IsOnScreen(camera, new Vector3(0, 20, 10)));
    }
}
