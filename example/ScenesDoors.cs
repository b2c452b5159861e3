// The host's part: doors, levers, movers, the flying bridge, lights, day and weather in the outdoor
// level, wired as the scene would wire them. West of the spawn point lies a yard (20 m) with doors,
// levers, a torch and a key around it, and the bridge beyond (29 m); east lies the crypt entrance.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Creates the object with Go and then sets its world position, so a parent never shifts the
    /// given coordinates. Callers can nest an object and still place it in level space.
    /// </summary>
    static GameObject At(string name, float x, float y, float z, Transform parent = null)
    {
        GameObject g = Go(name, parent);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Each call adds a new BoxCollider, so one object can carry several, as the bridge does. The
    /// center defaults to the zero vector, which puts the box on the pivot.
    /// </summary>
    static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false, Vector3 center = default)
    {
        BoxCollider c = g.AddComponent<BoxCollider>();
        c.size = size;
        c.center = center;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>An object the player's look ray uses: tagged, with its hint and action.</summary>
    static Aktion Act(GameObject g, string text, UnityAction action)
    {
        g.tag = "actionable";
        Aktion a = g.AddComponent<Aktion>();
        a.hinweistext = text;
        // Returns the Aktion so a caller can keep it, as the wall torch does in w.aktion. The hint
        // and action are set up here either way.
        a.Action.AddPersistentListener(action);
        return a;
    }

    /// <summary>
    /// Sets only the intensity and leaves the light type at its default. Callers that need another
    /// type set it on the result, as the sun does.
    /// </summary>
    static Light Lamp(GameObject g, float intensity)
    {
        Light l = g.AddComponent<Light>();
        l.intensity = intensity;
        return l;
    }

    /// <summary>
    /// Position is in world space, while size and center are in the door's local space. The hint
    /// text is the door's own name, and the key is matched by string against an inventory item
    /// name.
    /// </summary>
    static Tuer Door(string name, float x, float y, float z, Vector3 size, Vector3 center, Vector3 winkel, bool locked, string key)
    {
        GameObject g = At(name, x, y, z);
        Box(g, size, false, center);
        Tuer t = g.AddComponent<Tuer>();
        t.Oeffnungswinkel = winkel;
        t.locked = locked;
        t.passenderSchlüssel = key;
        t.clip = BlankClip("Knarren", 3);
        t.locksound = BlankClip("Schloss");
        t.endanschlag = BlankClip("Anschlag");
        t.tuerGesperrt = BlankClip("Gesperrt");
        Act(g, name, t.toggleDoor);
        return t;
    }

    /// <summary>
    /// Every lever sits at height 1.7 with a 0.3 box. Its indicator, two colored materials and a
    /// 0.5 lamp are children or fields of the Hebel1.
    /// </summary>
    static Hebel1 Lever(string name, float x, float z, bool locked)
    {
        GameObject g = At(name, x, 1.7f, z);
        Box(g, Vector3.one * 0.3f);
        Hebel1 h = g.AddComponent<Hebel1>();
        h.locked = locked;
        h.triggerSound = BlankClip("Hebel");
        h.hebelGesperrt = BlankClip("HebelGesperrt");
        h.mAnzeiger = Go("Anzeiger", g.transform).AddComponent<MeshRenderer>();
        h.mLock = new Material((Shader)null) { name = "Rot", color = Color.red };
        h.mOpen = new Material((Shader)null) { name = "Gruen", color = Color.green };
        h.light = Lamp(Go("Lampe", g.transform), 0.5f);
        Act(g, name, h.trigger);
        return h;
    }

    /// <summary>
    /// The inventory item's name is the object's name, which is also the hint text. Its count is 1
    /// and it takes the given category.
    /// </summary>
    static GameObject Item(string name, string kategorie, float x, float y, float z)
    {
        GameObject g = At(name, x, y, z);
        Box(g, Vector3.one * 0.3f);
        AddItem ai = g.AddComponent<AddItem>();
        ai.thisItem = new InventarItem(name, 1, kategorie);
        Act(g, name, ai.Add);
        return g;
    }

    static ParticleSystem Particles(string name, Transform parent) => Go(name, parent).AddComponent<ParticleSystem>();

    static void BuildDoors()
    {
        GameController gc = GameController.Instance;

        // ---- the yard: north an unlocked door, south a locked one, east its key, SE a chest for the Dietrich
        Door("Holztür", -20.5f, 0, 2.5f, new Vector3(0.9f, 2.2f, 0.1f), new Vector3(0.45f, 1.1f, 0), new Vector3(0, 90, 0), false, "");
        // The key string equals the name of the item at the next line but one. Picking up
        // "Bronzeschlüssel" therefore adds an item with exactly that name.
        Door("Gruftür", -20.5f, 0, -2.5f, new Vector3(0.9f, 2.2f, 0.1f), new Vector3(0.45f, 1.1f, 0), new Vector3(0, 90, 0), true, "Bronzeschlüssel");
        // The chest's zero center keeps its box on the pivot and its angle tilts about x. The
        // doors' center.x of 0.45 is half their 0.9 width, which puts their pivot at one edge of
        // the leaf.
        Door("Truhe", -18.8f, 1.7f, -1.35f, new Vector3(0.5f, 0.3f, 0.5f), Vector3.zero, new Vector3(100, 0, 0), true, "");
        Item("Bronzeschlüssel", "Useable", -18f, 1.7f, 0);

        // NE: a wall torch, out at the start (the light takes its brightness as zielhelligkeit).
        GameObject wl = At("Wandleuchter", -18.8f, 1.7f, 1.35f);
        // The torch root gets no collider of its own. Only the child Halter has one and is tagged,
        // while the Aktion sits on the root.
        Box(Go("Halter", wl.transform), Vector3.one * 0.3f).gameObject.tag = "actionable";
        GameObject flamme = Go("Flamme", wl.transform);
        Lamp(flamme, 1.5f);
        Wandleuchter w = wl.AddComponent<Wandleuchter>();
        // Starts switched off, with an empty hint text at the Act call below.
        w.on = false;
        w.lst = flamme.AddComponent<LightSoftToggle>();
        flamme.AddComponent<Firelight1>();
        w.ps = new[] { Particles("Feuer", flamme.transform) };
        w.aktion = Act(wl, "", w.toggle);

        // NW: a lever that wakes the toads' light, lifts the iron gate and frees the SW lever,
        // which drops the ceiling hatch.
        Hebel1 hebel = Lever("Hebel", -21.45f, 1.35f, false);
        // Starts locked. Only the first lever's triggered event unlocks it, through Locked(false).
        Hebel1 riegel = Lever("Riegelhebel", -21.45f, -1.35f, true);
        // A second lever component on the same object, with its own AudioSource. Both respond to
        // the one object.
        Hebel kroeten = hebel.gameObject.AddComponent<Hebel>();
        kroeten.audio = hebel.gameObject.AddComponent<AudioSource>();
        kroeten.audio.clip = BlankClip("Grollen", 2);
        kroeten.Gruselsound = BlankClip("Grusel");
        // Starts at intensity 0, and its LightSoftOn gets a zielhelligkeit of 2.
        kroeten.kroetenlicht = Lamp(At("Kroetenlicht", -23, 3, 3), 0);
        kroeten.kroetenlicht.gameObject.AddComponent<LightSoftOn>().zielhelligkeit = 2;
        Verschieben2 tor = At("Eisentor", -24, 1, -4).AddComponent<Verschieben2>();
        tor.localVersatz = new Vector3(0, 2.5f, 0);
        tor.clip = BlankClip("Tor", 1);
        tor.Endsounds = new[] { BlankClip("TorZu") };
        // The three listeners are registered in this order: toads' light, iron gate, then
        // unlocking the Riegelhebel.
        hebel.triggered.AddPersistentListener(kroeten.erwachet);
        hebel.triggered.AddPersistentListener(() => tor.Move(0));
        hebel.triggered.AddPersistentListener(() => riegel.Locked(false));
        GameObject luke = At("Deckenlucke", -22, 3, -2);
        Box(luke, new Vector3(1, 0.1f, 1));
        // HingeJoint needs a Rigidbody on its object. Adding one first lets the hatch start
        // kinematic.
        luke.AddComponent<Rigidbody>().isKinematic = true;
        luke.AddComponent<HingeJoint>();
        luke.AddComponent<AudioSource>();
        Deckenlucke dl = luke.AddComponent<Deckenlucke>();
        dl.openClip = BlankClip("Luke");
        // The Klappe is a separate root object at the same position, not a child of the hatch.
        dl.Lucke = At("Klappe", -22, 3, -2);
        riegel.triggered.AddPersistentListener(dl.openLucke);

        // ---- movers: a slab on the way that slides aside while the player is near, a grate
        // before the bridge, a gate at the landing; torches north of the yard lit only nearby.
        GameObject platte = At("Steinplatte", -10, 1, 4);
        platte.AddComponent<AudioSource>().clip = BlankClip("Schaben", 2);
        Verschieben vs = platte.AddComponent<Verschieben>();
        // The target is 3 units north of the slab's start at z 4, with a near distance of 5 and a
        // far distance of 8.
        vs.ziel = new Vector3(-10, 1, 7);
        vs.bewegungsdistanzNah = 5;
        vs.bewegungsdistanzFern = 8;
        GameObject gitter = At("Gitter", -26, 1, 1.5f);
        gitter.AddComponent<AudioSource>().clip = BlankClip("Gitter", 2);
        Gitterbarriere gb = gitter.AddComponent<Gitterbarriere>();
        // An offset of 2.5 up, the same lift as the iron gate's localVersatz.
        gb.versatz = new Vector3(0, 2.5f, 0);
        gb.endsound = BlankClip("GitterEnde");
        Verschieben1 landetor = At("Landetor", -43, 1, 0).AddComponent<Verschieben1>();
        landetor.moveOnDistance = true;
        landetor.versatz = new Vector3(0, 0, 3);
        landetor.clip = BlankClip("Landetor");
        landetor.Endsound = BlankClip("LandetorEnde");
        GameObject fackeln = At("Fackelgruppe", -20, 0, 8);
        Lamp(Go("Fackel", fackeln.transform), 1);
        fackeln.AddComponent<activateOnDistrance>();

        // ---- the flying bridge west of the yard: a deck, a trigger over it, eight wings; a stone
        // on each side calls it over.
        GameObject br = At("Flugbruecke", -29, 0, 0);
        br.transform.rotation = Quaternion.Euler(0, 180, 0);
        // The solid deck is 0.2 thick with its center at 0.1, so it spans y 0 to 0.2.
        Box(br, new Vector3(6, 0.2f, 3), false, new Vector3(0, 0.1f, 0));
        // The trigger is 2 high with its center at 1.2, so it spans y 0.2 to 2.2 and starts
        // exactly on the deck's top.
        Box(br, new Vector3(6, 2, 3), true, new Vector3(0, 1.2f, 0));
        Flugbruecke fb = br.AddComponent<Flugbruecke>();
        fb.audio = br.AddComponent<AudioSource>();
        fb.flugBrueckeKontakt = BlankClip("Kontakt");
        // Ten units west of the bridge's start at x -29.
        fb.andereSeite = new Vector3(-39, 0, 0);
        fb.fluegel = Go("Fluegel", br.transform);
        // Eight children under one Fluegel parent, each with a Pendelrotation of 20 about z.
        for (int i = 0; i < 8; i++) Go("Fluegel" + i, fb.fluegel.transform).AddComponent<Pendelrotation>().Rotationswinkel = new Vector3(0, 0, 20);
        fb.ps = new[] { Particles("Staub", br.transform) };
        // One stone stands at x -24.3, east of the bridge's start at -29. The other stands at -44,
        // beyond the far side at -39, and both call the same bridge.
        foreach (float x in new[] { -24.3f, -44f })
        {
            GameObject stein = At("Rufstein", x, 1.7f, -2);
            Box(stein, Vector3.one * 0.5f);
            // The lambda captures fb, so both stones drive the one bridge with move(20).
            Act(stein, "Brücke rufen", () => fb.move(20));
        }

        // ---- day, night and weather
        GameObject sonne = At("Sonne", 0, 50, 0);
        sonne.transform.rotation = Quaternion.Euler(50, -30, 0);
        // Lamp leaves the default type, so the sun is switched to Directional here. The moon below
        // keeps the default type.
        Lamp(sonne, 1).type = LightType.Directional;
        Sun sun = sonne.AddComponent<Sun>();
        // Stands at the same position as the sun, at 0.2 intensity.
        sun.moonlight = Lamp(At("Mond", 0, 50, 0), 0.2f);
        sun.Duststorm = At("Staubsturm", 0, 2, 0);
        sun.Duststorm.AddComponent<ParticleSystem>();
        sun.Duststorm.AddComponent<AudioSource>().volume = 0.6f;
        sun.Grillenzirpen = At("Grillen", 0, 1, 0);
        sun.Grillenzirpen.AddComponent<AudioSource>();
        // Starts inactive, unlike the dust storm.
        sun.Grillenzirpen.SetActive(false);
        sun.Untergangsfarbe = new Color(1, 0.5f, 0.2f);
        sun.Mittagsfarbe = new Color(1, 0.95f, 0.85f);
        sun.FogNightColor = new Color(0.1f, 0.1f, 0.2f);
        sun.FogDayColor = new Color(0.8f, 0.7f, 0.5f);
        GameObject boden = At("Sandsturm", 0, 0, 0);
        boden.AddComponent<ParticleSystem>();
        boden.AddComponent<SandsturmBoden>().sun = sun;
        Fog nebel = At("Nebelsenke", 20, 0, -20).AddComponent<Fog>();
        // This is the only use of gc in the method.
        nebel.player = gc.player;
        nebel.Abstand = 10;
        nebel.FogDensity = 0.04f;

        // ---- east: the way down into the crypt (the hint, the crypt zone, a lava pit)
        GameObject tc = Go("Tippcanvas", null, true);
        tc.AddComponent<Canvas>();
        TriggerDunkelheit td = At("Gruftabstieg", 8, 1, 0).AddComponent<TriggerDunkelheit>();
        Box(td.gameObject, new Vector3(1, 2, 4), true);
        // The hint label is a child of the Tippcanvas and stored as a GameObject.
        td.Tipps = Label("Tipps", tc.transform).gameObject;
        td.GruftObjects = At("Gruftdeko", 12, 0, 5);
        SUN_OnOff gruft = At("Gruft", 14, 1, 0).AddComponent<SUN_OnOff>();
        Box(gruft.gameObject, new Vector3(6, 2, 6), true);
        // Takes the sun's GameObject, not its Sun component.
        gruft.SUN = sonne;
        gruft.GruftObjekte = At("Gruftlichter", 14, 2, 0);
        // The crypt lights start inactive.
        gruft.GruftObjekte.SetActive(false);
        GameObject lava = At("Lavagrube", 18, 1, 0);
        Box(lava, new Vector3(2, 2, 2), true);
        lava.AddComponent<activateLave>();
        // The lava light at intensity 2 is a child of the pit and starts inactive.
        Lamp(Go("Lava", lava.transform), 2).gameObject.SetActive(false);

        // ---- things that move by themselves, fall, or go
        At("Karren", 10, 0.5f, -10).AddComponent<MoveReturn>().speed = 1;
        At("Windrad", 6, 4, -8).AddComponent<Rotate>().speed = 45;
        Rotate wrack = At("Wrackrad", 8, 1, -8).AddComponent<Rotate>();
        wrack.speed = 10;
        // Unlike the windmill's Rotate, this one also has destroy set.
        wrack.destroy = true;
        GameObject muehle = At("Muehle", 12, 3, -8);
        Rotate1 r1 = muehle.AddComponent<Rotate1>();
        // Rotates a child cross at 30 instead of the mill itself.
        r1.toRotate = Go("Fluegelkreuz", muehle.transform);
        r1.speed = 30;
        At("Sternenhimmel", 0, 100, 0).AddComponent<rotateSun>();
        GameObject fass = At("Fass", 4, 0.5f, -6);
        Box(fass, Vector3.one);
        fass.AddComponent<Rigidbody>();
        AddForce stoss = fass.AddComponent<AddForce>();
        stoss.Physik = true;
        stoss.force = new Vector3(200, 0, 0);
        // This AddForce sets only movement, while the barrel's sets Physik and force.
        At("Wolke", 0, 30, 0).AddComponent<AddForce>().movement = new Vector3(1, 0, 0);
        GameObject ballon = At("Ballon", -5, 8, -8);
        Rigidbody brb = ballon.AddComponent<Rigidbody>();
        brb.useGravity = false;
        // The balloon's own Rigidbody, without gravity, is handed to addTorque.
        ballon.AddComponent<addTorque>().rb = brb;
        // The leaf is a child of the palm, carrying unlinkMe.
        Go("Blatt", At("Palme", 3, 0, 8).transform).AddComponent<unlinkMe>();
        At("Bauplan", 0, 0, 0).AddComponent<SetInactiveAtStart>();
        GameObject sphinx = At("Sphinx", 30, 0, 30);
        sphinx.AddComponent<SphinxA>();
        sphinx.AddComponent<SphinxB>();
        // The tile's Terrain component gets the tag "Terrain".
        At("Wuestenkachel", -100, 0, -100).AddComponent<Terrain>().tag = "Terrain";
        // Starts 10 units below ground level, with a Rigidbody and checkAusMapGefallen.
        GameObject geroell = At("Geroell", 5, -10, -5);
        geroell.AddComponent<Rigidbody>();
        geroell.AddComponent<checkAusMapGefallen>();
        GameObject truemmer = At("Truemmer", -4, 0.5f, -6);
        truemmer.AddComponent<MeshCollider>();
        truemmer.AddComponent<Rigidbody>();
        truemmer.AddComponent<deleteIfFallen>();
        GameObject vogel = At("Vogelkamera", 0, 10, 0);
        vogel.AddComponent<Camera>().enabled = false;
        // Two start positions on opposite corners, with the camera itself disabled.
        vogel.AddComponent<CameraMove>().startpositions = new[] { new Vector3(-30, 8, -30), new Vector3(30, 8, 30) };
        GameObject blitz = At("Blitz", 2, 3, -3);
        // The light is on the same object as DestroyLight and is passed in directly.
        blitz.AddComponent<DestroyLight>().light = Lamp(blitz, 3);
    }
}
