// The two scenes of shared/SCENES.md, built in code with the engine stand-in as the engine would
// load them from its scene files. Art is a blank placeholder: a component with no picture or sound.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene is built in code: Register hands Engine one builder per scene name, and each builder
/// makes the objects and sets fields and click listeners directly. The helpers below make the
/// repeated shapes: named objects, labels, buttons, boxes and prefabs.
/// </summary>
public static class Scenes
{
    /// <summary>Forgets everything, then registers "Menu" (build index 0) and "Game" (1).</summary>
    public static void Register()
    {
        // Reset runs first because Program.Start calls Register on every start; the builders are
        // passed as method groups, so no object is made here, only when they are invoked.
        Engine.Reset();
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Game", Game);
    }

    static void Menu()
    {
        Camera camera = MainCamera();
        GameObject canvas = MakeCanvas();
        Transform c = canvas.transform;
        MenuManager menu = canvas.AddComponent<MenuManager>();
        GameObject mainMenu = Make("MainMenu", c);
        GameObject shop = Make("ShopPanel", c);
        // Levels starts hidden, while ShopPanel is left active because Make defaults to active;
        // the Back and Shop lambdas below switch these panels against MainMenu by hand.
        GameObject levels = Make("Levels", c, false);
        menu.popupMainMenu = mainMenu;
        menu.popupLevels = levels;
        // Label always makes an active object, so each loading text is hidden right after it is
        // made.
        menu.textLoading = Label("Loading", c, "Loading...").gameObject;
        menu.textLoading.SetActive(false);
        menu.textLoadingLevel = Label("LoadingLevel", c, "Loading level...").gameObject;
        menu.textLoadingLevel.SetActive(false);
        menu.panelLevels = Make("PanelLevels", levels.transform);
        menu.levelButton = MakeLevelButton(menu.panelLevels.transform);
        menu.LevelMax = 6;
        menu.cameraMain = camera;
        menu.cameraAudioListener = camera.GetComponent<AudioListener>();
        // The lambda captures the locals levels and mainMenu, so it acts on this scene's objects
        // even after Menu returns.
        GameObject levelsBack = MakeButton("Back", levels.transform, () => { levels.SetActive(false); mainMenu.SetActive(true); }).gameObject;

        GameObject play = MakeButton("Play", mainMenu.transform, menu.btnStart).gameObject;
        GameObject shopButton = MakeButton("Shop", mainMenu.transform, () => { mainMenu.SetActive(false); shop.SetActive(true); }).gameObject;
        GameObject quit = MakeButton("Quit", mainMenu.transform, menu.btnQuit).gameObject;
        // No click is passed because the ButtonYouTube component that owns the handler does not
        // exist until the next line adds it to the button's own object.
        Button youTube = MakeButton("YouTube", mainMenu.transform, null);
        youTube.onClick.AddListener(youTube.gameObject.AddComponent<ButtonYouTube>().OpenUrlYouTube);
        MakeButton("More", mainMenu.transform, () => menu.OpenGameURL("https://play.google.com/store/apps/dev?id=0"));

        ShopItem item = shop.AddComponent<ShopItem>();
        Transform s = shop.transform;
        item.Score = Label("Score", s, "0");
        item.Name2 = Label("Name", s, "");
        item.Spent = Label("Price", s, "");
        item.buttonNext = MakeButton("Next", s, item.Next).gameObject;
        item.buttonPrev = MakeButton("Prev", s, item.Prev).gameObject;
        item.Buy = MakeButton("Buy", s, item.BuyItem).gameObject;
        item.Play = MakeButton("Play", s, item.StartGame).gameObject;
        string[] tabs = { "Characters", "Weapons", "Locations" };
        for (int i = 0; i < tabs.Length; i++)
        {
            // The copy is needed because the lambda captures the single loop variable: without it
            // every tab button would run with i == 3 once the loop ends.
            int tab = i;
            MakeButton(tabs[i], s, () => { item.changeArrows(tab); item.checkplay(); });
        }
        item.Sliders = new Slider[4];
        item.buybutton = new GameObject[4];
        item.Money = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Same capture rule as the tabs: stat keeps 0 to 3 for Upgrade1 to Upgrade4.
            int stat = i;
            item.Sliders[i] = Make("Stat" + (i + 1), s).AddComponent<Slider>();
            item.Sliders[i].maxValue = 5;
            item.buybutton[i] = MakeButton("Upgrade" + (i + 1), s, () => item.buyUP(stat)).gameObject;
            item.Money[i] = Label("UpgradePrice" + (i + 1), s, "");
        }
        // One cost per location, in the order MakeLocations builds the four of them.
        item.LocationCost = new float[] { 0, 300, 600, 1000 };
        MakeRewardButton(s, 0);
        GameObject shopBack = MakeButton("Back", s, () => { shop.SetActive(false); mainMenu.SetActive(true); }).gameObject;

