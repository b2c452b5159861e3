/*
 * Starts a new game, enters the desert by scripted input and checks how each creature there
 * reacts, through state names, animator bools and states, agent stops, sounds, player HP, compass
 * marker counts and the EP display. Helpers find a creature by its object name, steer the player
 * toward a transform with repeated look commands while W is held, and step frames until a
 * condition holds or a time budget runs out. Every test calls ToTheDesert, so each one begins with
 * its own NewGame.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The desert behind the level's signpost: the scorpion ahead, the dromedary ahead-left, the sand
/// walker to the right, the spider rock to the left and the spider nest behind-right. Hits go in
/// where the weapons put them: ShootableObject.hitShootable.
/// </summary>
public class CreatureTests : Game
{
    /// <summary>
    /// Every test begins here: a new game, a turn of -22.5 in look units, one E press and a
    /// one-second wait.
    /// </summary>
    void ToTheDesert()
    {
        NewGame();
        Host.Run("look -22.5 0");
        Host.Run("key E");
        Host.Wait(1);
    }

    /// <summary>
    /// Takes the first component of type T whose GameObject name matches exactly. First throws when
    /// none matches, so a missing or renamed creature fails the test at this call.
    /// </summary>
    static T Creature<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);

    /// <summary>The player turns to the target and walks until it is within the distance.</summary>
    void Approach(Transform target, float within)
    {
        Transform pl = gc.player.transform;
        Host.Run("hold W");
        // W stays held while each pass re-aims. After 300 passes the loop gives up without
        // failing, and the test's own distance checks decide.
        for (int i = 0; i < 300 && Vector3.Distance(pl.position, target.position) > within; i++)
        {
            Vector3 d = target.position - pl.position;
            // The needed yaw is the signed difference between the controller's goal yaw and the
            // bearing to the target, wrapped to -180..180 by DeltaAngle. Dividing by
            // mouseSensitivity turns degrees into look units. Example: goal yaw 350 and a target
            // straight along +x (bearing 90) give a turn of 100, sent as "look 50 0" with a
            // sensitivity of 2.
            float turn = Mathf.DeltaAngle(gc.fps.m_goalAngles.y, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg);
            Host.Run("look " + (turn / gc.fps.mouseSensitivity).ToString(CultureInfo.InvariantCulture) + " 0");
        }
        Host.Run("release W");
    }

    static void Until(System.Func<bool> done, float seconds)
    {
        // Checks the condition before each frame and steps at most seconds / FrameTime frames, for
        // example 750 frames for 15 s at a frame time of 0.02. A timeout returns quietly, so
        // callers assert the state afterwards.
        for (int i = 0; i < seconds / Host.FrameTime && !done(); i++) Host.Frames(1);
    }

    /// <summary>
    /// Counts compass markers whose Image colour equals c exactly. Tests compare counts taken
    /// before and after an event rather than absolute numbers.
    /// </summary>
    int Markers(Color c) => gc.canvas1.Kompass.GetComponentsInChildren<NPCAnzeiger>().Count(m => m.GetComponent<Image>().color == c);

    [Fact]
    public void TheHostileScorpionChasesANearPlayerAndStingsInRange()
    {
        ToTheDesert();
        NPC1 skorpion = Creature<NPC1>("Skorpion");
        Assert.Equal("idle", skorpion.zustand);
        Approach(skorpion.transform, 6);
        bool chased = false;
        // chased latches. The |= inside the parentheses runs every frame before the && is tested,
        // so a chase seen in any frame stays recorded while the loop waits for the attack state. A
        // chase means the agent is heading for the player's exact position.
        Until(() => (chased |= skorpion.zustand == "verfolgung" && skorpion.agent.destination == gc.player.transform.position) && skorpion.zustand == "angriff", 15);
        Assert.True(chased);
        Assert.Equal("angriff", skorpion.zustand);
        // One more frame lets the attack take effect before distance, animator, agent, sound and
        // HP are checked.
        Host.Frames(1);
        Assert.True(Vector3.Distance(skorpion.transform.position, gc.player.transform.position) < skorpion.nearAttackDistance);
        Assert.True(skorpion.anim.GetBool("attack"));
        Assert.True(skorpion.agent.isStopped);
        Assert.True(skorpion.audio.isPlaying);
        Assert.Equal(75f, gc.health.HP);
    }

    [Fact]
    public void AnIdleDromedaryRestsOnceItStopsWandering()
    {
        ToTheDesert();
        NPC1 dromedar = Creature<NPC1>("Dromedar");
        // Waits up to 10 s for wandering to begin and up to 30 s more for the rest pose, then one
        // further second to show the rest pose holds.
        Until(() => dromedar.anim.GetBool("walk"), 10);
        Until(() => dromedar.anim.GetBool("warten"), 30);
        Host.Wait(1);
        Assert.True(dromedar.anim.GetBool("warten"));
        Assert.False(dromedar.anim.GetBool("walk"));
        Assert.True(dromedar.agent.isStopped);
    }

    [Fact]
    public void APeacefulDromedaryHitByThePlayerTurnsHostileAndAtZeroHpDiesGivingEp()
    {
        ToTheDesert();
        NPC1 dromedar = Creature<NPC1>("Dromedar");
        ShootableObject so = dromedar.GetComponent<ShootableObject>();
        // Baseline count of red markers, so hostile creatures already on the compass don't affect
        // the check.
        int hostile = Markers(Color.red);
        so.hitShootable(new Hit(10, gc.player));
        Assert.True(dromedar.feindlich);
        Assert.Equal(hostile + 1, Markers(Color.red));
        // A second hit of 50 brings the total to 60 and must kill it. Two frames let the death run
        // before tag, animator, disabled component, marker removal and the EP display are checked.
        so.hitShootable(new Hit(50, gc.player));
        Host.Frames(2);
        Assert.Equal("DeadNPC", dromedar.tag);
        Assert.True(dromedar.anim.GetBool("died"));
        Assert.False(dromedar.enabled);
        Assert.Equal(hostile, Markers(Color.red));
        Assert.Equal("10 EP", gc.canvas1.ep.text.text);
        Assert.Equal(1, gc.canvas1.ep.canvasGroup.alpha);
    }

    [Fact]
    public void AHitAbovePainLimitHurtsTheScorpionAndItsHurtStateClearsTheFlag()
    {
        ToTheDesert();
        NPC1 skorpion = Creature<NPC1>("Skorpion");
        ShootableObject so = skorpion.GetComponent<ShootableObject>();
        // A hit exactly at PainLimit leaves the animator in Idle, while PainLimit + 5 reaches
        // Hurt. So only damage above the limit counts as pain.
        so.hitShootable(new Hit(skorpion.PainLimit, gc.player));
        Host.Frames(1);
        Assert.Equal("Idle", skorpion.anim.currentState);
        so.hitShootable(new Hit(skorpion.PainLimit + 5, gc.player));
        Assert.True(skorpion.agent.isStopped);
        Host.Frames(1);
        Assert.Equal("Hurt", skorpion.anim.currentState);
        // The hurt bool is already false once Hurt is entered, and the hurt does not kill the
        // scorpion.
        Assert.False(skorpion.anim.GetBool("hurt"));
        Assert.True(skorpion.audio.isPlaying);
        Assert.False(skorpion.dead);
    }

    [Fact]
    public void CreaturesStopBeingHostileOnceThePlayerDies()
    {
        ToTheDesert();
        NPC1 skorpion = Creature<NPC1>("Skorpion");
        Approach(skorpion.transform, 6);
        Until(() => skorpion.zustand == "verfolgung", 2);
        Assert.Equal("verfolgung", skorpion.zustand);
        // 200 damage kills the player. A second later the scorpion must have dropped both its
        // hostility and the chase.
        gc.health.AddDamage(200);
        Host.Wait(1);
        Assert.False(skorpion.feindlich);
        Assert.Equal("idle", skorpion.zustand);
    }

    [Fact]
    public void ASpiderCrawlingOffTheRockFallsAndCrawlsOnAfterLanding()
    {
        ToTheDesert();
        Spider spinne = Creature<Spider>("Felsspinne");
        Rigidbody rb = spinne.GetComponent<Rigidbody>();
        // Allows up to 30 s for the spider to leave the rock. While falling it is a free rigidbody
        // with no parent and is curled up.
        Until(() => spinne.fallen, 30);
        Assert.False(rb.isKinematic);
        Assert.Null(spinne.transform.parent);
        Assert.True(spinne.GetComponent<Animator>().GetBool("Einrollen"));
        Transform boden = Host.Find("/Terrain (1)").transform;
        // Landing shows as being parented to the terrain object. The spider is then kinematic
        // again and uncurled, and a changed position three frames later shows it moving on.
        Until(() => spinne.transform.parent == boden, 20);
        Assert.Equal(boden, spinne.transform.parent);
        Assert.True(rb.isKinematic);
        Assert.False(spinne.GetComponent<Animator>().GetBool("Einrollen"));
        Vector3 p = spinne.transform.position;
        Host.Frames(3);
        Assert.NotEqual(p, spinne.transform.position);
    }

    [Fact]
    public void ShotSpiderDiesAndDropsAsABody()
    {
        ToTheDesert();
        GameObject g = Creature<Spider>("Felsspinne").gameObject;
        // A hit of 10 kills the spider within one frame. Its Spider script is removed, the third
        // child is shown, and the body drops as a non-kinematic, curled rigidbody.
        g.GetComponent<ShootableObject>().hitShootable(new Hit(10, gc.player));
        Host.Frames(1);
        Assert.Null(g.GetComponent<Spider>());
        Assert.True(g.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(g.GetComponent<Rigidbody>().isKinematic);
        Assert.True(g.GetComponent<Animator>().GetBool("Einrollen"));
    }

    [Fact]
    public void TheNestHatchesScaledSpidersThatStartCrawling()
    {
        ToTheDesert();
        // After a second the nest has hatched at least one clone, and the first one found is
        // checked.
        Host.Wait(1);
        Spider spinne = Creature<Spider>("Spinne(Clone)");
        float scale = spinne.transform.localScale.x;
        Assert.InRange(scale, 0.7f, 1.3f);
        // Speed equals the scale, and Offset is 0.2 × scale + 0.5, both to four decimals. For
        // example, a scale of 1.2 gives speed 1.2 and Offset 0.74.
        Assert.Equal(scale, spinne.baseSpeed, 4);
        Assert.Equal(0.2f * scale + 0.5f, spinne.Offset, 4);
        Assert.True(spinne.GetComponent<Animator>().enabled);
        // The spider counts as crawling once it is parented, and the parent must be the terrain
        // within 15 s.
        Until(() => spinne.transform.parent != null, 15);
        Assert.Equal("Terrain (1)", spinne.transform.parent.name);
    }

    [Fact]
    public void TheSandWalkerWarnsAPlayerWithinFiveUnitsAndDiesFromAHit()
    {
        ToTheDesert();
        Sandläufer s = Creature<Sandläufer>("Sandläufer");
        GameObject g = s.gameObject;
        // The back keeps its pose: the first vertebra stays turned by 10 degrees.
        Assert.Equal(10f, g.transform.Find("Wirbel1").localEulerAngles.y, 1);
        // Closes to 2 units and allows 1.5 s for the threat to start. One more frame then lets the
        // animator, the distance keeper and the sound follow.
        Approach(s.transform, 2);
        Until(() => s.drohen, 1.5f);
        Assert.True(s.drohen);
        Host.Frames(1);
        Assert.True(g.GetComponent<Animator>().GetBool("drohen"));
        Assert.False(g.GetComponent<KeepDistByRaycastDelme>().enabled);
        Assert.True(s.audio.isPlaying);

        // A hit of HP + 1 exceeds the remaining health. Assert.False(s) relies on a destroyed
        // UnityEngine.Object comparing as false. The body keeps a Rigidbody, loses its tag and
        // pays 15 EP.
        g.GetComponent<ShootableObject>().hitShootable(new Hit(s.HP + 1, gc.player));
        Host.Frames(1);
        Assert.False(s);
        Assert.Null(g.GetComponent<KeepDistByRaycastDelme>());
        Assert.True(g.GetComponent<Animator>().GetBool("Dead"));
        Assert.NotNull(g.GetComponent<Rigidbody>());
        Assert.Equal("Untagged", g.tag);
        Assert.Equal("15 EP", gc.canvas1.ep.text.text);
    }
}
