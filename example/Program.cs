// The host: does the engine's part. It registers the build's three scenes, builds each as its scene would
// (every field set before the objects wake), loads the first and plays from typed commands, one a line.
// Usage: dotnet run --project example [prefs file, default playerprefs.txt]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CoverShooter;
using EvraTix.Ads.Chartboost;
using EvraTix.Common;
using EvraTix.Common.UI;
using EvraTix.CoverShooter;
using EvraTix.Promo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.PrefsFile(args.Length > 0 ? args[0] : "playerprefs.txt");
        Scenes.Register();
        SceneManager.LoadScene(0);
        Scenes.Wait(0.2f);
        Console.WriteLine(Scenes.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            if (!Scenes.Command(line)) Console.WriteLine("unknown command: " + line);
            Scenes.Wait(0.5f);
            Console.WriteLine(Scenes.Screen());
        }
        PlayerPrefs.Save();
    }
}

/// <summary>The build's scenes, as the editor would have saved them, and the commands that play them.</summary>
public static class Scenes
{
    /// <summary>The current scene's objects, in the order they were made.</summary>
    static readonly List<GameObject> Objects = new List<GameObject>();
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    public static void Register()
    {
        Application.identifier = "com.example.covershooter";
        Host.AddScene("Splash", Splash);
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("Game", Game);
    }

