// The host's part: the background music's own source on the controller, the credits in the
// opener's menu, and in the level a music zone, ambient sounds and a corner with test objects,
// wired as the scene would wire them.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildMusic(GameController gc)
    {
        // The music has a source of its own: the controller's first source plays the UI sounds.
        BackgroundMusik bm = gc.Hintergrundmusik;
        bm.audio = gc.gameObject.AddComponent<AudioSource>();
        bm.audio.clip = bm.hintergrundClips[0];
        bm.audio.loop = true;

        Transform menu = gc.canvasOpener.Menu.transform;
        GameObject credits = Go("Credits", menu, true);
        credits.SetActive(false);
        credits.AddComponent<Image>();
        credits.AddComponent<Credits>();
        Label("Text", credits.transform, "Krok | ein Spiel des Krok-Teams | Danke fürs Spielen!");
        Button knopf = Knopf("CreditsKnopf", menu, "Credits");
        Buttons stein = knopf.gameObject.AddComponent<Buttons>();
        stein.otherButtons.Add(knopf.GetComponent<Image>());
        stein.normalColor = new Color(0.8f, 0.8f, 0.8f, 1);
        stein.normalStone = BlankSprite("Stein");
        stein.selStone = BlankSprite("SteinGewaehlt");
        stein.otherButtons[0].color = stein.normalColor;
        stein.otherButtons[0].sprite = stein.normalStone;
        EventTrigger zeiger = knopf.gameObject.AddComponent<EventTrigger>();
        zeiger.triggers.Add(Eintrag(EventTriggerType.PointerEnter, stein.onMouseOver));
        zeiger.triggers.Add(Eintrag(EventTriggerType.PointerExit, stein.onMouseExit));
        knopf.onClick.AddPersistentListener(stein.onMouseClick);
        knopf.onClick.AddPersistentListener(() => credits.SetActive(true));
    }

    static void MusicLevel()
    {
        // East of the spawn the temple grounds: passing the border eastwards plays the temple's
        // music, passing it westwards the outdoor music again.
        GameController gc = GameController.Instance;
        GameObject grenze = Go("Tempelgrenze");
        grenze.transform.position = new Vector3(20, 1, -25);
        grenze.transform.rotation = Quaternion.Euler(0, 90, 0);
        BoxCollider zone = grenze.AddComponent<BoxCollider>();
        zone.isTrigger = true;
        zone.size = new Vector3(3, 3, 3);
        PlayerTrigger pt = grenze.AddComponent<PlayerTrigger>();
        changeBKMusik rein = grenze.AddComponent<changeBKMusik>();
        rein.clip = BlankClip("Tempelmusik", 60);
        changeBKMusik raus = grenze.AddComponent<changeBKMusik>();
        raus.clip = gc.Hintergrundmusik.hintergrundClips[0];
        pt.passedZ.AddPersistentListener(rein.Change);
        pt.passedZnegativ.AddPersistentListener(raus.Change);

        // Crickets chirp now and then, a vulture cries on and off, the wind rises, a fire crackles
        // as loud as it burns (N puts it out, M lights it), an eagle cries once.
        GameObject grillen = Go("Grillenzirpen");
        grillen.transform.position = new Vector3(-25, 0, 25);
        Grillenzirpen gz = grillen.AddComponent<Grillenzirpen>();
        gz.audio = grillen.AddComponent<AudioSource>();
        gz.audio.volume = 0.5f;
        gz.tiersounds = Clips("Grille", 3);
        gz.Startdelay = new Vector2(1, 3);
        gz.ZeitTiereleise = new Vector2(2, 6);

        GameObject geier = Go("Geier");
        geier.transform.position = new Vector3(-20, 15, 30);
        Grillenzirpen gg = geier.AddComponent<Grillenzirpen>();
        gg.geier = true;
        gg.audio = geier.AddComponent<AudioSource>();
        gg.audio.clip = BlankClip("Geierschrei", 2);
        gg.audio.loop = true;
        gg.audio.playOnAwake = false;
        gg.Startdelay = new Vector2(2, 4);
        gg.ZeitTierelaut = new Vector2(2, 4);
        gg.ZeitTiereleise = new Vector2(5, 10);

        GameObject wind = Go("Wind");
        wind.transform.position = new Vector3(0, 5, 40);
        AudioSource ws = wind.AddComponent<AudioSource>();
        ws.clip = BlankClip("Wind", 20);
        ws.loop = true;
        ws.volume = 0;
        audioFadeIn fade = wind.AddComponent<audioFadeIn>();
        fade.targetVolume = 0.6f;
        fade.timetoreachtV = 4;
        fade.StartDelay = 2;

        GameObject feuer = Go("Lagerfeuer");
        feuer.transform.position = new Vector3(-25, 0, -25);
        feuer.transform.rotation = Quaternion.Euler(-90, 0, 0);
        ParticleSystem flammen = feuer.AddComponent<ParticleSystem>();
        flammen.main.startLifetimeMultiplier = 4;
        flammen.emission.rateOverTimeMultiplier = 4;
        flammen.Play();
        feuer.AddComponent<showEmiRate>();
        feuer.AddComponent<ParticleSystemControll>();
        audioVolumeByParticleCount knistern = feuer.AddComponent<audioVolumeByParticleCount>();
        knistern.ps = flammen;
        knistern.audio = feuer.AddComponent<AudioSource>();
        knistern.audio.clip = BlankClip("Knistern", 5);
        knistern.audio.loop = true;

        GameObject adler = Go("Adlerschrei");
        adler.transform.position = new Vector3(30, 20, 30);
        adler.AddComponent<AudioSource>().clip = BlankClip("Adlerschrei", 1.5f);
        adler.AddComponent<AudioInstance>();

        // The test corner the level was built with.
        GameObject ecke = Go("Testecke");
        ecke.transform.position = new Vector3(40, 0, -30);
        GameObject kreisel = Go("Kreisel", ecke.transform);
        kreisel.transform.localPosition = new Vector3(0, 0.5f, 0);
        kreisel.AddComponent<BoxCollider>();
        kreisel.AddComponent<Rigidbody>().useGravity = false;
        kreisel.AddComponent<ShowVelocity>().torque = new Vector3(0, 0.1f, 0);
        kreisel.AddComponent<ShowAbsolutePosition>();
        kreisel.AddComponent<showCollision>();
        kreisel.AddComponent<Animator>();
        kreisel.AddComponent<ShowAnimatorState1>();
        GameObject lot = Go("Lot", ecke.transform);
        lot.transform.localPosition = new Vector3(2, 0.3f, 0);
        lot.AddComponent<TestFromToRotation>();
        lot.AddComponent<showRaytransforms>();
        lot.AddComponent<DrawRay>().RayBone = lot.transform;
        Go("Zeiger", ecke.transform).AddComponent<QuaternionTests>().target = kreisel;
        lot.AddComponent<TestSpriteLoading>();
        lot.AddComponent<MeshCollider>();
        lot.AddComponent<Rigidbody>().isKinematic = true;
        lot.AddComponent<RemoveMCandRB>();
    }
}
