/*
 * Settings tests for the options windows in the opener (Opt) and in the level menu (Hud). Tests
 * change settings there through the host, often confirm with Anwenden, and then check PlayerPrefs,
 * the audio mixer, the screen, or the game after StartInOpener restarts and NewGame enters the
 * level. SettingsTests' NewGame assumes the opener is on screen, so it follows StartInOpener or a
 * return there.
 */
using System.IO;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Game
{
    const string Opt = "/CanvasOpener/Menu/Optionen/", Hud = "/Canvas/Menu/Optionen/";

    void OpenerOptions()
    {
        StartInOpener();
        Host.Run("click /CanvasOpener/Menu/Einstellungen");
    }

    new void NewGame()
    {
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Skin0");
        Host.Run("set /CanvasOpener/Menu/NeuesSpiel/Name Anna");
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Erstellen");
        Host.Wait(1);
    }

    void HudOptions()
    {
        StartInOpener();
        NewGame();
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Einstellungen");
    }

    /// <summary>
    /// Reads an exposed mixer parameter by name and ignores whether GetFloat found it.
    /// </summary>
    static float Mixer(string name) { GameController.Instance.audioMixer.GetFloat(name, out float v); return v; }

    [Fact]
    public void AudioIsStoredAndReachesTheMixerAfterARestart()
    {
        OpenerOptions();
        Host.Run("slide " + Opt + "Audio/Sprache 50");
        Host.Run("slide " + Opt + "Audio/Musik 25");
        Host.Run("click " + Opt + "Audio/Anwenden");
        // The test pins slider value 50 to -40 on Sprache and, after a restart, 25 to -60 on
        // bkMusik; the untouched Effekte stays at 0.
        Assert.Equal(-40f, Mixer("Sprache"), 3);

        StartInOpener();
        Assert.Equal(-40f, Mixer("Sprache"), 3);
        Assert.Equal(-60f, Mixer("bkMusik"), 3);
        Assert.Equal(0f, Mixer("Effekte"), 3);
        Host.Run("click /CanvasOpener/Menu/Einstellungen");
        // The reopened window shows the stored 50 both on the slider and in its Wert text.
        Assert.Equal(50f, Host.Find(Opt + "Audio/Sprache").GetComponent<Slider>().value);
        Assert.Equal("50", Host.Find(Opt + "Audio/Sprache/Wert").GetComponent<Text>().text);
    }

    [Fact]
    public void AReboundKeyIsStoredAndUsedAfterARestart()
    {
        OpenerOptions();
        Host.Run("click " + Opt + "Steuerung/menueKey");
        // Each click opens the Tastenwahl prompt, and the next key becomes the binding; the prompt
        // closes after it.
        Key(KeyCode.M);
        Host.Run("click " + Opt + "Steuerung/actionKey");
        Key(KeyCode.F);
        Host.Run("click " + Opt + "Steuerung/jumpKey");
        Key(KeyCode.J);
        Assert.Equal("M", Host.Find(Opt + "Steuerung/menueKey/Text").GetComponent<Text>().text);
        Assert.False(Host.Find(Opt + "Steuerung/Tastenwahl").activeSelf);

        // After a restart the bindings reach the game: F sits on the raycast, J jumps, Tab no
        // longer opens the menu and M does.
        StartInOpener();
        NewGame();
        Assert.Equal(KeyCode.F, gc.player.transform.GetChild(0).GetComponent<raycast>().actionKey);
        float y = gc.player.transform.position.y;
        Key(KeyCode.J);
        Assert.True(gc.player.transform.position.y > y);
        Key(KeyCode.Tab);
        Assert.False(gc.canvas1.Menu.activeSelf);
        Key(KeyCode.M);
        Assert.True(gc.canvas1.Menu.activeSelf);
    }

    [Fact]
    public void ThePromptSkipsEscapeAndHoldsThePlayersKeys()
    {
        HudOptions();
        Host.Run("click " + Hud + "Steuerung/runKey");
        // Escape is ignored while the prompt waits; Tab is then taken as the run key instead of
        // toggling the menu, which stays open, and keySperre is off again afterwards.
        Key(KeyCode.Escape);
        Assert.True(Host.Find(Hud + "Steuerung/Tastenwahl").activeSelf);
        Key(KeyCode.Tab);
        Assert.Equal(KeyCode.Tab, gc.fps.sprintButton);
        Assert.Equal("Tab", PlayerPrefs.GetString("runKey"));
        Assert.True(gc.canvas1.Menu.activeSelf);
        Assert.False(gc.playerScript.keySperre);
    }

    [Fact]
    public void DisplaySettingsAreStoredAndApplied()
    {
        OpenerOptions();
        bool voll = Screen.fullScreen;
        Host.Run("click " + Opt + "Grafik/Vollbild");
        Host.Run("choose " + Opt + "Grafik/Aufloesung 0");
        Host.Run("choose " + Opt + "Grafik/Qualitaet 1");
        Host.Run("slide " + Opt + "Grafik/Helligkeit 1.5");
        Host.Run("click " + Opt + "Grafik/Anwenden");
        // Resolution choice 0 gives 1280 x 720 here; the prefs keep it with the refresh rate,
        // while the window text shows it without.
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        Assert.Equal(!voll, Screen.fullScreen);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal("1280 x 720 @ 60Hz", PlayerPrefs.GetString("res"));
        Assert.Equal("Low", PlayerPrefs.GetString("quali"));
        Assert.Equal(voll ? 0 : 1, PlayerPrefs.GetInt("fullScreen"));
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("helligkeit"));
        // Helligkeit is stored under two keys, helligkeit and Gamma, and reaches postExposure in
        // the level.
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("Gamma"));
        Host.Run("click " + Opt + "Schliessen");
        Host.Run("click /CanvasOpener/Menu/Einstellungen");
        Assert.Equal("1280 x 720", Host.Find(Opt + "Grafik/AktuelleAufloesung").GetComponent<Text>().text);

        NewGame();
        Assert.Equal(1.5f, Camera.main.GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings.basic.postExposure);
    }

    [Fact]
    public void BrightnessFromTheLevelsMenuReachesTheViewAndTheNextStart()
    {
        HudOptions();
        Host.Run("slide " + Hud + "Grafik/Helligkeit 2.3");
        // In the level menu the slider takes effect once Tab closes the menu, with no Anwenden,
        // and it is stored for the next start.
        Key(KeyCode.Tab);
        Assert.Equal(2.3f, Camera.main.GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings.basic.postExposure);
        StartInOpener();
        NewGame();
        Assert.Equal(2.3f, Camera.main.GetComponent<PostProcessingBehaviour>().profile.colorGrading.settings.basic.postExposure);
    }

    [Fact]
    public void TheScreenshotSliderSetsTheScreenshotsSize()
    {
        OpenerOptions();
        Host.Run("slide " + Opt + "Grafik/Screenshot 3");
        Host.Run("click " + Opt + "Grafik/Anwenden");
        NewGame();
        Key(KeyCode.P);
        Texture2D shot = new Texture2D(1, 1);
        shot.LoadImage(File.ReadAllBytes(Directory.GetFiles(Path.Combine(Folder, "Media"))[0]));
        // The width is Screen.width / 8 * 3 in integer steps: at 1280 that is 160 times 3, or 480.
        // The screenshot is read from the first file in Media.
        Assert.Equal(Screen.width / 8 * 3, shot.width);
    }

    [Fact]
    public void WindowColoursCompassAndFpsAreStoredAndShownInTheGame()
    {
        OpenerOptions();
        Host.Run("slide " + Opt + "Grafik/Titelfarbe/R 0.1");
        Host.Run("slide " + Opt + "Grafik/Inhaltfarbe/A 0.5");
        Host.Run("slide " + Opt + "Grafik/Kompass 0.4");
        Host.Run("click " + Opt + "Grafik/FPSAnzeigen");
        Host.Run("click " + Opt + "Grafik/Anwenden");

        NewGame();
        Assert.Equal(0.4f, Host.Find("/Canvas/gameOverlays/KompassGruppe").GetComponent<CanvasGroup>().alpha);
        Assert.True(Host.Find("/Canvas/gameOverlays/FPS").activeSelf);
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/Einstellungen");
        // Only R of the title colour and A of the content colour were moved; the assertions fix
        // the full colours that result.
        Assert.Equal(new Color(0.1f, 0.3f, 0.3f, 1), Host.Find(Hud + "Titelleiste").GetComponent<Image>().color);
        Assert.Equal(new Color(0.8f, 0.2f, 0.2f, 0.5f), Host.Find(Hud + "Inhalt").GetComponent<Image>().color);
    }

    [Fact]
    public void TheFpsDisplayStaysHiddenWithoutTheStoredChoice()
    {
        OpenerOptions();
        Host.Run("click " + Opt + "Grafik/FPSAnzeigen");
        // Clicking FPSAnzeigen shows the FPS display at once, but without Anwenden the choice is
        // not stored, and the level starts with the display hidden.
        Assert.True(Host.Find("/Canvas/gameOverlays/FPS").activeSelf);
        NewGame();
        Assert.False(Host.Find("/Canvas/gameOverlays/FPS").activeSelf);
    }

    [Fact]
    public void MouseSensitivityReachesTheController()
    {
        HudOptions();
        Host.Run("slide " + Hud + "Steuerung/Maus 5");
        Host.Run("click " + Hud + "Steuerung/Anwenden");
        Assert.Equal(5f, gc.fps.mouseSensitivity);
        Assert.Equal(5f, PlayerPrefs.GetFloat("mouseSensitivity"));
    }

    [Fact]
    public void TheAdminResetBlanksTheStoredValue()
    {
        OpenerOptions();
        // The reset leaves the Admin key present rather than deleting it.
        Host.Run("click " + Opt + "Grafik/AdminZuruecksetzen");
        Assert.True(PlayerPrefs.HasKey("Admin"));
        Assert.Equal("", PlayerPrefs.GetString("Admin"));
    }
}
