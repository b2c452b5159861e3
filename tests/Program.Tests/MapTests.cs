/*
 * Tests the map window opened from the inventory or by a hotkey, the arrow that marks the player
 * on it, the compass strip and needle, and notes placed on the map. MapAtB and OpenMapFromMenu set
 * each test up, and Arrow reads the marker's anchored position so it can be compared with the
 * world-to-map scale noted below. Opening the map locks movement, camera and keys, and closing it
 * must hand back all three and the locked cursor.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : Game
{
    const string Grid = "/GameController/InventarFenster/Panel/Grid/";
    /// <summary>
    /// Children of the map image: the arrow, the note marker and the placed notes.
    /// </summary>
    const string Bild = "/Canvas/Karte/Bild/";

    /// <summary>A new game, the signpost to camp B, and the three items on its right: Dietrich, Brille, Karte.</summary>
    void MapAtB()
    {
        NewGame();
        Host.Run("look 67.5 0");
        Key(KeyCode.E);
        Host.Wait(1);
        // A turn of 45 faces the three items on the right.
        Host.Run("look 45 0");
        for (int i = 0; i < 3; i++) Key(KeyCode.E);
    }

    void OpenMapFromMenu()
    {
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Inventar");
        // Tapping the Karte slot opens the map window.
        Host.Run("tap " + Grid + "Karte");
    }

    Vector2 Arrow => Host.Find(Bild + "Pfeil").GetComponent<RectTransform>().anchoredPosition;

    [Fact]
    public void TheArrowLiesWhereThePlayerStandsAndClosingEndsTheMenu()
    {
        MapAtB();
        OpenMapFromMenu();
        Assert.True(gc.canvas1.karte.gameObject.activeSelf);
        // The map takes the place of the menu's Inventar page and brings a Frosch clone with it;
        // Karte0 is the material this level uses.
        Assert.False(Host.Find("/Canvas/Menu/Inventar").activeSelf);
        Assert.NotNull(Host.Find("/Canvas/Karte/Frosch(Clone)"));
        Assert.Equal("Karte0", gc.canvas1.karte.karte.material.name);
        // Map 0: world x 0..200 runs to 0..-1000, world z 0..200 to 1000..0; B is (40, 1, 0) facing +x.
        Assert.Equal(new Vector2(-200, 1000), Arrow);
        // Facing +x gives the arrow a z rotation of 270.
        Assert.Equal(270, Host.Find(Bild + "Pfeil").transform.eulerAngles.z, 2);
        // Closing removes the Frosch clone, ends the menu, restores the Inventar page for next
        // time and frees movement.
        Host.Run("click /Canvas/Karte/Schliessen");
        Assert.False(gc.canvas1.karte.gameObject.activeSelf);
        Assert.False(gc.canvas1.Menu.activeSelf);
        Assert.True(Host.Find("/Canvas/Menu/Inventar").activeSelf);
        Assert.Null(Host.Find("/Canvas/Karte/Frosch(Clone)"));
        Assert.False(gc.fps.lockMovement);

        gc.player.transform.position = new Vector3(100, 1, 50);
        OpenMapFromMenu();
        // The arrow is placed anew on each opening: x 100 gives -500, and z 50 gives 1000 - 250 =
        // 750.
        Assert.Equal(new Vector2(-500, 750), Arrow);
    }

    [Fact]
    public void TheMapOnAHotkeyOpensInTheGameAndClosesBackToIt()
    {
        MapAtB();
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Inventar");
        Host.Run("rclick " + Grid + "Karte");
        Host.Run("click " + Grid + "Kontext(Clone)/Schnellwahl");
        // Binds Karte to 1 through the inventory's Schnellwahl window.
        Key(KeyCode.Alpha1);
        Key(KeyCode.Tab);
        // Pressed in the game, 1 opens the map without the menu and locks movement, camera and
        // keys.
        Host.Run("hold 1");
        Host.Run("type 1");
        Host.Run("release 1");
        Assert.True(gc.canvas1.karte.gameObject.activeSelf);
        Assert.False(gc.canvas1.Menu.activeSelf);
        Assert.True(gc.fps.lockMovement && gc.fps.lockCamera && gc.playerScript.keySperre);
        Host.Run("click /Canvas/Karte/Schliessen");
        Assert.False(gc.canvas1.karte.gameObject.activeSelf);
        Assert.False(gc.fps.lockMovement || gc.fps.lockCamera || gc.playerScript.keySperre);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Closing from the game hands back every lock and relocks the cursor; the next menu opens
        // on Inventar, not on Optionen.
        Key(KeyCode.Tab);
        Assert.True(Host.Find("/Canvas/Menu/Inventar").activeSelf);
        Assert.False(Host.Find("/Canvas/Menu/Optionen").activeSelf);
    }

    [Fact]
    public void TheCompassStripFollowsThePlayersTurn()
    {
        MapAtB();
        RawImage streifen = gc.canvas1.Kompass.GetComponent<RawImage>();
        // Facing +x: a quarter of the strip (the strip repeats, the -100 is whole turns).
        Assert.Equal(0.25f - 100, streifen.uvRect.x, 3);
        // A quarter turn adds 0.25 to the strip offset, so 0.25 - 100 becomes 0.5 - 100, compared
        // to three decimals; one frame lets the strip update.
        Host.Run("look 45 0");
        Host.Frames(1);
        Assert.Equal(0.5f - 100, streifen.uvRect.x, 3);
    }

    [Fact]
    public void TheCompassNeedleTurnsBackToNorth()
    {
        MapAtB();
        // The needle hangs under the player's child at index 2; after six seconds its forward must
        // lie within 1 degree of world forward.
        Transform nadel = gc.player.transform.GetChild(2).Find("Kompassnadel");
        Host.Wait(6);
        Assert.True(Vector3.Angle(Vector3.forward, nadel.forward) < 1);
        // Its top points to the far mark (100, 2000) in the plane across north.
        Vector3 marke = new Vector3(100, 2000, 0) - nadel.position;
        Assert.True(Vector3.Angle(new Vector3(marke.x, marke.y, 0), nadel.up) < 1);
    }

    [Fact]
    public void ANoteIsPlacedAtTheMarkerWithItsText()
    {
        MapAtB();
        OpenMapFromMenu();
        // NotizSetzen shows the marker, and tapping the arrow pins it there.
        Host.Run("click /Canvas/Karte/NotizSetzen");
        GameObject marker = Host.Find(Bild + "Notizmarker");
        Host.Run("tap " + Bild + "Pfeil");
        Vector3 an = marker.transform.position;
        Assert.Equal(Host.Find(Bild + "Pfeil").transform.position, an);
        Host.Run("set " + Bild + "Notizmarker/Eingabe Hier ist B");
        // OK places a Notizvorlage clone with the typed text at (-4, 3, 0) from the marker, hides
        // the marker and shows NotizSetzen again.
        Host.Run("click " + Bild + "Notizmarker/Eingabe/OK");
        GameObject notiz = Host.Find(Bild + "Notizvorlage(Clone)");
        Assert.Equal("Hier ist B", notiz.GetComponent<Text>().text);
        Assert.Equal(an + new Vector3(-4, 3, 0), notiz.transform.position);
        Assert.False(marker.activeSelf);
        Assert.True(Host.Find("/Canvas/Karte/NotizSetzen").activeSelf);
    }

    [Fact]
    public void EscapeCancelsANoteEvenWhileItsTextIsTyped()
    {
        MapAtB();
        OpenMapFromMenu();
        Host.Run("click /Canvas/Karte/NotizSetzen");
        Host.Run("tap " + Bild + "Pfeil");
        // Escape cancels after the tap, while the text field is open, and no note is created.
        Key(KeyCode.Escape);
        GameObject marker = Host.Find(Bild + "Notizmarker");
        Assert.False(marker.activeSelf);
        Assert.Null(Host.Find(Bild + "Notizvorlage(Clone)"));
        // The next marker follows the mouse again.
        Host.Run("click /Canvas/Karte/NotizSetzen");
        // The mouse position is set directly; after one frame the new marker stands at it, and its
        // text field stays hidden until the next tap.
        Input.mousePosition = new Vector3(7, 8, 0);
        Host.Frames(1);
        Assert.Equal(new Vector3(7, 8, 0), marker.transform.position);
        Assert.False(Host.Find(Bild + "Notizmarker/Eingabe").activeSelf);
    }

    [Fact]
    public void HavingTheMapShowsTheLevelsMapDrawer()
    {
        MapAtB();
        Transform md = gc.canvas1.mapDrawer.transform;
        // With Karte held only the first mapDrawer child is shown, and the player's child at index
        // 3 is active.
        Assert.True(md.GetChild(0).gameObject.activeSelf);
        for (int i = 1; i < md.childCount; i++) Assert.False(md.GetChild(i).gameObject.activeSelf);
        Assert.True(gc.player.transform.GetChild(3).gameObject.activeSelf);
    }
}
