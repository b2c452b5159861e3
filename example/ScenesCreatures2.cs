// The host's part: the tomb chamber "Grabkammer" (build index 3), reached with Beam("GrabkammerA").
// Around the spawn point, in reach of the look: the pharaoh ahead, a rat on a shelf ahead right, the
// sleeping robot to the right, its energy coil to the left and the end boss behind. Farther off: a
// scarab rolling its dung ball along its waypoints, a spike pit on the boss's path, the giant snake
// behind its gate and a cyclops head on the left, the fireball pit, and two basilisks far out with the
// salamander's lid.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scenes
{
    public const string Grabkammer = "Grabkammer";

    static void BuildGrabkammer()
    {
        GameController gc = GameController.Instance;
        Go("A", Go("SpawnPoints").transform).transform.position = new Vector3(0, 1, 0);
        Go("Boden").AddComponent<TerrainCollider>();

        GameObject pharao = Handhabbar("Pharao", null, new Vector3(0, 1.7f, 2.2f), 0.6f, "Pharao berühren");
        Pharao ph = pharao.AddComponent<Pharao>();
        ph.anim = pharao.AddComponent<Animator>();
        ph.anim.enabled = false;
        ph.kopfdrehung = GrabKopf(pharao.transform, 0.8f);
        pharao.GetComponent<Aktion>().Action.AddPersistentListener(ph.startMumie);

        GameObject ratte = Handhabbar("Ratte", null, new Vector3(1.5f, 1.7f, 1.5f), 0.4f, "Ratte streicheln");
        Ratte rt = ratte.AddComponent<Ratte>();
        rt.kopfdrehung = GrabKopf(ratte.transform, 0.1f);
        rt.kopfdrehung.enabled = true;
        ratte.AddComponent<ShootableObject>().destroySounds = Clips("Fiepen", 2);
        ratte.GetComponent<Aktion>().Action.AddPersistentListener(rt.playFiepsSound);

        GrabRoboter();
        GrabEndgegner();

        // The scarab rolls its ball (child 5 holds it) around three waypoints.
        GameObject weg = Go("Skarabeusweg");
        Vector3[] punkte = { new Vector3(5, 0, 4), new Vector3(9, 0, 4), new Vector3(9, 0, 8) };
        foreach (Vector3 p in punkte) Go("Punkt", weg.transform).transform.position = p;
        GameObject sk = Go("Skarabeus");
        sk.transform.position = new Vector3(5, 0, 1);
        for (int i = 0; i < 5; i++) Go("Teil" + i, sk.transform);
        Go("Kugelhalter", sk.transform).transform.localPosition = new Vector3(0, 0.3f, 0.6f);
        sk.AddComponent<NavMeshAgent>().speed = 2;
        Skarabeus s = sk.AddComponent<Skarabeus>();
        s.walkCycle = weg;
        s.skarabeus = true;
        s.Mistkugel = Go("Mistkugel").transform;
        s.Mistkugel.position = new Vector3(5, 0.3f, 0);
        sk.AddComponent<MoveLateUpdate>().boneToRotate = s.Mistkugel.gameObject;

        // Spikes that hurt whoever stands in them.
        GameObject stacheln = Go("Stachelgrube");
        stacheln.transform.position = new Vector3(0, 1, 6);
        BoxCollider sz = stacheln.AddComponent<BoxCollider>();
        sz.isTrigger = true;
        sz.size = new Vector3(2, 2, 1.5f);
        stacheln.AddComponent<AddDamageOnTriggerStay>().damagePerSecond = 10;

        // Passing the gate to the left raises the snake; coming back lowers it.
        GameObject tor = Go("Schlangentor");
        tor.transform.position = new Vector3(-6, 1, 0);
        tor.transform.rotation = Quaternion.Euler(0, -90, 0);
        BoxCollider tz = tor.AddComponent<BoxCollider>();
        tz.isTrigger = true;
        tz.size = new Vector3(2, 2, 2);
        PlayerTrigger pt = tor.AddComponent<PlayerTrigger>();
        GameObject schlange = Go("Riesenschlange");
        schlange.transform.position = new Vector3(-10, 0, 0);
        Riesenschlange rs = schlange.AddComponent<Riesenschlange>();
        rs.animator = schlange.AddComponent<Animator>();
        pt.passedZ.AddPersistentListener(rs.start);
        pt.passedZnegativ.AddPersistentListener(rs.end);
        GameObject schlangenkopf = Go("Kopf", schlange.transform);
        schlangenkopf.transform.localPosition = new Vector3(0, 2, 0);
        schlangenkopf.AddComponent<TestSnakeRotLateUpdate>();

        GameObject zyklop = Go("Zyklopenkopf");
        zyklop.transform.position = new Vector3(-4, 3, 6);
        zyklop.transform.rotation = Quaternion.Euler(0, 180, 0);
        Zyklop z = zyklop.AddComponent<Zyklop>();
        z.playerTarget = true;
        z.maxViewAngle = 60;

        // The fire pit: ten seconds of fireballs, then four of rest.
        GameObject grube = Go("Feuergrube");
        grube.transform.position = new Vector3(30, 1, -30);
        FireballGenerator fg = grube.AddComponent<FireballGenerator>();
        fg.spawnTime = 1;
        fg.toSpawn = Engine.MakeAsset(() =>
        {
            GameObject g = Go("Feuerball");
            g.AddComponent<SphereCollider>().radius = 0.3f;
            Fireball f = g.AddComponent<Fireball>();
            f.rb = g.AddComponent<Rigidbody>();
            f.thrust = 500;
            foreach (string n in new[] { "Kern", "Glut", "Flammen", "Funken", "Einschlag" }) Go(n, g.transform);
            // The impact, switched on by a hit, burns whoever stands within 1.5 units.
            GameObject einschlag = g.transform.GetChild(4).gameObject;
            einschlag.layer = 2;
            SphereCollider ez = einschlag.AddComponent<SphereCollider>();
            ez.isTrigger = true;
            ez.radius = 1.5f;
            einschlag.AddComponent<SchlagSchaden>().rootObjekt = g;
            einschlag.SetActive(false);
            return g;
        });

        // The basilisks: the frilled one drops its exhaust when it dies, the salamander sinks into
        // its hole and the lid closes over it.
        NPC1 basilisk = GrabBasilisk("Basilisk", new Vector3(-40, 0, -40));
        Basilisk b = basilisk.gameObject.AddComponent<Basilisk>();
        b.skinnedMeshRenderer = basilisk.transform.GetChild(0).gameObject.AddComponent<SkinnedMeshRenderer>();
        b.Auspuff = basilisk.transform.GetChild(2).gameObject;
        Go("Rauch", b.Auspuff.transform).AddComponent<ParticleSystem>();
        basilisk.Dead.AddPersistentListener(b.dead);
        NPC1 salamander = GrabBasilisk("Salamander", new Vector3(-45, 0, -36));
        SalamanderBasilisk sb = salamander.gameObject.AddComponent<SalamanderBasilisk>();
        sb.randomSmoothRotation = salamander.transform.GetChild(0).gameObject.AddComponent<RandomSmoothRotation>();
        sb.randomSmoothRotation.enabled = false;
        sb.kopfdrehung = GrabKopf(salamander.transform, 0.5f);
        sb.kopfdrehung.enabled = true;
        GameObject deckel = Go("Deckel");
        deckel.transform.position = new Vector3(-45, 0, -34);
        DeckelBasilisk db = deckel.AddComponent<DeckelBasilisk>();
        db.Quietsch = BlankClip("Quietschen");
        db.metallknall = BlankClip("Metallknall");
        salamander.Dead.AddPersistentListener(sb.BasiliskTot);
        salamander.Dead.AddPersistentListener(db.Close);
    }

    /// <summary>A head above its body that turns to the player when enabled.</summary>
    static Kopfdrehung GrabKopf(Transform body, float height)
    {
        GameObject k = Go("Kopf", body);
        k.transform.localPosition = new Vector3(0, height, 0);
        Kopfdrehung kd = k.AddComponent<Kopfdrehung>();
        kd.enabled = false;
        return kd;
    }

    /// <summary>The robot asleep to the right, facing the player; the coil to the left powers it.</summary>
    static void GrabRoboter()
    {
        GameObject g = Go("Roboter");
        g.tag = "actionable";
        g.transform.position = new Vector3(2.4f, 0, 0);
        g.transform.rotation = Quaternion.Euler(0, -90, 0);
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1.2f, 0);
        box.size = new Vector3(1, 2.4f, 1);
        Roboter r = g.AddComponent<Roboter>();
        r.aktion = g.AddComponent<Aktion>();
        r.aktion.hinweistext = "Roboter aktivieren";
        r.aktion.Action.AddPersistentListener(r.ToggleRob);
        r.audio = g.AddComponent<AudioSource>();
        r.audio.clip = r.walk = BlankClip("Stampfen");
        r.activated = BlankClip("Anlaufen");
        r.hieb = Clips("Hieb", 2);
        r.agent = g.AddComponent<NavMeshAgent>();
        r.agent.speed = 1.5f;
        r.agent.stoppingDistance = 1.5f;
        r.agent.enabled = false;
        r.farAttackRange = new Vector2(4, 12);

        // The controller: each bool leads to its state, and the states clear their bools; the
        // strike's bool is cleared when its state is left.
        r.anim = g.AddComponent<Animator>();
        string[] bools = { "erwachen", "Idle", "walk", "hieb", "schiessen" }, states = { "Erwachen", "Idle", "Walk", "Hieb", "Schiessen" };
        for (int i = 0; i < bools.Length; i++) r.anim.AddTransition(bools[i], states[i]);
        foreach (int i in new[] { 0, 1, 4 }) r.anim.AddBehaviour<SetBoolStartState>(states[i]).boolName = bools[i];
        r.anim.AddBehaviour<SetBoolEndState>("Hieb").boolName = "hieb";

        GameObject augen = Go("Augen", g.transform);
        augen.transform.localPosition = new Vector3(0, 2.2f, 0.4f);
        Light auge = augen.AddComponent<Light>();
        auge.enabled = false;
        r.lights = new[] { auge };
        GameObject brust = Go("Brustlicht", g.transform);
        brust.AddComponent<Light>().intensity = 0;
        LightSoftOn lso = brust.AddComponent<LightSoftOn>();
        lso.zielhelligkeit = 2;
        r.softLights = new[] { lso };
        GameObject antenne = Go("Antenne", g.transform);
        r.rotateXYZ = antenne.AddComponent<RotateXYZ>();
        r.rotateXYZ.Yspeed = 180;
        r.rotateXYZ.enabled = false;
        r.skinnedMeshRend = Go("Koerper", g.transform).AddComponent<SkinnedMeshRenderer>();
        Material[] mats = new Material[8];
        for (int i = 0; i < 8; i++) mats[i] = new Material((Shader)null) { name = "Roboter" + i };
        r.skinnedMeshRend.materials = mats;

        // The crusher it fires, waiting in its arm; the fist, switched on by the first strike.
        GameObject wc = Go("wallCrusher", g.transform);
        wc.transform.localPosition = new Vector3(0.5f, 1.7f, 0.7f);
        wc.AddComponent<WallCruisher>();
        wc.SetActive(false);
        r.wallCrusher = wc;
        GameObject faust = Go("Faust", g.transform);
        faust.transform.localPosition = new Vector3(0, 1, 1.5f);
        BoxCollider fz = faust.AddComponent<BoxCollider>();
        fz.isTrigger = true;
        fz.size = new Vector3(1, 2, 1.5f);
        faust.AddComponent<SchlagSchaden>();
        faust.SetActive(false);
        r.hiebStart.AddPersistentListener(() => faust.SetActive(true));

        GameObject spule = Handhabbar("Energiespule", null, new Vector3(-2.2f, 1.7f, 0), 0.6f, "Energiespule einschalten");
        Energiespule es = spule.AddComponent<Energiespule>();
        spule.AddComponent<MeshRenderer>().materials = new[] { new Material((Shader)null), new Material((Shader)null) };
        es.aktivMaterial = new Material((Shader)null) { name = "Spule aktiv" };
        Go("Licht", spule.transform).AddComponent<Light>().enabled = false;
        Aktion ak = spule.GetComponent<Aktion>();
        ak.Action.AddPersistentListener(es.aktivieren);
        ak.Action.AddPersistentListener(r.setEnergiePresent);
    }

    /// <summary>The masked boss behind the spawn point; woken, it walks a square through the spike pit.</summary>
    static void GrabEndgegner()
    {
        GameObject pfad = Go("Endgegnerpfad");
        foreach (Vector3 p in new[] { new Vector3(0, 0, 8), new Vector3(-6, 0, 8), new Vector3(-6, 0, -6), new Vector3(0, 0, -6) })
            Go("Punkt", pfad.transform).transform.position = p;
        GameObject g = Go("Endgegner");
        g.tag = "actionable";
        g.transform.position = new Vector3(0, 0, -2.6f);
        SphereCollider sc = g.AddComponent<SphereCollider>();
        sc.center = new Vector3(0, 1.7f, 0);
        sc.radius = 0.6f;
        Aktion ak = g.AddComponent<Aktion>();
        ak.hinweistext = "Maske berühren";
        g.AddComponent<AudioSource>().clip = BlankClip("Wendigo");
        g.AddComponent<NavMeshAgent>().speed = 3;
        Skarabeus1 s1 = g.AddComponent<Skarabeus1>();
        s1.walkCycle = pfad;
        s1.enabled = false;
        Endgegner e = g.AddComponent<Endgegner>();
        e.nearAttackDist = 2;
        e.anim = g.AddComponent<Animator>();
        e.kopfdrehung = GrabKopf(g.transform, 1.7f);
        e.wendigoSounds = Clips("Wendigo", 3);
        e.particle = Go("Nebel", g.transform).AddComponent<ParticleSystem>();
        e.disableLight = Go("Schattenlicht", g.transform);
        e.disableLight.AddComponent<Light>();
        Light[] lights = new Light[2];
        for (int i = 0; i < 2; i++)
        {
            lights[i] = Go("Fackel" + i, g.transform).AddComponent<Light>();
            lights[i].enabled = false;
        }
        e.lights = lights;
        ak.Action.AddPersistentListener(e.Erwachen);
        // Its claws' damage zone, which rays pass through, armed when it wakes.
        GameObject klauen = Schlagzone("Klauen", g.transform, new Vector3(0, 1, 1.2f), new Vector3(1, 2, 1.6f), g);
        klauen.SetActive(false);
        ak.Action.AddPersistentListener(() => klauen.SetActive(true));
    }

    /// <summary>A hostile basilisk (an NPC1): body, dust, exhaust and its state text as children 0..3.</summary>
    static NPC1 GrabBasilisk(string name, Vector3 pos)
    {
        NPC1 n = Kreatur(name, pos, true, 40);
        GameObject g = n.gameObject;
        g.GetComponent<BoxCollider>().size = new Vector3(1, 0.8f, 2);
        n.runSpeed = 3;
        n.agent.stoppingDistance = 1.5f;
        // Its attack and hurt states; attacking clears its bool on entry.
        n.anim.AddTransition("attack", "Attack");
        n.anim.AddBehaviour<BasiliskSetAttackFalse>("Attack");
        n.anim.AddTransition("hurt", "Hurt");
        n.anim.AddBehaviour<BasiliskHurt>("Hurt");
        GameObject auspuff = Go("Auspuff", g.transform);
        auspuff.transform.localPosition = new Vector3(0, 0.6f, -0.8f);
        auspuff.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.6f);
        Go("Status", g.transform).AddComponent<TextMesh>();
        return n;
    }
}

public static partial class Scenes
{
    /// <summary>A signpost beside the level's spawn point (ahead to the right) leads to the tomb chamber.</summary>
    static void GrabWegweiser()
    {
        Handhabbar("Grabweiser", null, new Vector3(1.4f, 1.6f, 1.4f), 0.4f, "Zur Grabkammer")
            .GetComponent<Aktion>().Action.AddPersistentListener(() => GameController.Instance.load.Beam(Grabkammer + "A"));
    }
}
