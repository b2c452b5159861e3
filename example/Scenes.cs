// The host's part: the plainest scenes and assets that let the game run, built with the engine's
// own calls (what the scene files and the Inspector would hold). Art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Scenes
{
    /// <summary>
    /// Host.Start falls back to Opener when no first scene is given, so GameOpener is the scene a
    /// normal run begins in.
    /// </summary>
    public const string Opener = "GameOpener", Intro = "Intro", Level = "Außenszene";
    /// <summary>
    /// Read only when BuildIntro runs, so a change takes effect for every intro built afterwards;
    /// both of the intro's clips get this length.
    /// </summary>
    public static float IntroLength = 3f;

    /// <summary>
    /// Pairs each scene name with a number and the method that builds it. The desert is not listed
    /// here: BuildCreatures registers it while the opener is being built.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(Opener, 0, BuildOpener);
        Engine.RegisterScene(Level, 1, BuildLevel);
        Engine.RegisterScene(Grabkammer, 3, BuildGrabkammer);
        Engine.RegisterScene(Intro, 6, BuildIntro);
        Engine.RegisterScene(Tools, 7, BuildTools);
        RegisterInventory();
    }

    // ------------------------------------------------------------------ helpers

    public static GameObject Go(string name, Transform parent = null, bool ui = false)
    {
        // UI objects get a RectTransform, as canvas children need. SetParent with false keeps the
        // new object's identity local position, rotation and scale, so it sits at its parent's
        // origin rather than keeping a world position.
        GameObject g = new GameObject(name);
        if (ui) g.AddComponent<RectTransform>();
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        // Host.Show lists only enabled Texts whose text is not blank, so a label left at the
        // default empty text stays out of the printed screen.
        Text t = Go(name, parent, true).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Sprite BlankSprite(string name)
    {
        // A 4×4 texture with nothing drawn; the sprite covers all of it, with its pivot at the
        // centre.
        Texture2D t = new Texture2D(4, 4) { name = name };
        Sprite s = Sprite.Create(t, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    /// <summary>
    /// The sample count is 44100 times the length, one channel, not streamed: 0.5 seconds gives
    /// 22050 samples.
    /// </summary>
    public static AudioClip BlankClip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

    static AudioClip[] Clips(string name, int n)
    {
        AudioClip[] a = new AudioClip[n];
        // Names run from name0 upward, so Clips("UI", 6) gives UI0 to UI5, each half a second
        // long.
        for (int i = 0; i < n; i++) a[i] = BlankClip(name + i, 0.5f);
        return a;
    }

    /// <summary>
    /// The CanvasGroup and the child named Text are in place before hinweis1 is added to the same
    /// object.
    /// </summary>
    static hinweis1 Hint(string name, Transform parent)
    {
        GameObject g = Go(name, parent, true);
        g.AddComponent<CanvasGroup>();
        Label("Text", g.transform);
        return g.AddComponent<hinweis1>();
    }

    static Menue Menu(string name, Transform parent)
    {
        GameObject g = Go(name, parent, true);
        // The UIPanels child is created here and handed to the Menue right away, so every menu
        // built through this helper has one.
        Menue m = g.AddComponent<Menue>();
        m.UIPanels = Go("UIPanels", g.transform, true);
        return m;
    }

    static Slider Bar(string name, Transform parent)
    {
        GameObject g = Go(name, parent, true);
        Slider s = g.AddComponent<Slider>();
        Go("Background", g.transform, true);
        Go("Fill", g.transform, true);
        Label("Text", g.transform);
        return s;
    }

    static Image Poison(string name, Transform parent)
    {
        // The returned image sits under a parent named name + "Parent", next to a sibling image
        // called Flasche; callers keep only the inner image.
        GameObject p = Go(name + "Parent", parent, true);
        Image i = Go(name, p.transform, true).AddComponent<Image>();
        Go("Flasche", p.transform, true).AddComponent<Image>();
        return i;
    }

    // ------------------------------------------------------------------ the opener

    static void BuildOpener()
    {
        // The GameController root comes first: the other objects wake after it.
        GameObject gcGo = Go("GameController");
        // Tagged so the object can be found by its GameController tag.
        gcGo.tag = "GameController";
        gcGo.AddComponent<AudioSource>();
        GameController gc = gcGo.AddComponent<GameController>();
        gc.speichern = gcGo.AddComponent<Speichern>();
        gc.load = gcGo.AddComponent<Laden>();
        BackgroundMusik bm = gcGo.AddComponent<BackgroundMusik>();
        bm.audio = gcGo.GetComponent<AudioSource>();
        bm.hintergrundClips = Clips("Musik", 2);
        gc.Hintergrundmusik = bm;
        // Must be set before BuildPlayer, which copies gc.audioMixer to the Player.
        gc.audioMixer = new AudioMixer { name = "Mixer" };
        // The keypad's code (CheckTastenEingaben) moves on to the second.
        gc.missionen = new[] { new Missionen { missionstext = "Finde den Weg in die Pyramide." }, new Missionen { missionstext = "Steig durch die Falltür in die Pyramide hinab." } };
        gc.clips = Clips("GC", 4);
        gc.voiceNotesW = Clips("StimmeW", 4);
        gc.voiceNotesM = Clips("StimmeM", 4);

        // BuildPlayer comes before BuildHud, because the HUD reads gc.player and gc.playerScript.
        BuildPlayer(gc);
        BuildHud(gc);

        // The level roots, the map drawer and the inventory window stay with the controller.
        GameObject sg = Go("Singletons", gcGo.transform);
        Singletons sgs = sg.AddComponent<Singletons>();
        // Needs gc.canvas, so it only works after BuildHud.
        sgs.text = Label("SingletonsLog", gc.canvas.transform);
        string[] levels = { Level, "ObersteEbene", "MittlereEbene", "TiefeEbene" };
        List<GameObject> childs = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            // The letters give the names SingletonO, SingletonM, SingletonT and SingletonK for i =
            // 0 to 3.
            GameObject lv = Go("Singleton" + "OMTK"[i], sg.transform);
            if (i == 0) lv.AddComponent<SingletonO>().thisScene = levels[i];
            if (i == 1) lv.AddComponent<SingletonM>().thisScene = levels[i];
            if (i == 2) lv.AddComponent<SingletonT>().thisScene = levels[i];
            if (i == 3) lv.AddComponent<SingletonK>().thisScene = levels[i];
            GameObject inhalt = Go("Inhalt", lv.transform);
            // Only the first level gets content here; BuildCreatures later finds it again through
            // GetChild(0).Find("Inhalt"), so this order of children matters.
            if (i == 0) LevelContent(inhalt.transform);
            childs.Add(lv);
        }
        // The array order matches the loop, and so the order of the levels array.
        sgs.childs = childs.ToArray();
        gc.Singletons = sg;

        GameObject md = Go("mapDrawer", gcGo.transform, true);
        // Five map pages, Karte0 to Karte4, all inactive to begin with.
        for (int i = 0; i < 5; i++) Go("Karte" + i, md.transform, true).SetActive(false);
        gc.mapDrawer = md;
        // Reads gc.canvas1, which BuildHud set.
        gc.canvas1.mapDrawer = md;

        GameObject win = Go("InventarFenster", gcGo.transform, true);
        win.SetActive(false);
        GameObject grid = Go("Grid", Go("Panel", win.transform, true).transform, true);
        ShowInventarItems sii = grid.AddComponent<ShowInventarItems>();
        sii.Farbstreifen = new[] { BlankSprite("Farbstreifen") };
        // The Taler label goes on the grid's parent Panel, beside the item grid rather than inside
        // it.
        sii.taler = Label("Taler", grid.transform.parent);
        sii.canvas1 = gc.canvas1;
        gc.ShowInventarItems = win;
        gc.canvas1.showInventarItems = sii;
        BuildInventory(gc, sii);

        // These builders run after the controller, player, HUD, singletons and inventory window
        // exist: BuildOpenerCanvas reads gc.canvas1.setPlayer, and BuildCreatures reads
        // gc.Singletons.
        BuildOpenerCanvas(gc);
        BuildInteraction(gc);
        BuildMusic(gc);
        BuildCreatures(gc);
        BuildPuzzles(gc);
        BuildMap(gc);
    }

    static void BuildPlayer(GameController gc)
    {
        GameObject pl = Go("FPSController");
        pl.tag = "Player";
        PlayerFPSController fps = pl.AddComponent<PlayerFPSController>();
        // The movement script and the Player script both start disabled, and the player's camera
        // below starts inactive.
        fps.enabled = false;
        fps.walkSounds = new List<AudioClip>(Clips("Schritt", 4));
        Player ps = pl.AddComponent<Player>();
        ps.enabled = false;
        ps.audioMixer = gc.audioMixer;
        pl.AddComponent<AudioSource>();
        pl.AddComponent<SaveDataCollector>();
        Health hl = pl.AddComponent<Health>();
        // Both values start at 100.
        hl.TP = 100;
        hl.HP = 100;
        hl.post = ScriptableObject.CreateInstance<PostProcessingProfile>();
        hl.Dead = ScriptableObject.CreateInstance<PostProcessingProfile>();
        hl.damageSounds = Clips("Schmerz", 2);
        Inventar inv = pl.AddComponent<Inventar>();
        // The player starts with zero Taler.
        inv.Taler = new InventarItem("Taler", 0);
        inv.playerScript = ps;
        inv.InventarAdd = Clips("Aufheben", 2);
        inv.ausruesten = Clips("Ausruesten", 1);
        inv.InventarWegschmeissen = Clips("Wegwerfen", 1);

        GameObject cam = Go("Kamera", pl.transform);
        cam.tag = "MainCamera";
        cam.SetActive(false);
        // The camera sits 0.7 above the player's origin.
        cam.transform.localPosition = new Vector3(0, 0.7f, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        PostProcessingBehaviour pp = cam.AddComponent<PostProcessingBehaviour>();
        // One profile serves as the camera's profile, as Player.PostNormal and as Health.post;
        // Health.Dead and the menu profile are separate instances.
        ps.PostNormal = pp.profile = hl.post;
        ps.Menue = ScriptableObject.CreateInstance<PostProcessingProfile>();
        // The raycast on the camera gets the Player script and uses E as its action key.
        cam.AddComponent<raycast>().playerScript = ps;
        cam.GetComponent<raycast>().actionKey = KeyCode.E;
        Go("Waffenhalter", cam.transform);
        Go("Taschenlampe", pl.transform);
        Go("Koerper", pl.transform);
        Go("Kartenkamera", pl.transform).SetActive(false);

        gc.player = pl;
        gc.playerScript = ps;
        gc.fps = fps;
        gc.health = hl;
        gc.inventar = inv;
    }

    static void BuildHud(GameController gc)
    {
        GameObject cv = Go("Canvas", null, true);
        // The HUD canvas starts inactive; the opener's own canvas, built later, is a separate root
        // that stays active.
        cv.SetActive(false);
        cv.AddComponent<Canvas>();
        cv.AddComponent<AudioSource>();
        Canvas1 c1 = cv.AddComponent<Canvas1>();
        c1.UISounds = Clips("UI", 6);
        c1.BKSounds = Clips("BK", 2);
        c1.player = gc.player;
        c1.playerScript = gc.playerScript;
        c1.Menu = Menu("Menu", cv.transform).gameObject;
        c1.gameOverlays = Go("gameOverlays", cv.transform, true);
        c1.DialogUI = Go("DialogUI", cv.transform, true);
        c1.DialogUI.SetActive(false);
        c1.hinweis = Hint("hinweis", cv.transform);
        c1.hinweis1 = Hint("hinweis1", cv.transform);
        c1.hinweisUse = Hint("hinweisUse", cv.transform);
        HinweisInstant hi = Go("hinweisEffekte", cv.transform, true).AddComponent<HinweisInstant>();
        hi.text = Label("Text", hi.transform);
        hi.hintergrundstreifen = Go("Streifen", hi.transform, true).AddComponent<Image>();
        // Health and poison are each built twice: one copy in the in-game overlays and one in the
        // menu.
        c1.health = Bar("health", c1.gameOverlays.transform);
        c1.HealthUI = Bar("HealthUI", c1.Menu.transform);
        c1.poisen = Poison("poisen", c1.gameOverlays.transform);
        c1.poisenUI = Poison("poisenUI", c1.Menu.transform);
        GameObject wui = Go("weaponUI", c1.gameOverlays.transform, true);
        c1.weaponUI = wui.AddComponent<Image>();
        Label("Schuss", wui.transform);
        Label("Munition", wui.transform);
        c1.playerSkin = Go("playerSkin", c1.Menu.transform, true).AddComponent<Image>();
        setPlayerSettingsafterLoad spl = Go("setPlayer", c1.Menu.transform, true).AddComponent<setPlayerSettingsafterLoad>();
        spl.playerSkin = c1.playerSkin;
        spl.playerName = Label("Spielername", spl.transform);
        c1.setPlayer = spl;
        GameObject kg = Go("KompassGruppe", c1.gameOverlays.transform, true);
        kg.AddComponent<CanvasGroup>();
        GameObject k = Go("Kompass", kg.transform, true);
        // The compass image is a RawImage on the same object as Kompass1.
        k.AddComponent<Kompass1>().kompassImageRAW = k.AddComponent<RawImage>();
        c1.Kompass = k;

        // Beside the overlays, not under them: the menu hides the overlays, and the bar keeps filling.
        GameObject epg = Go("EP", cv.transform, true);
        EP ep = epg.AddComponent<EP>();
        ep.canvasGroup = epg.AddComponent<CanvasGroup>();
        ep.audio = epg.AddComponent<AudioSource>();
        ep.text = Label("Text", epg.transform);
        ep.curLvl = Label("curLvl", epg.transform, "1");
        ep.nextLvl = Label("nextLvl", epg.transform, "2");
        ep.slider = Go("Slider", epg.transform, true).AddComponent<Slider>();
        // Both EP sliders run from their default minimum to 100, and the level labels start at 1
        // and 2.
        ep.slider.maxValue = 100;
        GameObject smp = Go("EPMenu", c1.Menu.transform, true);
        ep.sliderMenu = Go("Slider", smp.transform, true).AddComponent<Slider>();
        ep.sliderMenu.maxValue = 100;
        // These menu labels are plain Texts; nothing here links them to the EP component.
        Label("Titel", smp.transform, "EP");
        Label("curLvl", smp.transform, "1");
        Label("nextLvl", smp.transform, "2");
        c1.ep = ep;

        GameObject karte = Go("Karte", cv.transform, true);
        karte.SetActive(false);
        c1.karte = karte.AddComponent<Karte>();
        c1.npcText = Go("npcText", cv.transform, true);
        c1.npcText.AddComponent<CanvasGroup>();
        // The Text sits on the npcText object itself, and the Balken/Fill image is added before
        // the npcText component.
        c1.npcText.AddComponent<Text>();
        Go("Fill", Go("Balken", c1.npcText.transform, true).transform, true).AddComponent<Image>();
        c1.npcText.AddComponent<npcText>();
        c1.Notiz = Go("Notiz", cv.transform, true);
        c1.Notiz.SetActive(false);
        c1.UIshowRoom = Go("UIshowRoom", cv.transform, true);
        c1.UIshowRoom.SetActive(false);
        c1.InvShowRoom = Go("InvShowRoom", cv.transform, true);
        c1.InvShowRoom.SetActive(false);

        // A back-reference, so the Player script can reach the HUD it belongs to.
        gc.playerScript.canvas1 = c1;
        gc.canvas = cv;
        gc.canvas1 = c1;
        gc.hinweis = c1.hinweis;
        gc.hinweis1 = c1.hinweis1;
        gc.hinweisUse = c1.hinweisUse;
        gc.hinweisEffekte = hi;
        HealthHud(gc);
        BuildDialogHud(gc);
    }

    static void BuildOpenerCanvas(GameController gc)
    {
        GameObject oc = Go("CanvasOpener", null, true);
        oc.AddComponent<Canvas>();
        oc.AddComponent<AudioSource>();
        CanvasOpener co = oc.AddComponent<CanvasOpener>();
        co.gc = gc;
        co.UISounds = Clips("UI", 4);
        co.Menu = Menu("Menu", oc.transform).gameObject;
        co.hinweis1 = Hint("hinweis1", oc.transform);
        hinweis1 hu = Hint("hinweisUpdate", oc.transform);
        co.hinweisUpdate = hu.gameObject;
        // checkForUpdates sits on the hinweisUpdate object and reads its current version from a
        // visible label on the opener canvas.
        checkForUpdates cfu = hu.gameObject.AddComponent<checkForUpdates>();
        cfu.currentVersion = Label("Version", oc.transform, "1.13");
        Go("UpdateKrok", oc.transform, true).SetActive(false);
        // The opener's form sets the HUD's skin and name.
        co.setPlayer = gc.canvas1.setPlayer;
        GameObject menuCam = Go("MenueKamera", oc.transform);
        // While the player's camera is inactive, this is the active camera tagged MainCamera.
        menuCam.tag = "MainCamera";
        menuCam.AddComponent<Camera>();
        Go("AdminObjekte", oc.transform, true).AddComponent<checkAdmin>();
        gc.canvasOpener = co;
        BuildNewGame(gc, co);
        BuildSave(gc, co);
        BuildSettings(gc, co);
        BuildUpdate(co);
    }


    // ------------------------------------------------------------------ the intro and the level

    static void BuildIntro()
    {
        GameObject g = Go("Intro");
        VideoPlayer vp = g.AddComponent<VideoPlayer>();
        // The VideoPlayer does not start on its own. SkipIntro controls it, while PlayVideo1 shows
        // a second clip of the same length on the RawImage.
        vp.playOnAwake = false;
        vp.clip = VideoClip.Create("Intro", IntroLength);
        g.AddComponent<SkipIntro>().videoplayer = vp;
        GameObject ri = Go("Video", null, true);
        PlayVideo1 pv = ri.AddComponent<PlayVideo1>();
        pv.image = ri.AddComponent<RawImage>();
        pv.videoToPlay = VideoClip.Create("Intro", IntroLength);
    }

    /// <summary>The outdoor level's objects kept with the controller (under SingletonO).</summary>
    static void LevelContent(Transform inhalt)
    {
        GameObject kiste = Go("Kiste", inhalt);
        // The crate stands at (3, 0.5, 3) with a collider and SaveMyTransform; the vase at (-3,
        // 0.5, 3) is a bare object.
        kiste.transform.position = new Vector3(3, 0.5f, 3);
        kiste.AddComponent<BoxCollider>();
        kiste.AddComponent<SaveMyTransform>();
        Go("Vase", inhalt).transform.position = new Vector3(-3, 0.5f, 3);
        HealthContent(inhalt);
    }

    static void BuildLevel()
    {
        GameObject eingang = Go("Eingang");
        eingang.transform.position = new Vector3(0, 1, 2);
        BoxCollider zone = eingang.AddComponent<BoxCollider>();
        zone.isTrigger = true;
        // Centred at (0, 1, 2), the trigger spans x from -2 to 2, y from 0 to 2 and z from 1.75 to
        // 2.25.
        zone.size = new Vector3(4, 2, 0.5f);
        PlayerTrigger pt = eingang.AddComponent<PlayerTrigger>();
        GameObject licht = Go("Eingangslicht");
        licht.AddComponent<Light>();
        licht.SetActive(false);
        // A persistent listener: when passedZ is invoked, the entrance light is turned on.
        pt.passedZ.AddPersistentListener(() => licht.SetActive(true));
        pt.ObjectstoHide = new[] { Go("Vorhang") };

        GameObject sp = Go("SpawnPoints");
        GameObject a = Go("A", sp.transform);
        // Spawn point A at (0, 1, 0) lies in front of the entrance zone and is linked to its
        // trigger.
        a.transform.position = new Vector3(0, 1, 0);
        a.AddComponent<SpawnPoint>().playerTrigger = pt;
        GameObject boden = Go("Boden");
        boden.AddComponent<TerrainCollider>();

        GameObject json = Go("Schwebestein");
        // Placed at (0, 2, 10), ahead of the entrance.
        json.transform.position = new Vector3(0, 2, 10);
        json.AddComponent<jsonTransform>();
        json.AddComponent<Bla>();
        HealthLevel(boden);
        BuildDialogLevel();
        LevelItems(sp.transform);
        BuildDoors();
        GrabWegweiser();
        MusicLevel();
        BuildWeapons();
    }
}
