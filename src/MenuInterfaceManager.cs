/*
 * Menu screen singleton that shows the player's money, starts the game, and runs a weapon shop
 * backed by the persistent GlobalData. Start fills the money texts, hides both panels and connects
 * each buy button to its Buy method. UpdateGunShopUI sets each button's state from its ownership
 * flag and price. Every Buy method deducts a price, sets an ownership flag, and then refreshes
 * both the shop and the money texts so the screen matches GlobalData.
 */
using UnityEngine;
using EvraTix.Common.Singleton;
using EvraTix.Common;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuInterfaceManager : Singleton<MenuInterfaceManager> {

    /// <summary>
    /// Every entry shows the same value, PlayerMoney, not a kill score.
    /// </summary>
    public Text[] scoreTexts;

    public GameObject gunShopPanel;
    public GameObject loadingPanel;

    public Button BuyBaseballBatButton;
    public Button BuyPistolButton;
    public Button BuyRifleButton;
    public Button BuyShotgunButton;
    public Button BuySniperButton;
    public Button BuyShieldButton;

    /// <summary>
    /// Used for buttons that can be bought or are already owned.
    /// </summary>
    public Color canBuyButtonColor;
    /// <summary>
    /// Used only for items that are not owned and cost more than PlayerMoney.
    /// </summary>
    public Color cantBuyButtonColor;

    // Use this for initialization
    void Start () {
        // Hiding both panels at start means the menu opens with neither the shop nor the loading
        // screen visible.
        UpdateScoreTexts();

        HideLoadingPanel();
        HideGunShopPanel();

        // Clicks reach these listeners only while the button is interactable, and UpdateGunShopUI
        // controls that state.
        BuyBaseballBatButton.onClick.AddListener(() => { BuyBaseBall(); });
        BuyPistolButton.onClick.AddListener(() => { BuyPistol(); });
        BuyShotgunButton.onClick.AddListener(() => { BuyShotgun(); });
        BuyRifleButton.onClick.AddListener(() => { BuyRifle(); });
        BuySniperButton.onClick.AddListener(() => { BuySniper(); });
        BuyShieldButton.onClick.AddListener(() => { BuyShieldPistol(); });
    }
	
    public void PlayGameButton()
    {
        // The loading panel is shown before the load request so it covers the menu while the next
        // scene loads. Single mode replaces the menu scene.
        ShowLoadingPanel();
        SingletonPersistant<SceneLoadingManager>.Instance.LoadNextSceneInBuild(true, LoadSceneMode.Single);
    }
    
    public void ShowLoadingPanel()
    {
        loadingPanel.SetActive(true);
    }
    
    public void HideLoadingPanel()
    {
        loadingPanel.SetActive(false);
    }
    
    public void ShowGunShopPanel()
    {
        gunShopPanel.SetActive(true);
        // The shop is refreshed on every opening because money or ownership may have changed since
        // it was last shown.
        UpdateGunShopUI();
    }
    
    public void HideGunShopPanel()
    {
        gunShopPanel.SetActive(false);
    }
    
    public void UpdateScoreTexts()
    {
        // With an empty array, nothing is updated.
        foreach (Text scoreText in scoreTexts) {
            scoreText.text = SingletonPersistant<GlobalData>.Instance.PlayerMoney.ToString();
        }
    }

    public void UpdateGunShopUI()
    {
        // An item can be bought when it is not owned and PlayerMoney is at least its price.
        // Because of the !(a < b) form, exact money is enough: with money 500 and price 500, the
        // item can be bought.
        bool canBuyBat = (SingletonPersistant<GlobalData>.Instance.HaveBat == false && !(SingletonPersistant<GlobalData>.Instance.PlayerMoney < SingletonPersistant<GlobalData>.Instance.BaseBallbatPrice));
        bool canBuyPistol = (SingletonPersistant<GlobalData>.Instance.HavePistol == false && !(SingletonPersistant<GlobalData>.Instance.PlayerMoney < SingletonPersistant<GlobalData>.Instance.PistolPrice));
        bool canBuyRifle = (SingletonPersistant<GlobalData>.Instance.HaveRifle == false && !(SingletonPersistant<GlobalData>.Instance.PlayerMoney < SingletonPersistant<GlobalData>.Instance.RiflePrice));
        bool canBuyShotgun = (SingletonPersistant<GlobalData>.Instance.HaveShotgun == false && !(SingletonPersistant<GlobalData>.Instance.PlayerMoney < SingletonPersistant<GlobalData>.Instance.ShotgunPrice));
        bool canBuySniper = (SingletonPersistant<GlobalData>.Instance.HaveSniper == false && !(SingletonPersistant<GlobalData>.Instance.PlayerMoney < SingletonPersistant<GlobalData>.Instance.SniperPrice));
        bool canBuyShield = (SingletonPersistant<GlobalData>.Instance.HaveShield == false && !(SingletonPersistant<GlobalData>.Instance.PlayerMoney < SingletonPersistant<GlobalData>.Instance.ShieldPistolPrice));

        BuyBaseballBatButton.interactable = canBuyBat;
        // An owned item reads EQUIPPED and is not interactable. It still keeps canBuyButtonColor,
        // so it does not look greyed out.
        BuyBaseballBatButton.GetComponentInChildren<Text>().text = SingletonPersistant<GlobalData>.Instance.HaveBat ? "EQUIPPED" : "BUY";
        // GetComponentInChildren searches the button's own GameObject first, so this may tint the
        // button's own Image rather than a child's.
        BuyBaseballBatButton.GetComponentInChildren<Image>().color = canBuyBat || SingletonPersistant<GlobalData>.Instance.HaveBat ? canBuyButtonColor : cantBuyButtonColor;

        BuyPistolButton.interactable = canBuyPistol;
        BuyPistolButton.GetComponentInChildren<Text>().text = SingletonPersistant<GlobalData>.Instance.HavePistol ? "EQUIPPED" : "BUY";
        BuyPistolButton.GetComponentInChildren<Image>().color = canBuyPistol || SingletonPersistant<GlobalData>.Instance.HavePistol ? canBuyButtonColor : cantBuyButtonColor;

        BuyRifleButton.interactable = canBuyRifle;
        BuyRifleButton.GetComponentInChildren<Text>().text = SingletonPersistant<GlobalData>.Instance.HaveRifle ? "EQUIPPED" : "BUY";
        BuyRifleButton.GetComponentInChildren<Image>().color = canBuyRifle || SingletonPersistant<GlobalData>.Instance.HaveRifle ? canBuyButtonColor : cantBuyButtonColor;

        BuyShotgunButton.interactable = canBuyShotgun;
        BuyShotgunButton.GetComponentInChildren<Text>().text = SingletonPersistant<GlobalData>.Instance.HaveShotgun ? "EQUIPPED" : "BUY";
        BuyShotgunButton.GetComponentInChildren<Image>().color = canBuyShotgun || SingletonPersistant<GlobalData>.Instance.HaveShotgun ? canBuyButtonColor : cantBuyButtonColor;

        BuySniperButton.interactable = canBuySniper;
        BuySniperButton.GetComponentInChildren<Text>().text = SingletonPersistant<GlobalData>.Instance.HaveSniper ? "EQUIPPED" : "BUY";
        BuySniperButton.GetComponentInChildren<Image>().color = canBuySniper || SingletonPersistant<GlobalData>.Instance.HaveSniper ? canBuyButtonColor : cantBuyButtonColor;

        BuyShieldButton.interactable = canBuyShield;
        BuyShieldButton.GetComponentInChildren<Text>().text = SingletonPersistant<GlobalData>.Instance.HaveShield ? "EQUIPPED" : "BUY";
        BuyShieldButton.GetComponentInChildren<Image>().color = canBuyShield || SingletonPersistant<GlobalData>.Instance.HaveShield ? canBuyButtonColor : cantBuyButtonColor;
    }

    /// <summary>
    /// Each Buy method depends on the button having been made non-interactable when the item is
    /// owned or costs too much. Example: with money 1200 and a price of 800, money drops to 400,
    /// and the refresh disables every unowned item priced above 400.
    /// </summary>
    public void BuyBaseBall()
    {
        SingletonPersistant<GlobalData>.Instance.PlayerMoney -= SingletonPersistant<GlobalData>.Instance.BaseBallbatPrice;
        SingletonPersistant<GlobalData>.Instance.HaveBat = true;
        UpdateGunShopUI();
        UpdateScoreTexts();
    }

    public void BuyPistol()
    {
        SingletonPersistant<GlobalData>.Instance.PlayerMoney -= SingletonPersistant<GlobalData>.Instance.PistolPrice;
        SingletonPersistant<GlobalData>.Instance.HavePistol = true;
        UpdateGunShopUI();
        UpdateScoreTexts();
    }

    public void BuyRifle()
    {
        // The rifle purchase follows the same steps, and the refresh calls must stay after the
        // deduction so the buttons see the new balance.
        SingletonPersistant<GlobalData>.Instance.PlayerMoney -= SingletonPersistant<GlobalData>.Instance.RiflePrice;
        SingletonPersistant<GlobalData>.Instance.HaveRifle = true;
        UpdateGunShopUI();
        UpdateScoreTexts();
    }

    public void BuyShotgun()
    {
        SingletonPersistant<GlobalData>.Instance.PlayerMoney -= SingletonPersistant<GlobalData>.Instance.ShotgunPrice;
        SingletonPersistant<GlobalData>.Instance.HaveShotgun = true;
        UpdateGunShopUI();
        UpdateScoreTexts();
    }

    public void BuySniper()
    {
        SingletonPersistant<GlobalData>.Instance.PlayerMoney -= SingletonPersistant<GlobalData>.Instance.SniperPrice;
        SingletonPersistant<GlobalData>.Instance.HaveSniper = true;
        UpdateGunShopUI();
        UpdateScoreTexts();
    }

    public void BuyShieldPistol()
    {
        SingletonPersistant<GlobalData>.Instance.PlayerMoney -= SingletonPersistant<GlobalData>.Instance.ShieldPistolPrice;
        // HaveShield is the flag that UpdateGunShopUI reads for the shield button, so after this
        // refresh the button shows EQUIPPED.
        SingletonPersistant<GlobalData>.Instance.HaveShield = true;
        UpdateGunShopUI();
        UpdateScoreTexts();
    }
}
