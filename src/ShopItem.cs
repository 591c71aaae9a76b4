/*
 * Runs a shop screen where the player steps through characters, weapons and locations, buys
 * characters and locations with a score kept in PlayerPrefs, and buys per-stat upgrades shown on
 * sliders. The Arrow mode picks which of the three lists Next, Prev, BuyItem, play and checkplay
 * act on, and indexItem, indexItem2 and indexItem3 hold the current position in each list.
 * Ownership is stored as PlayerPrefs flags that are read back into boughtmass and boughtloc, and
 * upgrade levels are float keys built from the weapon index and stat index. Location browsing
 * reads ShopItemMassive3 and boughtloc, which FindLocations fills. StartGame saves the three
 * positions for Awake to restore, then loads scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    /// <summary>
    /// Cached copy of the PlayerPrefs "Score" value, refreshed after each purchase and every frame
    /// in Update.
    /// </summary>
    public int Scoreadd;
    public Text Score;
    
    /// <summary>
    /// Decides which list the arrows, Buy button and name label work on; changeArrows sets it.
    /// </summary>
    public Arrows Arrow;
    /// <summary>
    /// Character objects, with only the one at indexItem left active by Start, Next, Prev and
    /// SetStart.
    /// </summary>
    public GameObject[] ShopItemMassive;
    /// <summary>
    /// Weapon objects, rebuilt from WeaponController.Instance.weapons, so its length bounds
    /// indexItem2.
    /// </summary>
    public GameObject[] ShopItemMassive2;
    /// <summary>
    /// Location objects, filled by FindLocations from four scene objects looked up by name.
    /// </summary>
    public GameObject[] ShopItemMassive3;
    public GameObject buttonNext;
    public GameObject buttonPrev;
    public GameObject Play;
    public GameObject Buy;
    /// <summary>
    /// Per-stat upgrade buttons, indexed in step with Sliders and Money.
    /// </summary>
    public GameObject[] buybutton;
    public Text Name2;
    public Text Spent;
    /// <summary>
    /// Holds 1 where a character is owned; LoadData forces index 0 to 1, so the first character
    /// always counts as owned.
    /// </summary>
    public int[] boughtmass;
    /// <summary>
    /// Holds 1 where a location is owned; LoadDataLoc forces index 0 to 1.
    /// </summary>
    public int[] boughtloc;
    /// <summary>
    /// One slider per upgrade stat, whose value is the stored level of that stat for weapon
    /// indexItem2.
    /// </summary>
    public Slider[] Sliders;
    public Text[] Money;
    [Header("Menu panels")]
    public GameObject PanelMainMenu;
    /// <summary>
    /// The three positions are restored in Awake from the keys that StartGame writes.
    /// </summary>
    public int indexItem = 0;
    public int indexItem2 = 0;
    public int indexItem3 = 0;
    /// <summary>
    /// Upgrade price per stat, sized in Start and filled by UpdateUpgradeCosts.
    /// </summary>
    public float[] Cost;
    /// <summary>
    /// Price per location, indexed by indexItem3.
    /// </summary>
    public float[] LocationCost;
    private static int ind;
    private static ShopItem _instance;
    /// <summary>
    /// The first access finds the scene's ShopItem and caches it, and later accesses return the
    /// cached one.
    /// </summary>
    public static ShopItem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ShopItem>();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Awake runs before Start, so Start and changeArrows already see the restored positions.
    /// </summary>
    private void Awake()
    {
        indexItem = PlayerPrefs.GetInt("Player", 0);
        indexItem2 = PlayerPrefs.GetInt("Weapon", 0);
        indexItem3 = PlayerPrefs.GetInt("Location", 0);
    }
    /// <summary>
    /// Hiding every location and then showing the saved one leaves exactly one active.
    /// </summary>
    public void FindLocations()
    {
        ShopItemMassive3 = new GameObject[4];
        ShopItemMassive3[0] = GameObject.Find("Glade");
        ShopItemMassive3[1] = GameObject.Find("Street");
        ShopItemMassive3[2] = GameObject.Find("Camp");
        ShopItemMassive3[3] = GameObject.Find("Pirate Island");
        foreach (var location in ShopItemMassive3)
        {
            location.SetActive(false);
        }
        ShopItemMassive3[indexItem3].SetActive(true);
        // boughtloc is sized only here, so LoadDataLoc, play and checkplay need FindLocations to
        // run before they touch locations.
        boughtloc = new int[ShopItemMassive3.Length];
        LoadDataLoc();
    }

    /// <summary>
    /// Hides both arrows, then shows them again from the position in the chosen list. For example,
    /// with seven characters, indexItem 3 shows both arrows, 0 shows only Next and 6 shows only
    /// Prev.
    /// </summary>
    public void changeArrows(int i)
    {
        buttonNext.SetActive(false);
        buttonPrev.SetActive(false);
        // Cases 0, 1 and 2 match the Arrows values, so SetStart can pass (int)Arrow; any other
        // value leaves both arrows hidden and Arrow unchanged.
        switch (i)
        {
            
            case 0:           
                Arrow = Arrows.Person;
                if (indexItem > 0 && indexItem < ShopItemMassive.Length - 1)
                {
                    buttonNext.gameObject.SetActive(true);
                    buttonPrev.gameObject.SetActive(true);
                }
                
                else
                {
                    if(indexItem == 0)
                    {
                        buttonPrev.gameObject.SetActive(false);
                        buttonNext.gameObject.SetActive(true);
                    }
                    if(indexItem == ShopItemMassive.Length - 1)
                    {
                        buttonNext.gameObject.SetActive(false);
                        buttonPrev.gameObject.SetActive(true);
                    }
                }
                break;
            case 1:               
                Arrow = Arrows.Weapon;
                if (indexItem2 > 0 && indexItem2 < ShopItemMassive2.Length - 1)
                {
                    buttonNext.gameObject.SetActive(true);
                    buttonPrev.gameObject.SetActive(true);
                }
                
                else
                {
                    if(indexItem2 == 0)
                    {
                        buttonPrev.gameObject.SetActive(false);
                        buttonNext.gameObject.SetActive(true);
                    }
                    if(indexItem2 == ShopItemMassive2.Length - 1)
                    {
                        buttonNext.gameObject.SetActive(false);
                        buttonPrev.gameObject.SetActive(true);
                    }
                }
                break;
            case 2:
                Arrow = Arrows.Location;
                if (indexItem3 > 0 && indexItem3 < ShopItemMassive3.Length - 1)
                {
                    buttonNext.gameObject.SetActive(true);
                    buttonPrev.gameObject.SetActive(true);
                }
                
                else
                {
                    if(indexItem3 == 0)
                    {
                        buttonPrev.gameObject.SetActive(false);
                        buttonNext.gameObject.SetActive(true);
                    }
                    if(indexItem3 == ShopItemMassive3.Length - 1)
                    {
                        buttonNext.gameObject.SetActive(false);
                        buttonPrev.gameObject.SetActive(true);
                    }
                }
                break;
                
        }
    }
    
    public void Start()
    {
        Time.timeScale = 1f;
        // All characters are hidden here, and only the saved one is shown again further down.
        for (int i = 0; i < ShopItemMassive.Length; i++)
        {
            ShopItemMassive[i].gameObject.SetActive(false);
        }
        // UpdateUpgradeCosts writes Cost[i] for every Money label, so both arrays must be the same
        // length.
        Cost = new float[Money.Length];
        // boughtmass must exist before play calls LoadData, which fills it.
        boughtmass = new int[ShopItemMassive.Length];

        // Global.shopit is filled inside firstload, and the slider reads below depend on it.
        firstload();

        Scoreadd = PlayerPrefs.GetInt("Score", 0);
        Score.text = Scoreadd.ToString();
        // The saved weapon index is handed to WeaponController before it looks up its weapons.
        WeaponController.Instance.current = indexItem2;
        ShopItemMassive[indexItem].SetActive(true);
        WeaponController.Instance.FindWeapons();
        // The weapon list is rebuilt from WeaponController, so its length matches the weapons that
        // WeaponController holds.
        ShopItemMassive2 = new GameObject[(WeaponController.Instance.weapons.Length)];
        for (int i = 0; i < WeaponController.Instance.weapons.Length; i++)
        {
            ShopItemMassive2[i] = WeaponController.Instance.weapons[i].gameObject;
        }

        Name2.text = WeaponController.Instance.weaponName;
        Sliders[0].value = Global.shopit[indexItem].firstparam;
        Sliders[1].value = Global.shopit[indexItem].secondparam;
        Sliders[2].value = Global.shopit[indexItem].thirdparam;
        Sliders[3].value = Global.shopit[indexItem].fourthparam;
        // Arrow still has its serialized value here; changeArrows(0) at the end switches to Person
        // mode.
        play();
        UpdateUpgradeCosts();
        // A stat already at its slider maximum loses its upgrade button. Every price label is
        // hidden for now.
        for (int i = 0; i < Sliders.Length; i++)
        {
            if (Sliders[i].value == Sliders[i].maxValue)
            {
                buybutton[i].SetActive(false);
            }

            Money[i].gameObject.SetActive(false);
        }

        Global.indexselected = indexItem;
        // The shop disables its own GameObject once set up, so it stays hidden, and its Update
        // stops running, until something reactivates it.
        gameObject.SetActive(false);
        changeArrows(0);
    }

    /// <summary>
    /// Reads flags "loc1" up to the last index; index 0 is never read and is set to owned instead.
    /// </summary>
    void LoadDataLoc()
    {       
        for (int i = 1; i < boughtloc.Length; i++)
        {
            boughtloc[i] = PlayerPrefs.GetInt("loc" + i, 0);       
        }
        boughtloc[0] = 1;
    }
    
    /// <summary>
    /// Reads flags "store1" up to the last character index; index 0 is always set to owned.
    /// </summary>
    void LoadData()
    {
        for (int i = 1; i < boughtmass.Length; i++)
        {
            boughtmass[i] = PlayerPrefs.GetInt("store" + i, 0);
        }

        boughtmass[0] = 1;
    }

    /// <summary>
    /// Fills seven Global.shopit entries with a name, a purchase price in spent and starting stat
    /// values of 1, so Global.shopit needs at least seven elements. This runs on every firstload
    /// call.
    /// </summary>
    void LoadGlobalData()
    {
        Global.shopit[0].name = "Randy";
        Global.shopit[0].spent = 0;
        Global.shopit[0].firstparam = 1f;
        Global.shopit[0].secondparam = 1f;
        Global.shopit[0].thirdparam = 1f;
        Global.shopit[0].fourthparam = 1f;
        Global.shopit[0].fifthparam = 1;

        Global.shopit[1].name = "John";
        Global.shopit[1].spent = 100;
        Global.shopit[1].firstparam = 1f;
        Global.shopit[1].secondparam = 1f;
        Global.shopit[1].thirdparam = 1f;
        Global.shopit[1].fourthparam = 1f;
        Global.shopit[1].fifthparam = 1;

        Global.shopit[2].name = "Alex";
        Global.shopit[2].spent = 250;
        Global.shopit[2].firstparam = 1f;
        Global.shopit[2].secondparam = 1f;
        Global.shopit[2].thirdparam = 1f;
        Global.shopit[2].fourthparam = 1f;
        Global.shopit[2].fifthparam = 1;

        Global.shopit[3].name = "Handy Bob";
        Global.shopit[3].spent = 350;
        Global.shopit[3].firstparam = 1f;
        Global.shopit[3].secondparam = 1f;
        Global.shopit[3].thirdparam = 1f;
        Global.shopit[3].fourthparam = 1f;
        Global.shopit[3].fifthparam = 1;

        Global.shopit[4].name = "Jerry";
        Global.shopit[4].spent = 600;
        Global.shopit[4].firstparam = 1f;
        Global.shopit[4].secondparam = 1f;
        Global.shopit[4].thirdparam = 1f;
        Global.shopit[4].fourthparam = 1f;
        Global.shopit[4].fifthparam = 1;

        Global.shopit[5].name = "GrandPa";
        Global.shopit[5].spent = 900;
        Global.shopit[5].firstparam = 1f;
        Global.shopit[5].secondparam = 1f;
        Global.shopit[5].thirdparam = 1f;
        Global.shopit[5].fourthparam = 1f;
        Global.shopit[5].fifthparam = 1;

        Global.shopit[6].name = "Unclue Sue";
        Global.shopit[6].spent = 1550;
        Global.shopit[6].firstparam = 1f;
        Global.shopit[6].secondparam = 1f;
        Global.shopit[6].thirdparam = 1f;
        Global.shopit[6].fourthparam = 1f;
        Global.shopit[6].fifthparam = 1;
    }
    
    /// <summary>
    /// Buys the selected character or location when the stored score covers its price. Nothing
    /// happens in Weapon mode or when the score is short.
    /// </summary>
    public void BuyItem()
    {
        if (Arrow == Arrows.Person)
        {
            // The price comes from Global.shopit at Global.indexselected, which Next, Prev,
            // SetStart and Start keep equal to indexItem.
            if (PlayerPrefs.GetInt("Score", 0) >= Global.shopit[Global.indexselected].spent)
            {
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - (int) Global.shopit[Global.indexselected].spent);
                Scoreadd = PlayerPrefs.GetInt("Score", 0);
                Score.text = Scoreadd.ToString();
                // Writing the "store" flag marks the character as owned, and play then reloads the
                // flags and swaps Buy for Play.
                PlayerPrefs.SetInt("store" + Global.indexselected, 1);
                play();
                // The counter counts successful purchases, so ShowAds is scheduled 5 seconds later
                // on purchases 1, 3, 5 and so on, when the counter is 0, 2 or 4.
                if (PlayerPrefs.GetInt("adsmagcount", 0) % 2 == 0)
                {
                    Invoke("ShowAds", 5f);
                }
                PlayerPrefs.SetInt("adsmagcount", PlayerPrefs.GetInt("adsmagcount") + 1);
            }
        }

        if (Arrow == Arrows.Location)
        {
            if (PlayerPrefs.GetInt("Score", 0) >= LocationCost[indexItem3])
            {
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - (int) LocationCost[indexItem3]);
                Scoreadd = PlayerPrefs.GetInt("Score", 0);
                Score.text = Scoreadd.ToString();               
                // The location key is "loc" plus indexItem3, the same key LoadDataLoc reads.
                PlayerPrefs.SetInt("loc" + indexItem3, 1);
                play();
                if (PlayerPrefs.GetInt("adsmagcount", 0) % 2 == 0)
                {
                    Invoke("ShowAds", 5f);
                }
                PlayerPrefs.SetInt("adsmagcount", PlayerPrefs.GetInt("adsmagcount") + 1);
            }
        }
    }

    /// <summary>
    /// Upgrades stat i of the current weapon. Cost[i] comes from UpdateUpgradeCosts: stored level ×
    /// 100.
    /// </summary>
    public void buyUP(int i)
    {
        // Cost[i] keeps whatever UpdateUpgradeCosts last wrote, which is 0 until a stored level
        // above zero has been read for that stat.
        int cost = (int) Cost[i];
        if (PlayerPrefs.GetInt("Score", 0) >= cost)
        {
            PlayerPrefs.SetInt("Score", (PlayerPrefs.GetInt("Score", 0)-cost));                      
            // The new level is the slider value plus one, stored under "Svalue", the weapon index
            // and the stat index. For example, weapon 2, stat 3 gives "Svalue23". The slider
            // itself is raised by UpdateUpgradeCosts below: at level 2 the price is 200; with a
            // score of 500 the score becomes 300, the level 3 and the next price 300.
            PlayerPrefs.SetFloat(("Svalue" + indexItem2 + "" + i), (Sliders[i].value + 1));
            Debug.Log("Svalue" + indexItem2 + "" + i + "    " + PlayerPrefs.GetFloat(("Svalue" + indexItem2 + "" + i)));
            Scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = Scoreadd.ToString();
            UpdateUpgradeCosts();
        }

        // This runs whether or not the purchase went through, and hides the button and price of
        // any stat at its slider maximum.
        for (int j = 0; j < Sliders.Length; j++)
        {
            if (Sliders[j].value == Sliders[j].maxValue)
            {
                buybutton[j].SetActive(false);
                Money[j].gameObject.SetActive(false);
            }
        }
    }

    void ShowAds()
    {
        GBNHZshow.Instance.ShowNow();
    }

    /// <summary>
    /// Reads the stored score again rather than using Scoreadd, adds amount (which may be negative)
    /// and writes the total back.
    /// </summary>
    public void UpdateScore(int amount)
    {
        Scoreadd = PlayerPrefs.GetInt("Score", 0);
        Scoreadd = Scoreadd + amount;
        Score.text = Scoreadd.ToString();
        PlayerPrefs.SetInt("Score", Scoreadd);
    }
    
    /// <summary>
    /// LoadGlobalData runs on every call, but the "firstload" flag limits the seeding of upgrade
    /// levels to the first run.
    /// </summary>
    public void firstload()
    {
        LoadGlobalData();
        if (PlayerPrefs.GetInt("firstload", 0) == 0)
        {
            PlayerPrefs.SetInt("firstload", 1);
            
            // Keys are seeded per character index, but buyUP, UpdateSliders and UpdateUpgradeCosts read
            // them per weapon index. Weapon indices at or past the character count have no seeded keys
            // and read as 0.
            for (int i = 0; i < ShopItemMassive.Length; i++)
            {
                // Slot 0 takes thirdparam, 1 secondparam, 2 fourthparam, 3 fifthparam and 4
                // firstparam. With every value set to 1 by LoadGlobalData, each stat starts at
                // level 1, and its first upgrade costs 100.
                PlayerPrefs.SetFloat(("Svalue" + i + "0" ), Global.shopit[i].thirdparam);
                PlayerPrefs.SetFloat(("Svalue" + i + "1" ), Global.shopit[i].secondparam);
                PlayerPrefs.SetFloat(("Svalue" + i + "2" ), Global.shopit[i].fourthparam);
                PlayerPrefs.SetFloat(("Svalue" + i + "3" ), Global.shopit[i].fifthparam);
                PlayerPrefs.SetFloat(("Svalue" + i + "4" ), Global.shopit[i].firstparam);
            }
        }
    }
    
    /// <summary>
    /// Nothing here limits the indices; only the arrow buttons, hidden at the list ends, keep them
    /// in range.
    /// </summary>
    public void Next()
    {
        if (Arrow == Arrows.Person)
        {
            indexItem++;
            buttonPrev.SetActive(true);
       
            if (indexItem == ShopItemMassive.Length - 1)
            {
                buttonNext.SetActive(false);
            }

            for (int i = 0; i < ShopItemMassive.Length; i++)
            {
                ShopItemMassive[i].SetActive(false);
            }
            ShopItemMassive[indexItem].SetActive(true);
            
            Name2.text = WeaponController.Instance.weaponName;
            Spent.text = Global.shopit[indexItem].spent.ToString();
            Play.SetActive(false);
            Buy.SetActive(true);
            
            // Global.indexselected is what BuyItem and play read as the selected character.
            Global.indexselected = indexItem;
            Debug.Log(Global.indexselected);
            
            // Slider values come from the stored levels of the current weapon, not the character.
            UpdateSliders();
            
            WeaponController.Instance.FindWeapons();
            for (int i = 0; i < WeaponController.Instance.weapons.Length; i++)
            {
                ShopItemMassive2[i] = WeaponController.Instance.weapons[i].gameObject;
            }    
        }
        else if (Arrow == Arrows.Weapon)
        {
            // WeaponController is told the new index and switches the shown weapon before its name
            // is read.
            indexItem2++;
            WeaponController.Instance.current = indexItem2;
            WeaponController.Instance.ChangeWeapons();
            Name2.text = WeaponController.Instance.weaponName;
            buttonPrev.SetActive(true);
            if (indexItem2 == ShopItemMassive2.Length - 1)
            {
                buttonNext.SetActive(false);
            }
            // UpdateSliders, called right after, replaces these values with the stored levels, and
            // UpdateUpgradeCosts recomputes the prices for the new weapon.
            Sliders[2].value = Global.shopit[indexItem2].thirdparam;
            Sliders[1].value = Global.shopit[indexItem2].secondparam;
            Sliders[0].value = Global.shopit[indexItem2].firstparam;
            Sliders[3].value = Global.shopit[indexItem2].fourthparam;

            UpdateSliders();
            UpdateUpgradeCosts();
        }
        else if (Arrow == Arrows.Location)
        {
            indexItem3++;
            buttonPrev.SetActive(true);

            if (indexItem3 == ShopItemMassive3.Length - 1)
            {
                buttonNext.SetActive(false);
            }

            for (int i = 0; i < ShopItemMassive3.Length; i++)
            {
                ShopItemMassive3[i].SetActive(false);
            }

            ShopItemMassive3[indexItem3].SetActive(true);

            Name2.text = ShopItemMassive3[indexItem3].name;
            Spent.text = LocationCost[indexItem3].ToString();
            UpdateSliders();
            Play.SetActive(false);
            Buy.SetActive(true);
        }
        // Each mode ends here so the Buy and Play buttons match the new selection.
        play();
    }

    /// <summary>
    /// Returns character browsing to index 0, which LoadData always marks as owned. checkplay uses
    /// this when the current character is not owned.
    /// </summary>
    public void SetStart()
    {
        indexItem = 0;
        // changeArrows shows the arrows for the current mode, not necessarily for characters.
        changeArrows((int)Arrow);
        for (int i = 0; i < ShopItemMassive.Length; i++)
        {
            ShopItemMassive[i].SetActive(false);
        }
        ShopItemMassive[indexItem].SetActive(true);
            
        Name2.text = WeaponController.Instance.weaponName;
        Spent.text = Global.shopit[indexItem].spent.ToString();
        Play.SetActive(false);
        Buy.SetActive(true);
            
        Global.indexselected = indexItem;
        Debug.Log(Global.indexselected);
            
        WeaponController.Instance.FindWeapons();
        for (int i = 0; i < WeaponController.Instance.weapons.Length; i++)
        {
            ShopItemMassive2[i] = WeaponController.Instance.weapons[i].gameObject;
        }    
    }

    /// <summary>
    /// Returns location browsing to index 0, which LoadDataLoc always marks as owned.
    /// </summary>
    public void SetStart2()
    {
        indexItem3 = 0;
        changeArrows((int)Arrow);
        for (int i = 0; i < ShopItemMassive3.Length; i++)
        {
            ShopItemMassive3[i].SetActive(false);
        }
        ShopItemMassive3[indexItem3].SetActive(true);
            
        Name2.text = WeaponController.Instance.weaponName;
        Spent.text = LocationCost[indexItem3].ToString();
        Play.SetActive(false);
        Buy.SetActive(true);
    }
    
    /// <summary>
    /// This mirrors Next, moving back one step; the hidden Prev button at index 0 is what keeps the
    /// index from going negative.
    /// </summary>
    public void Prev()
    {
        if (Arrow == Arrows.Person)
        {
            indexItem--;
            buttonNext.SetActive(true);
       
            if (indexItem == 0)
            {
                buttonPrev.SetActive(false);
            }

            for (int i = 0; i < ShopItemMassive.Length; i++)
            {
                ShopItemMassive[i].SetActive(false);
            }
            ShopItemMassive[indexItem].SetActive(true);
            Name2.text = WeaponController.Instance.weaponName;
            Spent.text = Global.shopit[indexItem].spent.ToString();
            Play.SetActive(false);
            Buy.SetActive(true);
            
            Global.indexselected = indexItem;
            Debug.Log(Global.indexselected); 
            
            WeaponController.Instance.FindWeapons();
            for (int i = 0; i < WeaponController.Instance.weapons.Length; i++)
            {
                ShopItemMassive2[i] = WeaponController.Instance.weapons[i].gameObject;
            }    
            
            UpdateSliders();
        }
        else if (Arrow == Arrows.Weapon)
        {
            indexItem2--;
            WeaponController.Instance.current = indexItem2;
            WeaponController.Instance.ChangeWeapons();
            Name2.text = WeaponController.Instance.weaponName;
            buttonNext.SetActive(true);
            if (indexItem2 == 0)
            {
                buttonPrev.SetActive(false);
            }
            Sliders[2].value = Global.shopit[indexItem2].thirdparam;
            Sliders[1].value = Global.shopit[indexItem2].secondparam;
            Sliders[0].value = Global.shopit[indexItem2].firstparam;
            Sliders[3].value = Global.shopit[indexItem2].fourthparam;

            UpdateSliders();
            UpdateUpgradeCosts();
        }
        else if (Arrow == Arrows.Location)
        {
            indexItem3--;
            buttonNext.SetActive(true);

            if (indexItem3 == 0)
            {
                buttonPrev.SetActive(false);
            }

            for (int i = 0; i < ShopItemMassive3.Length; i++)
            {
                ShopItemMassive3[i].SetActive(false);
            }

            ShopItemMassive3[indexItem3].SetActive(true);
            
            Name2.text = ShopItemMassive3[indexItem3].name;
            Spent.text = LocationCost[indexItem3].ToString();
            Play.SetActive(false);
            Buy.SetActive(true);
            UpdateSliders();
        }

        play();
    }

    /// <summary>
    /// The name label, the slider levels and Scoreadd are set again every frame, so anything
    /// written to them elsewhere only lasts until the next frame.
    /// </summary>
    void Update()
    {
        
        if (Arrow == Arrows.Person)
        {
            Name2.text = Global.shopit[indexItem].name;
        }

        if (Arrow == Arrows.Location)
        {
            Name2.text = ShopItemMassive3[indexItem3].name;
        }

        if (Arrow == Arrows.Weapon)
        {
            Name2.text = WeaponController.Instance.weaponName;
        }      
        
        UpdateSliders();
        Scoreadd = PlayerPrefs.GetInt("Score");
    }
    
    /// <summary>
    /// The loop only acts where i equals the selected index, so the result is the same as checking
    /// that single entry. In Weapon mode it still checks ownership of the selected character, not
    /// the weapon.
    /// </summary>
    public void play()
    {
        if (Arrow == Arrows.Person || Arrow == Arrows.Weapon)
        {
            LoadData();
            for (int i = 0; i < ShopItemMassive.Length; i++)
            {
                if (boughtmass[i] == 1)
                {
                    if (i == Global.indexselected)
                    {
                        Buy.SetActive(false);
                        Play.SetActive(true);
                    }
                }
                else
                {
                    if (i == Global.indexselected)
                    {
                        Buy.SetActive(true);
                        Play.SetActive(false);
                    }
                }
            }
            // An owned character shows every upgrade button and price label; UpdateSliders, which
            // Update calls every frame, hides the ones for maxed stats again.
            if (boughtmass[Global.indexselected] == 1)
            {
                Spent.enabled = false;
                for (int i = 0; i < Sliders.Length; i++)
                {
                    buybutton[i].SetActive(true);
                    Money[i].gameObject.SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < Sliders.Length; i++)
                {
                    buybutton[i].SetActive(false);
                    Money[i].gameObject.SetActive(false);
                }
                Spent.enabled = true;
            }
        }

        // Location mode checks boughtloc at indexItem3 and swaps Buy, Play and the price label to
        // match.
        if (Arrow == Arrows.Location)
        {
            LoadDataLoc();
            for (int i = 0; i < ShopItemMassive3.Length; i++)
            {
                if (boughtloc[i] == 1)
                {
                    if (i == indexItem3)
                    {
                        Buy.SetActive(false);
                        Play.SetActive(true);
                        Spent.enabled = false;
                    }
                }
                else
                {
                    if (i == indexItem3)
                    {
                        Buy.SetActive(true);
                        Play.SetActive(false);
                        Spent.enabled = true;
                    }
                }

            }
        }
    }
    
    /// <summary>
    /// A level that was never stored reads as 0, so sliders for a weapon with no seeded keys show
    /// 0.
    /// </summary>
    void UpdateSliders()
    {
        for (int i = 0; i < Sliders.Length; i++)
        {
            Sliders[i].value = PlayerPrefs.GetFloat(("Svalue" + indexItem2 + "" + i), 0);
        }

        
        for (int i = 0; i < Sliders.Length; i++)
        {
            if (Sliders[i].value == Sliders[i].maxValue)
            {
                buybutton[i].SetActive(false);
                Money[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the Buy and Play buttons for the current mode, then sends any other list whose current
    /// item is not owned back to its first item. For example, in Person mode with an unowned
    /// location at index 2, SetStart2 shows location 0.
    /// </summary>
    public void checkplay()
    {      
        if (Arrow == Arrows.Person)
        {
            LoadData();
            for (int i = 0; i < ShopItemMassive.Length; i++)
            {
                if (boughtmass[i] == 1)
                {
                    if (i == Global.indexselected)
                    {
                        Buy.SetActive(false);
                        Play.SetActive(true);
                    }
                }
                else
                {
                    if (i == Global.indexselected)
                    {
                        Buy.SetActive(true);
                        Play.SetActive(false);
                    }
                }
            }
            if (boughtmass[Global.indexselected] == 1)
            {
                Spent.enabled = false;
                for (int i = 0; i < Sliders.Length; i++)
                {
                    buybutton[i].SetActive(true);
                    Money[i].gameObject.SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < Sliders.Length; i++)
                {
                    buybutton[i].SetActive(false);
                    Money[i].gameObject.SetActive(false);
                }
                Spent.enabled = true;
            }

            // This reads boughtloc, so FindLocations must have run first.
            if (boughtloc[indexItem3] != 1)
            {
                  SetStart2();
                  play();
            }
        }

        if (Arrow == Arrows.Location)
        {
            LoadDataLoc();
            for (int i = 0; i < ShopItemMassive3.Length; i++)
            {
                if (boughtloc[i] == 1)
                {
                    if (i == indexItem3)
                    {
                        Buy.SetActive(false);
                        Play.SetActive(true);
                        Spent.enabled = false;
                    }
                }
                else
                {
                    if (i == indexItem3)
                    {
                        Buy.SetActive(true);
                        Play.SetActive(false);
                        Spent.enabled = true;
                    }
                }

            }

            if (boughtmass[indexItem] != 1)
            {
                SetStart();
                play();
            }
        }

        // Weapon mode has no ownership of its own here, so it only checks and resets the location
        // and character lists.
        if (Arrow == Arrows.Weapon)
        {
            if (boughtloc[indexItem3] != 1)
            {
                  SetStart2();
                  play();
            }
            
            if (boughtmass[indexItem] != 1)
            {
                SetStart();
                play();
            }
        }
    }

    /// <summary>
    /// Saves the three positions that Awake reads on the next visit, then loads the scene at build
    /// index 1.
    /// </summary>
    public void StartGame()
    {
        PlayerPrefs.SetInt("Player", indexItem);
        PlayerPrefs.SetInt("Weapon", indexItem2);
        PlayerPrefs.SetInt("Location", indexItem3);
        SceneManager.LoadScene(1);
    }
    
    /// <summary>
    /// The first loop only raises sliders to the stored level and never lowers them.
    /// </summary>
    void UpdateUpgradeCosts()
    {
        for (int i = 0; i < Sliders.Length; i++)
        {
            if (Sliders[i].value < PlayerPrefs.GetFloat(("Svalue" + indexItem2 + "" + i), 0))
            {
                Sliders[i].value = PlayerPrefs.GetFloat(("Svalue" + indexItem2 + "" + i), 0);
            }
        }

        for (int i = 0; i < Money.Length; i++)
        {
            // The price is the stored level, truncated to an integer, times 100. For example, a
            // level of 2.0 gives 200. A level of 0 gives a price of 0, which leaves the button,
            // the label and Cost[i] as they were.
            int val = (int) PlayerPrefs.GetFloat(("Svalue" + indexItem2 + "" + i), 0);
            float cost = val * 100;
            if (cost != 0)
            {
                buybutton[i].SetActive(true);
                Money[i].gameObject.SetActive(true);
                Money[i].text = cost.ToString();
                Cost[i] = cost;
            }
        }
    }

    /// <summary>
    /// The order gives Person 0, Weapon 1 and Location 2, the values that changeArrows switches on.
    /// </summary>
    public enum Arrows
    {
        Person,
        Weapon,
        Location
    }
}
