/*
 * Puzzle tests for the level's stations. Each test starts with ZurStation, which starts a new
 * game, passes the first interaction and walks to a station. It then acts through Druecke, which
 * aims by relative look travel and presses the action key, and through Nimm, which adds an item.
 * Results are read from the scene through gc and the host, after waits that let each puzzle's
 * motion end. Objects answer the key while tagged "actionable", and several puzzles untag them
 * while busy or once solved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : Game
{
    /// <summary>A new game, then turned round and walked k seconds to station k, facing one side.</summary>
    void ZurStation(int k, string look = null)
    {
        NewGame();
        // The first look and press act on what stands 67.5 units of look travel from the starting
        // view; the wait lets that finish before the player turns further and walks.
        Host.Run("look 67.5 0");
        Host.Run("key E");
        Host.Wait(1);
        Host.Run("look 90 0");
        Host.Run("hold W");
        Host.Wait(k);
        Host.Run("release W");
        // Otherwise the string is passed on as horizontal and vertical look travel, which is added
        // to the current aim.
        if (look != null) Host.Run("look " + look);
    }

    string Text(string path) => Host.Find(path).GetComponent<Text>().text;
    string Hinweis => Text("/Canvas/hinweis1/Text");
    string EP => gc.canvas1.ep.text.text;
    GameObject Level(string name) => gc.FindChild(name);

    /// <summary>The item goes into the inventory; a useable one is then chosen as the use-item.</summary>
    void Nimm(string name, bool benutzen = true)
    {
        InventarItem item = new InventarItem(name, 1, "Useable");
        gc.inventar.Add(item);
        // Without Use the item only sits in the inventory; the cloth test relies on that, while
        // the Heket door still takes its eye.
        if (benutzen) gc.inventar.Use(item, null);
    }

    void Druecke(string look)
    {
        // Look travel adds up over calls: in the alien console test the aims run -15, 0, 0, 15.
        // The wait lets each press register before the next aim.
        Host.Run("look " + look);
        Host.Run("key E");
        Host.Wait(0.5f);
    }

    [Fact]
    public void TheKeypadOpensOnT9T4T5T9AndResetsAfterAWrongCode()
    {
        ZurStation(7);
        Assert.Equal("E) Taste", Text("/Canvas/hinweis/Text"));
        // Four presses straight ahead enter a wrong code.
        for (int i = 0; i < 4; i++) Druecke("0 0");
        ParticleSystem falsch = Level("Tastenfeld").transform.Find("FalscherCode1").GetComponent<ParticleSystem>();
        Assert.True(falsch.gameObject.activeSelf);
        // T5 is untagged while the wrong-code effect plays, and it is actionable again after 1.5
        // s, so the right code can follow.
        Assert.Equal("Untagged", Level("Tastenfeld").transform.Find("T5").tag);
        Host.Wait(1.5f);
        Assert.Equal("actionable", Level("Tastenfeld").transform.Find("T5").tag);
        Assert.NotNull(Level("Falltuer"));
        // The aims add up to (9,-9), (-9,0), (0,0) and (9,-9) again, so the first and last press
        // hit the same key, as T9 T4 T5 T9 needs.
        Druecke("9 -9");
        Druecke("-18 9");
        Druecke("9 0");
        Druecke("9 -9");
        Assert.False(falsch.gameObject.activeSelf);
        Assert.False(Level("Falltuer").activeSelf);
        Assert.Equal("25 EP", EP);
        Assert.Equal(1, gc.aktiveMission);
        Assert.True(Level("EinspielKamera").activeSelf);
        Assert.Null(Level("Haltestift"));
        // The player is set one unit before station 7 with movement locked, and the lock lifts
        // within a second.
        Assert.Equal(Scenes.Station(7) - 1, gc.player.transform.position.z, 2);
        Assert.True(gc.fps.lockMovement);
        Host.Wait(1);
        Assert.False(gc.fps.lockMovement);
        gc.load.Beam(Scenes.Level + "B");
        Host.Wait(13);
        Assert.Equal(gc.missionen[1].missionstext, Hinweis);
    }

    [Fact]
    public void TheRingsOpenTheGateAndLightTheirCandlesOnlyWhenAllStandRight()
    {
        ZurStation(4, "-45 0");
        Transform tor = Level("Ringtor").transform;
        float zu = tor.position.y;
        // After one press, candles 0 and 2 burn and candle 1 does not, so each candle shows the
        // state of its own ring.
        Druecke("-15 0");
        Host.Wait(0.5f);
        Assert.True(Level("Ringe/Kerzenplatz0/Kerze").activeSelf);
        Assert.False(Level("Ringe/Kerzenplatz1/Kerze").activeSelf);
        Assert.True(Level("Ringe/Kerzenplatz2/Kerze").activeSelf);
        Druecke("15 0");
        Host.Wait(1);
        Assert.Equal(180f, Level("Ringe/Ring1").transform.rotation.eulerAngles.y, 1);
        // Ring1 now stands at 180, yet the gate stays shut and silent; it waits for all the rings.
        Assert.Equal(zu, tor.position.y);
        Assert.False(Level("Ringe").GetComponent<AudioSource>().isPlaying);
        Druecke("0 0");
        Assert.True(Level("Ringe").GetComponent<AudioSource>().isPlaying);
        Host.Wait(1);
        Assert.Equal(zu + 3, tor.position.y, 2);
        Assert.True(Level("Ringe/Kerzenplatz1/Kerze").activeSelf);
    }

    [Fact]
    public void TheSunDiskTurnsAnEighthOnFire1OnlyWithThePlayerInItsZone()
    {
        ZurStation(3);
        Transform scheibe = Level("Sonnenscheibe").transform;
        // Outside the disk's zone Mouse0 leaves it unturned; one more second of walking enters the
        // zone and brings its hint.
        Host.Run("key Mouse0");
        Host.Wait(2);
        Assert.Equal(0f, scheibe.rotation.eulerAngles.z);
        Host.Run("hold W");
        Host.Wait(1);
        Host.Run("release W");
        Assert.Equal("Rotate sun disk (x)", Text("/Canvas/gameOverlays/Hinweise"));
        Host.Run("key Mouse0");
        Assert.True(scheibe.GetComponent<AudioSource>().isPlaying);
        Host.Wait(2);
        // An eighth of a turn is 45 degrees, with a little slack either side.
        Assert.InRange(scheibe.rotation.eulerAngles.z, 44.6f, 46.5f);
    }

    [Fact]
    public void TheAlienConsoleIsSolvedWhenEveryButtonStandsRight()
    {
        ZurStation(3, "45 0");
        GameObject licht = Level("Alienlicht");
        Druecke("-15 0");
        Host.Wait(1);
        Druecke("15 0");
        Host.Wait(1);
        // The light stays off through the first three presses and comes on at the fourth, so it
        // needs every button right, not a count of presses.
        Assert.False(licht.activeSelf);
        Druecke("0 0");
        Host.Wait(1);
        Assert.False(licht.activeSelf);
        Druecke("15 0");
        Host.Wait(1);
        Assert.True(licht.activeSelf);
        Assert.Equal(100f, Level("Alienkonsole/Knopf2").GetComponent<AlienButton>().weight);
    }

    [Fact]
    public void TheGodsConsoleMovesItsWallOnlyWithTheTrinityKey()
    {
        ZurStation(1, "-45 0");
        Transform wand = Level("Goetterwand").transform;
        float zu = wand.position.y;
        Host.Run("key E");
        // Without the key the console refuses; Nimm then makes the key the use-item.
        Assert.Equal("Hier ist ein spezieller Schlüssel nötig", Hinweis);
        Nimm("Schlüssel der Trinität");
        Host.Run("key E");
        Host.Wait(2);
        Assert.Equal(zu - 3, wand.position.y, 2);
        // The key is used up, and the console loses both its tag and its GoetterKonsole script, so
        // later presses do nothing.
        Assert.False(gc.inventar.InvExists("Schlüssel der Trinität"));
        Assert.Equal("Untagged", Level("Goetterkonsole").tag);
        Assert.Null(Level("Goetterkonsole").GetComponent<GoetterKonsole>());
    }

    [Fact]
    public void BothEyesOfHeketOpenBothDoors()
    {
        ZurStation(2, "-45 0");
        // The eye is taken without Use, and the left socket still accepts it.
        Nimm("Auge der Heket", false);
        Host.Run("key E");
        GameObject auge = Level("HekettuerL/Fassung/Auge");
        Assert.True(auge.activeSelf);
        Host.Wait(2.5f);
        Assert.True(Vector3.Distance(Level("HekettuerL/Fassung").transform.position, auge.transform.position) < 0.001f);
        Host.Run("look 90 0");
        Host.Run("key E");
        // With the only eye spent, the right door refuses and its mount stays actionable.
        Assert.Equal("Hier ist ein spezieller Schlüssel nötig", Hinweis);
        Assert.Equal("actionable", Level("HekettuerR/Fassung").tag);
        Nimm("Auge der Heket", false);
        Host.Run("key E");
        Host.Wait(4);
        Assert.True(Level("HekettuerL").GetComponent<Animator>().enabled);
        Assert.True(Level("HekettuerR").GetComponent<Animator>().enabled);
        Host.Wait(1.5f);
        // EP comes while the right door is still locked; both doors unlock five seconds later.
        Assert.Equal("43 EP", EP);
        Assert.True(Level("HekettuerR").GetComponent<Tuer>().locked);
        Host.Wait(5);
        Assert.False(Level("HekettuerL").GetComponent<Tuer>().locked);
        Assert.False(Level("HekettuerR").GetComponent<Tuer>().locked);
    }

    [Fact]
    public void TheTrunkGateOpensWithItsKeyAndGivesEP()
    {
        ZurStation(3, "-45 0");
        Transform gitter = Level("Ruesselgitter").transform;
        float zu = gitter.position.y;
        Host.Run("key E");
        Assert.Equal("Hier ist ein spezieller Schlüssel nötig", Hinweis);
        Nimm("Rüsselschlüssel");
        Host.Run("key E");
        Assert.True(Level("Ruesseltor/Rüsselschlüssel").activeSelf);
        // Use clears useItem at once; the grate rises 3 within four seconds, and EP arrives 1.5 s
        // after that.
        Assert.Equal("", gc.playerScript.useItem);
        Host.Wait(4);
        Assert.Equal(zu + 3, gitter.position.y, 2);
        Assert.NotEqual("40 EP", EP);
        Host.Wait(1.5f);
        Assert.Equal("40 EP", EP);
    }

    [Fact]
    public void TheClothBlindsTheStoneEyeOnlyWhenUsed()
    {
        ZurStation(1, "45 0");
        Steinauge auge = Level("Steinauge").GetComponent<Steinauge>();
        Nimm("Tuch", false);
        Host.Run("key E");
        Assert.False(auge.blind);
        Assert.True(gc.inventar.InvExists("Tuch"));
        // Use gets a new item of the same name, not the inventory's instance; the test relies on
        // that being accepted.
        gc.inventar.Use(new InventarItem("Tuch", 1, "Useable"), null);
        Host.Run("key E");
        Assert.True(auge.blind);
        Assert.True(Level("Steinauge/Tuch").activeSelf);
        Assert.False(gc.inventar.InvExists("Tuch"));
        Host.Wait(1.5f);
        Assert.Null(Level("Steinauge").GetComponent<Steinauge1>());
    }

    [Fact]
    public void TheRightLeverCountsTheFrogStatueUpToFourAndOpensItsHeadGate()
    {
        ZurStation(5, "-45 0");
        Froschobjekt fo = Level("Froschstatue").GetComponent<Froschobjekt>();
        Transform kopftor = Level("Froschstatue/Kopftor").transform;
        float zu = kopftor.position.y;
        fo.halbkugelA[0].easyIn = fo.halbkugelA[0].easyOut = true;
        Druecke("-15 0");
        // The press at -15 leaves zähler at 0 and turns the hemisphere a quarter turn, to 270.
        Assert.Equal(0, fo.zähler);
        Host.Wait(1.5f);
        Assert.Equal(270f, fo.halbkugelA[0].transform.rotation.eulerAngles.y, 1);
        Druecke("30 0");
        for (int i = 0; i < 3; i++)
        {
            Host.Wait(1.5f);
            Druecke("-30 0");
            Host.Wait(1.5f);
            Druecke("30 0");
        }
        Host.Wait(1.5f);
        // The aim has swung to -15 four times in all, so four quarter turns bring the hemisphere
        // back to identity.
        Assert.InRange(Quaternion.Angle(fo.halbkugelA[0].transform.rotation, Quaternion.identity), 0f, 1f);
        for (int i = 0; i < 2; i++) Druecke("0 0");
        // With the aim held at 15, zähler reads 3 and the gate is still shut; the next press lifts
        // the gate by 2, and later presses count on to 5.
        Assert.Equal(3, fo.zähler);
        Assert.Equal(zu, kopftor.position.y);
        Druecke("0 0");
        Host.Wait(1);
        Assert.Equal(zu + 2, kopftor.position.y, 2);
        Assert.Equal("40 EP", EP);
        for (int i = 0; i < 2; i++) Druecke("0 0");
        Assert.Equal(5, fo.zähler);
    }

    [Fact]
    public void TheSkeletonsRiddleLocksTheLeversWhileItPlays()
    {
        ZurStation(5, "60 0");
        Host.Run("key E");
        // Talking to the skeleton plays the gramophone and untags the lever handle until 3.1 s
        // have passed.
        Assert.True(Level("Skelett").GetComponent<Animator>().GetBool("angesprochen"));
        Assert.Equal("Untagged", Level("LinkerHebel/Griff").tag);
        Assert.True(Level("Grammophon").GetComponent<AudioSource>().isPlaying);
        Host.Wait(3.1f);
        Assert.Equal("actionable", Level("LinkerHebel/Griff").tag);
        Assert.False(Level("Skelett").GetComponent<Animator>().GetBool("angesprochen"));
    }

    [Fact]
    public void TheDuetCostsATalerAndThenTheFrogBandPlaysItsTenthSong()
    {
        ZurStation(5, "-45 0");
        Host.Run("key E");
        Assert.Equal("Du bist leider pleite!", Hinweis);
        Assert.True(Level("LinkerHebel/Griff").activeSelf);
        gc.inventar.Add(new InventarItem("Taler", 1));
        Host.Run("key E");
        // With one Taler added, the duet takes it, leaving 0, hides both handles, and the band
        // plays Lied10.
        Assert.Equal(0, gc.inventar.Taler.anzahl);
        Assert.False(Level("LinkerHebel/Griff").activeSelf);
        Assert.False(Level("RechterHebel/Griff").activeSelf);
        Host.Wait(1.1f);
        AudioSource band = Level("Froschkapelle").GetComponent<AudioSource>();
        Assert.True(band.isPlaying);
        Assert.Equal("Lied10", band.clip.name);
        Host.Wait(17);
        Assert.True(Level("LinkerHebel/Griff").activeSelf);
        Assert.Equal("actionable", Level("Duettfrosch").tag);
    }

    [Fact]
    public void TheCoinFrogTakesATalerAndOpensTheFrogDoor()
    {
        ZurStation(5, "30 0");
        Transform tuer = Level("Froschtuer").transform;
        float zu = tuer.position.y;
        Host.Run("key E");
        Assert.Equal("Du bist leider pleite!", Hinweis);
        gc.inventar.Add(new InventarItem("Taler", 2));
        Host.Run("key E");
        // Of two Taler one remains, and Sparfrosch is untagged after the payment.
        Assert.Equal(1, gc.inventar.Taler.anzahl);
        Assert.Equal("Untagged", Level("Sparfrosch").tag);
        Host.Wait(2);
        Assert.Equal(zu - 3, tuer.position.y, 2);
    }

    [Fact]
    public void TheFrogKingIsCrownedOnlyWithTheCrown()
    {
        ZurStation(5, "45 0");
        GameObject krone = Level("Froschkoenig/Krone");
        Host.Run("key E");
        Assert.False(krone.activeSelf);
        Nimm("Krone");
        Host.Run("key E");
        Assert.True(krone.activeSelf);
        Assert.False(gc.inventar.InvExists("Krone"));
        // Crowning the king also sets the frog statue's zähler to 2, which ties this puzzle to the
        // statue.
        Assert.Equal(2, Level("Froschstatue").GetComponent<Froschobjekt>().zähler);
        Host.Wait(2.5f);
        Assert.True(Vector3.Distance(Level("Froschkoenig/Kopf").transform.position, krone.transform.position) < 0.001f);
        Assert.Equal("Untagged", Level("Froschkoenig").tag);
    }

    [Fact]
    public void TheMachineBoxBreaksDownOnTwoHitsWhileRunning()
    {
        ZurStation(6, "-45 0");
        Assert.True(Level("Kroetenzone/Eisenkroete").activeSelf);
        TechnikBox tb = Level("TechnikBox").GetComponent<TechnikBox>();
        Host.Run("key E");
        Assert.True(tb.enabled);
        Assert.True(Level("TechnikBox/BlauesLicht0").activeSelf);
        Assert.Equal(1.2f, Level("Kroetenzone/Eisenkroete").GetComponent<Animator>().speed);
        // The pistol's two hits on the main gear (Schusswaffe sets the flag).
        tb.destroy = true;
        // One frame lets the box act on the flag; the flag is set again for the second hit, after
        // which treffer is 2.
        Host.Frames(1);
        Assert.False(Level("TechnikBox/BlauesLicht0").GetComponent<NoiseFlacker>().enabled);
        tb.destroy = true;
        Host.Frames(1);
        Assert.Equal(2, tb.treffer);
        Assert.True(Level("TechnikBox/BlauesLicht0").GetComponent<NoiseFlacker>().enabled);
        // EP comes after three seconds; six more seconds lower the dagger, light the coil and
        // remove the box and toad scripts.
        Host.Wait(3);
        Assert.Equal("15 EP", EP);
        Vector3 dolch = Level("TechnikBox/Dolch").transform.position;
        Host.Wait(6);
        Assert.True(Level("Energiespule/Licht").GetComponent<Light>().enabled);
        Assert.Equal("Aktiv", Level("Energiespule").GetComponent<MeshRenderer>().materials[1].name);
        Assert.True(Level("TechnikBox/Dolch").transform.position.y < dolch.y);
        Assert.Null(Level("TechnikBox").GetComponent<TechnikBox>());
        Assert.Null(Level("Kroetenzone/Eisenkroete").GetComponent<spielzeugKroeten>());
    }
}
