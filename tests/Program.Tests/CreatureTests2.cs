/*
 * Starts new games in the tomb chamber and checks its creatures and traps through scripted turns,
 * key presses, timed walks and frame stepping. The checks cover the scarab's waypoint order, the
 * pharaoh's and the boss's wake sequences, the robot's power and firing, the cyclops head, the
 * fireball generator's phases and the basilisk's attack state. Helpers read a hint's text from its
 * first child, find the single instance of a type, count red markers among the compass's direct
 * children and step frames until the player's HP reaches zero.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>The tomb chamber: pharaoh ahead, robot right, its coil left, the boss behind; the rest farther off.</summary>
public class CreatureTests2 : Game
{
    /// <summary>
    /// Only the fireball test passes false, because it counts fireballs from the first frames.
    /// </summary>
    void NewGameInTheTomb(bool wait = true)
    {
        NewGame();
        Host.Run("look 22.5 0");
        Host.Run("key E");
        if (wait) Host.Wait(1);
    }

    void Walk(string key, float seconds)
    {
        Host.Run("hold " + key);
        Host.Wait(seconds);
        Host.Run("release " + key);
    }

    static string Text(hinweis1 h) => h.transform.GetChild(0).GetComponent<Text>().text;
    T One<T>() where T : Object => Object.FindObjectOfType<T>();
    /// <summary>
    /// Counts the compass's direct children whose Image is pure red. Enumerating the transform also
    /// includes inactive children, unlike GetComponentsInChildren.
    /// </summary>
    int HostileMarkers() => gc.canvas1.Kompass.transform.Cast<Transform>().Count(t => t.GetComponent<Image>().color == Color.red);

    void DieInTheSpikes()
    {
        // Steps up to 600 frames until HP is no longer above zero, then requires exactly 0, so HP
        // must not end below zero.
        for (int i = 0; i < 600 && gc.health.HP > 0; i++) Host.Frames(1);
        Assert.Equal(0f, gc.health.HP);
    }

    [Fact]
    public void TheScarabWalksItsWaypointsInOrder()
    {
        NewGameInTheTomb();
        Skarabeus sk = One<Skarabeus>();
        Transform[] ziele = Host.Find("/Skarabeusweg").transform.Cast<Transform>().ToArray();
        // folge starts with the current target and gains an entry each time zielIndex changes. At
        // each change the scarab must be within erreichtBei of the waypoint it just left.
        List<int> folge = new List<int> { sk.zielIndex };
        for (int i = 0; i < 900 && folge.Count < 5; i++)
        {
            Host.Frames(1);
            if (sk.zielIndex == folge.Last()) continue;
            Assert.True(Vector3.Distance(sk.transform.position, ziele[folge.Last()].position) < sk.erreichtBei);
            folge.Add(sk.zielIndex);
        }
        // Five entries must be recorded within 900 frames. The sequence 0, 1, 2, 0, 1 means the
        // scarab returns to the first waypoint after the third.
        Assert.Equal(new[] { 0, 1, 2, 0, 1 }, folge);
    }

    [Fact]
    public void ThePharaohWakesAndGivesEP()
    {
        NewGameInTheTomb();
        GameObject pharao = Host.Find("/Pharao");
        Kopfdrehung kopf = pharao.GetComponentInChildren<Kopfdrehung>(true);
        Assert.Equal("E) Pharao berühren", Text(gc.hinweis));
        // One E press wakes the pharaoh and pays 110 EP at once. The head-turn script stays off at
        // 29.5 s and must be on, with the Pharao script removed, half a second later.
        Host.Run("key E");
        Assert.True(pharao.GetComponent<Animator>().enabled);
        Assert.Equal("Untagged", pharao.tag);
        Assert.Equal("110 EP", gc.canvas1.ep.text.text);
        Host.Wait(29.5f);
        Assert.False(kopf.enabled);
        Assert.Equal(110f, gc.canvas1.ep.slider.value);
        Host.Wait(0.5f);
        Assert.True(kopf.enabled);
        Assert.Null(pharao.GetComponent<Pharao>());
    }

    [Fact]
    public void TheBossWakesTurnsHostileAndStopsWhenThePlayerDies()
    {
        NewGameInTheTomb();
        Endgegner boss = One<Endgegner>();
        NavMeshAgent agent = boss.GetComponent<NavMeshAgent>();
        int hostile = HostileMarkers();
        // Turns to the mask. Touching it starts the unmasking, removes the interaction component
        // and clears the tag.
        Host.Run("look 90 0");
        Assert.Equal("E) Maske berühren", Text(gc.hinweis));
        Host.Run("key E");
        Assert.True(boss.anim.GetBool("Entlarve"));
        Assert.Null(boss.GetComponent<Aktion>());
        Assert.Equal("Untagged", boss.tag);
        // Walking and all lights start between 5.5 and 6 s after the touch. By then the shadow
        // light is gone and one red marker has been added.
        Host.Wait(5.5f);
        Assert.False(boss.anim.GetBool("Walk"));
        Assert.False(boss.lights[0].enabled);
        Host.Wait(0.5f);
        Assert.True(boss.anim.GetBool("Walk"));
        Assert.True(boss.lights.All(l => l.enabled));
        Assert.Null(Host.Find("/Endgegner/Schattenlicht"));
        Assert.Equal(hostile + 1, HostileMarkers());

        // Into the spike pit ahead; the boss, walking its path, comes up and attacks.
        Host.Run("look 90 0");
        Walk("W", 1.5f);
        float hp = gc.health.HP, hieb = 0;
        // hieb keeps the largest HP loss seen in any single frame while waiting up to 240 frames
        // for the attack. One blow must account for 25 to 26 of it.
        for (int i = 0; i < 240 && !boss.anim.GetBool("Attack"); i++) { Host.Frames(1); hieb = Mathf.Max(hieb, hp - gc.health.HP); hp = gc.health.HP; }
        Assert.True(boss.anim.GetBool("Attack"));
        Assert.InRange(hieb, 25, 26);
        Assert.True(agent.isStopped);
        Assert.True(Vector3.Distance(boss.transform.position, gc.player.transform.position) < boss.nearAttackDist);
        // However long it attacks, it turns to the player by a sixth of the way a frame.
        Host.Wait(1.5f);
        Assert.True(boss.anim.GetBool("Attack"));
        // The boss is forced to face weg, which is 90 degrees off the flat direction to the
        // player. One frame must then turn it a sixth of that gap, 15 degrees, which the 10 to 20
        // range checks.
        Vector3 weg = Quaternion.Euler(0, 90, 0) * (gc.player.transform.position - boss.transform.position);
        weg.y = 0;
        boss.transform.rotation = Quaternion.LookRotation(weg);
        Host.Frames(1);
        Assert.InRange(Vector3.Angle(weg, boss.transform.forward), 10, 20);
        // Once the player is dead, the boss drops its attack and its agent moves again.
        DieInTheSpikes();
        Assert.False(boss.anim.GetBool("Attack"));
        Assert.False(agent.isStopped);
    }

    [Fact]
    public void TheRobotWakesOnlyWhenPoweredAndFiresACrusherThatReachesItsTarget()
    {
        NewGameInTheTomb();
        Roboter rob = One<Roboter>();
        Host.Run("look 45 0");
        Assert.Equal("E) Roboter aktivieren", Text(gc.hinweis));
        Host.Run("key E");
        // Without energy the hint says so and nothing wakes: the rotation script stays off and the
        // animator stays Idle.
        Assert.Equal("Roboter ohne Energie", Text(gc.hinweis1));
        Assert.False(rob.rotateXYZ.enabled);
        Assert.Equal("Idle", rob.anim.currentState);

        // The next turn and E press switch on the coil's light. The turn and E press after that
        // wake the robot.
        Host.Run("look 90 0");
        Host.Run("key E");
        Assert.True(Host.Find("/Energiespule/Licht").GetComponent<Light>().enabled);
        Host.Run("look 90 0");
        Host.Run("key E");
        Assert.True(rob.rotateXYZ.enabled);
        Assert.True(rob.lights[0].enabled);
        // Waking also enables the emission keyword on material index 7 and changes the action text
        // to deactivation.
        Assert.True(rob.skinnedMeshRend.materials[7].IsKeywordEnabled("_EMISSION"));
        Assert.Equal("Roboter deaktivieren", rob.aktion.hinweistext);
        // The wake state clears its bool on entry (SetBoolStartState).
        Assert.Equal("Erwachen", rob.anim.currentState);
        Assert.False(rob.anim.GetBool("erwachen"));

        // Backing off to mid range: once walking, it faces the player and fires.
        Walk("S", 1.2f);
        // After backing off for 1.2 s, the first soft light is at intensity 2.
        Assert.Equal(2f, rob.softLights[0].GetComponent<Light>().intensity);
        GameObject crusher = null;
        // An object named wallCrusher must appear at the scene root within 240 frames, with the
        // robot walking.
        for (int i = 0; i < 240 && !crusher; i++) { Host.Frames(1); crusher = Host.Find("/wallCrusher"); }
        Assert.NotNull(crusher);
        Assert.True(rob.anim.GetBool("walk"));
        Transform ziel = Camera.main.transform;
        float nah = float.MaxValue;
        // Records the crusher's nearest approach to the main camera over up to 60 frames. It must
        // then be gone and must have come within 0.8.
        for (int i = 0; i < 60 && crusher; i++)
        {
            nah = Mathf.Min(nah, Vector3.Distance(crusher.transform.position, ziel.position));
            Host.Frames(1);
        }
        Assert.False(crusher);
        Assert.True(nah < 0.8f);

        // Leaving the tomb removes the awake robot; the player's later death no longer reaches it.
        gc.load.Beam(Scenes.Level + "A");
        Host.Wait(1);
        Assert.False(rob);
        gc.health.AddDamage(200);
        Host.Frames(1);
        Assert.True(rob.rotateXYZ.enabled);
    }

    [Fact]
    public void APoweredRobotAsleepStaysAsleepWhenThePlayerDies()
    {
        NewGameInTheTomb();
        Roboter rob = One<Roboter>();
        Host.Run("look -45 0");
        Host.Run("key E");
        Host.Run("look 45 0");
        // Walks forward for 1.5 s and waits for death. The robot must still be asleep, with
        // rotation off, first light off and the Idle state.
        Walk("W", 1.5f);
        DieInTheSpikes();
        Assert.False(rob.rotateXYZ.enabled);
        Assert.False(rob.lights[0].enabled);
        Assert.Equal("Idle", rob.anim.currentState);
    }

    [Fact]
    public void TheCyclopsHeadKeepsItsFacingWhenThePlayerLeavesItsView()
    {
        NewGameInTheTomb();
        Zyklop z = One<Zyklop>();
        // Absolute yaw in degrees, around the up axis, between the direction to the target and the
        // head's forward.
        float Winkel() => Mathf.Abs(Vector3.SignedAngle(z.target.position - z.transform.position, z.transform.forward, Vector3.up));
        Host.Run("look 30 0");
        Host.Run("hold W");
        // Walks for up to 150 frames until the target lies more than 5 degrees past maxViewAngle.
        // One frame later the head's yaw must be 180 to one decimal.
        for (int i = 0; i < 150 && Winkel() < z.maxViewAngle + 5; i++) Host.Frames(1);
        Host.Run("release W");
        Host.Frames(1);
        Assert.True(Winkel() > z.maxViewAngle);
        Assert.Equal(180f, z.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void TheGeneratorSpawnsFireballsInItsActivePhaseOnly()
    {
        NewGameInTheTomb(false);
        HashSet<Fireball> gesehen = new HashSet<Fireball>();
        List<float> zeiten = new List<float>();
        Fireball erster = null;
        // Runs 30 * 17 = 510 frames. The HashSet skips fireballs already seen, each new one's
        // first-seen time is kept, and the first one becomes erster.
        for (int i = 0; i < 30 * 17; i++)
        {
            Host.Frames(1);
            foreach (Fireball f in Object.FindObjectsOfType<Fireball>())
                if (gesehen.Add(f)) { zeiten.Add(Time.time); erster ??= f; }
            // Between 4.5 and 5 s after the first spawn, that fireball's fifth child must be
            // active.
            if (erster && Time.time - zeiten[0] > 4.5f && Time.time - zeiten[0] < 5) Assert.True(erster.transform.GetChild(4).gameObject.activeSelf);
        }
        float[] ab = zeiten.Select(t => t - zeiten[0]).ToArray();
        // Measured from the first spawn: exactly 10 fireballs before 9.5 s, none from 9.5 to 13.9
        // s, and one to three after that. The first fireball must be gone by the end.
        Assert.Equal(10, ab.Count(t => t < 9.5f));
        Assert.Equal(0, ab.Count(t => t >= 9.5f && t < 13.9f));
        Assert.InRange(ab.Count(t => t >= 13.9f), 1, 3);
        Assert.False(erster);
    }

    [Fact]
    public void TheBasiliskClearsItsAttackOnEnteringTheAttackState()
    {
        NewGameInTheTomb();
        NPC1 basilisk = Object.FindObjectsOfType<NPC1>().First(n => n.name == "Basilisk");
        Host.Run("hold LeftShift");
        // Runs up to 40 half-second rounds, 20 s in all, with LeftShift held. Each round turns
        // half the signed angle toward the basilisk and holds W only while it is more than 2 units
        // away.
        for (int i = 0; i < 40 && basilisk.anim.currentState != "Attack"; i++)
        {
            Vector3 zu = basilisk.transform.position - gc.player.transform.position;
            zu.y = 0;
            Host.Run("look " + (Vector3.SignedAngle(gc.player.transform.forward, zu, Vector3.up) / 2).ToString(System.Globalization.CultureInfo.InvariantCulture) + " 0");
            Host.Run(zu.magnitude > 2 ? "hold W" : "release W");
            Host.Wait(0.5f);
        }
        Assert.Equal("Attack", basilisk.anim.currentState);
        Assert.Equal("angriff", basilisk.zustand);
        // Once the Attack state is entered, the attack bool is already cleared.
        Assert.False(basilisk.anim.GetBool("attack"));
    }
}
