// The host's part: the puzzles along a way behind the spawn point, placed and wired as the scene
// would. Turned round (look 90 0), walking k seconds (hold W, wait k, release W) brings the player to
// station k; its parts stand 1.2 to the left (look -45 0) and right (look 45 0), 0.69 apart along the
// way (look 15 turns from one to the next). The keypad closes the way at station 7.
using UnityEngine;
using UnityEngine.Events;

public static partial class Scenes
{
    /// <summary>The puzzles lie along a path behind the camp site B (x = PX).</summary>
    public const float PX = 40;
    /// <summary>
    /// Stations lie 4 apart along -z. For example, k = 1 gives z = -4.1333 and k = 7 gives z =
    /// -28.1333.
    /// </summary>
    public static float Station(int k) => -(4 * k + 0.1333f);

    /// <summary>A part at station k: seite 1 on the left (+x), -1 on the right (-x), versatz along z.</summary>
    static GameObject Teil(string name, Transform parent, int k, int seite, float versatz, string hinweis, float size = 0.4f) =>
        Handhabbar(name, parent, new Vector3(PX + 1.2f * seite, 1.6f, Station(k) + versatz), size, hinweis);

    /// <summary>
    /// g must carry an Aktion component. Without one, GetComponent returns null and reading Action
    /// throws.
    /// </summary>
    static UnityEvent Handlung(GameObject g) => g.GetComponent<Aktion>().Action;

    /// <summary>
    /// Makes a pickup of size 0.3 named after the item, with the hint "&lt;name&gt; aufheben".
    /// Using it calls AddItem.Add, which holds this item.
    /// </summary>
    static void Fund(Transform parent, int k, int seite, float versatz, InventarItem item)
    {
        GameObject g = Teil(item.Name, parent, k, seite, versatz, item.Name + " aufheben", 0.3f);
        AddItem a = g.AddComponent<AddItem>();
        a.thisItem = item;
        Handlung(g).AddPersistentListener(a.Add);
    }

    /// <summary>
    /// Built with Go rather than Teil, so it is a plain moving object at world position pos. Moving
    /// it shifts it by versatz with a lerpTime of 0.5.
    /// </summary>
    static Verschieben2 Schieber(string name, Transform parent, Vector3 pos, Vector3 versatz)
    {
        GameObject g = Go(name, parent);
        g.transform.position = pos;
        Verschieben2 v = g.AddComponent<Verschieben2>();
        v.localVersatz = versatz;
        v.lerpTime = 0.5f;
        return v;
    }

    /// <summary>
    /// The light object is inactive unless an is true; the Alienlicht, for example, is only
    /// switched on by its event.
    /// </summary>
    static GameObject Licht(string name, Transform parent, bool an = false)
    {
        GameObject g = Go(name, parent);
        g.AddComponent<Light>();
        g.SetActive(an);
        return g;
    }

