/*
 * Drives the game through Host commands to check the inventory: picking items up, the slot grid,
 * weapons, food, useable items and notes, throwing items away, merging by drag, the details view
 * and number hotkeys. Every test starts with this class's NewGame, which adds the same opening
 * that MapTests.MapAtB uses, so PickUp's counts take the items lying around that spot. Assertions
 * read game state through gc and the scene through object paths under Grid. A renamed slot or UI
 * object therefore breaks the tests as surely as a change in behaviour.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : Game
{
    /// <summary>
    /// Slots in the inventory window are children named after their item, so Grid plus an item name
    /// addresses one slot; the context menu's Kontext(Clone) appears here too.
    /// </summary>
    const string Grid = "/GameController/InventarFenster/Panel/Grid/";

    /// <summary>
    /// The new modifier hides Game.NewGame, so only calls made through this class take the extra
    /// steps: look 67.5, press E and wait a second, the same opening MapAtB uses.
    /// </summary>
    new void NewGame()
    {
        base.NewGame();
        Host.Run("look 67.5 0");
        Key(KeyCode.E);
        Host.Wait(1);
    }

    /// <summary>Turns (0 ahead, 1 right, 2 behind, 3 left) and picks up the n nearest items with the action key.</summary>
    void PickUp(int n, int turn = 0)
    {
        // Turn 1 looks 45, turn 2 looks 90, and turn 3 maps to -45 rather than 135; turn 0 sends
        // no look at all. Each E then takes the nearest item left, so pick-up order follows
        // distance, as the toDelete order in the first test shows.
        if (turn > 0) Host.Run("look " + 45 * (turn == 3 ? -1 : turn) + " 0");
        for (int i = 0; i < n; i++) Key(KeyCode.E);
    }

    void OpenInventory()
    {
        // Tab opens the menu and the click on its Inventar entry shows the grid, so the two steps
        // must stay in this order.
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Inventar");
    }

    /// <summary>
    /// Returns null when the item is not held, which the tests use to check that the last unit has
    /// gone; Taler never appear in this list.
    /// </summary>
    InventarItem Inv(string name) => gc.inventar.InventarItems.FirstOrDefault(i => i.Name == name);
    string TextOf(string path) => Host.Find(path).GetComponent<Text>().text;

    [Fact]
    public void PickingUpAddsItemsAndCountsTalerApart()
    {
        NewGame();
        // The three nearest items are Taler, Apfel and Apfel (1). The two apples stack into one
        // entry with anzahl 2, and the Taler go to the separate count of 5.
        PickUp(3);
        Assert.Equal(5, gc.inventar.Taler.anzahl);
        Assert.Null(Inv("Taler"));
        Assert.Equal(2, Inv("Apfel").anzahl);
        Assert.Null(Host.Find("/Apfel (1)"));
        // All three picked-up scene objects are listed for deletion, in pick-up order.
        Assert.Equal(new[] { "Taler", "Apfel", "Apfel (1)" }, gc.speichern.toDelete);
        OpenInventory();
        // The stack size is shown on the slot's AnzahlBG/Anzahl label, and the Taler sum has its
        // own label outside the grid.
        Assert.Equal("2", TextOf(Grid + "Apfel/AnzahlBG/Anzahl"));
        Assert.Equal("5 Taler", TextOf("/GameController/InventarFenster/Panel/Taler"));
    }

    [Fact]
    public void ASlotShowsIconColourAndDetailsAndItsMenuClosesOnLeaving()
    {
        NewGame();
        PickUp(2);
        OpenInventory();
        Assert.Equal("Apfel", Host.Find(Grid + "Apfel/Bild").GetComponent<Image>().sprite.name);
        // A food slot's Kopf is tinted with the Food colour set on its own Slots component.
        Assert.Equal(Host.Find(Grid + "Apfel").GetComponent<Slots>().Food, Host.Find(Grid + "Apfel/Kopf").GetComponent<Image>().color);
        Host.Run("hover " + Grid + "Apfel");
        // Hovering a slot writes the item's properties into Eigenschaften.
        Assert.Equal("Health: 20 | Poisen 5", TextOf("/GameController/InventarFenster/Panel/Eigenschaften"));
        Host.Run("rclick " + Grid + "Apfel");
        // The context menu from the right-click survives the pointer entering it, and it is
        // destroyed once the pointer goes back onto the slot.
        Host.Run("hover " + Grid + "Kontext(Clone)");
        Host.Run("hover " + Grid + "Apfel");
        Assert.Null(Host.Find(Grid + "Kontext(Clone)"));
    }

    [Fact]
    public void AWeaponIsHeldAndChosenAgainPutAway()
    {
        NewGame();
        // Four pick-ups add Knüppel after the Taler and the two apples.
        PickUp(4);
        OpenInventory();
        // Tapping a weapon makes it the held waffe under Waffenhalter, gives the player a
        // hiebwaffe and closes the menu.
        Host.Run("tap " + Grid + "Knüppel");
        Assert.Equal("Knüppel", gc.playerScript.waffe.name);
        Assert.Equal("Waffenhalter", gc.playerScript.waffe.transform.parent.name);
        Assert.NotNull(gc.playerScript.hiebwaffe);
        Assert.False(gc.canvas1.Menu.activeSelf);
        OpenInventory();
        // Reopened, the slot shows its Kopf/Waffe marker while the weapon is held.
        Assert.True(Host.Find(Grid + "Knüppel/Kopf/Waffe").GetComponent<Image>().enabled);
        Host.Run("tap " + Grid + "Knüppel");
        // Unity's bool conversion is false for a destroyed object, so after one frame the second
        // tap must have removed the weapon, not merely hidden it.
        Host.Frames(1);
        Assert.False(gc.playerScript.waffe);
    }

    [Fact]
    public void AHeldWeaponIsSwitchedOffCloserThanHalfAUnit()
    {
        NewGame();
        PickUp(4);
        OpenInventory();
        Host.Run("tap " + Grid + "Knüppel");
        Host.Run("look 45 0");
        // The right turn sets weaponInactive and the turn back clears it, so the flag follows the
        // view and does not stay set.
        Assert.True(gc.playerScript.hiebwaffe.weaponInactive);
        Host.Run("look -45 0");
        Assert.False(gc.playerScript.hiebwaffe.weaponInactive);
    }

    [Fact]
    public void EatingHealsPoisonsAndUsesOneUp()
    {
        NewGame();
        // Damage comes first so that the heal is visible below full health.
        gc.health.AddDamage(50);
        PickUp(3);
        OpenInventory();
        Host.Run("tap " + Grid + "Apfel");
        // The Apfel's 20 health, as shown in its details, brings HP to 70, and its poison 5 goes
        // into Vergiftung; one of the two apples is used.
        Assert.Equal(70f, gc.health.HP);
        Assert.Equal(5f, gc.health.Vergiftung);
        Assert.Equal(1, Inv("Apfel").anzahl);
        Host.Run("tap " + Grid + "Apfel");
        // A frame passes before the emptied entry and its slot are checked, so the removal can
        // take effect.
        Host.Frames(1);
        Assert.Null(Inv("Apfel"));
        Assert.Null(Host.Find(Grid + "Apfel"));
    }

    [Fact]
    public void AUseableItemIsTheUseItemFor10Seconds()
    {
        NewGame();
        // PickUp(1, 1) takes only the nearest item on the right, Dietrich.
        PickUp(1, 1);
        OpenInventory();
        Host.Run("tap " + Grid + "Dietrich");
        Assert.Equal("Dietrich", gc.playerScript.useItem);
        Assert.False(gc.canvas1.Menu.activeSelf);
        // At 9.5 seconds the item is still in use; one more second (10.5 in total) leaves useItem
        // as the empty string.
        Host.Wait(9.5f);
        Assert.Equal("Dietrich", gc.playerScript.useItem);
        Host.Wait(1);
        Assert.Equal("", gc.playerScript.useItem);
    }

    [Fact]
    public void ThrownAwayItemsFallInFrontOfTheCameraWhenTheWindowCloses()
    {
        NewGame();
        PickUp(2);
        OpenInventory();
        Host.Run("rclick " + Grid + "Apfel");
        // Wegwerfen removes the Apfel from the inventory at once, but nothing appears in the scene
        // while the window is open.
        Host.Run("click " + Grid + "Kontext(Clone)/Wegwerfen");
        Assert.Null(Inv("Apfel"));
        Assert.Null(Host.Find("/Apfel"));
        // Closing with Tab spawns the pending item with a Rigidbody and checkAusMapGefallen,
        // within 1 unit of the point one unit ahead of the camera.
        Key(KeyCode.Tab);
        GameObject apfel = Host.Find("/Apfel");
        Assert.NotNull(apfel.GetComponent<Rigidbody>());
        Assert.NotNull(apfel.GetComponent<checkAusMapGefallen>());
        Vector3 vorn = Camera.main.transform.position + Camera.main.transform.forward;
        Assert.True(Vector3.Distance(vorn, apfel.transform.position) < 1f);
        Host.Wait(1);
        // A second later it has fallen more than half a unit, and the pending throw-away list has
        // been emptied.
        Assert.True(apfel.transform.position.y < vorn.y - 0.5f);
        Assert.Empty(gc.inventar.throwAwayInventarItems);
    }

    [Fact]
    public void DraggingOneTabletOntoTheOtherMergesThem()
    {
        NewGame();
        // The two nearest items on the left are the two tablets.
        PickUp(2, 3);
        OpenInventory();
        // A drag of -90 in x drops Tafel rechts onto the other tablet; half a second lets the
        // merge finish.
        Host.Run("drag " + Grid + "Tafel rechts -90 0");
        Host.Wait(0.5f);
        Assert.Equal(new[] { "Symboltafel" }, gc.inventar.InventarItems.Select(i => i.Name));
        Assert.Equal(0, Inv("Symboltafel").ReactsTo);
        // The EP text shows 10 at once, while the slider reaches 10 only after two more seconds.
        Assert.Equal("10 EP", gc.canvas1.ep.text.text);
        Assert.NotNull(Host.Find(Grid + "Symboltafel"));
        Host.Wait(2);
        Assert.Equal(10f, gc.canvas1.ep.slider.value);
    }

    [Fact]
    public void TwoFragmentMergesMakeTheKeyOfTheTrinity()
    {
        NewGame();
        // Five items on the left: the two tablets and three fragments.
        PickUp(5, 3);
        OpenInventory();
        // The first merge turns Isis and its neighbour into Isis-Osiris, and the second drops
        // Horus onto that to make the key; the tablets keep their place ahead of it.
        Host.Run("drag " + Grid + "Isis Bruchstück -90 0");
        Host.Wait(0.5f);
        Assert.NotNull(Inv("Isis-Osiris Bruchstück"));
        Host.Run("drag " + Grid + "Horus Bruchstück -90 0");
        Host.Wait(0.5f);
        Assert.Equal(new[] { "Tafel links", "Tafel rechts", "Schlüssel der Trinität" }, gc.inventar.InventarItems.Select(i => i.Name));
        Assert.Equal("Useable", Inv("Schlüssel der Trinität").Kategorie);
    }

    [Fact]
    public void DraggingOntoAnItemThatDoesNotReactReordersThem()
    {
        NewGame();
        PickUp(4);
        OpenInventory();
        // Dropped onto Apfel, which does not react to it, Knüppel swaps places and snaps back to
        // anchoredPosition zero in its cell.
        Host.Run("drag " + Grid + "Knüppel -90 0");
        Host.Wait(1);
        Assert.Equal(new[] { "Knüppel", "Apfel" }, gc.inventar.InventarItems.Select(i => i.Name));
        Assert.Equal(Vector2.zero, Host.Find(Grid + "Knüppel").GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void DetailsShowTheItemSpinningAndEscapeClosesThem()
    {
        NewGame();
        PickUp(4);
        OpenInventory();
        Host.Run("rclick " + Grid + "Knüppel");
        // Details fills UIshowRoom with name and description and places a clone of the item's
        // model under InvShowRoom.
        Host.Run("click " + Grid + "Kontext(Clone)/Details");
        Assert.Equal("Knüppel", TextOf("/Canvas/UIshowRoom/Name"));
        Assert.Equal("Ein schwerer Holzknüppel.", TextOf("/Canvas/UIshowRoom/Beschreibung"));
        Transform modell = Host.Find("/Canvas/InvShowRoom/Knüppel(Clone)").transform;
        Quaternion r = modell.rotation;
        // Three frames must change the model's rotation.
        Host.Frames(3);
        Assert.NotEqual(r, modell.rotation);
        Transform kamera = Host.Find("/Canvas/InvShowRoom/Kamera").transform;
        // The camera starts 0.4 from the model, compared to two decimals.
        Assert.Equal(0.4f, Vector3.Distance(kamera.position, modell.position), 2);
        // One wheel step moves the camera closer and switches off the model's rotation.
        Host.Run("wheel 1");
        Assert.True(Vector3.Distance(kamera.position, modell.position) < 0.4f);
        Assert.False(modell.GetComponent<RotateXYZ>().enabled);
        // Escape closes both views, destroys the clone (false under Unity's bool conversion) and
        // releases keySperre.
        Key(KeyCode.Escape);
        Assert.False(gc.canvas1.UIshowRoom.activeSelf);
        Assert.False(gc.canvas1.InvShowRoom.activeSelf);
        Assert.False(modell);
        Assert.False(gc.playerScript.keySperre);
    }

    /// <summary>
    /// Opens the Schnellwahl window from the slot's context menu and answers it with k; a digit
    /// binds, and Escape cancels, as the tests below show.
    /// </summary>
    void BindApfelTo(KeyCode k)
    {
        Host.Run("rclick " + Grid + "Apfel");
        Host.Run("click " + Grid + "Kontext(Clone)/Schnellwahl");
        Key(k);
    }

    [Fact]
    public void ABoundHotkeyUsesItsItemOnItsDigit()
    {
        NewGame();
        PickUp(3);
        OpenInventory();
        BindApfelTo(KeyCode.Alpha3);
        // The binding is stored in PlayerPrefs under the digit and shown on the slot's
        // Taste/Nummer label.
        Assert.Equal("Apfel", PlayerPrefs.GetString("3"));
        Assert.Equal("3", TextOf(Grid + "Apfel/Taste/Nummer"));
        Key(KeyCode.Tab);
        // With the menu closed, pressing 3 in the game uses one Apfel, so 2 becomes 1.
        Host.Run("hold 3");
        Host.Run("type 3");
        Host.Run("release 3");
        Assert.Equal(1, Inv("Apfel").anzahl);
    }

    [Fact]
    public void ATakenNumberIsRefusedAndDClearsEveryBinding()
    {
        NewGame();
        PickUp(4);
        OpenInventory();
        BindApfelTo(KeyCode.Alpha3);
        Host.Run("rclick " + Grid + "Knüppel");
        Host.Run("click " + Grid + "Kontext(Clone)/Schnellwahl");
        Key(KeyCode.Alpha3);
        // A second item on the taken 3 is refused with a message in the still open Schnellwahl
        // window.
        Assert.Equal("3 bereits vergeben", TextOf("/GameController/InventarFenster/Panel/Schnellwahlfenster(Clone)/Meldung"));
        // D clears all bindings, the stored PlayerPrefs key included, and afterwards Tab shuts the
        // menu as usual.
        Key(KeyCode.D);
        Assert.Empty(gc.playerScript.hotkeys);
        Assert.False(PlayerPrefs.HasKey("3"));
        Key(KeyCode.Tab);
        Assert.False(gc.canvas1.Menu.activeSelf);
    }

    [Fact]
    public void EscapeLeavesTheHotkeysAsTheyWere()
    {
        NewGame();
        PickUp(3);
        OpenInventory();
        BindApfelTo(KeyCode.Escape);
        // Escape removes the window without binding anything and releases keySperre.
        Assert.Null(Host.Find("/GameController/InventarFenster/Panel/Schnellwahlfenster(Clone)"));
        Assert.Empty(gc.playerScript.hotkeys);
        Assert.False(gc.playerScript.keySperre);
    }

    [Fact]
    public void AStoredHotkeyIsListedAndBoundAfterARestart()
    {
        NewGame();
        PickUp(3);
        OpenInventory();
        BindApfelTo(KeyCode.Alpha5);
        // The binding outlives a new game through PlayerPrefs and is read back as hotkey 5.
        NewGame();
        Assert.Equal("Apfel", gc.playerScript.hotkeys.Single(h => h.Number == 5).ItemName);
        OpenInventory();
        Transform liste = Host.Find("/GameController/InventarFenster/Panel/Schnellwahlliste").transform;
        // The list row at child index 1 holds the number in its first child and the item name in
        // its second.
        Assert.Equal("5", liste.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Apfel", liste.GetChild(1).GetChild(1).GetComponent<Text>().text);
    }

    [Fact]
    public void ANoteShowsWithItsImagePagesAndIsDeleted()
    {
        NewGame();
        PickUp(2, 2);
        // The two notes behind stack as one Notiz entry, while Notizen keeps both as separate
        // pages.
        Assert.Equal(2, gc.inventar.Notizen.Count);
        OpenInventory();
        Host.Run("tap " + Grid + "Notiz");
        // Opening a note hides the item grid and shows page 1 of 2 with its image; page 2 has
        // none.
        Assert.False(gc.ShowInventarItems.activeSelf);
        Assert.Equal("1 / 2", TextOf("/Canvas/Notiz/Seite"));
        Assert.Equal("Tag 1: Der Eingang liegt im Norden.\nDie Wachen schlafen bei Nacht.", TextOf("/Canvas/Notiz/Text"));
        Assert.Equal("Notizbild", Host.Find("/Canvas/Notiz/Bild").GetComponent<Image>().sprite.name);
        Host.Run("click /Canvas/Notiz/Vor");
        Assert.Equal("2 / 2", TextOf("/Canvas/Notiz/Seite"));
        Assert.False(Host.Find("/Canvas/Notiz/Bild").activeSelf);
        // Each Loeschen removes the current page and one unit of Notiz.
        Host.Run("click /Canvas/Notiz/Loeschen");
        Assert.Equal("1 / 1", TextOf("/Canvas/Notiz/Seite"));
        Assert.Equal(1, Inv("Notiz").anzahl);
        Host.Run("click /Canvas/Notiz/Loeschen");
        // Deleting the last page closes the note, brings the grid back, removes the item and
        // releases keySperre.
        Assert.False(gc.canvas1.Notiz.activeSelf);
        Assert.True(gc.ShowInventarItems.activeSelf);
        Assert.Null(Inv("Notiz"));
        Assert.False(gc.playerScript.keySperre);
    }

    [Fact]
    public void TheGlassesShowTheirModelAndTheHiddenSign()
    {
        NewGame();
        PickUp(2, 1);
        OpenInventory();
        // The Brille turns on the frame model under the camera and the renderer of the hidden
        // sign, and closes the menu.
        Host.Run("tap " + Grid + "Brille");
        Assert.True(Host.Find("/FPSController/Kamera/Brillengestell").GetComponent<MeshRenderer>().enabled);
        Assert.True(Host.Find("/Geheimzeichen").GetComponent<SpriteRenderer>().enabled);
        Assert.False(gc.canvas1.Menu.activeSelf);
    }

    [Fact]
    public void TheWindowMovesByItsTitleBar()
    {
        NewGame();
        OpenInventory();
        Transform panel = Host.Find("/GameController/InventarFenster/Panel").transform;
        Vector3 p = panel.position;
        // Dragging the title bar moves the panel by exactly the drag delta, here (60, -30).
        Host.Run("drag /GameController/InventarFenster/Panel/Titelleiste 60 -30");
        Assert.Equal(p + new Vector3(60, -30, 0), panel.position);
    }
}
