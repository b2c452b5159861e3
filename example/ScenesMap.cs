// The host's part: the full map of the HUD (one blank map image and material a level, the player
// arrow, the close button, the note marker with its text field and note template), the compass
// strip's texture and the older compass needle on the player, wired as the scene would wire them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>A blank map sprite of the given aspect (w:h), as the map images are shaped.</summary>
    static Sprite MapSprite(string name, int w, int h)
    {
        Sprite s = Sprite.Create(new Texture2D(w, h) { name = name }, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    static void BuildMap(GameController gc)
    {
        Canvas1 c1 = gc.canvas1;
        Karte k = c1.karte;
        k.inventarItems = gc.ShowInventarItems;
        GameObject frosch = Go("Frosch", c1.Menu.transform, true);
        frosch.AddComponent<Image>();
        k.Menüfrosch = frosch;
        Transform menu = c1.Menu.transform;
        // The menu's entries (not its closed pages such as the options and the help).
        k.Menü = menu.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();

        // One map a level (build index 1..5); the first four show the saved map layers.
        int[] breite = { 10, 10, 15, 15, 114 };
        k.karten = new Sprite[5];
        k.mapMaterial = new Material[5];
        for (int i = 0; i < 5; i++)
        {
            k.karten[i] = MapSprite("Karte" + i, breite[i], breite[i] > 100 ? 100 : 10);
            k.mapMaterial[i] = new Material((Shader)null) { name = "Karte" + i };
            if (i < gc.load.RT.Length) k.mapMaterial[i].mainTexture = gc.load.RT[i];
        }
        k.karte = Go("Bild", k.transform, true).AddComponent<Image>();
        Transform bild = k.karte.transform;
        k.pfeil = Go("Pfeil", bild, true);
        k.pfeil.AddComponent<Image>();
        Knopf("Schliessen", k.transform, "Schließen").onClick.AddPersistentListener(() => k.KarteAlpha(0));

        // A note: the marker follows the mouse, a click opens its text field, OK places the note.
        Text vorlage = Label("Notizvorlage", bild);
        vorlage.gameObject.SetActive(false);
        GameObject marker = Go("Notizmarker", bild, true);
        marker.SetActive(false);
        Image markerBild = marker.AddComponent<Image>();
        followMouse fm = marker.AddComponent<followMouse>();
        fm.Notizvorlage = vorlage.gameObject;
        GameObject feld = Go("Eingabe", marker.transform, true);
        feld.SetActive(false);
        InputField input = feld.AddComponent<InputField>();
        input.textComponent = fm.InputfieldText = Label("Text", feld.transform);
        Knopf("OK", feld.transform, "OK").onClick.AddPersistentListener(fm.Kartennotizsetzen);
        Button notiz = Knopf("NotizSetzen", k.transform, "Notiz setzen");
        notiz.onClick.AddPersistentListener(() => { notiz.gameObject.SetActive(false); marker.SetActive(true); });
        fm.cancelNote.AddPersistentListener(() => { feld.SetActive(false); markerBild.enabled = true; notiz.gameObject.SetActive(true); });

        RawImage streifen = c1.Kompass.GetComponent<RawImage>();
        streifen.texture = new Texture2D(36, 4) { name = "Kompassstreifen" };
        Go("Kompassnadel", gc.player.transform.GetChild(2)).AddComponent<Kompass>();
    }
}