    static void BuildPuzzles(GameController gc)
    {
        Transform inhalt = gc.Singletons.transform.GetChild(0).Find("Inhalt");
        // The player's object carries the scene's name for it, which RotateInner (and SUN_OnOff,
        // Geschoss) know the player by.

        // Station 1: the stone eye, covered with the cloth; the gods' console with the trinity key.
        GameObject auge = Teil("Steinauge", inhalt, 1, -1, 0, "Steinauge");
        Steinauge1 sa = auge.AddComponent<Steinauge1>();
        sa.steinauge = auge.AddComponent<Steinauge>();
        sa.Tuch = Go("Tuch", auge.transform);
        sa.Tuch.AddComponent<SkinnedMeshRenderer>();
        sa.Tuch.SetActive(false);
        Handlung(auge).AddPersistentListener(sa.steinAugeAction);
        // The cloth pickup lies 0.69 further along z on the same side as the eye.
        Fund(inhalt, 1, -1, 0.69f, new InventarItem("Tuch", 1, "Useable"));

        GameObject konsole = Teil("Goetterkonsole", inhalt, 1, 1, 0, "Götterkonsole");
        GoetterKonsole gk = konsole.AddComponent<GoetterKonsole>();
        gk.aktion = konsole.GetComponent<Aktion>();
        gk.playerScript = gc.playerScript;
        gk.inventar = gc.inventar;
        GameObject wand = Go("Goetterwand", inhalt);
        // The wall stands at x = 42.5, beyond the console at 41.2. Verschieben1 is set to lower it
        // by 3 at speed 1.
        wand.transform.position = new Vector3(PX + 2.5f, 1.5f, Station(1));
        gk.verschieben1 = wand.AddComponent<Verschieben1>();
        gk.verschieben1.versatz = new Vector3(0, -3, 0);
        gk.verschieben1.speed = 1;
        Fund(inhalt, 1, 1, 0.69f, new InventarItem("Schlüssel der Trinität", 1, "Useable"));

        // Station 2: the two doors of Heket, an eye socket on each.
        AugeDerHeket[] fassungen = new AugeDerHeket[2];
        for (int i = 0; i < 2; i++)
        {
            // For i = 0, seite is 1 and the door gets "L" from "LR"[i]; for i = 1, seite is -1 and
            // it gets "R".
            int seite = 1 - 2 * i;
            GameObject tuer = Teil("Hekettuer" + "LR"[i], inhalt, 2, seite, 0, "Tür der Heket");
            // Pushes the door 0.5 further out and 0.1 down, so x = 40 ± 1.7 and y = 1.5.
            tuer.transform.position += new Vector3(0.5f * seite, -0.1f, 0);
            tuer.GetComponent<BoxCollider>().size = new Vector3(0.2f, 3, 1.2f);
            Tuer t = tuer.AddComponent<Tuer>();
            t.locked = true;
            t.passenderSchlüssel = "Siegel der Heket";
            Handlung(tuer).AddPersistentListener(t.toggleDoor);
            GameObject fassung = Teil("Fassung", tuer.transform, 2, seite, 0, "Auge der Heket einsetzen", 0.3f);
            AugeDerHeket h = fassung.AddComponent<AugeDerHeket>();
            (h.anim = tuer.AddComponent<Animator>()).enabled = false;
            h.AugederHeket = Go("Auge", fassung.transform);
            // The eye starts 0.3 toward the path (-0.3 * seite, local), and MoveItemToDestination
            // has the socket as its destination.
            h.AugederHeket.transform.localPosition = new Vector3(-0.3f * seite, 0, 0);
            h.AugederHeket.AddComponent<MoveItemToDestination>().destination = fassung.transform;
            h.AugederHeket.SetActive(false);
            Handlung(fassung).AddPersistentListener(h.steckeHeket);
            fassungen[i] = h;
            // Each side gets its own eye pickup, so there are two, one for each socket.
            Fund(inhalt, 2, seite, 0.69f, new InventarItem("Auge der Heket", 1, "Useable"));
        }
        // The cross links are set after the loop, because the second socket does not exist yet
        // during the first pass.
        fassungen[0].otherDoor = fassungen[1].gameObject;
        fassungen[1].otherDoor = fassungen[0].gameObject;

        // Station 3: the trunk gate and its key; the alien console of three buttons.
        GameObject tor = Teil("Ruesseltor", inhalt, 3, 1, 0, "Rüsseltor");
        Ruesseltor rt = tor.AddComponent<Ruesseltor>();
        rt.schluessel = Go("Rüsselschlüssel", tor.transform);
        rt.schluessel.transform.localPosition = new Vector3(-0.4f, 0, 0);
        rt.schluessel.AddComponent<MoveItemToDestination>().destination = tor.transform;
        rt.schluessel.SetActive(false);
        Handlung(tor).AddPersistentListener(rt.checkToOpen);
        // The grille stands at x = 42.2. It rises by 3 once gelößt fires Move(0).
        Verschieben2 gitter = Schieber("Ruesselgitter", inhalt, new Vector3(PX + 2.2f, 1.5f, Station(3)), new Vector3(0, 3, 0));
        rt.gelößt.AddPersistentListener(() => gitter.Move(0));
        Fund(inhalt, 3, 1, 0.69f, new InventarItem("Rüsselschlüssel", 1, "Useable"));

        GameObject alien = Go("Alienkonsole", inhalt);
        AlienKonsole ak = alien.AddComponent<AlienKonsole>();
        GameObject alienLicht = Licht("Alienlicht", inhalt);
        ak.Gelösst.AddPersistentListener(() => alienLicht.SetActive(true));
        // All three buttons share this one material instance.
        Material glanz = new Material((Shader)null) { name = "Glanz" };
        for (int i = 0; i < 3; i++)
        {
            // The versatz is 0.69 * (i - 1), so the buttons sit at -0.69, 0 and 0.69 on the right
            // side.
            GameObject k = Teil("Knopf" + i, alien.transform, 3, -1, 0.69f * (i - 1), "Knopf drücken");
            AlienButton ab = k.AddComponent<AlienButton>();
            ab.smr = k.AddComponent<SkinnedMeshRenderer>();
            ab.switchMaterial = glanz;
            ab.morphspeed = -100;
            // Only the middle button, i = 1, is marked korrekt.
            ab.korrekt = i == 1;
            Handlung(k).AddPersistentListener(ab.Pressed);
        }

        // Station 4: the sun disk's zone around the player; three rings on the left, each with a pin
        // that stands in its candle's trigger when the ring is turned right; the frogs' coins and crown.
        GameObject scheibe = Go("Sonnenscheibe", inhalt);
        // The zone is centred on the path at x = 40 and is 1.6 wide, so walking along the way
        // passes through it.
        scheibe.transform.position = new Vector3(PX + 0, 1, Station(4));
        BoxCollider sz = scheibe.AddComponent<BoxCollider>();
        sz.isTrigger = true;
        sz.size = new Vector3(1.6f, 2, 1.6f);
        scheibe.AddComponent<AudioSource>().clip = BlankClip("Mahlen", 1.2f);
        scheibe.AddComponent<RotateInner>().Hinweise = Label("Hinweise", gc.canvas1.gameOverlays.transform).gameObject;

        GameObject ringe = Go("Ringe", inhalt);
        checkRingTrigger crt = ringe.AddComponent<checkRingTrigger>();
        crt.verschieben2 = Schieber("Ringtor", inhalt, new Vector3(PX + 2.5f, 1.5f, Station(4)), new Vector3(0, 3, 0));
        // The array is created before the loop and filled inside it. Each ring gets this same
        // array as checkObjects, so the entries added later are visible to the earlier rings too.
        crt.ringTrigger = new Transform[3];
        ringe.AddComponent<RingATrigger>().other = scheibe.transform;
        AudioSource glocke = ringe.AddComponent<AudioSource>();
        glocke.clip = BlankClip("Glocke");
        // These are the target angles. Ring 0 starts at 0 and needs one 90° turn to reach 90. Ring
        // 1 starts at 90 and needs two turns to reach 270. Ring 2 starts at its target, zero.
        Vector3[] richtig = { new Vector3(0, 90, 0), new Vector3(0, 270, 0), Vector3.zero };
        Vector3 stiftPos = new Vector3(0, -0.5f, 0.3f);
        for (int i = 0; i < 3; i++)
        {
            // The versatz is 0.69 * (1 - i), so the rings sit at 0.69, 0 and -0.69 on the left
            // side.
            GameObject r = Teil("Ring" + i, ringe.transform, 4, 1, 0.69f * (1 - i), "Ring drehen");
            r.transform.rotation = Quaternion.Euler(0, i == 1 ? 90 : 0, 0);
            r.AddComponent<AudioSource>().clip = BlankClip("Drehen", 0.3f);
            RingTrigger ring = r.AddComponent<RingTrigger>();
            ring.increment = new Vector3(0, 90, 0);
            ring.speed = 0.3f;
            ring.checkObjects = crt.ringTrigger;
            ring.rightAngles = richtig;
            Handlung(r).AddPersistentListener(ring.rotate);
            // A copy for the closure, as with the loop variable above.
            int index = i;
            // On each turn the listeners are called in this order: first crt.Check with this
            // ring's index, then the ring's own Check.
            ring.gedreht.AddPersistentListener(() => crt.Check(index));
            ring.gedreht.AddPersistentListener(ring.Check);
            ring.gelösst.AddPersistentListener(glocke.Play);
            crt.ringTrigger[i] = r.transform;

            GameObject stift = Go("Stift", r.transform);
            stift.transform.localPosition = stiftPos;
            stift.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
            stift.AddComponent<Rigidbody>().isKinematic = true;
            GameObject platz = Go("Kerzenplatz" + i, ringe.transform);
            // The candle place is the spot the pin reaches when its ring stands at the target
            // angle. For ring 0, Euler(0, 90, 0) maps (0, -0.5, 0.3) to (0.3, -0.5, 0). For ring 1
            // it becomes (-0.3, -0.5, 0), and ring 2 keeps (0, -0.5, 0.3).
            platz.transform.position = r.transform.position + Quaternion.Euler(richtig[i]) * stiftPos;
            BoxCollider pz = platz.AddComponent<BoxCollider>();
            pz.isTrigger = true;
            pz.size = Vector3.one * 0.2f;
            GameObject kerze = Licht("Kerze", platz.transform);
            // Each place gets its own trigger type for its ring: ring 0 gets B, ring 1 gets C and
            // ring 2 gets D.
            if (i == 0) platz.AddComponent<RingBTrigger>().Kerze = kerze;
            if (i == 1) platz.AddComponent<RingCTrigger>().Kerze = kerze;
            if (i == 2) platz.AddComponent<RingDTrigger>().Kerze = kerze;
        }
        // Two coins, with no type string, next to the crown on the right side.
        Fund(inhalt, 4, -1, 0, new InventarItem("Taler", 2));
        Fund(inhalt, 4, -1, 0.69f, new InventarItem("Krone", 1, "Useable"));

        // Station 5: the frogs. Left the levers that count the frog statue's hemispheres up and down,
        // with the duet frog between them; right the coin frog, the frog king and the skeleton whose
        // riddle (the gramophone) locks the levers while it plays.
        GameObject statue = Go("Froschstatue", inhalt);
        // The statue stands at x = 43.5, beyond the left parts of station 5.
        statue.transform.position = new Vector3(PX + 3.5f, 1, Station(5));
        Froschobjekt fo = statue.AddComponent<Froschobjekt>();
        // There are five hemispheres on each side, all turning at speed 0.5.
        fo.halbkugelA = new RotateByOtherObjekt[5];
        fo.halbkugelB = new RotateByOtherObjekt[5];
        for (int i = 0; i < 5; i++)
        {
            (fo.halbkugelA[i] = Go("HalbkugelA" + i, statue.transform).AddComponent<RotateByOtherObjekt>()).speed = 0.5f;
            (fo.halbkugelB[i] = Go("HalbkugelB" + i, statue.transform).AddComponent<RotateByOtherObjekt>()).speed = 0.5f;
        }
        // The head gate sits 1.5 above the statue and rises by 2.
        fo.Kopftor = Schieber("Kopftor", statue.transform, new Vector3(PX + 3.5f, 2.5f, Station(5)), new Vector3(0, 2, 0));

        GameObject[] hebel = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            hebel[i] = Go(i == 0 ? "LinkerHebel" : "RechterHebel", inhalt);
            // The versatz is 0.69 - 1.38 * i, so the grips sit at 0.69 and -0.69, with the duet
            // frog at 0 between them.
            GameObject griff = Teil("Griff", hebel[i].transform, 5, 1, 0.69f - 1.38f * i, "Hebel ziehen");
            // The left lever gives -1 and the right lever gives +1 to the statue's count through
            // fo.Add.
            int schritt = 2 * i - 1;
            Handlung(griff).AddPersistentListener(() => fo.Add(schritt));
        }
        GameObject duett = Teil("Duettfrosch", inhalt, 5, 1, 0, "Duett (1 Taler)");
        DuetFrosch df = duett.AddComponent<DuetFrosch>();
        df.aktion = duett.GetComponent<Aktion>();
        df.clip = BlankClip("Quaken");
        df.linkerHebel = hebel[0];
        df.rechterHebel = hebel[1];
        GameObject kapelle = Go("Froschkapelle", inhalt);
        // The band stands beside the statue at x = 43.5, 2 further along +z.
        kapelle.transform.position = new Vector3(PX + 3.5f, 1, Station(5) + 2);
        kapelle.AddComponent<AudioSource>();
        df.musikFrosch = kapelle.AddComponent<MusikFrosch>();
        // The band frog gets eleven song clips.
        df.musikFrosch.songs = Clips("Lied", 11);
        Handlung(duett).AddPersistentListener(df.PlayDuett);

