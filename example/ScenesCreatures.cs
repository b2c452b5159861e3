// The host's part: the creatures. A signpost behind the level's spawn point leads to a plain desert
// scene where the creatures live on their own: a hostile scorpion and a peaceful dromedary, a sand
// walker with its bone rig, a spider on a rock and a spider nest, a crawler far out, a larva circling
// over a dune, worms spread over the ground and one more spawned ahead of a player who walks off,
// and a carcass.
using UnityEngine;
using UnityEngine.AI;

public static partial class Scenes
{
    public const string Desert = "Wüste";
    static readonly Vector3 Lager = new Vector3(-40, 0, -40);

    static void BuildCreatures(GameController gc)
    {
        Engine.RegisterScene(Desert, 5, BuildDesert);
        Transform inhalt = gc.Singletons.transform.GetChild(0).Find("Inhalt");
        GameObject weg = Handhabbar("Wuestenweiser", inhalt, new Vector3(-1.4f, 1.6f, 1.4f), 0.6f, "Zur Wüste");
        weg.GetComponent<Aktion>().Action.AddPersistentListener(() => gc.load.Beam(Desert + "A"));
    }

    static void BuildDesert()
    {
        GameObject wurm = Engine.MakeAsset(() =>
        {
            GameObject g = Kreatur("Wurm", Vector3.zero, false, 20).gameObject;
            g.AddComponent<Animation>().clip = new AnimationClip { name = "Take 001" };
            g.AddComponent<ShowAnimatorState>();
            return g;
        });
        GameObject boden = Go("Terrain (1)");
        boden.AddComponent<TerrainCollider>();
        InstantiateObjects io = boden.AddComponent<InstantiateObjects>();
        io.toSpawn = new[] { wurm };
        io.Anzahl = 3;
        Go("A", Go("SpawnPoints").transform).transform.position = Lager + Vector3.up;
        GameObject loch = Go("Wurmloch");
        loch.transform.position = Lager + new Vector3(0, 0, 30);
        loch.AddComponent<SpawnNPC>().toSpawn = new[] { wurm };

        // The scorpion's hurt state clears its own flag.
        NPC1 skorpion = Kreatur("Skorpion", Lager + new Vector3(0, 0, 12), true, 60);
        skorpion.anim.AddBehaviour<scorpHurt>("Hurt");
        skorpion.anim.AddTransition("Idle", "hurt", true, "Hurt");
        skorpion.anim.AddTransition("Hurt", "hurt", false, "Idle");
        Kreatur("Dromedar", Lager + new Vector3(-8, 0, 12), false, 30);
        Sandlaeufer(Lager + new Vector3(10, 0.2f, 2));

        // A spider at the edge of a rock, and a nest whose spiders start crawling a moment after they hatch.
        GameObject fels = Go("Felsen");
        fels.transform.position = Lager + new Vector3(-6, 0.75f, 2);
        fels.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 2);
        Spinne("Felsspinne").transform.position = Lager + new Vector3(-6, 1.7f, 2.7f);
        GameObject nest = Go("Spinnennest");
        nest.transform.position = Lager + new Vector3(8, 0.2f, -8);
        SpawnSpiders ss = nest.AddComponent<SpawnSpiders>();
        ss.toSpawn = Engine.MakeAsset(() =>
        {
            GameObject g = Spinne("Spinne");
            g.GetComponent<Animator>().enabled = false;
            g.GetComponent<Spider>().enabled = false;
            return g;
        });
        ss.spawnPoint = new[] { Go("Ausgang0", nest.transform).transform, Go("Ausgang1", nest.transform).transform };
        ss.spawnPoint[1].localPosition = new Vector3(1, 0, 1);
        ss.spidermaterials = new[] { new Material((Shader)null) { name = "Spinne hell" } };

        GameObject beast = Go("Kriecher");
        beast.transform.position = new Vector3(60, 0.2f, 70);
        beast.AddComponent<Animator>();
        beast.AddComponent<Beast>();

