/*
 * Drives the opener's new-game form: name, skin and difficulty, the enabling of Erstellen, the
 * name posted to the web server, and the menu and quit buttons. NewGame(name, skin) fills the form
 * in the order skin, name, create, then waits a second. The posting test routes
 * UnityWebRequest.Client through a LoopbackServer and must put the default client back afterwards.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using Servers;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class NewGameTests : Game
{
    const string Form = "/CanvasOpener/Menu/NeuesSpiel";
    Button Erstellen => Host.Find(Form + "/Erstellen").GetComponent<Button>();

    void NewGame(string name, int skin)
    {
        Host.Run("click " + Form + "/Skin" + skin);
        Host.Run("set " + Form + "/Name " + name);
        Host.Run("click " + Form + "/Erstellen");
        Host.Wait(1);
    }

    [Fact]
    public void ADifficultyChosenForANewGameHoldsAndIsShownInTheMenu()
    {
        StartInOpener();
        // Difficulty entry 2 gives gameLevel 2 and is shown in the menu as Schwer.
        Host.Run("choose " + Form + "/Schwierigkeit 2");
        NewGame("Anna", 0);
        Key(KeyCode.Tab);
        Assert.Equal(2, gc.gameLevel);
        Assert.Equal("Schwierigkeit: Schwer", Host.Find("/Canvas/Menu/Statistik/Schwierigkeit").GetComponent<Text>().text);
    }

    [Fact]
    public void NewGameTakesNameAndSkinAndPostsTheName()
    {
        string www = Path.Combine(Folder, "www");
        using (LoopbackServer server = new LoopbackServer(0, www))
        {
            server.Start();
            // Every request goes through the proxy at server.Port, so the game's post is answered
            // from www and logged there as set.php.log.
            UnityWebRequest.Client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + server.Port), UseProxy = true });
            StartInOpener();
            NewGame("Anna", 1);
            Assert.Equal(Scenes.Level, Scene);
            Assert.Equal("Anna", gc.playerScript.Spielername);
            Assert.Equal("Anna", Host.Find("/Canvas/Menu/setPlayer/Spielername").GetComponent<Text>().text);
            // Skin 1 is Alabaster and male.
            Assert.Equal("Alabaster", gc.canvas1.playerSkin.sprite.name);
            Assert.False(gc.weiblich);
            string log = Path.Combine(www, "game-server.example/werspieltkrok/set.php.log");
            // Polls for the log up to 50 times at 100 ms, about five seconds.
            for (int i = 0; i < 50 && !File.Exists(log); i++) Thread.Sleep(100);
            Assert.Contains("Spielername=Anna", File.ReadAllText(log));
        }
        // Later tests use a plain client again.
        UnityWebRequest.Client = new HttpClient();
    }

    [Fact]
    public void TheChosenSkinSwings()
    {
        StartInOpener();
        Host.Run("click " + Form + "/Skin4");
        Host.Wait(3);
        // After three seconds the chosen skin's z angle is no longer 0.
        Assert.NotEqual(0f, Host.Find(Form + "/Skin4").transform.localEulerAngles.z);
    }

    [Fact]
    public void AnEmptyNameGetsARandomName()
    {
        StartInOpener();
        Host.Run("click " + Form + "/Skin3");
        // Set is called directly because the button is not interactable with an empty name; one of
        // five names is drawn, and skin 3 is female.
        Host.Find(Form + "/Erstellen").GetComponent<setNewGame>().Set();
        Assert.Contains(gc.playerScript.Spielername, new[] { "Jon Doe", "Dietwald", "Jane", "Esmeralda", "Albrecht" });
        Assert.True(gc.weiblich);
    }

    [Fact]
    public void CreatingNeedsTwoCharactersAndASkin()
    {
        StartInOpener();
        Assert.Null(GameObject.Find("Cool GameObject made from Code"));
        Host.Run("set " + Form + "/Name A");
        // One character keeps the button off, and two are still not enough without a skin; going
        // back to one character turns it off again.
        Assert.False(Erstellen.interactable);
        Host.Run("set " + Form + "/Name Al");
        Assert.False(Erstellen.interactable);
        Host.Run("click " + Form + "/Skin0");
        Assert.True(Erstellen.interactable);
        Host.Run("set " + Form + "/Name A");
        Assert.False(Erstellen.interactable);
    }

    [Fact]
    public void TheMenuKeyOpensAndClosesTheMenu()
    {
        StartInOpener();
        NewGame("Anna", 0);
        Key(KeyCode.Tab);
        Assert.True(gc.canvas1.Menu.activeSelf);
        // The open menu slows time to 0.1, sets the Effekte mixer value to -15 and frees the
        // cursor; closing restores 1, 0 and Locked.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(gc.audioMixer.GetFloat("Effekte", out float effekte) && effekte == -15f);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Key(KeyCode.Tab);
        Assert.False(gc.canvas1.Menu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gc.audioMixer.GetFloat("Effekte", out effekte) && effekte == 0f);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void EndGameGoesBackToTheOpener()
    {
        StartInOpener();
        NewGame("Anna", 0);
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Beenden");
        // Two frames let the opener scene load, and the time scale is back at 1.
        Host.Frames(2);
        Assert.Equal(Scenes.Opener, Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        StartInOpener();
        // Host.Run returns false for this click, which the test takes as the game having ended.
        Assert.False(Host.Run("click /CanvasOpener/Menu/Verlassen"));
    }
}