        GameObject spar = Teil("Sparfrosch", inhalt, 5, -1, -0.69f, "Taler einwerfen");
        spar.AddComponent<AudioSource>();
        Sparfrosch sf = spar.AddComponent<Sparfrosch>();
        sf.clip = BlankClip("Muenze", 0.3f);
        Handlung(spar).AddPersistentListener(sf.TalerEinwurf);
        // The frog door at x = 37 is lowered by 3 once gespendet fires.
        Verschieben2 ft = Schieber("Froschtuer", inhalt, new Vector3(PX + -3, 1.5f, Station(5)), new Vector3(0, -3, 0));
        ft.gameObject.AddComponent<Froschtuer>();
        sf.gespendet.AddPersistentListener(() => ft.Move(0));

        GameObject koenig = Teil("Froschkoenig", inhalt, 5, -1, 0, "Froschkönig");
        Froschkönig fk = koenig.AddComponent<Froschkönig>();
        fk.froschobjekt = fo;
        GameObject krone = Go("Krone", koenig.transform);
        krone.transform.localPosition = new Vector3(0.5f, 0, 0);
        GameObject kopf = Go("Kopf", koenig.transform);
        kopf.transform.localPosition = new Vector3(0, 0.3f, 0);
        // When the crown is placed, it moves to the Kopf point 0.3 above the king.
        krone.AddComponent<MoveItemToDestination>().destination = kopf.transform;
        // The crown shown on the king counts one up on the statue.
        krone.AddComponent<onEnDisable>().OnenAble.AddPersistentListener(() => koenig.SendMessage("froschObjektAdd"));
        // The crown is hidden until the king receives it; its enable listener was added above.
        krone.SetActive(false);
        Handlung(koenig).AddPersistentListener(fk.steckeKrone);

