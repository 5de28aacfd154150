/*
 * Drives level gameplay through the GameTest harness: each test builds objects, advances simulated
 * time with Engine.Step or Run, and then checks positions, velocities, saved preferences,
 * analytics events, achievements and captured posts. Lvl, Exit and Post are shortcuts shared by
 * the scoring tests: Lvl loads a named level and returns the player object, Exit makes that player
 * touch a TemploSalida and lets the end sequence play out, and Post sends the share action and
 * reads back what was posted. State is read through static classes such as LevelConfig, Config,
 * GameData, PlayerPrefs, Analytics and Social, which the tests set directly before acting.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Tag given to objects built with Obj that need no special tag.
    /// </summary>
    const string U = "Untagged";

    /// <summary>
    /// One frame is stepped between loading and reading Level(), so the loaded level has had a
    /// frame to set up before the player object is returned.
    /// </summary>
    static GameObject Lvl(string name) { LevelConfig.LoadLevel(name); Engine.Step(); return Level(); }

    /// <summary>
    /// Ten seconds of simulated time follow the exit trigger; the callers then expect EndMenuPanel
    /// and the Star1 to Star3 images to exist once this returns.
    /// </summary>
    static void Exit(GameObject p) { Trigger(Add<TemploSalida>("Templo").gameObject, p); Run(10f); }

    /// <summary>
    /// Only posts[0] is read, so each test calls this once and checks the opening text of that
    /// first message.
    /// </summary>
    static string Post() { Add<SocialUtils>("S").Twittear(); Engine.Step(); return iOS_PostToServices.posts[0].message; }

    [Fact]
    public void CatalogueNamesTimesWorldsAndAds()
    {
        // In easy mode LevelC4 resolves to the internal name Earth_1_easy with a time of 50, while
        // after ChangeDifficulty the internal name is the key itself and the time is 40.
        LevelConfig.LoadLevel("LevelC4");
        Assert.Equal("Earth_1_easy", LevelConfig.GetInternalLevelName());
        Assert.Equal("EARTH-1_EASY", LevelConfig.GetNiceDescriptiveLevelName());
        Assert.Equal(50, LevelConfig.GetActualLevelInfo().GetTime());
        Assert.Equal(16, LevelConfig.GetAllLevelsWorld(2).Count);
        // An unknown key yields a placeholder entry named Undefined rather than failing.
        Assert.Equal("Undefined", LevelConfig.GetLevelInfo("X").GetName());
        // Ad eligibility depends on Config.EXTRA_LIFE_FIRST: the level is not eligible until that
        // flag is set.
        Assert.True(LevelConfig.IsActualNotElegibleForAds());
        Config.EXTRA_LIFE_FIRST = true;
        Assert.False(LevelConfig.IsActualNotElegibleForAds());
        LevelConfig.ChangeDifficulty();
        Assert.Equal("LevelC4", LevelConfig.GetInternalLevelName());
        Assert.Equal(40, LevelConfig.GetActualLevelInfo().GetTime());
    }

    [Theory]
    [InlineData(3, 2, Difficulty.NORMAL)]
    [InlineData(2, 2, Difficulty.EASY)]
    [InlineData(1, 3, Difficulty.EASY)]
    public void NormalOnlyWithMoreNormalStars(int normal, int easy, Difficulty expected)
    {
        // The two saved counts decide the difficulty: 3 normal against 2 easy gives NORMAL, a 2 to
        // 2 tie stays EASY, and 1 against 3 is EASY.
        PlayerPrefs.SetInt("LevelC4_stars", normal);
        PlayerPrefs.SetInt("J22_starsEasy", easy);
        // Restart makes LevelConfig take up the values saved just above.
        Restart(typeof(LevelConfig));
        Assert.Equal(expected, LevelConfig.GetDifficulty());
    }

    [Fact]
    public void LaserKillsPlayerAfterWarning()
    {
        Level();
        Laser laser = Add<Laser>("Laser");
        laser.gameObject.AddComponent<LineRenderer>();
        // Two hidden PreRay markers sit under End objects at x -5 and 5, three units up.
        foreach (float x in new[] { -5f, 5f }) Hidden("PreRay", Obj("End", laser.transform, new Vector3(x, 3, 0)).transform);
        // At 2.4 seconds the warning ray is still there and the player is alive; 0.2 seconds later
        // the player tag is gone, so the kill lands between 2.4 and 2.6 seconds.
        Run(2.4f);
        Assert.True(GameObject.Find("PreRay") != null && Utils.Player != null);
        Run(0.2f);
        Assert.Null(GameObject.FindGameObjectWithTag(Tag.PLAYER));
    }

    [Fact]
    public void ShieldFollowsPlayerKillsEnemiesBlinksAway()
    {
        GameObject p = Level();
        GameObject s = Obj("Shield", null, default, U, typeof(Renderer), typeof(Shield));
        GameObject enemy = Obj("Enemy", null, Vector3.one, Tag.ENEMY, typeof(Collider));
        // The first enemy contact comes before the shield has touched the player, and the enemy
        // survives it.
        Trigger(s, enemy);
        Trigger(s, p);
        Engine.Step();
        // enemy != null uses Unity's destroyed-object equality, so it is false once Destroy has
        // taken effect.
        Assert.True(enemy != null);
        Assert.Equal(p.transform.position, s.transform.position);
        Trigger(s, enemy);
        // About 20 seconds after the second enemy contact the enemy is destroyed and the shield
        // remains; after 1.3 more seconds, 21.2 in all, the shield itself is gone.
        Run(19.9f);
        Assert.True(enemy == null && s != null);
        Run(1.3f);
        Assert.True(s == null);
    }

    [Fact]
    public void SpringsLaunchThePlayer()
    {
        GameObject p = Level();
        Rigidbody rb = p.GetComponent<Rigidbody>();
        Engine.Step();
        GameObject spring = Obj("Spring", null, default, U, typeof(Spring));
        // A spring collision sets the velocity outright to (0, 162, 0) and switches the player to
        // JUMP.
        Collide(spring, p, Vector3.zero);
        Assert.Equal(new Vector3(0, 162, 0), rb.velocity);
        Assert.Equal(PStatus.JUMP, Utils.PlayerScript.GetStatus());
        SpringBooster b = Add<SpringBooster>("Booster");
        b.boostImpulse = 7;
        // With the booster turned -90 degrees about z, the expected (7, 0, 0) is the impulse of 7
        // along the booster's up direction, which now points along +x.
        b.transform.rotation = Quaternion.Euler(0, 0, -90);
        Trigger(b.gameObject, p);
        Assert.Equal(new Vector3(7, 0, 0), rb.velocity);
        Assert.Equal(PStatus.SPACE, Utils.PlayerScript.GetStatus());
        // While the player is in SPACE status, a spring collision leaves the velocity as the
        // booster set it.
        Collide(spring, p, Vector3.zero);
        Assert.Equal(new Vector3(7, 0, 0), rb.velocity);
        Trigger(Add<SpringSensor>("Sensor").gameObject, p);
        // After the sensor, y is back to the spring's 162 and x holds 39.4.
        Assert.Equal(new Vector3(39.4f, 162, 0), rb.velocity);
    }

    [Fact]
    public void HingeMotorRotationAndRenderQueue()
    {
        GameObject p = Level();
        GameObject e = Obj("Energy", null, default, U, typeof(Renderer), typeof(SetRenderQueue), typeof(RotationEnegy), typeof(RotatingObject));
        e.GetComponent<RotatingObject>().speed = 90;
        Run(1f);
        // Speed 90 for one second gives a z angle of 90, compared to 2 decimal places.
        Assert.Equal(90f, e.transform.rotation.eulerAngles.z, 2);
        Trigger(e, p);
        // Touching the player gives the energy object a HingeJoint bound to the player's
        // rigidbody, with its motor on and pushing about the back axis.
        HingeJoint h = e.GetComponent<HingeJoint>();
        Assert.Same(p.GetComponent<Rigidbody>(), h.connectedBody);
        Assert.True(h.useMotor && h.motor.targetVelocity == 100 && h.motor.force == 20 && h.axis == Vector3.back);
        Assert.Equal(3000, e.GetComponent<Renderer>().materials[0].renderQueue);
    }

    [Fact]
    public void DetonatorFliesThenFieldBlinksAndSwitchExplodes()
    {
        GameObject p = Level();
        Transform lvl = Obj("Nivel").transform;
        Renderer field = Obj("Field", lvl, default, U, typeof(Renderer), typeof(EnergyField)).GetComponent<Renderer>();
        GameObject sw = Obj("Switch", lvl, Vector3.one, U, typeof(SwitchDestroyObject));
        Detonator d = Obj("Detonator", lvl, default, U, typeof(RotatingObject), typeof(Detonator)).GetComponent<Detonator>();
        d.target = Obj("Target", null, new Vector3(10, 0, 0));
        // The target is scaled by 10 at x 10, so the detonator has a large volume to reach.
        d.target.transform.localScale = Vector3.one * 10;
        Engine.Step();
        Trigger(d.gameObject, p);
        // Steps at most 500 frames, stopping as soon as the field first switches off; the cap
        // keeps the loop finite if it never does.
        for (int i = 0; i < 500 && field.enabled; i++) Engine.Step();
        Assert.True(d.transform.position.x > 5);
        // 0.12 seconds later the switch is destroyed, the field is off, and an Explosion appears
        // at the switch's position (1, 1, 1).
        Run(0.12f);
        Assert.True(sw == null && !field.enabled);
        Assert.Equal(Vector3.one, GameObject.Find("Explosion(Clone)").transform.position);
        Run(0.1f);
        // The field is back on 0.1 seconds later, and one second after that the field and the
        // detonator are both destroyed.
        Assert.True(field.enabled);
        Run(1f);
        Assert.True(field == null && d == null);
    }

    [Fact]
    public void AsteroidsWakeOrbitFallExplode()
    {
        Level();
        Transform planet = GameObject.Find("Planet").transform;
        // Builds an asteroid parented to the planet at (x, y).
        Func<float, float, Asteroid> rock = (x, y) => Obj("Rock", planet, new Vector3(x, y, 0), U, typeof(Rigidbody), typeof(TrailRenderer), typeof(Asteroid)).GetComponent<Asteroid>();
        Asteroid a = rock(0, 20), b = rock(20, 0);
        Engine.Step();
        // b stays disabled until a receives OnBecameVisible, so one asteroid becoming visible
        // wakes the other.
        Assert.False(b.enabled);
        a.SendMessage("OnBecameVisible");
        Assert.True(b.enabled);
        Trigger(a.gameObject, Obj("Atmos", null, new Vector3(0, 30, 0), Tag.ATMOS, typeof(Collider)));
        Run(0.2f);
        // After contact with the Atmos object, a rises above its start of 20 while b drops below
        // 0.
        Assert.True(a.transform.position.y > 20 && b.transform.position.y < 0);
        Collide(a.gameObject, planet.gameObject, Vector3.one);
        Engine.Step();
        // The explosion appears at the contact point passed to Collide, and the asteroid is
        // removed in the same frame.
        Assert.Equal(Vector3.one, GameObject.Find("ExplosionTrianguloRojo(Clone)").transform.position);
        Assert.True(a == null);
    }

    [Fact]
    public void BossLevelShortensSpaceTime()
    {
        GameObject p = Level();
        // A Boss-tagged object, a Templo_entrada animator and the UNCHI environment make up the
        // scene; 2.1 seconds after Transfer the player object no longer exists.
        Obj("Boss", null, default, "Boss");
        Obj("Templo_entrada", null, default, U, typeof(Animator));
        Add<LevelSpecifics>("Specifics").environment = Sound.SoundEnvironment.UNCHI;
        Engine.Step();
        p.SendMessage("Transfer");
        Run(2.1f);
        Assert.True(p == null);
    }

    [Fact]
    public void TutorialPanelsSettleThenLeaveOnTap()
    {
        Common();
        SistemaTutorial t = Obj("Tutorial", null, new Vector3(0, -10, 0), U, typeof(Collider), typeof(SistemaTutorial)).GetComponent<SistemaTutorial>();
        // Three panels start at x -9, 0 and 9, 30 units up.
        GameObject[] g = new[] { -9, 0, 9 }.Select(x => Obj("P", null, new Vector3(x, 30, 0))).ToArray();
        t.izquierdo = g[0]; t.centro = g[1]; t.derecho = g[2];
        // After 1.6 seconds the panels have settled at y 0; the right one is at (9, 0, 0).
        Run(1.6f);
        Assert.Equal(new Vector3(9, 0, 0), g[2].transform.position);
        // The tap lands on the tutorial's collider at (0, -10, 0); one second later the side
        // panels are at y 60 and the centre one at y -60.
        Tap(new Vector3(0, -10, 0));
        Run(1f);
        Assert.Equal(new[] { 60f, -60f, 60f }, g.Select(o => o.transform.position.y));
    }

    [Theory]
    [InlineData("Dragon", "ACHIEVEMENT_ID_DRAGON", "FIRE - 12")]
    [InlineData("LevelP1", "ACHIEVEMENT_ID_LEVEL_P1", "EARTH - 12")]
    public void TempleExitScoresTheLevel(string level, string achievement, string name)
    {
        GameObject p = Lvl(level);
        // Authentication is set so that the achievement progress reported at the exit is recorded.
        Social.localUser.authenticated = true;
        GameObject luz = Add<FixableCollector>("Luz").gameObject;
        // Collecting the level's only Luz destroys it and accounts for the collectors value of 100
        // in the analytics event.
        Trigger(luz, p);
        Exit(p);
        Assert.True(luz == null);
        Assert.Equal(3, GameData.GetStars(level));
        Assert.Equal(1, GameData.GetCredits());
        Assert.True(GameObject.Find("EndMenuPanel") != null && GameObject.Find("ShareTwitter") == null);
        // The analytics level name is the nice name without spaces plus _EASY; for example "FIRE -
        // 12" becomes "FIRE-12_EASY".
        Assert.Contains(Analytics.events, e => e.Key == "level_complete" && e.Value["level"].Equals(name.Replace(" ", "") + "_EASY") && e.Value["collectors"].Equals(100));
        Assert.Equal(achievement, Social.reportedProgress.Single().Key);
        Assert.StartsWith("I got 3 laurel wreaths on level " + name + "!", Post());
    }

    [Theory]
    [InlineData(false, 0f, "WBW")]
    [InlineData(true, 40.5f, "WWW")]
    [InlineData(true, 41f, "WWB")]
    public void EachStarRuleAwardsItsOwnStar(bool take, float wait, string expected)
    {
        // All three cases run on LevelM1; Star1 to Star3 are read in order as W for a white image
        // or B for any other colour.
        GameObject p = Lvl("LevelM1");
        GameObject luz = Add<FixableCollector>("Luz").gameObject;
        Run(wait);
        // With nothing collected, the second star is lost (WBW); collecting after 40.5 seconds
        // earns all three, while waiting 41 seconds loses only the third.
        if (take) Trigger(luz, p);
        Exit(p);
        Assert.Equal(expected, string.Concat(new[] { 1, 2, 3 }.Select(i => GameObject.Find("Star" + i).GetComponent<Image>().color == Color.white ? 'W' : 'B')));
    }

    [Fact]
    public void KillOpensEndMenuAndReportsDeathCell()
    {
        GameObject p = Lvl("LevelC3");
        // The level_fail event reports "2:-1" for this position.
        p.transform.position = new Vector3(25, -3, 0);
        p.SendMessage("Kill");
        // ExtraLife exists 1.5 seconds after the kill.
        Run(1.5f);
        Assert.NotNull(GameObject.Find("ExtraLife"));
        Assert.Equal("2:-1", Analytics.events.Single(e => e.Key == "level_fail").Value["level"]);
        // The death count is in PlayerPrefs only after PersistTempInc, which reads back 1 here.
        GameData.PersistTempInc();
        Assert.Equal(1, PlayerPrefs.GetInt("deaths"));
        Assert.StartsWith("I lost with style on level EARTH - 3.", Post());
    }

    [Theory]
    [InlineData(ShowResult.Finished)]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void RevivesOnlyAfterAFinishedAd(ShowResult result)
    {
        Level().SendMessage("Kill");
        Run(1.5f);
        // Advertisement.result sets the outcome that ShowRewardedAd receives.
        Advertisement.result = result;
        GameObject.Find("ExtraLife").GetComponent<ExtraLife>().ShowRewardedAd();
        Run(0.1f);
        bool ok = result == ShowResult.Finished;
        // Only a Finished ad spawns Hemera at (0, 1.5, 0), raises lives from 3 to 4 and closes
        // EndMenuPanel; Skipped and Failed leave three lives and the panel open.
        Assert.Equal(ok ? new Vector3(0, 1.5f, 0) : null, GameObject.Find("Hemera(Clone)")?.transform.position);
        Assert.Equal(ok ? 4 : 3, Utils.PlayerHudScript.GetLives());
        Assert.Equal(!ok, GameObject.Find("EndMenuPanel") != null);
    }
}
