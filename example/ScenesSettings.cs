// The host's part: the options window of the opener's menu and of the HUD menu (audio, display,
// controls) and the HUD's FPS display, wired as the scene would wire them.
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Adds the FPS display to the HUD overlays. It then builds the options window twice, once in
    /// the opener menu (opener true) and once in the HUD menu (opener false). Each call creates its
    /// own sliders and components, and both windows' FPS toggles act on the same display object.
    /// </summary>
    static void BuildSettings(GameController gc, CanvasOpener co)
    {
        GameObject fpsAnzeige = Go("FPS", gc.canvas1.gameOverlays.transform, true);
        fpsAnzeige.AddComponent<fps>();
        Label("Text", fpsAnzeige.transform, "FPS");
        // The menu camera shows the game's own profile, so the opener's brightness reaches the level.
        co.transform.Find("MenueKamera").gameObject.AddComponent<PostProcessingBehaviour>().profile = gc.playerScript.PostNormal;
        Optionen(gc, co.Menu.transform, true, fpsAnzeige);
        Optionen(gc, gc.canvas1.Menu.transform, false, fpsAnzeige);
    }

    /// <summary>A slider with the three engine children and the value text as child 3.</summary>
    static Slider Regler(string name, Transform parent, float min, float max, float value, bool anzeige = true)
    {
        GameObject g = Go(name, parent, true);
        Slider s = g.AddComponent<Slider>();
        Go("Background", g.transform, true);
        Go("Fill Area", g.transform, true);
        Go("Handle Slide Area", g.transform, true);
        // Wert is created after the three engine children, which is what puts it at index 3.
        // Adding a child before it would shift that index.
        Label("Wert", g.transform);
        s.minValue = min;
        s.maxValue = max;
        // The value is set after min and max because Slider clamps to its current range. For
        // example, a mouse sensitivity of 5 set while the range was still 0..1 would become 1. It
        // is also set before the listener at 114, so the starting value does not reach MySlider.
        s.value = value;
        // The dB sliders and the brightness slider pass false, so they get no MySlider.
        if (anzeige) s.onValueChanged.AddPersistentListener(g.AddComponent<MySlider>().valueChanged);
        return s;
    }

    /// <summary>
    /// A one-way link: a mapValues on von, with slider set to von and otherSlider set to nach, runs
    /// on von's value changes. The audio block calls it in both directions for each slider pair.
    /// </summary>
    static void Koppeln(Slider von, Slider nach)
    {
        mapValues m = von.gameObject.AddComponent<mapValues>();
        m.slider = von;
        m.otherSlider = nach;
        von.onValueChanged.AddPersistentListener(m.valueChanges);
    }

    static Text Auswahl(string name, Transform parent)
    {
        GameObject g = Go(name, parent, true);
        g.AddComponent<Image>();
        // The assignment yields the caption Text, so callers get the label rather than the
        // Dropdown. They reach the Dropdown through the label's parent, as at 185 and 189.
        return g.AddComponent<Dropdown>().captionText = Label("Label", g.transform);
    }

    /// <summary>
    /// Creates a Titelleistenfarbe with four child sliders named R, G, B and A by indexing "RGBA".
    /// Every slider calls changeColor, and the array is returned in that R, G, B, A order.
    /// </summary>
    static Slider[] Farbe(string name, Transform parent, Image fenster)
    {
        Titelleistenfarbe t = Go(name, parent, true).AddComponent<Titelleistenfarbe>();
        t.Fensterbereich = fenster;
        Slider[] s = new Slider[4];
        for (int i = 0; i < 4; i++)
        {
            s[i] = Go("RGBA"[i].ToString(), t.transform, true).AddComponent<Slider>();
            s[i].onValueChanged.AddPersistentListener(t.changeColor);
        }
        return s;
    }

    /// <summary>
    /// opener decides whether the HUD-only controls (compass alpha, inventory slot size) are added.
    /// It is also passed on to KeySelectorControlls.
    /// </summary>
    static void Optionen(GameController gc, Transform menu, bool opener, GameObject fpsAnzeige)
    {
        GameObject win = Go("Optionen", menu, true);
        // The window starts hidden. The Einstellungen button added to the menu opens it, and
        // Schliessen closes it.
        win.SetActive(false);
        Image titel = Go("Titelleiste", win.transform, true).AddComponent<Image>();
        titel.color = new Color(0.3f, 0.3f, 0.3f, 1);
        Label("Text", titel.transform, "Optionen");
        Image inhalt = Go("Inhalt", win.transform, true).AddComponent<Image>();
        inhalt.color = new Color(0.8f, 0.2f, 0.2f, 1);
        win.AddComponent<DragMe>();
        Knopf("Einstellungen", menu, "Optionen").onClick.AddPersistentListener(() => win.SetActive(true));
        Knopf("Schliessen", win.transform, "Schließen").onClick.AddPersistentListener(() => win.SetActive(false));

        // Audio: the player sets 0..100; mapValues carries it to the mixer's decibels and back.
        GameObject audio = Go("Audio", win.transform, true);
        SetGameAudioSettings sa = audio.AddComponent<SetGameAudioSettings>();
        sa.audioMixer = gc.audioMixer;
        Slider[] dB = new Slider[4];
        // The channel order must match the field assignments at 173..176: index 0 is Sprache and
        // goes to sprachLautstärke, and so on. Reordering this array would send a channel's dB
        // slider to the wrong field.
        string[] kanaele = { "Sprache", "Effekte", "UI", "Musik" };
        for (int i = 0; i < 4; i++)
        {
            Slider regler = Regler(kanaele[i], audio.transform, 0, 100, 100);
            regler.wholeNumbers = true;
            // Each channel has a hidden child slider covering -80..0 with no display. Its start of
            // 0 pairs with the percent slider's 100, and only these dB sliders are handed to sa.
            dB[i] = Regler("dB", regler.transform, -80, 0, 0, false);
            Koppeln(regler, dB[i]);
            Koppeln(dB[i], regler);
        }
        sa.sprachLautstärke = dB[0];
        sa.effektLautstärke = dB[1];
        sa.UILautstärke = dB[2];
        sa.bkMusikLautstärke = dB[3];
        Knopf("Anwenden", audio.transform, "Anwenden").onClick.AddPersistentListener(sa.setSettings);

        // Display: the fullscreen toggle comes before the resolution list, which applies at once.
        GameObject grafik = Go("Grafik", win.transform, true);
        SetGameSettings sg = grafik.AddComponent<SetGameSettings>();
        sg.fullScreen = Go("Vollbild", grafik.transform, true).AddComponent<Toggle>();
        sg.fullScreen.gameObject.AddComponent<isFullScreen>();
        sg.res = Auswahl("Aufloesung", grafik.transform);
        // sg.res is the caption label, so its parent is the Dropdown's object. The
        // GetComponent<Dropdown>() at 187 works because gsr is placed on that same object.
        getScreenResolutions gsr = sg.res.transform.parent.gameObject.AddComponent<getScreenResolutions>();
        gsr.fullScreen = sg.fullScreen.gameObject;
        gsr.GetComponent<Dropdown>().onValueChanged.AddPersistentListener(gsr.onValueChange);
        sg.quali = Auswahl("Qualitaet", grafik.transform);
        sg.quali.transform.parent.gameObject.AddComponent<getQualityTemplates>();
        Label("AktuelleAufloesung", grafik.transform).gameObject.AddComponent<showCurrentResolution>();
        sg.showFPS = Go("FPSAnzeigen", grafik.transform, true).AddComponent<Toggle>();
        sg.showFPS.isOn = false;
        // The lambda ignores the toggle value x and passes the shared FPS object to
        // showHideFpsCounter on every change.
        sg.showFPS.onValueChanged.AddPersistentListener(x => sg.showHideFpsCounter(fpsAnzeige));
        // The screenshot multiplier is restricted to whole numbers from 1 to 4, and sg receives
        // the slider's GameObject rather than the Slider.
        Slider multi = Regler("Screenshot", grafik.transform, 1, 4, 1);
        multi.wholeNumbers = true;
        sg.screenshotMulti = multi.gameObject;
        sg.KompassAlpha = Regler("Kompass", grafik.transform, 0, 1, 1);
        // Brightness ranges over 0..3, starts at 0 and gets no MySlider.
        sg.helligkeit = Regler("Helligkeit", grafik.transform, 0, 3, 0, false);
        sg.helligkeit.gameObject.AddComponent<Helligkeit>();
        sg.farbsliderTitel = Farbe("Titelfarbe", grafik.transform, titel);
        sg.farbsliderContent = Farbe("Inhaltfarbe", grafik.transform, inhalt);
        Button admin = Knopf("AdminZuruecksetzen", grafik.transform, "Admin-Status löschen");
        admin.onClick.AddPersistentListener(sg.deleteAdminStatus);
        sg.Admin = admin.gameObject;
        Knopf("Anwenden", grafik.transform, "Anwenden").onClick.AddPersistentListener(sg.setSettings);
        if (!opener)
        {
            CanvasGroup kompass = gc.canvas1.Kompass.transform.parent.GetComponent<CanvasGroup>();
            // Only the HUD window writes the compass alpha straight to the CanvasGroup on the
            // compass's parent, so the opener window's compass slider has no such listener.
            sg.KompassAlpha.onValueChanged.AddPersistentListener(a => kompass.alpha = a);
            GameObject grid = gc.canvas1.showInventarItems.gameObject;
            setInventarSlotsSize slots = Regler("Inventarslots", grafik.transform, 0.5f, 2, 1).gameObject.AddComponent<setInventarSlotsSize>();
            // Reuses a GridLayoutGroup already on the grid, else adds one. Unity's null check on a
            // missing component makes the condition false.
            slots.gridLayout = grid.GetComponent<GridLayoutGroup>() ? grid.GetComponent<GridLayoutGroup>() : grid.AddComponent<GridLayoutGroup>();
            slots.GetComponent<Slider>().onValueChanged.AddPersistentListener(slots.Onchange);
        }

        // Controls: a key button opens the prompt for its action; the button's name is the key.
        GameObject steuerung = Go("Steuerung", win.transform, true);
        saveControllSettings sc = steuerung.AddComponent<saveControllSettings>();
        // Ranges over 0.5..10 and starts at the current gc.fps.mouseSensitivity. The
        // readPref_assignSlider is given the prefs name mouseSensitivity.
        sc.mouseSensitivity = Regler("Maus", steuerung.transform, 0.5f, 10, gc.fps.mouseSensitivity);
        sc.mouseSensitivity.gameObject.AddComponent<readPref_assignSlider>().PlayprefsName = "mouseSensitivity";
        Knopf("Anwenden", steuerung.transform, "Anwenden").onClick.AddPersistentListener(sc.setSettings);
        GameObject wahl = Go("Tastenwahl", steuerung.transform, true);
        wahl.SetActive(false);
        Label("Hinweis", wahl.transform, "Drücke eine Taste für");
        Label("Aktion", wahl.transform);
        KeySelectorControlls ks = wahl.AddComponent<KeySelectorControlls>();
        ks.Opener = opener;
        // namen and tasten are parallel arrays: index i pairs an action name with its current key.
        // The loop runs over namen.Length, so both arrays must hold the same five entries.
        string[] namen = { "actionKey", "menueKey", "jumpKey", "runKey", "crouchKey" };
        KeyCode[] tasten = { gc.player.transform.GetChild(0).GetComponent<raycast>().actionKey, gc.playerScript.menueKey, gc.fps.jumpButton, gc.fps.sprintButton, gc.fps.crouchButton };
        for (int i = 0; i < namen.Length; i++)
        {
            // Each button is named after its action, such as jumpKey, and labelled with the key's
            // KeyCode name, such as Space. Its label child gets readPref_assignText with the same
            // action name.
            Button b = Knopf(namen[i], steuerung.transform, tasten[i].ToString());
            b.transform.GetChild(0).gameObject.AddComponent<readPref_assignText>().PlayprefsName = namen[i];
            // b is declared inside the loop body, so each lambda captures its own button. The
            // sender is passed to ks before the prompt is shown at 235.
            b.onClick.AddPersistentListener(() => ks.getSender(b.gameObject));
            b.onClick.AddPersistentListener(() => wahl.SetActive(true));
        }
    }
}