        GameObject skelett = Teil("Skelett", inhalt, 5, -1, 0.69f, "Skelett ansprechen");
        Froschgehirnrätsel fg = skelett.AddComponent<Froschgehirnrätsel>();
        fg.animator = skelett.AddComponent<Animator>();
        // These are the first children of the two levers, the Griff parts added above.
        fg.aktionObjekts = new[] { hebel[0].transform.GetChild(0).gameObject, hebel[1].transform.GetChild(0).gameObject };
        GameObject gram = Go("Grammophon", inhalt);
        // The gramophone stands at x = 37.8, beside the skeleton at 38.8, at the same z.
        gram.transform.position = new Vector3(PX + -2.2f, 1, Station(5) + 0.69f);
        Grammophon gr = gram.AddComponent<Grammophon>();
        gr.audio = gram.AddComponent<AudioSource>();
        gr.audio.clip = BlankClip("Raetsel", 3);
        // When the playback ends, the riddle's state is reset.
        gr.EndPlay.AddPersistentListener(fg.resetState);
        // Talking to the skeleton calls SkelettStart first and then starts the gramophone.
        Handlung(skelett).AddPersistentListener(fg.SkelettStart);
        Handlung(skelett).AddPersistentListener(gr.Play);

        // Station 6: the toy toads show while the player stands in their zone; the switch on the left
        // runs them with the machine box on the right, whose main gear the pistol hits.
        GameObject kz = Go("Kroetenzone", inhalt);
        // This zone has the same size as the sun disk's zone, centred on the path.
        kz.transform.position = new Vector3(PX + 0, 1, Station(6));
        BoxCollider kzc = kz.AddComponent<BoxCollider>();
        kzc.isTrigger = true;
        kzc.size = new Vector3(1.6f, 2, 1.6f);
        kz.AddComponent<activateKroeten>();
        GameObject eisen = Go("Eisenkroete", kz.transform);
        eisen.transform.position = new Vector3(PX + -2.5f, 1, Station(6));
        eisen.AddComponent<Animator>();
        spielzeugKroeten sk = eisen.AddComponent<spielzeugKroeten>();
        (sk.audioS = eisen.AddComponent<AudioSource>()).enabled = false;
        sk.Schwerthieb = Clips("Hieb", 2);
        eisen.AddComponent<Verschieben1>();
        GameObject kroete = Go("Kroete", eisen.transform);
        // The iron toad, a child of the zone at x = 37.5, is deactivated here along with its
        // Kroete.
        eisen.SetActive(false);
        // The switch is a left-side part (x = 41.2) whose action starts and stops the toads.
        Handlung(Teil("Schalter", inhalt, 6, 1, 0, "Maschine ein/aus")).AddPersistentListener(sk.startStopKroten);

