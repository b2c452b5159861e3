/*
 * Start-up tests: Start launches the game from scratch into the intro, which a key or the end of
 * the video leaves for the opener. Stored PlayerPrefs are applied on a later start, and reloading
 * the opener keeps one GameController and one Player.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void FirstStartMakesTheFoldersAndShowsTheIntro()
    {
        // The first start creates the Media and Savegame folders.
        Start();
        Assert.Equal(Scenes.Intro, Scene);
        Assert.True(Directory.Exists(Path.Combine(Folder, "Media")));
        Assert.True(Directory.Exists(Path.Combine(Folder, "Savegame")));
    }

    [Fact]
    public void AKeySkipsTheIntro()
    {
        Start();
        Host.Run("key Space");
        Host.Frames(2);
        Assert.Equal(Scenes.Opener, Scene);
        Assert.Equal(4, gc.Singletons.transform.childCount);
    }

    [Fact]
    public void TheVideosEndLeadsToTheOpener()
    {
        Start();
        // One second before IntroLength the intro still runs; a second after it, the opener has
        // loaded.
        Host.Wait(Scenes.IntroLength - 1);
        Assert.Equal(Scenes.Intro, Scene);
        Host.Wait(2);
        Assert.Equal(Scenes.Opener, Scene);
    }

    [Fact]
    public void SecondStartStaysInTheOpenerWithTheStoredSettings()
    {
        Start();
        PlayerPrefs.SetFloat("mouseSensitivity", 3.5f);
        PlayerPrefs.SetFloat("sprachMultiplier", -10f);
        PlayerPrefs.SetFloat("effektMultiplier", -20f);
        PlayerPrefs.SetFloat("UIMultiplier", -30f);
        PlayerPrefs.SetFloat("bkmusikMultiplier", -40f);
        // The prefs written between the two starts are read on the second start into the
        // controller and the mixer.
        Start();
        Host.Frames(2);
        Assert.Equal(Scenes.Opener, Scene);
        Assert.Equal(3.5f, gc.fps.mouseSensitivity);
        float v;
        Assert.True(gc.audioMixer.GetFloat("Sprache", out v) && v == -10f);
        Assert.True(gc.audioMixer.GetFloat("Effekte", out v) && v == -20f);
        Assert.True(gc.audioMixer.GetFloat("UI", out v) && v == -30f);
        Assert.True(gc.audioMixer.GetFloat("bkMusik", out v) && v == -40f);
    }

    [Fact]
    public void AReloadedOpenersSecondControllerKeepsNoSecondPlayer()
    {
        NewGame();
        GameController first = gc;
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.Opener);
        Host.Frames(2);
        Assert.Same(first, gc);
        gc.load.Beam(Scenes.Level + "A");
        Host.Wait(1);
        Assert.Equal(Scenes.Level, Scene);
        // FindObjectsOfType with true counts inactive players too, so a hidden duplicate would
        // also fail the check.
        Assert.Single(Object.FindObjectsOfType<Player>(true));
    }
}