        // Characters has no parent, so it sits outside the canvas and Program.Show, which prints
        // only under the Canvas, never lists it.
        Transform characters = Make("Characters", null).transform;
        item.ShopItemMassive = MakeCharacters(characters);
        // In Menu the Init returned by Shared gets the location prefabs; Game drops that Init and
        // gives the locations to the GameManager instead.
        Shared().prefabs.AddRange(MakeLocations());
        Make("Ads", null).AddComponent<GBNHZinit>();
        Make("Crosspromo", null).AddComponent<GBNHZCrosspromoShow>();
        ShowHide showHide = Make("ShowHide", null).AddComponent<ShowHide>();
        // The panels and their back buttons are handed over in matching order: shop with shopBack,
        // levels with levelsBack.
        showHide.menu = new[] { shop, levels };
        showHide.btn1 = shopBack;
        showHide.btn2 = levelsBack;
        // The three main buttons sit 300 apart on x and are then given to Resizer as one group.
        play.transform.position = new Vector3(-300, 0, 0);
        shopButton.transform.position = new Vector3(0, 0, 0);
        quit.transform.position = new Vector3(300, 0, 0);
        Make("Resizer", null).AddComponent<Resizer>().btn = new[] { play, shopButton, quit };
    }

    static void Game()
    {
        Camera camera = MainCamera();
        camera.gameObject.AddComponent<SimplePixelizer>();
        GameObject canvas = MakeCanvas();
        Transform c = canvas.transform;
        GameManager gm = canvas.AddComponent<GameManager>();
        gm.respawncost = 100;
        gm.cameraMain = camera;
        gm.cameraAudioListener = camera.GetComponent<AudioListener>();
        gm.textScores = Label("Kills", c, "0");
        gm.textTimer = Label("Timer", c, "00.00");
        // Pause passes true and Resume passes false to the same ButtonPause method.
        MakeButton("Pause", c, () => gm.ButtonPause(true));

        gm.popupPause = Make("PopupPause", c, false);
        MakeButton("Resume", gm.popupPause.transform, () => gm.ButtonPause(false));
        MakeButton("Restart", gm.popupPause.transform, gm.ButtonRestart);
        MakeButton("Menu", gm.popupPause.transform, gm.ButtonMainMenu);

        gm.popupWatch = Make("PopupWatch", c, false);
        Transform w = gm.popupWatch.transform;
        // Reward type 1 is the revive ad, unlike the shop's type 0.
        MakeRewardButton(w, 1);
        gm.Respawn = MakeButton("Respawn", w, () => gm.Trybutton(true));
        // The Respawn button's label is a child of the button itself, not of the popup.
        Label("Label", gm.Respawn.transform, "");
        gm.respawntext = Label("Gold", w, "");
        MakeButton("No", w, () => gm.Trybutton(false));

        gm.popupWin = Make("PopupWin", c, false);
        Transform p = gm.popupWin.transform;
        gm.moneyText = Label("Kills", p, "");
        gm.timeText = Label("Time", p, "");
        gm.ScoresText = Label("Score", p, "");
        gm.starsEnabled = new GameObject[3];
        gm.starsDisabled = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            gm.starsEnabled[i] = Make("Star" + (i + 1), p);
            gm.starsDisabled[i] = Make("NoStar" + (i + 1), p);
        }
        MakeButton("Restart", p, gm.ButtonRestart);
        MakeButton("Next", p, gm.ButtonNextLevel);
        MakeButton("Menu", p, gm.ButtonMainMenu);
        gm.popupLose = Make("PopupLose", c, false);

        // The body box, centred at (0, 1, 0) and 2 high, spans y 0 to 2, so a player at the origin
        // stands on the ground top at y = 0.
        GameObject player = Make("Player", null);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        MakeBox(player, new Vector3(0, 1, 0), new Vector3(1, 2, 1), false);
        // The seven characters are made again here under the player, along with a new Bullet
        // prefab.
        gm.Player = MakeCharacters(player.transform);
        GameObject legs = Make("Legs", player.transform);
        legs.tag = "Legs";
        // The legs trigger spans y -0.2 to 0.2, a thin band at the feet, and uses its own Legs
        // tag.
        MakeBox(legs, Vector3.zero, new Vector3(0.6f, 0.4f, 1), true);

        Slide slide = Make("Slide", null).AddComponent<Slide>();
        slide.gm = gm;
        slide.sensetive = 150;
        // Program.Tap sets Input.mousePosition and then clicks this TapArea button, so slide.began
        // is what handles each tap.
        MakeButton("TapArea", c, slide.began);

        // Hit points are 10 for Zombie and Saw and 20 for Ghost.
        GameObject zombie = MakeEnemy("Zombie", Enemy.EnemyType.Zombie, 10);
        GameObject ghost = MakeEnemy("Ghost", Enemy.EnemyType.Ghost, 20);
        GameObject saw = MakeEnemy("Saw", Enemy.EnemyType.Saw, 10);
        gm.spawns = new SpawnPoint[2];
        for (int i = 0; i < 2; i++)
        {
            // side is -1 for the left spawn and +1 for the right, mirroring every x below.
            float side = i == 0 ? -1 : 1;
            SpawnPoint spawn = Make(i == 0 ? "SpawnLeft" : "SpawnRight", null).AddComponent<SpawnPoint>();
            // Spawns sit at x = ±8, inside both walls.
            spawn.transform.position = new Vector3(8 * side, 0.5f, 0);
            spawn.Rotations = i == 0 ? SpawnPoint.Rotation.IsLeft : SpawnPoint.Rotation.IsRight;
            spawn.botsPrefab.Add(zombie);
            spawn.botsPrefabGhost = ghost;
            spawn.botsPrefabSaw = saw;
            spawn.startmaxbot = 2;
            spawn.startpersent = 40;
            spawn.waittime = 2;
            gm.spawns[i] = spawn;
            foreach (string tag in new[] { "BordersDestroy", "Borders" })
            {
                GameObject wall = Make(tag, null);
                wall.tag = tag;
                // On the left, BordersDestroy at x -10 spans -10.5 to -9.5 and Borders at -11
                // spans -11.5 to -10.5, so the two 1-wide walls touch at -10.5.
                wall.transform.position = new Vector3((tag == "Borders" ? 11 : 10) * side, 0, 0);
                MakeBox(wall, Vector3.zero, new Vector3(1, 20, 4), false);
            }
        }
        // Called only for the objects it makes; the returned Init and its prefabs list are not
        // used in this scene.
        Shared();
        gm.Locations = MakeLocations();
        Make("Ads", null).AddComponent<GBNHZshow>();
    }

    /// <summary>The pieces both scenes hold: sound, analytics, weapons and the location loader.</summary>
    static Init Shared()
    {
        Make("Sound", null).AddComponent<SoundController>();
        // The "(Clone)" suffix is part of the object names and is kept as written.
        foreach (string sound in new[] { "Music(Clone)", "Die(Clone)", "Shoot(Clone)" })
        {
            Make(sound, null).AddComponent<AudioSource>();
        }
        Make("LANRIDORFlurry", null).AddComponent<LANRIDORFlurry>();
        Make("WeaponController", null).AddComponent<WeaponController>();
        GameObject loading = Engine.Prefab("LoadingScreen");
        // The bar uses a Filled image type so its fill can show progress; the loading screen is a
        // prefab kept for the Init.
        Make("Bar", loading.transform).AddComponent<Image>().type = Image.Type.Filled;
        Label("Text", loading.transform, "Loading...");
        Init init = Make("Init", null).AddComponent<Init>();
        init.loadingScreen = loading;
        init.timeDelay = 0.25f;
        return init;
    }

    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent makes the object a scene root.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button MakeButton(string name, Transform parent, Action click)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // A null click lets callers attach a listener later, once the component that owns it
        // exists.
        if (click != null)
        {
            button.onClick.AddListener(click);
        }
        return button;
    }

    static void MakeBox(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
    }

    static Camera MainCamera()
    {
        GameObject go = Make("Main Camera", null);
        // Placed 12 back and 3 up from the origin, with its default rotation facing +z toward the
        // play field.
        go.transform.position = new Vector3(0, 3, -12);
        go.AddComponent<AudioListener>();
        return go.AddComponent<Camera>();
    }

    static GameObject MakeCanvas()
    {
        GameObject canvas = Make("Canvas", null);
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    static GameObject MakeLevelButton(Transform parent)
    {
        Button button = MakeButton("btnLevel1", parent, null);
        LevelButton level = button.gameObject.AddComponent<LevelButton>();
        button.onClick.AddListener(level.LoadLevel);
        level.levelNumber = 1;
        level.textLevelNumber = Label("Number", button.transform, "1");
        level.starsOpened = new GameObject[3];
        level.starsLocked = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            level.starsOpened[i] = Make("Star" + (i + 1), button.transform);
            level.starsLocked[i] = Make("NoStar" + (i + 1), button.transform);
        }
        return button.gameObject;
    }

    /// <summary>A button that loads a rewarded ad: 0 gives gold, 1 revives the player.</summary>
    static void MakeRewardButton(Transform parent, int rewardType)
    {
        // Any type other than 0 gives the name Watch.
        Button button = MakeButton(rewardType == 0 ? "Reward" : "Watch", parent, null);
        GBNHZbtnReward reward = button.gameObject.AddComponent<GBNHZbtnReward>();
        button.onClick.AddListener(reward.LoadReward);
        reward.rewardType = rewardType;
        reward.loading = Label("Loading", button.transform, "Loading ad...").gameObject;
        reward.loading.SetActive(false);
        reward.loaderPrefab = Engine.Prefab("RewardLoader");
        // GBNHZbtnReward.LoadReward clones this prefab and reads GBNHZshowReward from the clone,
        // so the prefab must carry the component or that lookup finds nothing.
        reward.loaderPrefab.AddComponent<GBNHZshowReward>();
    }

    /// <summary>Seven characters, each with an Animator and three weapons that fire one bullet prefab.</summary>
    static GameObject[] MakeCharacters(Transform parent)
    {
        // One bullet prefab is shared by all 21 weapons of this call: no gravity, a 0.2 trigger
        // box, and a 3 second lifetime.
        GameObject bullet = Engine.Prefab("Bullet");
        bullet.AddComponent<Rigidbody>().useGravity = false;
        MakeBox(bullet, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), true);
        bullet.AddComponent<Lifetime>().lifetime = 3;
        string[] weaponNames = { "Pistol", "Shotgun", "Rifle" };
        var characters = new GameObject[7];
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i] = Make("Character" + (i + 1), parent);
            characters[i].AddComponent<Animator>();
            for (int j = 0; j < weaponNames.Length; j++)
            {
                Weapon weapon = Make(weaponNames[j], characters[i].transform).AddComponent<Weapon>();
                weapon.transform.localPosition = new Vector3(0, 0.5f, 0);
                weapon.nameweapon = weaponNames[j];
                // Damage rises with the weapon's index: Pistol 10, Shotgun 20, Rifle 30.
                weapon.damage = 10 * (j + 1);
                // WeaponController.ShootFromWeapon passes this value, times the muzzle's forward
                // direction, to Rigidbody.AddForce on each new bullet.
                weapon.constantForceValue = 1000;
                weapon.bullet = bullet;
            }
        }
        return characters;
    }

    /// <summary>The four location prefabs: a ground whose top is at y = 0, waving water and a prop.</summary>
    static GameObject[] MakeLocations()
    {
        string[] names = { "Glade", "Street", "Camp", "Pirate Island" };
        var locations = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            locations[i] = Engine.Prefab(names[i]);
            Transform l = locations[i].transform;
            GameObject ground = Make("Ground", l);
            ground.tag = "Cover";
            // Centre -0.5 and height 1 give y from -1 to 0, so the top is at y = 0; x runs from
            // -15 to 15.
            MakeBox(ground, new Vector3(0, -0.5f, 0), new Vector3(30, 1, 4), false);
            ground.AddComponent<BoxPlane>();
            GameObject water = Make("Water", l);
            water.transform.localPosition = new Vector3(0, -1, 10);
            var grid = new Vector3[9];
            for (int v = 0; v < grid.Length; v++)
            {
                // v % 3 picks the column and v / 3 the row, each mapped to -5, 0 or 5; for example
                // v = 7 gives x = 1 * 5 - 5 = 0 and z = 2 * 5 - 5 = 5.
                grid[v] = new Vector3(v % 3 * 5 - 5, 0, v / 3 * 5 - 5);
            }
            // The Mesh setter copies the array, so changing grid afterwards would not move the
            // water.
            water.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = grid };
            // The collider starts disabled, while isHaveCollider is set to true below.
            water.AddComponent<MeshCollider>().enabled = false;
            DynamicWave wave = water.AddComponent<DynamicWave>();
            wave.speed = 1;
            wave.waveScale = 0.3f;
            wave.waveWight = 0.5f;
            wave.isHaveCollider = true;
            GameObject prop = Make("Prop", l);
            prop.transform.localPosition = new Vector3(6, 0, 8);
            MeshCollider propCollider = prop.AddComponent<MeshCollider>();
            // Two vertices at 0 and 1 give the prop a unit bounding box, since MeshCollider.Bounds
            // takes the min and max of the transformed vertices.
            propCollider.sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.one } };
            propCollider.enabled = false;
        }
        return locations;
    }

    /// <summary>An enemy prefab: a model and a blade (child 1), and a death effect.</summary>
    static GameObject MakeEnemy(string name, Enemy.EnemyType type, float hitpoints)
    {
        GameObject root = Engine.Prefab(name);
        root.tag = "Enemy";
        // The enemy's unit box is a trigger, so contacts do not push it around.
        MakeBox(root, Vector3.zero, Vector3.one, true);
        Enemy enemy = root.AddComponent<Enemy>();
        enemy.eType = type;
        enemy.color = new Color(0.2f, 0.8f, 0.2f);
        enemy.hitpoints = hitpoints;
        enemy.ParticleDeath = Engine.Prefab(name + "Death");
        enemy.ParticleDeath.AddComponent<ParticleSystem>();
        // The colour is set on the shared material; SkinnedMeshRenderer.material makes its own
        // copy on first use, so later per-instance colour changes do not touch this one.
        Make("Model", root.transform).AddComponent<SkinnedMeshRenderer>().sharedMaterial.color = new Color(1, 1, 1);
        // Blade is made right after Model, which keeps it at child index 1.
        Make("Blade", root.transform);
        return root;
    }
}
