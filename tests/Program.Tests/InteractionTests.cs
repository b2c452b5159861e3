/*
 * The tests check player interactions in the level (screenshot, stone, chest key, item effects,
 * hinweis1 timing, admin keys, flashlight, gravel footsteps, help page) and in the opener (tips,
 * showpiece, Klangprobe). Text reads a Text component by scene path, and Level finds a child
 * through gc.FindChild. After NewGame the player faces the stone, and every other target is
 * reached with look commands from there. Tests that use StartInOpener stay in the opener because
 * the Savegame folder exists.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InteractionTests : Game
{
    string Text(string path) => Host.Find(path).GetComponent<Text>().text;
    GameObject Level(string name) => gc.FindChild(name);

    [Fact]
    public void AltPTakesAScreenshotIntoMediaWithoutTheOverlays()
    {
        NewGame();
        // Alt is held while P is pressed. The overlays are hidden while the shot is taken and come
        // back within a second.
        Host.Run("hold LeftAlt");
        Host.Run("key P");
        Host.Run("release LeftAlt");
        CanvasGroup overlays = gc.canvas1.gameOverlays.GetComponent<CanvasGroup>();
        Assert.Equal(0f, overlays.alpha);
        // Assert.Single also fails if an earlier shot were left in Media; each test's folder is
        // new.
        string shot = Assert.Single(Directory.GetFiles(Path.Combine(Folder, "Media"), "*.png"));
        Host.Wait(1);
        Assert.Equal(1f, overlays.alpha);
        // The path in the hint uses forward slashes only, so C:\Temp\x becomes C:/Temp/x.
        Assert.Equal("Screenshot aufgenommen:\n" + Path.Combine(Folder, "Media").Replace('\\', '/') + "/" + Path.GetFileName(shot), Text("/Canvas/hinweis1/Text"));
    }

    [Fact]
    public void LookingAtTheStoneShowsItsHintAndTheActionKeyLoosensIt()
    {
        NewGame();
        GameObject stein = Level("Stein");
        // At spawn the stone is the target, so its hint and outline show without turning.
        Assert.Equal("E) Lockerer Stein", Text("/Canvas/hinweis/Text"));
        Assert.True(stein.GetComponent<Outline>().enabled);
        Host.Run("key E");
        Assert.True(stein.GetComponent<AudioSource>().isPlaying);
        Host.Wait(1);
        // Within a second the loosened stone has dropped below y 0.5, and the target moves off it,
        // which clears the hint and the outline.
        Assert.True(stein.transform.position.y < 0.5f);
        Assert.Equal("", Text("/Canvas/hinweis/Text"));
        Assert.False(stein.GetComponent<Outline>().enabled);
    }

    [Fact]
    public void TheChestOpensOnlyWithItsKeySelected()
    {
        NewGame();
        Host.Run("look -30 0");
        // Facing left, E picks up the Truhenschlüssel; the second look then turns to the chest.
        Host.Run("key E");
        Host.Run("look 75 0");
        Assert.Equal("E) Truhe öffnen", Text("/Canvas/hinweis/Text"));
        Host.Run("key E");
        // Without the key selected, E leaves the lid on and shows this hint.
        Assert.Equal("Hier ist ein spezieller Schlüssel nötig", Text("/Canvas/hinweis1/Text"));
        GameObject deckel = Level("Truhe").transform.Find("Deckel").gameObject;
        Assert.True(deckel.activeSelf);
        Host.Run("key Tab");
        Host.Run("click /Canvas/Menu/Inventar");
        // Tapping the key in the inventory grid selects it as useItem, so the next E opens the
        // chest, clears useItem and uses up the key.
        Host.Run("tap /GameController/InventarFenster/Panel/Grid/Truhenschlüssel");
        Host.Run("key E");
        Assert.False(deckel.activeSelf);
        Assert.Equal("", gc.playerScript.useItem);
        Assert.False(gc.inventar.InvExists("Truhenschlüssel"));
    }

    [Fact]
    public void AnItemShowsItsEffectsUntilTheLookFindsNothing()
    {
        NewGame();
        Host.Run("look -45 0");
        // Looking at an item shows its effects, weight and value.
        Assert.Equal("Gesund: +10 | Gw. 1 | Wert 3", Text("/Canvas/hinweisEffekte/Text"));
        Host.Run("look -22.5 0");
        Assert.Equal("", Text("/Canvas/hinweisEffekte/Text"));
        Host.Run("look 22.5 0");
        Host.Run("key E");
        // Two frames let the picked-up Apfel be destroyed before the lookup.
        Host.Frames(2);
        Assert.Null(Level("Apfel"));
        Assert.Equal("", Text("/Canvas/hinweisEffekte/Text"));
    }

    [Fact]
    public void AHintFadesAfterItsDelayAndAPermanentOneStays()
    {
        NewGame();
        CanvasGroup cg = gc.hinweis1.GetComponent<CanvasGroup>();
        gc.hinweis1.Add("Vorbei", "", 1);
        Host.Wait(0.9f);
        // With a delay of 1, the hint is still fully shown at 0.9 seconds, and it has faded and
        // been emptied by 1.6.
        Assert.Equal(1f, cg.alpha);
        Host.Wait(0.7f);
        Assert.Equal(0f, cg.alpha);
        Assert.Equal("", Text("/Canvas/hinweis1/Text"));
        // With the extra arguments, the hint stays past its delay, and its picture is the named
        // sprite.
        gc.hinweis1.Add("Bleibt", "Erschrocken", 1, 0, true);
        Host.Wait(3);
        Assert.Equal(1f, cg.alpha);
        Assert.Equal("Bleibt", Text("/Canvas/hinweis1/Text"));
        Assert.Equal("Erschrocken", Host.Find("/Canvas/hinweis1/Bild").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AHintAddedWhileTheLastFadesStays()
    {
        NewGame();
        gc.hinweis1.Add("Erster", "", 1);
        Host.Wait(1.1f);
        // At 1.1 seconds the first hint is fading, and the new one must not be faded along with
        // it.
        gc.hinweis1.Add("Zweiter", "", 2);
        Host.Wait(1);
        Assert.Equal("Zweiter", Text("/Canvas/hinweis1/Text"));
        Assert.Equal(1f, gc.hinweis1.GetComponent<CanvasGroup>().alpha);
        // A delayed hint that appears while that one fades stays too.
        gc.hinweis1.Add("Dritter", "", 1, 1.1f);
        Host.Wait(1.5f);
        Assert.Equal("Dritter", Text("/Canvas/hinweis1/Text"));
    }

    [Fact]
    public void AnAdminKeyActsOnlyWithAdmin()
    {
        NewGame();
        // Without Admin, PageUp and Q change nothing.
        Key(KeyCode.PageUp);
        Key(KeyCode.Q);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gc.fps.enabled);
        gc.playerScript.Admin = true;
        Key(KeyCode.PageUp);
        // With Admin, PageUp raises the time scale from 1 to 1.1, and Q disables fps and reports
        // "Lock: True".
        Assert.Equal(1.1f, Time.timeScale, 3);
        Key(KeyCode.Q);
        Assert.False(gc.fps.enabled);
        Assert.Equal("Lock: True", Text("/Canvas/hinweis1/Text"));
    }

    [Fact]
    public void TheFlashlightTogglesAimsAndFocusesButNotInTheMenu()
    {
        NewGame();
        Light licht = gc.player.transform.Find("Taschenlampe").GetComponent<Light>();
        Host.Run("key L");
        Assert.True(licht.enabled);
        // The first wheel step sets intensity 2 and range 11.5; the next raises intensity to 2.5,
        // which is its top, as the third step shows.
        Host.Run("wheel 0.5");
        Assert.Equal(2f, licht.intensity, 3);
        Assert.Equal(11.5f, licht.range, 3);
        Host.Wait(1);
        Vector3 ziel = gc.player.transform.GetChild(0).GetComponent<raycast>().hitPoint - licht.transform.position;
        // Within a second the light points at the raycast hit point to within a degree.
        Assert.True(Vector3.Angle(licht.transform.forward, ziel) < 1);
        Host.Run("wheel 0.5");
        Assert.Equal(2.5f, licht.intensity, 3);
        Host.Run("wheel 0.5");
        Assert.Equal(2.5f, licht.intensity, 3);
        Key(KeyCode.Tab);
        // With the menu open, Mouse2 does not toggle the light; after the menu closes, it turns
        // the light off.
        Host.Run("key Mouse2");
        Assert.True(licht.enabled);
        Key(KeyCode.Tab);
        Host.Run("key Mouse2");
        Assert.False(licht.enabled);
    }

    [Fact]
    public void TheGravelPathSwapsTheFootstepsAndBack()
    {
        NewGame();
        Host.Run("hold W");
        Host.Wait(1.4f);
        // After 1.4 seconds on the gravel path the footsteps are the Kies set; a second later,
        // past the path, they are back to Schritt.
        Assert.Equal("Kies0", gc.fps.walkSounds[0].name);
        Host.Wait(1);
        Host.Run("release W");
        Assert.Equal("Schritt0", gc.fps.walkSounds[0].name);
    }

    [Fact]
    public void TheHelpPageDimsTheMenuBehindIt()
    {
        NewGame();
        Key(KeyCode.Tab);
        Host.Run("click /Canvas/Menu/HilfeKnopf");
        // The help page adds a CanvasGroup to dim the menu to 0.1.
        Assert.Equal(0.1f, gc.canvas1.Menu.GetComponent<CanvasGroup>().alpha);
        Host.Run("click /Canvas/Menu/Hilfe/Schliessen");
        // One frame lets the CanvasGroup's removal take effect before the null check.
        Host.Frames(1);
        Assert.Null(gc.canvas1.Menu.GetComponent<CanvasGroup>());
    }

    [Fact]
    public void TheOpenerShowsATipAfterTwelveSecondsAndTheTitleFadesAway()
    {
        StartInOpener();
        Assert.Equal("", Text("/CanvasOpener/Menu/Tipps/Text"));
        // No tip shows until 12 seconds; by 12.5 the tip is fully shown, the Titel is gone and the
        // background has a sprite.
        Host.Wait(12.5f);
        Assert.NotEqual("", Text("/CanvasOpener/Menu/Tipps/Text"));
        Assert.Equal(1f, Host.Find("/CanvasOpener/Menu/Tipps").GetComponent<CanvasGroup>().alpha);
        Assert.Null(Host.Find("/CanvasOpener/Titel"));
        Assert.NotNull(Host.Find("/CanvasOpener/Hintergrund").GetComponent<Image>().sprite);
        // With only three tips, the tips keep changing.
        WusstestDu wd = Host.Find("/CanvasOpener/Menu/Tipps").GetComponent<WusstestDu>();
        // Range slicing keeps the first three tips and sprites, which are assigned to the
        // component while it runs.
        wd.sprites = wd.sprites[..3];
        wd.texte = wd.texte[..3];
        Host.Wait(80);
        // After 80 seconds the text is still one of the three remaining tips.
        Assert.Contains(Text("/CanvasOpener/Menu/Tipps/Text"), wd.texte);
    }

    [Fact]
    public void TheAKeyFiresTheShowpieceOnceInTheOpener()
    {
        StartInOpener();
        GameObject schau = Host.Find("/Schaustueck");
        Host.Run("key A");
        Assert.True(schau.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Aktion", Text("/CanvasOpener/hinweis1/Text"));
        // The callEvent component is gone after firing, so a second A does nothing.
        Assert.Null(schau.GetComponent<callEvent>());
    }

    [Fact]
    public void HoldingSPlaysTheProbesSecondSoundOncePerRound()
    {
        StartInOpener();
        AudioSource probe = Host.Find("/Klangprobe").GetComponent<AudioSource>();
        Host.Run("hold S");
        Host.Wait(1.5f);
        Host.Run("release S");
        // The played list records every clip the probe played; holding S for 1.5 seconds plays
        // Oberton twice.
        Assert.Equal(2, probe.played.FindAll(c => c.name == "Oberton").Count);
    }
}
