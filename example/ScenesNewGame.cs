// The host's part: the opener's menu with the new-game form, and the HUD menu's buttons, wired as
// the scene would wire them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Each name becomes a blank skin sprite and a skin button in the new-game panel. A name's
    /// position in this array is the skin index that its button passes to setSkin.
    /// </summary>
    public static readonly string[] Skins = { "Grabsch", "Alabaster", "Reichsapfel", "Lotosblume", "Skarabaea", "Perlmutt" };

    /// <summary>
    /// Builds a child object with an Image and a "Text" label under it, then adds the Button last
    /// and returns it, so callers can wire onClick on the result.
    /// </summary>
    static Button Knopf(string name, Transform parent, string text)
    {
        GameObject g = Go(name, parent, true);
        g.AddComponent<Image>();
        Label("Text", g.transform, text);
        return g.AddComponent<Button>();
    }

    static void BuildNewGame(GameController gc, CanvasOpener co)
    {
        Transform menu = co.Menu.transform;
        Knopf("Verlassen", menu, "Verlassen").onClick.AddPersistentListener(co.EndKrok);

        GameObject panel = Go("NeuesSpiel", menu, true);
        panel.AddComponent<PanelNeuenSpielstanderstellen>();
        // The difficulty (Leicht, Normal, Schwer) is chosen here and shown in the HUD menu's statistics.
        Dropdown stufe = Auswahl("Schwierigkeit", panel.transform).GetComponentInParent<Dropdown>();
        stufe.AddOptions(new List<string> { "Leicht", "Normal", "Schwer" });
        // The dropdown shows the controller's current gameLevel, and a choice is passed on as the
        // option's index. The option order therefore fixes the values: Leicht is 0, Normal 1 and
        // Schwer 2.
        stufe.value = gc.gameLevel;
        stufe.onValueChanged.AddPersistentListener(gc.setGamelevel);

        GameObject feld = Go("Name", panel.transform, true);
        InputField input = feld.AddComponent<InputField>();
        input.textComponent = Label("Text", feld.transform);

        Button erstellen = Knopf("Erstellen", panel.transform, "Erstellen");
        // The button starts disabled. Every edit of the name field calls enableErstellen, which
        // decides whether it may be pressed.
        erstellen.interactable = false;
        setNewGame sn = erstellen.gameObject.AddComponent<setNewGame>();
        sn.SpielerName = input.textComponent;
        sn.CanvasOpener = co;
        // The new text x is ignored; enableErstellen is called on every change.
        input.onValueChanged.AddPersistentListener(x => sn.enableErstellen());
        erstellen.onClick.AddPersistentListener(sn.Set);
        // Registered after sn.Set, so the new game's data is set first, then the player jumps to
        // the level named Level + "A".
        erstellen.onClick.AddPersistentListener(() => gc.load.Beam(Level + "A"));

        List<Sprite> sprites = new List<Sprite>();
        List<GameObject> skins = new List<GameObject>();
        for (int i = 0; i < Skins.Length; i++)
        {
            // A copy for the closure. The loop variable i is one shared variable, so every lambda
            // would read its final value, 6.
            int index = i;
            GameObject skin = Go("Skin" + i, panel.transform, true);
            skin.AddComponent<Image>();
            Button b = skin.AddComponent<Button>();
            GameObject bild = Go("Bild", skin.transform, true);
            Image img = bild.AddComponent<Image>();
            img.sprite = BlankSprite(Skins[i]);
            // Sprites are added in Skins order, so list index i matches the setSkin(i) of the same
            // button.
            sprites.Add(img.sprite);
            b.onClick.AddPersistentListener(() => sn.setSkin(index));
            GameObject wahl = Go("Wahl", bild.transform, true);
            Toggle toggle = wahl.AddComponent<Toggle>();
            toggle.isOn = false;
            ToogleSkinSet tss = wahl.AddComponent<ToogleSkinSet>();
            tss.newGame = sn;
            toggle.onValueChanged.AddPersistentListener(x => tss.setSkin());
            skins.Add(b.gameObject);
        }
        // Three holders get the same list instance, so all of them index the same sprites.
        sn.skins = skins.ToArray();
        gc.canvas1.setPlayer.skins = sprites;
        gc.canvas1.skins = sprites;
        co.skins = sprites;

        // The HUD menu: back to the game, and the end of the game.
        Canvas1 c1 = gc.canvas1;
        Knopf("Weiter", c1.Menu.transform, "Weiter").onClick.AddPersistentListener(c1.toggleMenu);
        Knopf("Beenden", c1.Menu.transform, "Spiel beenden").onClick.AddPersistentListener(c1.EndGame);
    }
}
