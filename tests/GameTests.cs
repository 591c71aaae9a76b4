/*
 * Drives the game scene end to end through the menu: each test starts level 1 by clicking, then
 * checks jumping, shooting, spawning, enemy kinds, losses, revives, results, pausing and the water
 * from the objects' fields, the preferences and the printed output. Level, Spawn and Lift put the
 * scene in a known state. A huge spawn timer stops automatic spawning. Spawn releases that timer
 * for one frame, so the test gets exactly one enemy, and then freezes the enemy at chosen
 * coordinates. Lift moves the player out of reach so that enemies can neither be killed by it nor
 * kill it.
 */
using System.Collections.Generic;
using System.Linq;
using FlurrySDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    /// <summary>Starts level 1 from the menu with both spawn points waiting, and waits for its
    /// location.</summary>
    static GameManager Level()
    {
        // Five seconds lets the menu finish loading before Play is clickable; the 2.5 seconds
        // after choosing the level lets the loading screen end, as the first test checks.
        Wait(5);
        Click("Play");
        Click("btnLevel1");
        foreach (SpawnPoint sp in GameManager.Instance.spawns)
        {
            // A timer of 1e9 seconds keeps every spawn point from spawning during the test, so
            // only Spawn or a test that resets the timer makes enemies.
            sp.timer = 1e9f;
        }
        Wait(2.5f);
        return GameManager.Instance;
    }

    static SpawnPoint Right => GameManager.Instance.spawns[1];

    /// <summary>The right spawn point makes one enemy of the prefab now; it stands still at x, y.</summary>
    static Enemy Spawn(GameObject prefab, float x, float y = 0.5f)
    {
        // Spawn uses the right spawn point only. The prefab list is replaced by a single entry and
        // the chance is set to 100, so the one frame with the timer at zero must produce that
        // prefab.
        Right.botsPrefab = new List<GameObject> { prefab };
        Right.startpersent = 100;
        Right.timer = 0;
        Engine.Frame();
        // The timer is raised again before any later frame, so no second enemy appears.
        Right.timer = 1e9f;
        Enemy enemy = Right.bots.Last().GetComponent<Enemy>();
        // With speed 0 the enemy stays where it is put. The last entry of bots is the one just
        // made.
        enemy.speed = 0;
        enemy.transform.position = new Vector3(x, y, 0);
        return enemy;
    }

    /// <summary>
    /// This reads the right spawn point's prefab list at the time of the call, so after Spawn has
    /// replaced the list it returns whatever prefab was last spawned there.
    /// </summary>
    static GameObject Zombie => Right.botsPrefab[0];

    /// <summary>Holds the player high above the enemies' way.</summary>
    static void Lift(GameManager gm)
    {
        Transform player = gm.Player[0].transform.parent;
        // A kinematic body ignores gravity, so the player stays at height 50 instead of falling
        // back.
        player.GetComponent<Rigidbody>().isKinematic = true;
        player.position = new Vector3(0, 50, 0);
    }

    /// <summary>
    /// Each live shot carries a Lifetime component, so counting those objects in the scene counts
    /// the shots in flight.
    /// </summary>
    static int Shots => Engine.Scene().Count(g => g.GetComponent<Lifetime>() != null);

    [Fact]
    public void LevelLoadsTheLocationPausedThenHoldsTheSavedWeapon()
    {
        PlayerPrefs.SetInt("Weapon", 2);
        Wait(5);
        Click("Play");
        Click("btnLevel1");
        // One frame after the click, time is still frozen behind the loading screen; after 2.5
        // seconds the scale is back to 1.
        Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("LoadingScreen(Clone)"));
        Wait(2.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Glade").transform.GetChild(0).GetComponent<BoxPlane>());
        Assert.Equal("Rifle", WeaponController.Instance.weaponName);
        Assert.Equal("Rifle", GameManager.Instance.Player[0].GetComponentInChildren<Weapon>().nameweapon);
        Assert.True(SoundController.Instance.Music.isPlaying);
        Assert.Equal(77.7f, GameManager.Instance.cameraMain.fieldOfView);
    }

    [Theory]
    [InlineData(1440, 94.8f)]
    [InlineData(1620, 84f)]
    public void FieldOfViewFollowsTheAspect(int width, float fieldOfView)
    {
        // The width is set before loading so the camera reads the narrower aspect when the scene
        // starts. It is put back to 1920 so later code sees the default width again.
        Screen.width = width;
        SceneManager.LoadScene("Game");
        Engine.Frame();
        Screen.width = 1920;
        Assert.Equal(fieldOfView, GameManager.Instance.cameraMain.fieldOfView);
    }

    [Fact]
    public void TapJumpsAwayTurnsAndFiresOnceInTheAir()
    {
        GameManager gm = Level();
        Rigidbody body = gm.Player[0].transform.parent.GetComponent<Rigidbody>();
        // A tap at x 1500 sends the player up and to the left, and a tap at 500 sends it to the
        // right; each jump also fires one shot, moving at 20 along x.
        Program.Tap(1500);
        Assert.True(body.velocity.x < 0 && body.velocity.y > 0);
        Assert.Equal(0.7f, body.transform.localRotation.y);
        Assert.Equal("InAir", gm.PlayerAnim.trigger);
        Assert.True(SoundController.Instance.Shoot.isPlaying);
        Assert.Equal(20f, Object.FindObjectOfType<Lifetime>().GetComponent<Rigidbody>().velocity.x, 3);
        // A second tap while in the air neither fires nor turns: the shot count stays at 1 and the
        // player keeps moving left.
        Program.Tap(500);
        Assert.Equal(1, Shots);
        Assert.True(body.velocity.x < 0);
        Wait(1.5f);
        Assert.False(Slide.Instance.InAir);
        Program.Tap(500);
        Assert.True(body.velocity.x > 0);
        Assert.Equal(-0.7f, body.transform.localRotation.y);
    }

    [Fact]
    public void LandingEndsTheJumpBeforeItsTimer()
    {
        Level();
        Program.Tap(1500);
        // A jump timer of 100 cannot run out during the test, so InAir turning false after 1.5
        // seconds can only come from landing.
        Slide.Instance.timer = 100;
        Wait(0.5f);
        Assert.True(Slide.Instance.InAir);
        Wait(1);
        Assert.False(Slide.Instance.InAir);
    }

    [Fact]
    public void SpawnPointsSpawnUpToTheirMaximumThenGhostsAndSawsJoin()
    {
        GameManager gm = Level();
        Lift(gm);
        // A 100 percent chance every half second lets the right point fill up to its maximum of 3
        // within the next three seconds.
        Right.startpersent = 100;
        Right.waittime = 0.5f;
        Right.timer = 0;
        Wait(0.1f);
        GameObject first = Right.bots[0];
        Enemy zombie = first.GetComponent<Enemy>();
        Assert.Equal(Enemy.EnemyType.Zombie, zombie.eType);
        Assert.True(zombie.rotationleft);
        Assert.InRange(zombie.speed, 2, 3);
        // Hitpoints grow with difficulty; at difficulty 0 a zombie has 10, and at difficulty 3 it
        // would have 25.
        Assert.Equal(10 + 5 * gm.difficult, zombie.hitpoints);
        Wait(3);
        Assert.Equal(3, Right.bots.Count);
        Assert.Equal(3, Right.maxbot);
        // This waits until the game timer reaches 20.1 seconds, whatever the time already spent.
        // By then the first zombie is destroyed, the ghost prefab is added, and difficulty,
        // maximum and chance have risen to 3, 5 and 115.
        Wait(20.1f - gm.Gametimer);
        // Unity's overloaded equality reports a destroyed object as null, even though the variable
        // still holds a reference.
        Assert.True(first == null);
        Assert.DoesNotContain(first, Right.bots);
        Assert.Equal(new[] { Zombie, Right.botsPrefabGhost }, Right.botsPrefab);
        Assert.Equal(3, gm.difficult);
        Assert.Equal((5, 115), (Right.maxbot, Right.persent));
        Wait(20);
        Assert.Equal(Right.botsPrefabSaw, Right.botsPrefab[2]);
    }

    [Fact]
    public void SpawnChanceOfZeroNeverSpawnsAndTheMaximumCaps()
    {
        GameManager gm = Level();
        Lift(gm);
        // A negative start chance spawns nothing over about twenty tries. With a start maximum of
        // 0, a 95 percent chance still leaves exactly one enemy after two more seconds.
        Right.startpersent = -5;
        Right.startmaxbot = 0;
        Right.waittime = 0.1f;
        Right.timer = 0;
        Wait(2);
        Assert.Empty(Right.bots);
        Right.startpersent = 95;
        Wait(2);
        Assert.Single(Right.bots);
    }

    [Fact]
    public void ZombiesWalkSawsRunFiveTimesFasterAndSpinAndGhostsBob()
    {
        GameManager gm = Level();
        Lift(gm);
        Enemy zombie = Spawn(Zombie, 3);
        Enemy saw = Spawn(Right.botsPrefabSaw, 5);
        Enemy ghost = Spawn(Right.botsPrefabGhost, 7);
        // All three get the same speed so their movement can be compared. The frame that follows
        // is one sixtieth of a second.
        zombie.speed = saw.speed = ghost.speed = 2;
        Engine.Frame();
        // In one frame a zombie at speed 2 moves 2/60 to the left, from 3 to about 2.9667; a saw
        // moves five times as far, 10/60, from 5 to about 4.8333.
        Assert.Equal(3 - 2f / 60, zombie.transform.position.x, 4);
        Assert.Equal(5 - 10f / 60, saw.transform.position.x, 4);
        Assert.NotEqual(Quaternion.identity, saw.transform.GetChild(1).localRotation);
        // Spawn placed the ghost at y 0.5, so any other height after a frame shows that it bobs.
        Assert.NotEqual(0.5f, ghost.transform.position.y);
    }

    [Fact]
    public void ShotsTakeTheWeaponsDamageKillAtZeroAndEndOnBordersOrLifetime()
    {
        GameManager gm = Level();
        Enemy zombie = Spawn(Zombie, 4);
        Program.Tap(1500);
        Wait(0.3f);
        // The zombie spawned at x 4 drops to 5 hitpoints after the first shot, and the shot is
        // used up on the hit.
        Assert.Equal(5f, zombie.hitpoints);
        Assert.Equal(0, Shots);
        // The 1.5-second wait lets the player land, so the next tap can jump and fire again.
        Wait(1.5f);
        Program.Tap(1500);
        Wait(0.6f);
        Assert.True(zombie == null);
        Assert.Equal(1, gm.numberkills);
        Assert.Empty(Right.bots);
        // Plain fields of the destroyed component are still readable, so the zombie's color can be
        // compared with the death particles' start color.
        Assert.Equal(zombie.color, Find<ParticleSystem>("ZombieDeath(Clone)").startColor);
        Wait(1.5f);
        Program.Tap(1500);
        Wait(0.2f);
        Assert.Equal(1, Shots);
        // With no enemy in its way, a moving shot is gone within a second.
        Wait(1);
        Assert.Equal(0, Shots);
        Program.Tap(500);
        // A stopped shot can only end by its lifetime; the two checks show that it is still there
        // at 2.9 seconds and gone by 3.1.
        Object.FindObjectOfType<Lifetime>().GetComponent<Rigidbody>().velocity = Vector3.zero;
        Wait(2.9f);
        Assert.Equal(1, Shots);
        Wait(0.2f);
        Assert.Equal(0, Shots);
    }

    [Fact]
    public void HitGhostsAreSeeThroughAndImmuneForThreeSecondsAndSawsTakeNoDamage()
    {
        Level();
        Enemy ghost = Spawn(Right.botsPrefabGhost, 4);
        Program.Tap(1500);
        Wait(0.3f);
        // A ghost's hit leaves 15 hitpoints, turns its collider off and makes it 30 percent
        // opaque; while it is in that state, the second shot 1.8 seconds later does no damage.
        Assert.Equal(15f, ghost.hitpoints);
        Assert.False(ghost.boxcol.enabled);
        Assert.Equal(0.3f, ghost.render.material.color.a);
        Wait(1.5f);
        Program.Tap(1500);
        Wait(0.3f);
        Assert.Equal(15f, ghost.hitpoints);
        Wait(1.5f);
        // About 3.6 seconds after the first hit, the collider and full opacity are back.
        Assert.True(ghost.boxcol.enabled);
        Assert.Equal(1f, ghost.render.material.color.a);
        // The ghost is moved away so that the next shot reaches the saw.
        ghost.transform.position = new Vector3(0, 10, 0);
        Enemy saw = Spawn(Right.botsPrefabSaw, 2);
        Program.Tap(1500);
        Wait(0.3f);
        Assert.Equal(15f, saw.hitpoints);
        // The saw keeps 15 hitpoints and the shot is still in flight.
        Assert.Equal(1, Shots);
    }

    [Fact]
    public void LegsKillZombiesAndAnyEnemyAtTheBodyLosesTheRun()
    {
        GameManager gm = Level();
        GameObject player = gm.Player[0].transform.parent.gameObject;
        // At y -0.55 the enemy meets the player's legs, and at y 1 it meets the body; these are
        // the two heights the loss tests use.
        Spawn(Zombie, 0, -0.55f);
        Wait(0.1f);
        Assert.Equal(1, gm.numberkills);
        Assert.False(gm.lose);
        Spawn(Zombie, 0, 1);
        Wait(0.1f);
        Assert.True(gm.lose);
        Assert.False(player.activeSelf);
        Assert.Equal(Color.red, Find<ParticleSystem>("PLRED").startColor);
        Wait(0.1f);
        // A tenth of a second after the loss, the camera's pixelizer has reached 8.
        Assert.Equal(8, gm.cameraMain.GetComponent<SimplePixelizer>().pixelize);
    }

    [Fact]
    public void AGhostOrSawAtTheLegsLosesTheRun()
    {
        GameManager gm = Level();
        // Unlike a zombie, a saw at leg height is not killed and ends the run.
        Spawn(Right.botsPrefabSaw, 0, -0.55f);
        Wait(0.1f);
        Assert.True(gm.lose);
        Assert.Equal(0, gm.numberkills);
    }

    [Fact]
    public void KillsAndTimerShowAndRemovedEnemiesPlayTheDeathSound()
    {
        GameManager gm = Level();
        Wait(1);
        // The timer text trails the game timer by at most 0.02 seconds.
        Assert.InRange(gm.Gametimer - float.Parse(gm.textTimer.text), 0, 0.02f);
        // At x -9.2 the zombie is removed at once; this plays the death sound but counts no kill,
        // so the score text stays "0".
        Enemy zombie = Spawn(Zombie, -9.2f);
        Wait(0.1f);
        Assert.True(zombie == null);
        Assert.True(SoundController.Instance.Die.isPlaying);
        Assert.Equal("0", gm.textScores.text);
        Spawn(Zombie, 0, -0.55f);
        Wait(0.1f);
        Assert.Equal("1", gm.textScores.text);
    }

    [Fact]
    public void AfterALossTheWatchPopupOpensAndRespawnRevivesWithEveryEnemyKilled()
    {
        // 100 gold lets the Respawn button work; with no gold, as in the next test, the click
        // fails.
        PlayerPrefs.SetInt("Score", 100);
        GameManager gm = Level();
        Enemy other = Spawn(Zombie, 5);
        Spawn(Zombie, 0, 1);
        // The watch popup opens between 1.9 and 2.1 seconds after the loss and pauses time.
        Wait(1.9f);
        Assert.False(gm.popupWatch.activeSelf);
        Wait(0.2f);
        Assert.True(gm.popupWatch.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Click("Respawn");
        Assert.False(gm.lose);
        Assert.True(gm.Player[0].transform.parent.gameObject.activeSelf);
        Assert.False(gm.popupWatch.activeSelf);
        Assert.True(other == null);
        Assert.Empty(Right.bots);
        Assert.Equal(1f, Time.timeScale);
        Spawn(Zombie, 0, 1);
        Wait(0.1f);
        // A body hit 0.1 seconds after the revive does not lose the run, and two seconds later the
        // player's tag reads "Player" again.
        Assert.False(gm.lose);
        Wait(2);
        Assert.Equal("Player", gm.Player[0].transform.parent.tag);
    }

    [Fact]
    public void TheWatchedAdRevivesAndNoLetsTheRunEndTwoSecondsLater()
    {
        GameManager gm = Level();
        Spawn(Zombie, 0, 1);
        Wait(2.1f);
        Assert.False(Program.Click("Respawn"));
        Click("Watch");
        Wait(2);
        Assert.Contains("rewarded ad shown: default", Said);
        Assert.False(gm.lose);
        Assert.Equal(1f, Time.timeScale);
        Wait(2);
        Spawn(Zombie, 0, 1);
        Wait(2.1f);
        Click("No");
        // After No, the win popup appears between 1.8 and 2.1 seconds later.
        Wait(1.8f);
        Assert.False(gm.popupWin.activeSelf);
        Wait(0.3f);
        Assert.True(gm.popupWin.activeSelf);
    }

    [Fact]
    public void ResultsAddKillsAndSecondsToGoldAndOpenTheNextLevel()
    {
        GameManager gm = Level();
        Spawn(Zombie, 0, -0.55f);
        Wait(3);
        Spawn(Zombie, 0, 1);
        Wait(2.1f);
        Click("No");
        Wait(2.1f);
        // Gold earned is kills plus whole seconds of the timer: 1 kill at about 3.2 seconds gives
        // +4.
        int score = gm.numberkills + (int)gm.Gametimer;
        Assert.Equal("+" + score, gm.ScoresText.text);
        Assert.Equal(score, PlayerPrefs.GetInt("Score"));
        // A score under 50 earns one star, which also unlocks the button for level 2.
        Assert.Equal(new[] { true, false, false }, gm.starsEnabled.Select(s => s.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt("levelStars1"));
        Assert.Contains("[Flurry] event Win Level 1", Said);
        Click("Menu");
        Assert.True(Object.FindObjectOfType<MenuManager>().levelButtons[1].GetComponent<Button>().enabled);
    }

    [Theory]
    [InlineData(49, 1)]
    [InlineData(50, 2)]
    [InlineData(100, 3)]
    public void StarsComeAtFiftyAndAHundredAndTheBestIsKept(int score, int stars)
    {
        // Level 1 already stores 2 stars, so a one-star result must leave 2, while 3 stars
        // replaces it.
        PlayerPrefs.SetInt("levelCurrent", 1);
        PlayerPrefs.SetInt("levelStars1", 2);
        SceneManager.LoadScene("Game");
        Engine.Frame();
        GameManager gm = GameManager.Instance;
        // Setting the timer directly with no kills makes the score equal to it: 49 gives 1 star,
        // 50 gives 2 and 100 gives 3.
        gm.Gametimer = score;
        gm.Win();
        Assert.Equal(stars, gm.starsEnabled.Count(s => s.activeSelf));
        Assert.Equal(3 - stars, gm.starsDisabled.Count(s => s.activeSelf));
        Assert.Equal(System.Math.Max(stars, 2), PlayerPrefs.GetInt("levelStars1"));
    }

    [Fact]
    public void PauseStopsTimeWithAnAdOnTheFirstAndFifthPauseAndItsButtonsLoadScenes()
    {
        GameManager gm = Level();
        // Only the output after this mark is searched, so earlier ad lines cannot match.
        int before = Said.Length;
        Click("Pause");
        Assert.True(gm.popupPause.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // The suffix added by Play shows that the first pause's ad appears with time stopped and
        // the volume muted.
        Assert.Contains("interstitial ad shown: default [time 0, volume 0]", Said.Substring(before));
        Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        before = Said.Length;
        // Pauses two to four show no ad; the fifth pause shows one.
        for (int i = 0; i < 3; i++)
        {
            Click("Pause");
            Click("Resume");
        }
        Assert.DoesNotContain("ad shown", Said.Substring(before));
        Click("Pause");
        Assert.Contains("ad shown", Said.Substring(before));
        Click("Restart");
        Assert.NotSame(gm, GameManager.Instance);
        GameManager.Instance.Win();
        Click("Next");
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
        // Next moves level 1 on to 2, but at level 6, the last of the menu's six levels, it stays
        // at 6.
        PlayerPrefs.SetInt("levelCurrent", 6);
        GameManager.Instance.Win();
        Click("Next");
        Assert.Equal(6, PlayerPrefs.GetInt("levelCurrent"));
        Click("Pause");
        Click("Menu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseResumeRestartAndMenuSendTheirEvents()
    {
        Level();
        int before = Flurry.events.Count;
        Click("Pause");
        Click("Resume");
        Click("Pause");
        Click("Restart");
        Click("Pause");
        Click("Menu");
        // Flurry.events entries begin with "event ", which is stripped before comparing the order
        // of the events.
        Assert.Equal(new[] { "Tap Pause Button", "Resume Game", "Tap Pause Button", "Restart game", "Tap Pause Button", "Go To MM" },
            Flurry.events.Skip(before).Select(e => e.Replace("event ", "")));
    }

    [Fact]
    public void WaterWavesAroundItsFirstHeightsAndItsColliderFollows()
    {
        Level();
        DynamicWave wave = Object.FindObjectOfType<DynamicWave>();
        Mesh mesh = wave.GetComponent<MeshFilter>().mesh;
        // Vertex heights at the start are compared after half a second and must stay within 0.3 of
        // zero.
        float[] first = mesh.vertices.Select(v => v.y).ToArray();
        Wait(0.5f);
        Assert.NotEqual(first, mesh.vertices.Select(v => v.y).ToArray());
        Assert.All(mesh.vertices, v => Assert.InRange(v.y, -0.3f, 0.3f));
        MeshCollider collider = wave.GetComponent<MeshCollider>();
        // The collider uses the same mesh instance that the wave edits, and it is switched on.
        Assert.Same(mesh, collider.sharedMesh);
        Assert.True(collider.enabled);
    }
}
