using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : Game
{
    string Savegame => Path.Combine(Folder, "Savegame");

    void NewGame()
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
        Key(KeyCode.Tab);
        Host.Run("set /Canvas/Menu/Speichern/SpielstandName erster");
        Host.Run("click /Canvas/Menu/Speichern/SpeichernKnopf");
        Assert.True(File.Exists(Path.Combine(Savegame, "erster.krok")));
        Assert.True(File.Exists(Path.Combine(Savegame, "Oberste.png")));
        Assert.False(gc.canvas1.Menu.activeSelf);

        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Beenden");
        Host.Frames(3);
        Assert.Equal("erster", Host.Find("/CanvasOpener/Menu/LetzterSpielstand/Name").GetComponent<UnityEngine.UI.Text>().text);
        Host.Run("click /CanvasOpener/Menu/LetzterSpielstand/Fortsetzen");
        Host.Wait(1);
        Assert.Equal(Scenes.Level, Scene);
        Assert.Equal("Anna", gc.playerScript.Spielername);
        Assert.Equal("Reichsapfel", gc.playerScript.Spielerskin);
        Assert.Equal(60f, gc.health.HP);
        Assert.True(Vector3.Distance(new Vector3(5, 1, 7), gc.player.transform.position) < 0.2f);
        Assert.Equal(90f, gc.fps.m_goalAngles.y, 1);
    }

    [Fact]
    public void F5SavesUnderANewName()
    {
        NewGame();
        Key(KeyCode.F5);
        Assert.Single(Directory.GetFiles(Savegame, "*.krok"));
    }

    [Fact]
    public void BeamPutsThePlayerAtTheSpawnPoint()
    {
        NewGame();
        Assert.Equal(new Vector3(0, 1, 0), Host.Find("/SpawnPoints/A").transform.position);
        Assert.True(Vector3.Distance(Host.Find("/SpawnPoints/A").transform.position, gc.player.transform.position) < 0.2f);
    }
}