        // The larva circles (4.3 units round) over a dune and keeps to its surface.
        GameObject larve = Go("Larve");
        larve.transform.position = Lager + new Vector3(-12, 0.05f, -10);
        LarveDelme ld = larve.AddComponent<LarveDelme>();
        ld.audio = larve.AddComponent<AudioSource>();
        ld.audio.clip = ld.kreisch = BlankClip("Kreischen");
        larve.AddComponent<SchlangenUntergrundAnpassung>();
        GameObject duene = Go("Düne");
        duene.transform.position = Lager + new Vector3(-3.4f, -8, -10);
        duene.AddComponent<SphereCollider>().radius = 9;

        GameObject kadaver = Go("Kadaver");
        kadaver.transform.position = Lager + new Vector3(4, 0, -6);
        Go("Panzer", Go("Rumpf", kadaver.transform).transform);
        kadaver.AddComponent<changeTagAllChilds>();
    }

    /// <summary>An NPC1 creature on the ground at pos: agent, animator, voice, body, dust, a shootable box and, if hostile, a damage zone.</summary>
    static NPC1 Kreatur(string name, Vector3 pos, bool feindlich, float tp)
    {
        GameObject g = Go(name);
        g.layer = 18;
        g.transform.position = pos;
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0.4f, 0);
        box.size = new Vector3(1, 0.8f, 1.6f);
        NPC1 n = g.AddComponent<NPC1>();
        n.NPCname = name;
        n.feindlich = feindlich;
        n.TP = tp;
        n.walkSpeed = 1;
        n.runSpeed = 4;
        n.Wahrnehmung = 8;
        n.nearAttackDistance = 2.5f;
        n.agent = g.AddComponent<NavMeshAgent>();
        n.agent.stoppingDistance = 0.4f;
        n.anim = g.AddComponent<Animator>();
        n.audio = g.AddComponent<AudioSource>();
        n.clips = Clips(name, 5);
        n.bodyRot2Ugr = Go("Koerper", g.transform).AddComponent<getUndergroundInfo>();
        n.staub = Go("Staub", g.transform).AddComponent<ParticleSystem>();
        ShootableObject so = g.AddComponent<ShootableObject>();
        so.Bottle = false;
        so.NPC = true;
        so.npc1 = n;
        // A hostile one strikes with a damage zone ahead of its body, which rays pass through.
        if (!feindlich) return n;
        Schlagzone("Schlagzone", n.bodyRot2Ugr.transform, new Vector3(0, 0.4f, 1.6f), new Vector3(1, 0.8f, 1.6f), g);
        return n;
    }

    /// <summary>A creature's damage zone (SchlagSchaden for root) on the layer rays ignore.</summary>
    static GameObject Schlagzone(string name, Transform parent, Vector3 center, Vector3 size, GameObject root)
    {
        GameObject zone = Go(name, parent);
        zone.layer = 2;
        BoxCollider bc = zone.AddComponent<BoxCollider>();
        bc.isTrigger = true;
        bc.center = center;
        bc.size = size;
        zone.AddComponent<SchlagSchaden>().rootObjekt = root;
        return zone;
    }

    /// <summary>
    /// A spider: its capsule holds the start of its ground ray (so the ray misses the spider) and reaches
    /// 0.45 below it (so the ray under a landed spider finds the ground); children body, legs and the
    /// splash it shows when shot.
    /// </summary>
    static GameObject Spinne(string name)
    {
        GameObject g = Go(name);
        g.layer = 18;
        CapsuleCollider cc = g.AddComponent<CapsuleCollider>();
        cc.center = new Vector3(0, 0.2f, 0);
        cc.height = 1.3f;
        cc.radius = 0.25f;
        g.AddComponent<Rigidbody>().isKinematic = true;
        g.AddComponent<Animator>();
        Go("Koerper", g.transform).AddComponent<SkinnedMeshRenderer>();
        Go("Beine", g.transform);
        GameObject spritzer = Go("Spritzer", g.transform);
        spritzer.AddComponent<ParticleSystem>();
        spritzer.SetActive(false);
        ShootableObject so = g.AddComponent<ShootableObject>();
        so.Bottle = false;
        so.Spider = true;
        so.destroySounds = Clips("Knacken", 2);
        g.AddComponent<Spider>();
        return g;
    }

    /// <summary>
    /// The sand walker: three back bones bent by the feeler's ground ray, a left leg, a right leg and a
    /// tail each kept off the ground by one of the experimental bone scripts, leg spheres for its body
    /// once dead, and a shootable box whose hits reach AddDamage.
    /// </summary>
    static void Sandlaeufer(Vector3 pos)
    {
        GameObject g = Go("Sandläufer");
        g.layer = 18;
        g.tag = "actionable";
        g.transform.position = pos;
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0.225f, 0);
        box.size = new Vector3(0.8f, 0.75f, 1.2f);
        g.AddComponent<Animator>();
        g.AddComponent<Aktion>().hinweistext = "Sandläufer";

        Transform w1 = Go("Wirbel1", g.transform).transform, w2 = Go("Wirbel2", w1).transform, w3 = Go("Wirbel3", w2).transform;
        w1.localRotation = Quaternion.Euler(0, 10, 0);
        Transform fuehler = Go("Fuehler", w3).transform;
        fuehler.localPosition = new Vector3(0, 0.1f, 0.5f);
        fuehler.localRotation = Quaternion.Euler(-90, 0, 0);
        KeepDistByRaycastDelme rücken = g.AddComponent<KeepDistByRaycastDelme>();
        rücken.kd = new[] { new KeepDistByRaycastDelme.KDR { firstBone = w1, secondBone = w2, thirdBone = w3 } };
        rücken.RayBone = fuehler;
        rücken.rotSpeed = new Vector3(-50, 0, 0);

        Transform[] links = Bein("L", g.transform), rechts = Bein("R", g.transform);
        KeepDistByRaycast kl = links[0].gameObject.AddComponent<KeepDistByRaycast>();
        kl.kd = new[] { new KeepDistByRaycast.KDR(0.05f, 0.3f) { firstBone = links[0], secondBone = links[1], rayBone = links[2], speed = new Vector3(0, 0, 50) } };
        KeepDistByRaycast1 kr = rechts[0].gameObject.AddComponent<KeepDistByRaycast1>();
        kr.kd = new[] { new KeepDistByRaycast1.KDR { firstBone = rechts[0], secondBone = rechts[1], thirdBone = rechts[2] } };
        kr.RayBone = rechts[2];
        kr.rotSpeed = new Vector3(0, 2, 0);
        GameObject schwanz = Go("Schwanz", g.transform);
        schwanz.transform.localPosition = new Vector3(0, 0.1f, -0.8f);
        KeepDistByRaycastHard kh = schwanz.AddComponent<KeepDistByRaycastHard>();
        kh.rootBone = schwanz.transform;
        kh.speed = 20;
        kh.maxLowRot = 30;
        kh.bla = -1;

        Sandläufer s = g.AddComponent<Sandläufer>();
        s.audio = g.AddComponent<AudioSource>();
        s.WarnSounds = Clips("Warnen", 2);
        s.HurtSounds = Clips("Zischen", 2);
        s.DieSounds = Clips("Sterben", 1);
        s.sc = new[] { links[2].GetComponent<SphereCollider>(), rechts[2].GetComponent<SphereCollider>() };
        ShootableObject so = g.AddComponent<ShootableObject>();
        so.Bottle = false;
        so.shootDamage.AddPersistentListener(s.AddDamage);
    }

    /// <summary>Hip, knee and foot; the foot has a sphere that is off while the walker lives.</summary>
    static Transform[] Bein(string seite, Transform body)
    {
        Transform hüfte = Go("Bein" + seite, body).transform, knie = Go("Knie" + seite, hüfte).transform, fuss = Go("Fuss" + seite, knie).transform;
        hüfte.localPosition = new Vector3(seite == "L" ? -0.5f : 0.5f, 0, 0);
        fuss.localPosition = new Vector3(0, -0.1f, 0);
        SphereCollider kugel = fuss.gameObject.AddComponent<SphereCollider>();
        kugel.radius = 0.1f;
        kugel.enabled = false;
        return new[] { hüfte, knie, fuss };
    }
}
