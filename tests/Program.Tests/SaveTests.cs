/*
 * Save and load tests driven through the opener and the in-game menus. SaveTests' NewGame creates
 * a game from the opener with a chosen skin. Tests then change state, save through the menu, F5 or
 * the JSON button, and check either the files in the Savegame folder or the state restored after
 * continuing or loading. SaveListTests builds saves one by one and checks the load list.
 * FremderTyp writes a binary-serialized file of a type that no save holds, and its flag tells
 * whether loading ever built one.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : Game
{
    string Savegame => Path.Combine(Folder, "Savegame");

    /// <summary>
    /// Hides the base NewGame so these games start from the opener with Skin2, which the restore
    /// test expects back as "Reichsapfel".
    /// </summary>
    new void NewGame()
    {
        StartInOpener();
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Skin2");
        Host.Run("set /CanvasOpener/Menu/NeuesSpiel/Name Anna");
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Erstellen");
        Host.Wait(1);
    }

    [Fact]
    public void SaveThenContinueRestoresTheGame()
    {
        NewGame();
        gc.player.transform.position = new Vector3(5, 1, 7);
        gc.fps.m_goalAngles = new Vector3(10, 90, 0);
        gc.health.HP = 60;
        gc.inventar.Taler.anzahl = 12;
        gc.canvas1.ep.slider.value = 40;
        Transform kiste = gc.FindChild("Kiste").transform;
        kiste.position = new Vector3(8, 0.5f, 8);
        // Marks Vase as deleted, so the save must carry that and the loaded level must leave it
        // out.
        gc.speichern.addDeleteObject("Vase");
        Texture2D rot = new Texture2D(4, 4);
        rot.SetPixels(Enumerable.Repeat(Color.red, 16).ToArray());
        // Graphics.Blit stretches the 4x4 red texture over the whole of RT[1], so after loading,
        // any pixel read from it, here (3,3), should be red.
        Graphics.Blit(rot, gc.speichern.RT[1]);
        Key(KeyCode.Tab);
        Host.Run("set /Canvas/Menu/Speichern/SpielstandName erster");
        Host.Run("click /Canvas/Menu/Speichern/SpeichernKnopf");
        // A named save writes its .krok file and Oberste.png, and closes the menu.
        Assert.True(File.Exists(Path.Combine(Savegame, "erster.krok")));
        Assert.True(File.Exists(Path.Combine(Savegame, "Oberste.png")));
        Assert.False(gc.canvas1.Menu.activeSelf);

        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Beenden");
        Host.Frames(3);
        // Quitting to the opener drops the level's state: the crate is no longer where it was set,
        // so the later match shows it was restored.
        Assert.False(gc.FindChild("Kiste").transform.position == new Vector3(8, 0.5f, 8));
        Assert.Equal("erster", Host.Find("/CanvasOpener/Menu/LetzterSpielstand/Name").GetComponent<UnityEngine.UI.Text>().text);
        Host.Run("click /CanvasOpener/Menu/LetzterSpielstand/Fortsetzen");
        Host.Wait(1);
        Assert.Equal(Scenes.Level, Scene);
        Assert.Equal("Anna", gc.playerScript.Spielername);
        Assert.Equal("Reichsapfel", gc.playerScript.Spielerskin);
        Assert.Equal(60f, gc.health.HP);
        Assert.True(Vector3.Distance(new Vector3(5, 1, 7), gc.player.transform.position) < 0.2f);
        Assert.Equal(90f, gc.fps.m_goalAngles.y, 1);
        Assert.Equal(12, gc.inventar.Taler.anzahl);
        Assert.Equal(40f, gc.canvas1.ep.slider.value);
        Assert.Equal(new Vector3(8, 0.5f, 8), gc.FindChild("Kiste").transform.position);
        Assert.Null(gc.FindChild("Vase"));
        RenderTexture.active = gc.load.RT[1];
        Texture2D karte = new Texture2D(16, 16);
        karte.ReadPixels(new Rect(0, 0, 16, 16), 0, 0);
        RenderTexture.active = null;
        Assert.Equal(1f, karte.GetPixel(3, 3).r, 2);
        Assert.Equal(0f, karte.GetPixel(3, 3).g, 2);
    }

    [Fact]
    public void LoadingAMissingFileChangesNothing()
    {
        NewGame();
        Vector3 pos = gc.player.transform.position;
        // A missing file leaves the scene and the player's position as they were.
        gc.load.LoadGame("gibtsnicht.krok");
        Host.Wait(1);
        Assert.Equal(Scenes.Level, Scene);
        Assert.Equal(pos, gc.player.transform.position);
        FremderTyp.Schreibe(Path.Combine(Savegame, "fremd.krok"));
        // Record.Exception swallows whatever LoadGame throws on the foreign file; gebaut staying
        // false means the OnDeserialized callback never ran, so no FremderTyp was built.
        Record.Exception(() => gc.load.LoadGame("fremd.krok"));
        Host.Wait(1);
        Assert.False(FremderTyp.gebaut);
        Assert.Equal(pos, gc.player.transform.position);
    }

    [Fact]
    public void TheJsonPathWritesAndReadsTheMovingStones()
    {
        NewGame();
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Speichern/JSONSpeichern");
        // F6 reads krok.json back into Savestring, which is blanked first, so the equality shows
        // the round trip keeps the text whole.
        string json = File.ReadAllText(Path.Combine(Savegame, "krok.json"));
        Assert.Contains("\"pos\":{\"x\":", json);
        gc.speichern.Savestring = "";
        Key(KeyCode.Tab);
        Key(KeyCode.F6);
        Assert.Equal(json, gc.speichern.Savestring);
    }

    [Fact]
    public void AJsonSaveAfterTravelWritesOneRecordPerLivingStone()
    {
        NewGame();
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Speichern/JSONSpeichern");
        Key(KeyCode.Tab);
        Host.Run("look 67.5 0");
        // After the same look and press that start the puzzle tests' travel, the second JSON save
        // holds a single "pos" record, although a first save came before it.
        Host.Run("key E");
        Host.Wait(1);
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Speichern/JSONSpeichern");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(Path.Combine(Savegame, "krok.json")), "\"pos\""));
    }

    [Fact]
    public void SavingAgainUnderANameReplacesThePictureAndCompletes()
    {
        NewGame();
        for (int i = 0; i < 2; i++)
        {
            Key(KeyCode.Tab);
            Host.Run("set /Canvas/Menu/Speichern/SpielstandName Anna1");
            Host.Run("click /Canvas/Menu/Speichern/SpeichernKnopf");
        }
        Assert.False(gc.canvas1.Menu.activeSelf);
        // Saving twice under one name leaves the picture under the save's name, with no
        // SavedThumb.jpg behind.
        Assert.True(File.Exists(Path.Combine(Savegame, "Anna1.jpg")));
        Assert.False(File.Exists(Path.Combine(Savegame, "SavedThumb.jpg")));
    }

    [Fact]
    public void EachLevelRootShowsItsContentOnlyInItsScene()
    {
        NewGame();
        // The first root under Singletons shows its content in this scene, while the second root's
        // content stays hidden.
        Assert.True(gc.Singletons.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
        Assert.False(gc.Singletons.transform.GetChild(1).GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void TheLoadButtonIsOffWithoutSaves()
    {
        StartInOpener();
        // With no saves, the load button cannot be pressed and the last-save panel is hidden.
        Assert.False(Host.Find("/CanvasOpener/Menu/SpielLaden").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(Host.Find("/CanvasOpener/Menu/LetzterSpielstand").activeSelf);
    }

    [Fact]
    public void F5SavesUnderANewName()
    {
        NewGame();
        Key(KeyCode.F5);
        // One F5 writes exactly one .krok file.
        Assert.Single(Directory.GetFiles(Savegame, "*.krok"));
    }

    [Fact]
    public void BeamPutsThePlayerAtTheSpawnPoint()
    {
        NewGame();
        Assert.Equal(new Vector3(0, 1, 0), Host.Find("/SpawnPoints/A").transform.position);
        Assert.True(Vector3.Distance(Host.Find("/SpawnPoints/A").transform.position, gc.player.transform.position) < 0.2f);
        Assert.True(Host.Find("/Eingangslicht").activeSelf);
        // Beaming to an X spawn still ends in the level, with the controller enabled.
        gc.load.Beam(Scenes.Level + "X");
        Host.Wait(1);
        Assert.Equal(Scenes.Level, Scene);
        Assert.True(gc.fps.enabled);
    }

    [Fact]
    public void TheZoneAheadOfTheCampTakesThePlayerBackToA()
    {
        NewGame();
        gc.health.HP = 60;
        Host.Run("look 67.5 0");
        Host.Run("key E");
        Host.Wait(1);
        // After travel, two presses and 1.5 s of walking reach the zone, which puts the player
        // back at spawn A, (0,1,0), with name and HP kept and only Apfel in the inventory.
        Host.Run("key E");
        Host.Run("key E");
        Host.Run("hold W");
        Host.Wait(1.5f);
        Host.Run("release W");
        Host.Wait(1);
        Assert.True(Vector3.Distance(new Vector3(0, 1, 0), gc.player.transform.position) < 0.2f);
        Assert.Equal("Anna", gc.playerScript.Spielername);
        Assert.Equal(60f, gc.health.HP);
        Assert.Equal("Apfel", gc.inventar.InventarItems.Single().Name);
    }
}

public class SaveListTests : Game
{
    string Savegame => Path.Combine(Folder, "Savegame");

    /// <summary>
    /// Needs the opener on screen; it makes a new game with Skin0, saves under the given name and
    /// quits back to the opener, so calls can follow one another.
    /// </summary>
    void SaveAs(string name)
    {
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Skin0");
        Host.Run("set /CanvasOpener/Menu/NeuesSpiel/Name Anna");
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Erstellen");
        Host.Wait(1);
        Key(KeyCode.Tab);
        Host.Run("set /Canvas/Menu/Speichern/SpielstandName " + name);
        Host.Run("click /Canvas/Menu/Speichern/SpeichernKnopf");
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Beenden");
        Host.Frames(3);
    }

    [Fact]
    public void TheListShowsSavesNewestFirstAndDeletesOne()
    {
        StartInOpener();
        SaveAs("alt");
        // Setting alt's write time an hour back makes neu the newest save, which the list must
        // show first.
        File.SetLastWriteTime(Path.Combine(Savegame, "alt.krok"), System.DateTime.Now.AddHours(-1));
        SaveAs("neu");
        // neu's picture is overwritten with three bytes that are no image, and the list still
        // builds both rows.
        File.WriteAllBytes(Path.Combine(Savegame, "neu.jpg"), new byte[] { 1, 2, 3 });
        Host.Run("click /CanvasOpener/Menu/SpielLaden");
        Transform liste = Host.Find("/CanvasOpener/Menu/Spielstaende").transform;
        Assert.Equal(2, liste.childCount);
        Assert.Equal("neu", liste.GetChild(0).Find("Name").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("Anna, Level 1", liste.GetChild(0).Find("Spieler").GetComponent<UnityEngine.UI.Text>().text);
        UnityEngine.UI.Image feld = liste.GetChild(1).GetComponent<UnityEngine.UI.Image>();
        Color vorher = feld.color;
        // #n names the list's nth row; hovering row 1 changes its colour, and hovering row 0
        // restores it.
        Host.Run("hover /CanvasOpener/Menu/Spielstaende/#1");
        Assert.NotEqual(vorher, feld.color);
        Host.Run("hover /CanvasOpener/Menu/Spielstaende/#0");
        Assert.Equal(vorher, feld.color);
        // Deleting row 1 removes alt.krok and, after a frame, its row.
        Host.Click(liste.GetChild(1).Find("Loeschen").gameObject);
        Host.Frames(1);
        Assert.False(File.Exists(Path.Combine(Savegame, "alt.krok")));
        Assert.Equal(1, liste.childCount);
        FremderTyp.Schreibe(Path.Combine(Savegame, "fremd.krok"));
        // Toggling the list off and on with the foreign file present must not build a FremderTyp.
        liste.gameObject.SetActive(false);
        liste.gameObject.SetActive(true);
        Host.Frames(1);
        Assert.False(FremderTyp.gebaut);
    }
}

/// <summary>A type that is no part of a save; a file holding it stands for one copied in from elsewhere.</summary>
[System.Serializable]
public class FremderTyp
{
    /// <summary>
    /// Set to true only by Gebaut, which BinaryFormatter calls after building an instance during
    /// deserialization.
    /// </summary>
    public static bool gebaut;

    [System.Runtime.Serialization.OnDeserialized]
    void Gebaut(System.Runtime.Serialization.StreamingContext c) { gebaut = true; }

    public static void Schreibe(string pfad)
    {
        // Cleared before writing, so a later true can only come from reading a file back.
        gebaut = false;
        using FileStream f = File.Create(pfad);
        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f, new FremderTyp());
    }
}