        GameObject box = Go("TechnikBox", inhalt);
        box.transform.position = new Vector3(PX + -2, 1.6f, Station(6));
        // The box starts dormant: its collider and the TechnikBox are disabled, and so is each
        // light's NoiseFlacker.
        box.AddComponent<MeshCollider>().enabled = false;
        box.AddComponent<AudioSource>();
        // The chained assignment gives the toads and the local variable the same TechnikBox.
        TechnikBox tb = sk.technikBox = box.AddComponent<TechnikBox>();
        tb.enabled = false;
        // Index 0 is the main gear. It alone gets a 0.4 collider, at x = 38.8; both gears turn at
        // speed 30.
        tb.zahnraeder = new[] { Go("Hauptzahnrad", box.transform), Go("Zahnrad", box.transform) };
        tb.zahnraeder[0].transform.position = new Vector3(PX + -1.2f, 1.6f, Station(6));
        tb.zahnraeder[0].AddComponent<BoxCollider>().size = Vector3.one * 0.4f;
        foreach (GameObject z in tb.zahnraeder) z.AddComponent<Rotate>().speed = 30;
        tb.Flare = Go("Flare", box.transform).AddComponent<ParticleSystem>();
        Go("Funken", tb.Flare.transform).AddComponent<ParticleSystem>();
        Go("Rauch", tb.Flare.transform).AddComponent<ParticleSystem>();
        tb.blauesLicht = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            tb.blauesLicht[i] = Licht("BlauesLicht" + i, box.transform);
            tb.blauesLicht[i].AddComponent<NoiseFlacker>().enabled = false;
        }
        tb.Eisenkroete = eisen;
        tb.Kroete = kroete;
        tb.Dagger = Go("Dolch", box.transform);
        tb.Dagger.transform.position = new Vector3(PX + -2, 2.2f, Station(6) + 0.5f);
        tb.Dagger.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.3f, 0.05f);
        // FreezeAll keeps the dagger's rigidbody from moving or rotating.
        tb.Dagger.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        GameObject spule = Go("Energiespule", inhalt);
        spule.transform.position = new Vector3(PX + -2.5f, 2.5f, Station(6) + 1);
        // The coil's renderer has two material slots.
        spule.AddComponent<MeshRenderer>().materials = new[] { new Material((Shader)null), new Material((Shader)null) };
        // The light object is active, but its Light component is disabled.
        Licht("Licht", spule.transform, true).GetComponent<Light>().enabled = false;
        Energiespule es = spule.AddComponent<Energiespule>();
        es.aktivMaterial = new Material((Shader)null) { name = "Aktiv" };
        // Destroying the box activates the coil.
        tb.Destroyed.AddPersistentListener(es.aktivieren);

        // Station 7: the keypad ahead, T1..T9 as on a phone; the right code drops the trap door.
        GameObject feld = Go("Tastenfeld", inhalt);
        // The keypad stands 1.5 beyond station 7 along -z, so z = -29.6333, at a height of 1.7.
        feld.transform.position = new Vector3(PX + 0, 1.7f, Station(7) - 1.5f);
        feld.AddComponent<AudioSource>().clip = BlankClip("Taste", 0.2f);
        CheckTastenEingaben ct = feld.AddComponent<CheckTastenEingaben>();
        for (int i = 0; i < 9; i++)
        {
            // Column i % 3 gives an x offset of 0.49 * (1 - column), and row i / 3 a y offset of
            // 0.49 * (1 - row). So T1 sits at (+0.49, +0.49) and T9 at (-0.49, -0.49). Seen from
            // +z looking along -z, +x is on the left, so T1 is at the top left, as on a phone.
            GameObject t = Handhabbar("T" + (i + 1), feld.transform, feld.transform.position + new Vector3(0.49f * (1 - i % 3), 0.49f * (1 - i / 3), 0), 0.3f, "Taste");
            // Each key is turned 180° about y.
            t.transform.rotation = Quaternion.Euler(0, 180, 0);
            t.AddComponent<MeshRenderer>();
            moveButton mb = t.AddComponent<moveButton>();
            // A press is set to move the key by -0.05 at speed 0.5.
            mb.betrag = -0.05f;
            mb.speed = 0.5f;
            Handlung(t).AddPersistentListener(mb.Move);
        }
        ct.falscherCode1 = Go("FalscherCode1", feld.transform).AddComponent<ParticleSystem>();
        ct.falscherCode2 = Go("FalscherCode2", feld.transform).AddComponent<ParticleSystem>();
        ct.haltestift = Go("Haltestift", inhalt);
        // The holding pin stands on the path at station 7, at a height of 1.
        ct.haltestift.transform.position = new Vector3(PX + 0, 1, Station(7));
        ct.EinspielKamera = Go("EinspielKamera", inhalt);
        ct.EinspielKamera.AddComponent<Camera>();
        // The camera object starts inactive.
        ct.EinspielKamera.SetActive(false);
        ct.falltueropensound = BlankClip("Falltuer");
        GameObject falltuer = Go("Falltuer", inhalt);
        // The right code deactivates the trap door object.
        ct.RichtigerCode.AddPersistentListener(() => falltuer.SetActive(false));
    }
}
