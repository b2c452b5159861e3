// The host's part: the items in Resources/Inventar (prefab and icon), the inventory window with its
// slot template, context menu and hotkey window, the item showrooms, the note viewer and the
// pick-ups in front of the spawn point, wired as the scene would wire them. Art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// RegisterInventory walks this list to give every name a prefab and an icon under "Inventar/";
    /// the names without a case of their own in Item fall to its default, among them the three
    /// single fragments, the Symboltafel and the paired fragments.
    /// </summary>
    static readonly string[] Items = { "Taler", "Apfel", "Knüppel", "Dietrich", "Brille", "Karte", "Notiz", "Tafel links", "Tafel rechts",
        "Osiris Bruchstück", "Isis Bruchstück", "Horus Bruchstück", "Symboltafel", "Isis-Osiris Bruchstück", "Osiris-Horus Bruchstück",
        "Isis-Horus Bruchstück", "Schlüssel der Trinität" };

    /// <summary>The InventarItem values each item carries on its AddItem.</summary>
    static InventarItem Item(string name, int n = 1)
    {
        // Every call returns a new InventarItem, so LevelItems can set one copy's Beschreibung or
        // Notizbild without touching another; unknown names land in the default case rather than
        // failing.
        switch (name)
        {
            // Taler ignores n and always passes 5, so Item("Taler", 3) still carries 5.
            case "Taler": return new InventarItem(name, 5, "standard", 0.01f, 1);
            case "Apfel": return new InventarItem(name, n, "Food", 0.2f, 1, 0, "Ein Apfel, etwas angefault.", 20, 5) { useSound = Clips("Essen", 2) };
            case "Knüppel": return new InventarItem(name, n, "Weapon", 1.5f, 5, 0, "Ein schwerer Holzknüppel.") { Schaden = 10, Reichweite = 2 };
            case "Dietrich": return new InventarItem(name, n, "Useable", 0.1f, 8, 0, "Öffnet einfache Schlösser.");
            case "Brille": return new InventarItem(name, n, "Cloth", 0.1f, 20, 0, "Eine Brille mit grünen Gläsern.");
            case "Karte": return new InventarItem(name, n, "Karte", 0.1f, 10, 0, "Eine Karte der Gegend.");
            case "Notiz": return new InventarItem(name, n, "Notiz", 0.01f, 0) { useSound = Clips("Papier", 1) };
            // Both halves of the marble tablet share one case and so carry the same values apart
            // from their name.
            case "Tafel links": case "Tafel rechts": return new InventarItem(name, n, "standard", 2f, 3, 1, "Die Hälfte einer Marmortafel.");
            case "Schlüssel der Trinität": return new InventarItem(name, n, "Useable", 0.5f, 50, 0, "Schlüssel der göttlichen Dreifaltigkeit");
            // The sixth argument is 2 only when the name contains "Bruchstück": "Isis-Horus
            // Bruchstück" gets 2, "Symboltafel" gets 0; the name itself also serves as the last
            // argument.
            default: return new InventarItem(name, n, "standard", 0.5f, 10, name.Contains("Bruchstück") ? 2 : 0, name);
        }
    }

    /// <summary>An item as it lies in the world: tagged actionable, its Aktion picks it up through AddItem.</summary>
    static GameObject Ding(string name, InventarItem item)
    {
        // The object has no parent here, so it lies at the scene's top level wherever the caller
        // places it.
        GameObject g = Go(name);
        g.tag = "actionable";
        g.transform.localScale = Vector3.one * 0.2f;
        g.AddComponent<BoxCollider>();
        g.AddComponent<MeshRenderer>();
        AddItem ai = g.AddComponent<AddItem>();
        ai.thisItem = item;
        Aktion ak = g.AddComponent<Aktion>();
        // The hint uses the object's name, so a second apple named "Apfel (1)" shows "Apfel (1)
        // aufheben".
        ak.hinweistext = name + " aufheben";
        ak.Action.AddPersistentListener(ai.Add);
        // The test is on the object's name, so only an object named exactly "Knüppel" gets the
        // Hiebwaffe; a suffixed duplicate would not.
        if (name == "Knüppel") g.AddComponent<Hiebwaffe>().waffenName = name;
        return g;
    }

    /// <summary>
    /// Registers the prefab and the icon of each item under the same path "Inventar/" plus its
    /// name.
    /// </summary>
    static void RegisterInventory()
    {
        foreach (string n in Items)
        {
            // Each loop pass has its own n, so each lambda builds the Ding of its own item.
            Engine.RegisterResource("Inventar/" + n, Engine.MakeAsset(() => Ding(n, Item(n))));
            Engine.RegisterResource("Inventar/" + n, BlankSprite(n));
        }
        // LevelItems loads this sprite for the first note.
        Engine.RegisterResource("Sprites/Notizbild", BlankSprite("Notizbild"));
    }

    /// <summary>
    /// Adds one new trigger entry per call; calling it twice for the same event type gives two
    /// entries, each firing its own action.
    /// </summary>
    static void On(EventTrigger et, EventTriggerType t, UnityAction a)
    {
        EventTrigger.Entry e = new EventTrigger.Entry { eventID = t };
        e.callback.AddPersistentListener(a);
        et.triggers.Add(e);
    }

    /// <summary>The Details button's call with the Inspector's default argument.</summary>
    static void Zeigen(this InventarDetails d) => d.showInventarDetails();

    // ------------------------------------------------------------------ window, showrooms, notes

    static void BuildInventory(GameController gc, ShowInventarItems sii)
    {
        Canvas1 c1 = gc.canvas1;
        Transform panel = sii.transform.parent;
        GameObject win = panel.parent.gameObject;
        // The camera is taken as the player's first child; its own first child is then moved low
        // and to the right in front of the view.
        Transform cam = gc.player.transform.GetChild(0);
        cam.GetChild(0).localPosition = new Vector3(0.35f, -0.3f, 0.5f);
        GameObject brille = Go("Brillengestell", cam);
        brille.AddComponent<MeshRenderer>().enabled = false;
        brille.AddComponent<Brille>();
        gc.inventar.karteAusruesten = BlankClip("Karte");
        c1.weaponUI.gameObject.AddComponent<Weapons>().weapons = new[] { BlankSprite("Pistole") };

        // The HUD menu opens the window; closing the menu closes it.
        Knopf("Inventar", c1.Menu.transform, "Inventar").onClick.AddPersistentListener(() => win.SetActive(!win.activeSelf));
        // Hiding the HUD menu also hides the inventory window, so the window never stays open
        // without the menu.
        c1.Menu.GetComponent<Menue>().onDisable.AddPersistentListener(() => win.SetActive(false));

        // The title bar and the content come first (DragMe colours children 0 and 1), then the grid.
        DragMe dm = panel.gameObject.AddComponent<DragMe>();
        GameObject titel = Go("Titelleiste", panel, true);
        titel.AddComponent<Image>();
        titel.transform.SetSiblingIndex(0);
        Label("Titel", titel.transform, "Inventar");
        Go("Inhalt", panel, true).AddComponent<Image>().transform.SetSiblingIndex(1);
        // Dragging works through the title bar only: PointerDown hands DragMe the start position,
        // Drag moves the panel, PointerUp ends the drag.
        EventTrigger et = titel.AddComponent<EventTrigger>();
        On(et, EventTriggerType.PointerDown, dm.getMousePos);
        On(et, EventTriggerType.Drag, dm.Dragging);
        On(et, EventTriggerType.PointerUp, dm.EndDragg);
        sii.GetComponent<RectTransform>().sizeDelta = new Vector2(460, 340);
        sii.Taste = BlankSprite("Taste");
        // The Eigenschaften label sits directly in the panel; the slot template gets it so each
        // slot can write into that one shared field.
        sii.Slot = Slot(Label("Eigenschaften", panel), panel);

        GameObject liste = Go("Schnellwahlliste", panel, true);
        GameObject zeile = Go("Zeile", liste.transform, true);
        // The hotkey row stays inactive as a template that ShowShortcuts copies from.
        zeile.SetActive(false);
        Label("Nummer", zeile.transform);
        Label("Name", zeile.transform);
        Go("Bild", zeile.transform, true).AddComponent<Image>();
        liste.AddComponent<ShowShortcuts>().shortcut = zeile;

        GameObject admin = Go("AdminObjekte", panel, true);
        admin.AddComponent<checkAdmin>();
        Button g20 = Knopf("Give20", admin.transform, "Give 20");
        Give20 give = g20.gameObject.AddComponent<Give20>();
        give.showInventar = sii;
        // The Give 20 button adds 20 apples and one lockpick; checkAdmin sits on the parent of
        // this button.
        give.items = new[] { new TextEntry("Apfel", 20), new TextEntry("Dietrich", 1) };
        g20.onClick.AddPersistentListener(give.give20);

        // Details: the text panel, and the 3D showroom far below the level, closed with it.
        UIshowRoom ur = c1.UIshowRoom.AddComponent<UIshowRoom>();
        ur.Name = Label("Name", ur.transform);
        ur.Beschreibung = Label("Beschreibung", ur.transform);
        // Closing the text panel also hides the 3D showroom.
        ur.gameObject.AddComponent<onEnDisable>().OndisAble.AddPersistentListener(() => c1.InvShowRoom.SetActive(false));
        Transform sr = c1.InvShowRoom.transform;
        sr.localPosition = new Vector3(0, -500, 0);
        inventarShowroom isr = sr.gameObject.AddComponent<inventarShowroom>();
        GameObject kamera = Go("Kamera", sr);
        kamera.transform.localPosition = new Vector3(0, 0, -2);
        kamera.AddComponent<Camera>();
        isr.boundingBox = Go("BoundingBox", sr);
        // distanceByBounds sizes the camera's distance from the bounding box that inventarShowroom
        // also holds.
        kamera.AddComponent<distanceByBounds>().boundingCube = isr.boundingBox.transform;
        isr.Kamera = kamera.transform;
        Go("Reflexion", sr).AddComponent<ReflectionProbe>();
        isr.cubemap = new[] { new Cubemap() };
        Button reset = Knopf("Reset", sr, "Zurücksetzen");
        reset.onClick.AddPersistentListener(isr.Reset);
        isr.Resetbutton = reset.gameObject;
        // The reset button starts hidden.
        reset.gameObject.SetActive(false);

        // The note viewer: text, image, pages, delete; closing returns to the window.
        GameObject nz = c1.Notiz;
        Notiz n = nz.AddComponent<Notiz>();
        n.text = Label("Text", nz.transform);
        n.NumerischeAnzeige = Label("Seite", nz.transform);
        n.image = Go("Bild", nz.transform, true).AddComponent<Image>();
        n.blätterSound = BlankClip("Blaettern", 0.3f);
        // Paging passes -1 and +1 to blättern.
        Knopf("Zurueck", nz.transform, "<").onClick.AddPersistentListener(() => n.blättern(-1));
        Knopf("Vor", nz.transform, ">").onClick.AddPersistentListener(() => n.blättern(1));
        Knopf("Loeschen", nz.transform, "Löschen").onClick.AddPersistentListener(n.NotizLöschen);
        Knopf("Schliessen", nz.transform, "Schließen").onClick.AddPersistentListener(() => { nz.SetActive(false); win.SetActive(true); });
        // Hiding the note viewer releases the player's key lock via setKeysperre(false).
        nz.AddComponent<onEnDisable>().OndisAble.AddPersistentListener(() => gc.playerScript.setKeysperre(false));
    }

    /// <summary>The slot template: icon, count badge, header (name, weapon mark), hotkey badge, context menu.</summary>
    static GameObject Slot(Text eigenschaften, Transform panel)
    {
        // The slot template stays inactive; it only serves as the model for the shown slots.
        GameObject slot = Go("Slot", panel, true);
        slot.SetActive(false);
        slot.AddComponent<Image>();
        Slots s = slot.AddComponent<Slots>();
        Go("Bild", slot.transform, true).AddComponent<Image>();
        GameObject badge = Go("AnzahlBG", slot.transform, true);
        badge.AddComponent<Image>();
        s.anzahl = Label("Anzahl", badge.transform);
        GameObject kopf = Go("Kopf", slot.transform, true);
        kopf.AddComponent<Image>();
        s.Name = Label("Name", kopf.transform);
        // The weapon mark in the header starts disabled.
        Go("Waffe", kopf.transform, true).AddComponent<Image>().enabled = false;
        s.hotKeyTaste = Go("Taste", slot.transform, true);
        s.hotKeyTaste.AddComponent<Image>();
        Label("Nummer", s.hotKeyTaste.transform);
        // The hotkey badge starts hidden.
        s.hotKeyTaste.SetActive(false);

        GameObject kontext = Go("Kontext", slot.transform, true);
        kontext.SetActive(false);
        // The context menu starts inactive and calls contextMenu.OnMouseExit when the pointer
        // leaves it.
        On(kontext.AddComponent<EventTrigger>(), EventTriggerType.PointerExit, kontext.AddComponent<contextMenu>().OnMouseExit);
        Knopf("Wegwerfen", kontext.transform, "Wegwerfen").onClick.AddPersistentListener(s.Wegwerfen);
        Button sw = Knopf("Schnellwahl", kontext.transform, "Schnellwahltaste");
        Schnellwahltaste st = sw.gameObject.AddComponent<Schnellwahltaste>();
        // Each slot's hotkey button gets the hotkey window's prefab built by Schnellwahlfenster,
        // and the slot's own badge to mark a bound key.
        st.schnellwahlfenster = Engine.MakeAsset(Schnellwahlfenster);
        st.hotKeySchnellwahl = s.hotKeyTaste;
        sw.onClick.AddPersistentListener(st.showSchnellwahlfenster);
        Button det = Knopf("Details", kontext.transform, "Details");
        // Zeigen calls showInventarDetails with no argument.
        det.onClick.AddPersistentListener(det.gameObject.AddComponent<InventarDetails>().Zeigen);

        EventTrigger et = slot.AddComponent<EventTrigger>();
        On(et, EventTriggerType.PointerEnter, s.PointerEnter);
        // Any pointer press on a slot goes to RightClick; the button is not filtered here.
        On(et, EventTriggerType.PointerDown, s.RightClick);
        On(et, EventTriggerType.Drag, s.startDragging);
        On(et, EventTriggerType.PointerUp, s.endDragging);
        s.eigenschaften = eigenschaften;
        s.notFoundSprite = BlankSprite("Unbekannt");
        // Three colours, reddish, greenish and bluish, go to the fields Weapon, Food and Useable.
        s.Weapon = new Color(0.8f, 0.3f, 0.3f);
        s.Food = new Color(0.3f, 0.8f, 0.3f);
        s.Useable = new Color(0.3f, 0.5f, 0.9f);
        return slot;
    }

    /// <summary>The prefab of the hotkey window: text, the item's icon, the unbind button.</summary>
    static GameObject Schnellwahlfenster()
    {
        // The prefab root has no parent and is made inactive at once.
        GameObject g = Go("Schnellwahlfenster", null, true);
        g.SetActive(false);
        InvShortcut inv = g.AddComponent<InvShortcut>();
        GameObject f = Go("Fenster", g.transform, true);
        Label("Titel", f.transform, "Taste 1-9 belegen, D löscht alle, Esc bricht ab");
        Go("Bild", f.transform, true).AddComponent<Image>();
        Knopf("Loesen", f.transform, "Taste lösen").onClick.AddPersistentListener(inv.unbindShortcut);
        // The message label hangs on the root, beside the frame rather than inside it.
        inv.text = Label("Meldung", g.transform);
        return g;
    }

    // ------------------------------------------------------------------ the pick-ups in the level

    /// <summary>The items lie around the spawn point B, which a signpost beside A leads to.</summary>
    static void LevelItems(Transform spawnPoints)
    {
        // B lies 40 units along x from the origin, and its spawn point one unit above the ground.
        Vector3 b = new Vector3(40, 0, 0);
        Go("B", spawnPoints).transform.position = b + new Vector3(0, 1, 0);
        // The signpost at A beams to Level plus "B"; the zone below beams back to Level plus "A".
        Handhabbar("Wegweiser", null, new Vector3(1.4f, 1.6f, -1.4f), 0.4f, "Zum Lagerplatz")
            .GetComponent<Aktion>().Action.AddPersistentListener(() => GameController.Instance.load.Beam(Level + "B"));
        // Ahead of B a zone leads back to A.
        GameObject rueckweg = Go("Rueckweg");
        rueckweg.transform.position = b + new Vector3(0, 1, 6);
        BoxCollider zone = rueckweg.AddComponent<BoxCollider>();
        zone.isTrigger = true;
        zone.size = new Vector3(4, 2, 1);
        rueckweg.AddComponent<BeamMeToLVL1>().BeamString = Level + "A";
        // Notes take their text by occurrence: the first Notiz gets index 0, the second index 1.
        string[] notizen = { "Tag 1: Der Eingang liegt im Norden.lfeDie Wachen schlafen bei Nacht.", "Tag 2: Drei Bruchstücke gehören zusammen." };
        // Four rows, each laid out along one of the four directions from B.
        string[][] reihen = { new[] { "Taler", "Apfel", "Apfel", "Knüppel" }, new[] { "Dietrich", "Brille", "Karte" }, new[] { "Notiz", "Notiz" },
            new[] { "Tafel links", "Tafel rechts", "Osiris Bruchstück", "Isis Bruchstück", "Horus Bruchstück" } };
        Vector3[] richtung = { Vector3.forward, Vector3.right, Vector3.back, Vector3.left };
        Dictionary<string, int> gleiche = new Dictionary<string, int>();
        for (int r = 0; r < 4; r++)
            for (int i = 0; i < reihen[r].Length; i++)
            {
                string name = reihen[r][i];
                InventarItem it = Item(name);
                // gleiche counts repeats: the first "Apfel" gets 0 and keeps its name, the second
                // gets 1 and becomes "Apfel (1)".
                gleiche[name] = gleiche.TryGetValue(name, out int k) ? k + 1 : 0;
                if (name == "Notiz")
                {
                    it.Beschreibung = notizen[gleiche[name]];
                    // Only the first note carries the note image.
                    if (gleiche[name] == 0) it.Notizbild = Resources.Load<Sprite>("Sprites/Notizbild");
                }
                GameObject g = Ding(gleiche[name] == 0 ? name : name + " (" + gleiche[name] + ")", it);
                // Items start 0.75 out from B and step 0.25 apart at a height of 1.7: the Knüppel
                // (row 0, i = 3) lies 1.5 ahead at (40, 1.7, 1.5), and Horus (row 3, i = 4) lies
                // 1.75 left at (38.25, 1.7, 0).
                g.transform.position = b + new Vector3(0, 1.7f, 0) + richtung[r] * (0.75f + 0.25f * i);
                // Every item gets DestroyIfAllreadyInInv except the Taler, matched by name, and
                // those whose Kategorie is Food or Notiz.
                if (it.Kategorie != "Food" && it.Kategorie != "Notiz" && name != "Taler") g.AddComponent<DestroyIfAllreadyInInv>();
            }
        // A sign only the glasses show.
        GameObject zeichen = Go("Geheimzeichen");
        zeichen.transform.position = b + new Vector3(0, 2.6f, 1.5f);
        // The sign's SpriteRenderer starts disabled, 2.6 above B and 1.5 ahead of it.
        zeichen.AddComponent<SpriteRenderer>().enabled = false;
        zeichen.AddComponent<a653>();
    }
}
