// The host's part: the save panel of the HUD menu, the map layers and the opener's continue slot,
// wired as the scene would wire them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds three groups of objects: four map-layer textures shared by speichern and load, the
    /// HUD menu's save panel, and the opener menu's last-game slot with its load list.
    /// </summary>
    static void BuildSave(GameController gc, CanvasOpener co)
    {
        // Each layer is a 16x16 texture with a depth of 0 bits, named Karte0 to Karte3. The same
        // four objects go to both speichern and load. speichern's RT gets them appended after any
        // entries it already has, while load's RT is replaced by this array.
        RenderTexture[] layers = new RenderTexture[4];
        for (int i = 0; i < 4; i++) layers[i] = new RenderTexture(16, 16, 0) { name = "Karte" + i };
        gc.speichern.RT.AddRange(layers);
        gc.load.RT = layers;

        GameObject panel = Go("Speichern", gc.canvas1.Menu.transform, true);
        GameObject feld = Go("SpielstandName", panel.transform, true);
        InputField input = feld.AddComponent<InputField>();
        // The input field's text component is a new label child. The save button at 22 passes this
        // Text to Speichere, not the InputField.
        input.textComponent = Label("Text", feld.transform);
        feld.AddComponent<GenerateSavegameName>();
        // SaveGameName receives the field's GameObject, so the InputField and the
        // GenerateSavegameName on it stay reachable through it.
        gc.speichern.SaveGameName = feld;
        Knopf("SpeichernKnopf", panel.transform, "Speichern").onClick.AddPersistentListener(() => gc.speichern.Speichere(input.textComponent));
        Knopf("JSONSpeichern", panel.transform, "JSON").onClick.AddPersistentListener(gc.speichern.speichern);
        Go("Vorschau", panel.transform, true).AddComponent<Image>().gameObject.AddComponent<CreateSavegameThumb>();

        GameObject slot = Go("LetzterSpielstand", co.Menu.transform, true);
        // The continue slot starts hidden and is handed to getLastSavedGame as GameSlot.
        slot.SetActive(false);
        Go("Bild", slot.transform, true).AddComponent<Image>();
        Label("Name", slot.transform);
        Button weiter = Knopf("Fortsetzen", slot.transform, "Fortsetzen");
        getLastSavedGame last = co.Menu.AddComponent<getLastSavedGame>();
        last.GameSlot = slot;
        last.KrokSprite = BlankSprite("Krok");
        showLoadingHinweis laden = weiter.gameObject.AddComponent<showLoadingHinweis>();
        laden.Hinweis = co.hinweis1;
        // The hint listener is added before loadLastGame, so a click shows the hint first and then
        // starts the load.
        weiter.onClick.AddPersistentListener(laden.show);
        weiter.onClick.AddPersistentListener(last.loadLastGame);

        GameObject liste = Go("Spielstaende", co.Menu.transform, true);
        // The load list starts hidden. Only the SpielLaden button's listener at 43 activates it,
        // and nothing here hides it again.
        liste.SetActive(false);
        Button spielLaden = Knopf("SpielLaden", co.Menu.transform, "Spiel laden");
        spielLaden.gameObject.AddComponent<checkforSavegames>();
        spielLaden.onClick.AddPersistentListener(() => liste.SetActive(true));
        ListSavedGames lsg = liste.AddComponent<ListSavedGames>();
        lsg.statusleiste = Label("Status", co.Menu.transform);
        // SaveSlot is passed as a method group rather than called here; its result becomes the
        // list's SavedGameSlot template.
        lsg.SavedGameSlot = Engine.MakeAsset(SaveSlot);
    }

    /// <summary>
    /// Builds one EventTrigger entry for the given event type with call as its persistent listener.
    /// SaveSlot uses it to wire pointer enter and exit to the colour changer.
    /// </summary>
    static UnityEngine.EventSystems.EventTrigger.Entry Eintrag(UnityEngine.EventSystems.EventTriggerType typ, UnityEngine.Events.UnityAction call)
    {
        UnityEngine.EventSystems.EventTrigger.Entry e = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = typ };
        e.callback.AddPersistentListener(call);
        return e;
    }

    /// <summary>The prefab of a load-list entry: image, name, date, player; load and delete buttons.</summary>
    static GameObject SaveSlot()
    {
        GameObject slot = Go("Spielstand", null, true);
        // The prefab root has no parent and starts inactive.
        slot.SetActive(false);
        Go("Bild", slot.transform, true).AddComponent<Image>();
        slot.AddComponent<Image>();
        PanelSavedGameColorChanger farbe = slot.AddComponent<PanelSavedGameColorChanger>();
        // The colour (1, 0.8, 0.4) is an orange.
        farbe.color = new Color(1, 0.8f, 0.4f);
        UnityEngine.EventSystems.EventTrigger zeiger = slot.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        zeiger.triggers.Add(Eintrag(UnityEngine.EventSystems.EventTriggerType.PointerEnter, farbe.OnMouseEnter));
        zeiger.triggers.Add(Eintrag(UnityEngine.EventSystems.EventTriggerType.PointerExit, farbe.OnMouseLeave));
        // The same Name label is handed to LoadSave as text at 73 and to spielStandLöschen as
        // spielName at 77, so the load and delete buttons of one entry both refer to that entry's
        // name label.
        Text name = Label("Name", slot.transform);
        Label("Datum", slot.transform);
        Label("Spieler", slot.transform);
        Button laden = Knopf("Laden", slot.transform, "Laden");
        LoadSave ls = laden.gameObject.AddComponent<LoadSave>();
        ls.text = name;
        laden.onClick.AddPersistentListener(ls.SaveLoad);
        Button loeschen = Knopf("Loeschen", slot.transform, "Löschen");
        spielStandLöschen sl = loeschen.gameObject.AddComponent<spielStandLöschen>();
        sl.spielName = name;
        loeschen.onClick.AddPersistentListener(sl.loeschen);
        return slot;
    }
}
