// The host's part: what the player handles in the level (a loose stone ahead of the spawn point, a
// locked chest to the right and its key ahead left, an apple to the left), the flashlight, a
// footstep zone, a rotating trigger, the hint widgets of the HUD, and the opener's tips, title,
// backdrop, showpiece and sound probe, wired as the scene would wire them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildInteraction(GameController gc)
    {
        Transform pl = gc.player.transform;
        gc.playerScript.plv = new playerValues(3, 2, 4, 1, 3, 2);
        raycast ray = pl.GetChild(0).GetComponent<raycast>();

        GameObject tl = pl.Find("Taschenlampe").gameObject;
        tl.transform.localPosition = new Vector3(0.3f, 0.6f, 0.2f);
        Light licht = tl.AddComponent<Light>();
        licht.type = LightType.Spot;
        licht.intensity = 1.5f;
        licht.enabled = false;
        Taschenlampe lampe = tl.AddComponent<Taschenlampe>();
        lampe.rayC = ray;
        lampe.audio = tl.AddComponent<AudioSource>();
        lampe.audio.clip = BlankClip("Klick", 0.2f);

        // The level's objects, kept with the controller under the outdoor level's root.
        Transform inhalt = gc.Singletons.transform.GetChild(0).Find("Inhalt");
        GameObject stein = Handhabbar("Stein", inhalt, new Vector3(0, 1.6f, 1.2f), 0.4f, "Lockerer Stein");
        stein.AddComponent<Stein>();
        AudioSource kratzen = stein.AddComponent<AudioSource>();
        kratzen.clip = BlankClip("Kratzen");
        stein.GetComponent<Aktion>().Action.AddPersistentListener(kratzen.Play);

        GameObject truhe = Handhabbar("Truhe", inhalt, new Vector3(1.2f, 1.6f, 0), 0.6f, "Truhe öffnen");
        GameObject deckel = Go("Deckel", truhe.transform);
        UseItem ui = truhe.AddComponent<UseItem>();
        ui.useItemName = "Truhenschlüssel";
        ui.Use.AddPersistentListener(() => deckel.SetActive(false));
        truhe.GetComponent<Aktion>().Action.AddPersistentListener(ui.useItem);
        Aufheben("Truhenschlüssel", new Vector3(-1.1f, 1.6f, 0.65f), new InventarItem("Truhenschlüssel", 1, "Useable"), inhalt);

        GameObject apfel = Handhabbar("Apfel", inhalt, new Vector3(-1.2f, 1.6f, 0), 0.3f, "Apfel aufheben");
        AddItem item = apfel.AddComponent<AddItem>();
        item.thisItem = new InventarItem("Apfel", 1, "Food", 1, 3, 0, "Ein Apfel", 10);
        apfel.AddComponent<Effekte>();
        apfel.GetComponent<Aktion>().Action.AddPersistentListener(item.Add);

        GameObject kies = Go("Kiesweg", inhalt);
        kies.transform.position = new Vector3(0, 1, 6);
        BoxCollider kz = kies.AddComponent<BoxCollider>();
        kz.isTrigger = true;
        kz.size = new Vector3(4, 2, 2);
        kies.AddComponent<ChangeFootStepsSounds>().footsteps = Clips("Kies", 4);

        GameObject klinge = Go("Drehklinge", inhalt);
        klinge.transform.position = new Vector3(-6, 1, 8);
        klinge.AddComponent<BoxCollider>().isTrigger = true;
        klinge.AddComponent<Rotate>().speed = 90;
        klinge.AddComponent<ColDetectMode>();

        // The HUD: the overlays fade as one group, the hint line shows an image, a controls
        // picture shows for a while, and the menu has a help page that dims the menu behind it.
        Canvas1 c1 = gc.canvas1;
        c1.gameOverlays.AddComponent<CanvasGroup>();
        Go("Bild", c1.hinweis1.transform, true).AddComponent<Image>().sprite = BlankSprite("Hinweis");
        c1.hinweis1.mitBild = true;
        Engine.RegisterResource("Inventar/Erschrocken", BlankSprite("Erschrocken"));
        GameObject steuerung = Go("Steuerung", c1.gameOverlays.transform, true);
        steuerung.AddComponent<Image>().enabled = false;
        DisablemeafterXSeconds dx = steuerung.AddComponent<DisablemeafterXSeconds>();
        dx.activateTime = 1;
        dx.deactivateTime = 10;

        GameObject hilfe = Go("Hilfe", c1.Menu.transform, true);
        hilfe.SetActive(false);
        hilfe.AddComponent<CanvasGroup>().ignoreParentGroups = true;
        hilfe.AddComponent<showHideParentonEnDisable>();
        Label("Text", hilfe.transform, "WASD gehen, Shift rennen, Leertaste springen, E handeln, L Lampe, P Foto");
        Knopf("Schliessen", hilfe.transform, "Schließen").onClick.AddPersistentListener(() => hilfe.SetActive(false));
        Knopf("HilfeKnopf", c1.Menu.transform, "Hilfe").onClick.AddPersistentListener(() => hilfe.SetActive(true));

        // The opener: a random backdrop, the title fading in and out, and the tips.
        Transform co = gc.canvasOpener.transform;
        RandomSprite rs = Go("Hintergrund", co, true).AddComponent<RandomSprite>();
        rs.gameObject.AddComponent<Image>();
        for (int i = 0; i < 3; i++) rs.sprites.Add(BlankSprite("Hintergrund" + i));
        Label("Titel", co, "Amphor-Moohr").gameObject.AddComponent<fadeInOut>().fadeOutafter = 3;

        // A showpiece in the opener: the A key fires its Aktion once (callEvent).
        GameObject schau = Go("Schaustueck");
        AudioSource klang = schau.AddComponent<AudioSource>();
        klang.clip = BlankClip("Klang");
        schau.AddComponent<Aktion>().Action.AddPersistentListener(klang.Play);
        schau.AddComponent<callEvent>();

        // A sound probe in the opener: while S is held its source plays, with a second sound on top.
        AudioSource probe = Go("Klangprobe").AddComponent<AudioSource>();
        probe.playOnAwake = false;
        probe.clip = BlankClip("Grundton");
        AudioChanger ac = probe.gameObject.AddComponent<AudioChanger>();
        ac.MainSound = probe.clip;
        ac.otherSound = BlankClip("Oberton", 0.5f);

        GameObject tipps = Go("Tipps", gc.canvasOpener.Menu.transform, true);
        WusstestDu wd = tipps.AddComponent<WusstestDu>();
        wd.alpha = tipps.AddComponent<CanvasGroup>();
        wd.image = Go("Bild", tipps.transform, true).AddComponent<Image>();
        wd.text = Label("Text", tipps.transform);
        wd.text.gameObject.AddComponent<wmptyTextfield>();
        wd.texte = new[]
        {
            "Mit E handelst du mit dem, was du ansiehst.", "L schaltet die Lampe ein und aus.",
            "Das Mausrad bündelt den Lichtkegel.", "P nimmt ein Foto auf, Alt+P ohne Anzeigen.",
            "F5 speichert schnell.", "Tab öffnet das Menü.", "Shift lässt dich rennen.", "Ein Apfel stärkt dich.",
        };
        wd.sprites = new Sprite[wd.texte.Length];
        for (int i = 0; i < wd.sprites.Length; i++) wd.sprites[i] = BlankSprite("Tipp" + i);
    }

    /// <summary>A box the player can look at and handle: tag "actionable", an Aktion and an unlit Outline.</summary>
    static GameObject Handhabbar(string name, Transform parent, Vector3 pos, float size, string hinweis)
    {
        GameObject g = Go(name, parent);
        g.tag = "actionable";
        g.transform.position = pos;
        g.AddComponent<BoxCollider>().size = Vector3.one * size;
        g.AddComponent<Aktion>().hinweistext = hinweis;
        g.AddComponent<Outline>().enabled = false;
        return g;
    }
}
