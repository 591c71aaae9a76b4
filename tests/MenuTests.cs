/*
 * Drives the menu scene through its buttons: level choice, the shop's three tabs with buying,
 * upgrading and playing, rewarded gold, links, quitting, the start-up ads and the layout. OpenShop
 * waits for the menu's five-second load and opens the shop, whose ShopItem instance then carries
 * the shown name, prices, sliders and selected indices. Each test runs against fresh preferences,
 * so gold is always set before a purchase, and ownership or stored stats are set through
 * PlayerPrefs where a test needs them. Results are read from the scene, from PlayerPrefs and from
 * the printed output.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static ShopItem OpenShop()
    {
        // Five seconds is the time the menu's loading bar needs before its buttons are shown.
        Wait(5);
        Click("Shop");
        Wait(0.1f);
        return ShopItem.Instance;
    }

    [Fact]
    public void MenuStartSeedsLevelsLoadsLocationsAndPlaysMusic()
    {
        MenuManager menu = Object.FindObjectOfType<MenuManager>();
        // Fresh preferences give level 1 a value of 0 and levels 2 to 6 a value of -1; only a
        // level after one with stars becomes clickable.
        Assert.Equal(new[] { 0, -1, -1, -1, -1, -1 }, Enumerable.Range(1, 6).Select(i => PlayerPrefs.GetInt("levelStars" + i)));
        Assert.Equal(Enumerable.Range(1, 6).Select(i => "btnLevel" + i), menu.levelButtons.Select(b => b.name));
        Assert.Equal("1", menu.levelButtons[0].textLevelNumber.text);
        Assert.False(menu.levelButtons[1].GetComponent<Button>().enabled);
        Assert.Equal(0f, Time.timeScale);
        // The loading bar is found as the canvas's filled image. It is part way after two seconds
        // and hidden after five, when the time scale returns to 1.
        Image bar = Object.FindObjectOfType<Canvas>().GetComponentsInChildren<Image>().First(i => i.type == Image.Type.Filled);
        Wait(2);
        Assert.InRange(bar.fillAmount, 0.01f, 0.99f);
        Wait(3);
        Assert.False(bar.gameObject.activeInHierarchy);
        Assert.NotNull(GameObject.Find("Glade"));
        Assert.Null(GameObject.Find("Street"));
        Assert.True(Find<AudioSource>("Music(Clone)").isPlaying);
        Assert.Equal(1f, Time.timeScale);
        MeshCollider[] colliders = GameObject.Find("Glade").GetComponentsInChildren<MeshCollider>();
        // Only one of the location's mesh colliders is enabled at first; a second turns on a
        // second later.
        Assert.Equal(1, colliders.Count(c => c.enabled));
        Wait(1);
        Assert.Equal(2, colliders.Count(c => c.enabled));
    }

    [Fact]
    public void LevelButtonsStartOpenLevelsOnly()
    {
        Click("Play");
        Assert.True(Object.FindObjectOfType<MenuManager>().popupLevels.activeSelf);
        // Program.Click returns false for a disabled button, so level 2 stays locked and the scene
        // does not change.
        Assert.False(Program.Click("btnLevel2"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Reloading the menu after one star is stored on level 1 unlocks level 2, and choosing it
        // stores levelCurrent 2.
        PlayerPrefs.SetInt("levelStars1", 1);
        SceneManager.LoadScene("Menu");
        Engine.Frame();
        Click("Play");
        Click("btnLevel2");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
    }

    [Fact]
    public void PlayStartsTheOnlyLevelAtOnce()
    {
        // With a maximum level of 1, Play skips the level popup and loads the game.
        PlayerPrefs.SetInt("levelMax", 1);
        Click("Play");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Contains("[Flurry] event Tap Play Game", Said);
    }

    [Fact]
    public void ShopBrowsesCharactersWeaponsAndLocations()
    {
        ShopItem shop = OpenShop();
        Assert.Equal("Randy", shop.Name2.text);
        Assert.Null(GameObject.Find("Prev"));
        Click("Next");
        Assert.True(shop.ShopItemMassive[1].activeSelf);
        Assert.False(shop.ShopItemMassive[0].activeSelf);
        Assert.Equal("John", shop.Name2.text);
        Assert.Equal("100", shop.Spent.text);
        Assert.True(shop.Buy.activeSelf);
        Assert.False(shop.Play.activeSelf);
        Click("Weapons");
        // The stored stat is set before browsing, so the shotgun's third slider shows 3 when the
        // shotgun is displayed.
        PlayerPrefs.SetFloat("Svalue12", 3);
        Click("Next");
        Assert.Equal("Shotgun", shop.Name2.text);
        // Browsing a weapon shows its model: only the second of the three is active.
        Assert.Equal(new[] { false, true, false }, WeaponController.Instance.weapons.Select(w => w.gameObject.activeSelf));
        Assert.Equal(3f, shop.Sliders[2].value);
        Click("Locations");
        Click("Next");
        Assert.Equal("Street", shop.Name2.text);
        Assert.Equal("300", shop.Spent.text);
        Assert.NotNull(GameObject.Find("Street"));
        Assert.Null(GameObject.Find("Glade"));
        Click("Prev");
        Assert.Equal("Glade", shop.Name2.text);
        Assert.True(shop.Play.activeSelf);
    }

    [Fact]
    public void BuyingTakesThePriceAndEveryOtherPurchaseShowsAnAd()
    {
        ShopItem shop = OpenShop();
        // 450 gold minus the 100 for the character leaves 350; the 300 location then leaves 50.
        PlayerPrefs.SetInt("Score", 450);
        Click("Next");
        Click("Buy");
        Assert.Equal("350", shop.Score.text);
        Assert.Equal(1, PlayerPrefs.GetInt("store1"));
        Assert.True(shop.Play.activeSelf);
        Wait(5.1f);
        // The interstitial follows the first purchase after about five seconds.
        Assert.Contains("interstitial ad shown: default", Said);
        Click("Locations");
        Click("Next");
        Click("Buy");
        Assert.Equal(50, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("loc1"));
        // The purchase counter reaches 2 after the two purchases.
        Assert.Equal(2, PlayerPrefs.GetInt("adsmagcount"));
        Click("Next");
        Click("Buy");
        // With 50 gold the next location cannot be bought, so its flag stays 0 and Buy remains
        // visible.
        Assert.Equal(50, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("loc2"));
        Assert.True(shop.Buy.activeSelf);
    }

    [Fact]
    public void UpgradeTakesTheShownPriceAndMaxedStatsHideTheirButton()
    {
        ShopItem shop = OpenShop();
        Click("Characters");
        PlayerPrefs.SetInt("Score", 2000);
        // The first upgrade costs 100 and raises the stat from its start to 2; the next costs 200.
        Assert.Equal("100", shop.Money[0].text);
        Click("Upgrade1");
        Assert.Equal(1900, PlayerPrefs.GetInt("Score"));
        Assert.Equal(2f, PlayerPrefs.GetFloat("Svalue00"));
        Assert.Equal(2f, shop.Sliders[0].value);
        Assert.Equal("200", shop.Money[0].text);
        // Four upgrades of the second stat cost 1000 in all (1900 to 900) and max it out, which
        // hides its button and price.
        for (int i = 0; i < 4; i++)
        {
            Click("Upgrade2");
        }
        Assert.Equal(900, PlayerPrefs.GetInt("Score"));
        Assert.False(shop.buybutton[1].activeSelf);
        Assert.False(shop.Money[1].gameObject.activeSelf);
        PlayerPrefs.SetInt("Score", 150);
        // With 150 gold the 200 upgrade is refused, so neither the gold nor the slider changes.
        Click("Upgrade1");
        Assert.Equal(150, PlayerPrefs.GetInt("Score"));
        Assert.Equal(2f, shop.Sliders[0].value);
    }

    [Fact]
    public void PlayFromTheShopFallsBackToOwnedItemsAndStartsWithThem()
    {
        ShopItem shop = OpenShop();
        PlayerPrefs.SetInt("Score", 100);
        Click("Next");
        Click("Buy");
        Click("Weapons");
        Click("Next");
        Click("Locations");
        Click("Next");
        Click("Next");
        Click("Characters");
        // After leaving the shotgun and a location that were shown but not owned, switching tabs
        // puts each selection back on the owned first item.
        Assert.Equal(0, shop.indexItem3);
        Click("Next");
        Click("Locations");
        Assert.Equal(0, shop.indexItem);
        // Setting these flags marks the seventh character and the fourth location as owned, so
        // browsing can stop on them.
        PlayerPrefs.SetInt("store6", 1);
        PlayerPrefs.SetInt("loc3", 1);
        Click("Characters");
        for (int i = 0; i < 6; i++)
        {
            Click("Next");
        }
        Click("Locations");
        Click("Next");
        Click("Characters");
        // No Next button shows once the last character is reached, and the same holds for the
        // locations after three steps.
        Assert.Null(GameObject.Find("Next"));
        Click("Locations");
        for (int i = 0; i < 3; i++)
        {
            Click("Next");
        }
        Click("Characters");
        Click("Prev");
        Click("Locations");
        Assert.Null(GameObject.Find("Next"));
        for (int i = 0; i < 3; i++)
        {
            Click("Prev");
        }
        Click("Characters");
        Click("Next");
        Click("Play");
        // Play stores the selected character, weapon and location, and the level then starts with
        // them: the second player model and the shotgun.
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("Player"), PlayerPrefs.GetInt("Weapon"), PlayerPrefs.GetInt("Location")));
        Wait(2.5f);
        GameManager gm = GameManager.Instance;
        Assert.True(gm.Player[1].activeSelf);
        Assert.Equal("Shotgun", WeaponController.Instance.weaponName);
        Assert.NotNull(GameObject.Find("Glade"));
    }

    [Fact]
    public void RewardedAdGivesGoldAndEndsLoading()
    {
        ShopItem shop = OpenShop();
        Click("Reward");
        Button reward = Find<Button>("Reward");
        // While the rewarded ad loads, its button is disabled and a Loading object is shown; after
        // two seconds 300 gold is added and both revert.
        Assert.False(reward.interactable);
        Assert.NotNull(GameObject.Find("Loading"));
        Wait(2);
        Assert.Contains("rewarded ad shown: default", Said);
        Assert.Equal("300", shop.Score.text);
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
        Assert.True(reward.interactable);
        Assert.Null(GameObject.Find("Loading"));
    }

    [Fact]
    public void LinksOpenTheirAddressesAndQuitEnds()
    {
        Click("YouTube");
        Click("More");
        Assert.Contains("Opening https://www.youtube.com/channel/", Said);
        Assert.Contains("Opening https://play.google.com/", Said);
        // Engine.quit records the Quit button's request to exit; the two links only print that
        // they are being opened.
        Assert.False(Engine.quit);
        Click("Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuStartsTheAdsAndShowsTheCrossPromoOnce()
    {
        // Ads start when the menu starts. The cross-promotion object is gone after 1.1 seconds.
        Assert.Contains("[Heyzap] started", Said);
        Wait(1.1f);
        Assert.Null(Object.FindObjectOfType<GBNHZCrosspromoShow>());
        int before = Said.Length;
        SceneManager.LoadScene("Menu");
        Wait(3);
        // Loading the menu again shows the cross-promotion interstitial exactly once, with time
        // stopped and sound muted at that moment. After it, the volume is 1 and time stays
        // stopped.
        Assert.Single(Said.Substring(before).Split('\n'), l => l.Contains("interstitial ad shown: crosspromo [time 0, volume 0]"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ResizerFollowsTheAspectAndShowHideFollowsTheMenus()
    {
        // At width 1920 the Play button sits at x -400. After the width changes to 1440 and the U
        // key is pressed, it moves to -300.
        Assert.Equal(-400f, Find<Transform>("Play").position.x, 3);
        Screen.width = 1440;
        Engine.PressKey(KeyCode.U);
        Wait(0.1f);
        Screen.width = 1920;
        Assert.Equal(-300f, Find<Transform>("Play").position.x, 3);
        ShowHide showHide = Object.FindObjectOfType<ShowHide>();
        // The first show-hide button is hidden in the main menu. Opening the shop shows both.
        Assert.False(showHide.btn1.activeSelf);
        Click("Shop");
        Assert.True(showHide.btn1.activeSelf && showHide.btn2.activeSelf);
    }
}