    /// <summary>The scene's object of that name, an active one first.</summary>
    public static GameObject Find(string name) => Objects.Where(o => o && o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 0.001f; t += 0.05f) Host.Frame(0.05f);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        Objects.Add(go);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button with its own image and a child label; click is the listener the scene saved.</summary>
    static Button Button(string name, GameObject parent, UnityAction click = null)
    {
        var button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        Label(name + " label", button.gameObject, name);
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    static Sprite Sprite(string name) => sprites.TryGetValue(name, out var sprite) ? sprite : sprites[name] = new Sprite { name = name };

    static void Splash()
    {
        Objects.Clear();
        Add<SceneLoadingManager>("SceneLoadingManager");
        Add<GlobalData>("GlobalData");
        Add<GPGSManager>("GPGSManager");
        Add<CBAdManager>("CBAdManager");
        var splash = Add<SplashLoading>("Splash");
        var splashUI = Make("SplashScreen", splash.gameObject);
        Label("Title", splashUI, "Cover Shooter");
        var loadingUI = Make("LoadingScreen", splash.gameObject, false);
        var bar = Add<Slider>("Progress", loadingUI);
        bar.maxValue = 100;
        Host.SetField(splash, "splashUI", splashUI);
        Host.SetField(splash, "loadingUI", loadingUI);
        Host.SetField(splash, "loadingProgbar", bar);
        Host.SetField(splash, "loadingProgressText", Label("Percent", loadingUI));
    }

    static void MainMenu()
    {
        Objects.Clear();
        var menu = Add<MenuInterfaceManager>("Menu");
        var root = menu.gameObject;
        root.AddComponent<ShowCBVideoAdOnEnable>().location = CBAdLocation.MainMenu;
        menu.scoreTexts = new[] { Label("Money", root) };
        menu.canBuyButtonColor = new Color(0, 1, 0);
        menu.cantBuyButtonColor = new Color(0.5f, 0.5f, 0.5f);
        Button("Play", root, menu.PlayGameButton);
        Button("Shop", root, menu.ShowGunShopPanel);
        foreach (var type in new[] { GameServicesButton.GSButtonType.Leaderboard, GameServicesButton.GSButtonType.Achievements,
                                     GameServicesButton.GSButtonType.SignIn, GameServicesButton.GSButtonType.SignOut })
            Host.SetField(Button(type.ToString(), root).gameObject.AddComponent<GameServicesButton>(), "buttonType", type);
        var promo = ScriptableObject.CreateInstance<PromoData>();
        Host.SetField(promo, "facebookPageLink", "https://www.facebook.com/example.covershooter");
        foreach (var (name, type) in new[] { ("RateUs", PromoButton.ButtonType.RateMyGame), ("MoreGames", PromoButton.ButtonType.MoreGames),
                                             ("Facebook", PromoButton.ButtonType.FacebookPage), ("Privacy", PromoButton.ButtonType.PrivacyPolicy) })
        {
            var button = Button(name, root).gameObject.AddComponent<PromoButton>();
            button._buttonType = type;
            Host.SetField(button, "data", promo);
        }
        var shop = menu.gunShopPanel = Make("GunShop", root, false);
        shop.AddComponent<ShowCBVideoAdOnEnable>().location = CBAdLocation.Shop;
        menu.BuyBaseballBatButton = Button("Bat", shop);
        menu.BuyPistolButton = Button("Pistol", shop);
        menu.BuyRifleButton = Button("Rifle", shop);
        menu.BuyShotgunButton = Button("Shotgun", shop);
        menu.BuySniperButton = Button("Sniper", shop);
        menu.BuyShieldButton = Button("Shield", shop);
        Button("Close", shop, menu.HideGunShopPanel);
        menu.loadingPanel = Make("Loading", root, false);
        Label("LoadingText", menu.loadingPanel, "Loading...");
    }

    static void Game()
    {
        Objects.Clear();
        Add<LevelDataHolder>("Level");
        // Prefabs are assets: they sit under an inactive holder, so they never wake in the scene.
        var prefabs = Make("Prefabs", null, false);
        GameObject Gun(string name)
        {
            var gun = Add<IC_Gun>(name, prefabs);
            gun.Icon = Sprite(name);
            return gun.gameObject;
        }
        var bat = Add<IC_Melee>("Bat", prefabs);
        bat.Icon = Sprite("Bat");
        var data = ScriptableObject.CreateInstance<IC_PlayerWeapons_SO>();
        data.noWeaponUIImage = Sprite("Unarmed");
        data.grenade = Make("Grenade", prefabs);
        data.weapons = new[]
        {
            new IC_WeaponDescription(),
            new IC_WeaponDescription { RightItem = Gun("Pistol"), RightHolster = Make("Holster", prefabs), RightHolsterParentBone = HumanBodyBones.Hips },
            new IC_WeaponDescription { RightItem = Gun("Rifle"), IsHeavy = true },
            new IC_WeaponDescription { RightItem = Gun("Shotgun"), IsHeavy = true },
            new IC_WeaponDescription { RightItem = Gun("Sniper"), IsHeavy = true },
            new IC_WeaponDescription { RightItem = Gun("ShieldPistol"), Shield = Make("Shield", prefabs), PreventCovers = true },
            new IC_WeaponDescription { RightItem = bat.gameObject },
        };

        var player = Make("Player");
        var spine = Make("Spine", Make("Hips", player));
        Make("LeftHand", spine);
        Make("RightHand", spine);
        player.AddComponent<Animator>();
        player.AddComponent<CharacterInventory>();
        var motor = player.AddComponent<IC_CharacterMotor>();
        player.AddComponent<InventorySetup>().weaponsData = data;
        player.AddComponent<OnGameOver>();
        player.AddComponent<PlayerEvents>();

        var hud = Add<GameplayCanvas>("HUD");
        hud.currentWeaponImage = Add<Image>("WeaponImage", hud.gameObject);
        var icon = Add<IC_GunIcon>("GunIcon", hud.gameObject);
        icon.Motor = motor;
        icon.HideWhenNone = true;

        var ui = Add<GameInterfaceManager>("GameUI");
        ui.mainPanel = Make("Main", ui.gameObject);
        ui.moneyTexts = new[] { Label("Money", ui.mainPanel) };
        var score = Label("Score", ui.mainPanel);
        Button("Pause", ui.mainPanel, ui.PauseButton);
        ui.pausePanel = Make("Paused", ui.gameObject, false);
        ui.pausePanel.AddComponent<ShowCBVideoAdOnEnable>().location = CBAdLocation.Pause;
        Button("Resume", ui.pausePanel, ui.UnPauseButton);
        Button("Restart", ui.pausePanel, ui.RestartButton);
        Button("Menu", ui.pausePanel, ui.MainMenuButton);
        ui.gameoverPanel = Make("GameOver", ui.gameObject, false);
        ui.gameoverPanel.AddComponent<ShowCBVideoAdOnEnable>().location = CBAdLocation.GameOver;
        ui.scoreTexts = new[] { score, Label("FinalScore", ui.gameoverPanel) };
        ui.highScore = Label("HighScore", ui.gameoverPanel);
        Button("Restart", ui.gameoverPanel, ui.RestartButton);
        Button("Menu", ui.gameoverPanel, ui.MainMenuButton);
        ui.loadingPanel = Make("Loading", ui.gameObject, false);
        Label("LoadingText", ui.loadingPanel, "Loading...");

        for (int i = 1; i <= 3; i++)
        {
            var enemy = Make("Enemy" + i);
            enemy.transform.position = new Vector3(6 * i - 12, 0, 10 * i);
            enemy.AddComponent<CharacterMotor>();
            enemy.AddComponent<OnEnemyDeath>();
        }
        var civilian = Make("Civilian");
        civilian.transform.position = new Vector3(0, 0, 5);
        civilian.AddComponent<IC_CivilianBrain>();
        civilian.AddComponent<AIFlee>();
    }

    static IEnumerable<CharacterMotor> LivingEnemies() =>
        Objects.Where(o => o && o.name.StartsWith("Enemy")).Select(o => o.GetComponent<CharacterMotor>()).Where(m => m.IsAlive);

    /// <summary>Carries out one typed command; false when it is unknown.</summary>
    public static bool Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return false;
        var player = Find("Player");
        var civilian = Find("Civilian");
        switch (words[0])
        {
            case "wait":
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) return false;
                Wait(seconds);
                return true;
            case "kill":
                LivingEnemies().FirstOrDefault()?.Die();
                return true;
            case "die":
                player?.GetComponent<CharacterMotor>().Die();
                return true;
            case "alert":
                var threat = civilian ? LivingEnemies().OrderBy(e => (e.transform.position - civilian.transform.position).magnitude).FirstOrDefault() : null;
                if (threat == null) return true;
                civilian.GetComponent<IC_CivilianBrain>().LastKnownThreatPosition = threat.transform.position;
                civilian.SendMessage("OnAlert", new GeneratedAlert());
                return true;
            case "weapon":
                if (words.Length < 2 || !int.TryParse(words[1], out var n)) return false;
                var weapons = player ? player.GetComponent<CharacterInventory>().Weapons : new WeaponDescription[0];
                if (n < 0 || n >= weapons.Length) return true;
                var weapon = player.GetComponent<CharacterMotor>().Weapon = weapons[n];
                var icon = weapon.Gun is IC_Gun gun ? gun.Icon
                    : weapon.RightMelee is IC_Melee melee ? melee.Icon : player.GetComponent<InventorySetup>().weaponsData.noWeaponUIImage;
                player.GetComponent<PlayerEvents>().OnWeaponChange(icon);
                return true;
            default:
                var button = Find(words[0])?.GetComponent<Button>();
                if (button == null) return false;
                Host.Click(button);
                return true;
        }
    }

    /// <summary>The active scene's name and what is on screen.</summary>
    public static string Screen()
    {
        var lines = new List<string> { "[" + SceneManager.GetActiveScene().name + "]" };
        foreach (var o in Objects.Where(o => o && o.activeInHierarchy))
        {
            var button = o.GetComponent<Button>();
            var text = o.GetComponent<Text>();
            var image = o.GetComponent<Image>();
            var slider = o.GetComponent<Slider>();
            if (button != null)
                lines.Add($"  button {o.name}: {o.GetComponentInChildren<Text>().text}{(button.interactable ? "" : " (disabled)")} {image.color}");
            else if (text != null && o.transform.parent?.gameObject.GetComponent<Button>() == null)
                lines.Add($"  text {o.name}: {text.text}");
            else if (image != null)
                lines.Add($"  image {o.name}: {(image.sprite ? image.sprite.name : "none")}{(image.enabled ? "" : " (hidden)")}");
            else if (slider != null)
                lines.Add($"  slider {o.name}: {slider.value}");
        }
        var civilian = Find("Civilian");
        if (civilian) lines.Add("  civilian at " + civilian.transform.position);
        return string.Join(Environment.NewLine, lines);
    }
}
