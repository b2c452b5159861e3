/*
 * The tests cover doors and chests (Tuer), levers (Hebel1), a Verschieben2 gate, a mover, the Sun
 * cycle, a torch, the desert tiles and the Flugbruecke in the outdoor level. Most tests start from
 * Yard, aim with Turn, act with Key(E), then read component fields, transforms and the hinweis
 * text. Turn halves its degrees before it sends the look command, and each call turns from the
 * current heading. Where an end position must be exact, a capped frame loop waits until the object
 * is close, and Engine.Step or a wait lets it settle.
 */
using UnityEngine;
using Xunit;

/// <summary>Doors, levers, movers, the bridge, the sun, a torch and the desert tiles in the outdoor level.</summary>
public class DoorTests : Game
{
    void Walk(float seconds) { Host.Run("hold W"); Host.Wait(seconds); Host.Run("release W"); }

    /// <summary>
    /// Invariant culture keeps a dot in fractional values in any locale; Turn(-135) sends "look
    /// -67.5 0".
    /// </summary>
    void Turn(float degrees) => Host.Run("look " + (degrees / 2).ToString(System.Globalization.CultureInfo.InvariantCulture) + " 0");

    /// <summary>A new game, then west to the yard (facing west).</summary>
    void Yard()
    {
        NewGame();
        Turn(-90);
        Walk(5);
    }

    T Get<T>(string path) where T : Component => Host.Find(path).GetComponent<T>();
    /// <summary>
    /// The first child's Text holds the action hint for what the player faces, such as "E)
    /// Holztür", with " [locked]" added for a locked Tuer.
    /// </summary>
    string Hint => gc.canvas1.hinweis.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text;

    [Fact]
    public void ADoorOpensOnItsActionAndALockedOneOnlyWithItsKey()
    {
        Yard();
        Tuer holz = Get<Tuer>("/Holztür"), gruft = Get<Tuer>("/Gruftür");
        Turn(90);
        Assert.Equal("E) Holztür", Hint);
        Key(KeyCode.E);
        Host.Wait(5);
        Assert.True(holz.offen);
        // The precision argument rounds to one decimal, so 89.96 still counts as 90.
        Assert.Equal(90, holz.transform.eulerAngles.y, 1);

        Turn(180);
        Assert.Equal("E) Gruftür [locked]", Hint);
        Key(KeyCode.E);
        Host.Wait(0.2f);
        // 0.2 seconds after E the locked door has moved off its initial rotation. By 1.7 seconds
        // it is back, still locked and closed.
        Assert.NotEqual(0, Quaternion.Angle(gruft.transform.rotation, gruft.initialrot), 1);
        Host.Wait(1.5f);
        Assert.True(gruft.locked);
        Assert.False(gruft.offen);
        Assert.Equal(0, Quaternion.Angle(gruft.transform.rotation, gruft.initialrot), 1);

        // Facing away picks up the Bronzeschlüssel; facing the door again, the first E only
        // unlocks it and the second opens it.
        Turn(-90);
        Key(KeyCode.E);
        Assert.True(gc.inventar.InvExists("Bronzeschlüssel"));
        Turn(90);
        Key(KeyCode.E);
        Assert.False(gruft.locked);
        Assert.False(gruft.offen);
        Key(KeyCode.E);
        Host.Wait(5);
        Assert.True(gruft.offen);
    }

    [Fact]
    public void ALeverFiresItsEventALockedOneRattles()
    {
        Yard();
        Hebel1 riegel = Get<Hebel1>("/Riegelhebel");
        Rigidbody luke = Get<Rigidbody>("/Deckenlucke");
        Quaternion ruhe = riegel.transform.rotation;
        // The Riegelhebel moves when used while it is locked, but the Deckenlucke stays kinematic.
        Turn(-45);
        Key(KeyCode.E);
        Host.Wait(0.2f);
        Assert.NotEqual(0, Quaternion.Angle(riegel.transform.rotation, ruhe), 1);
        Host.Wait(1);
        Assert.True(luke.isKinematic);

        Turn(90);
        Transform tor = Host.Find("/Eisentor").transform;
        // easyOut is set before the second lever fires the gate move.
        Get<Verschieben2>("/Eisentor").easyOut = true;
        Key(KeyCode.E);
        Host.Wait(0.5f);
        // The loop runs at most 60 frames until the gate passes 3.3. The 0.3-second step and the
        // 2-second wait then let it settle at 3.5, with Kroetenlicht at intensity 2.
        for (int i = 0; i < 60 && tor.position.y < 3.3f; i++) Host.Frames(1);
        Engine.Step(0.3f);
        Assert.True(Get<LightSoftOn>("/Kroetenlicht").on);
        // The second lever's event also unlocked the Riegelhebel, so pulling it again below drops
        // the hatch.
        Assert.False(riegel.locked);
        Host.Wait(2);
        Assert.Equal(2, Get<Light>("/Kroetenlicht").intensity);
        Assert.Equal(3.5f, Host.Find("/Eisentor").transform.position.y, 2);

        Turn(-90);
        Key(KeyCode.E);
        Host.Wait(0.5f);
        Assert.False(luke.isKinematic);
    }

    [Fact]
    public void AMoverSlidesWhenThePlayerComesNearAndBackWhenFar()
    {
        NewGame();
        Transform platte = Host.Find("/Steinplatte").transform;
        Turn(-90);
        // 2.5 seconds west brings the player near the Steinplatte, which slides to z 7. Another
        // 2.5 seconds takes the player far enough away that it returns to z 4.
        Walk(2.5f);
        Host.Wait(5);
        Assert.Equal(new Vector3(-10, 1, 7), platte.position);
        Walk(2.5f);
        Host.Wait(5);
        Assert.Equal(new Vector3(-10, 1, 4), platte.position);
    }

    [Fact]
    public void TheSunsCycleChangesLightAndFogOverTime()
    {
        NewGame();
        Sun sun = Get<Sun>("/Sonne");
        Light licht = sun.GetComponent<Light>();
        float t = sun.t, hell = licht.intensity, nebel = RenderSettings.fogDensity;
        Host.Wait(60);
        Assert.NotEqual(t, sun.t);
        Assert.NotEqual(hell, licht.intensity);
        Assert.NotEqual(nebel, RenderSettings.fogDensity);
        // After 60 seconds, intensity follows 0.9 × (1 − t) and fog follows a lerp from 0.025 to
        // 0.006. For t = 0.5 that gives 0.45 and 0.0155.
        Assert.Equal(0.9f * (1 - sun.t), licht.intensity, 4);
        Assert.Equal(Mathf.Lerp(0.025f, 0.006f, sun.t), RenderSettings.fogDensity, 4);
    }

    [Fact]
    public void ATorchLightsAndGoesOutSoftly()
    {
        Yard();
        Light flamme = Get<Light>("/Wandleuchter/Flamme");
        Assert.Equal(0, flamme.intensity);
        Turn(135);
        Assert.Equal("E) Entfachen", Hint);
        Key(KeyCode.E);
        Host.Wait(0.4f);
        // Lighting ramps the intensity up from 0 rather than jumping. After another second
        // Firelight1 flickers it within 0.5 to 1.5.
        Assert.InRange(flamme.intensity, 0.1f, 1.4f);
        Host.Wait(1);
        Assert.Equal("E) Löschen", Hint);
        Assert.True(Get<Firelight1>("/Wandleuchter/Flamme").enabled);
        Assert.InRange(flamme.intensity, 0.5f, 1.5f);
        Key(KeyCode.E);
        Host.Wait(0.4f);
        // Putting it out ramps the intensity down to exactly 0 within 1.4 seconds, and the hint
        // switches back to Entfachen.
        Assert.InRange(flamme.intensity, 0.05f, 1.4f);
        Host.Wait(1);
        Assert.Equal(0, flamme.intensity);
        Assert.Equal("E) Entfachen", Hint);
    }

    [Fact]
    public void AChestForTheDietrichStaysLockedWithoutIt()
    {
        Yard();
        Tuer truhe = Get<Tuer>("/Truhe");
        Turn(-135);
        // Two tries 1.5 seconds apart without the Dietrich leave the chest locked.
        Key(KeyCode.E);
        Assert.True(truhe.locked);
        Host.Wait(1.5f);
        Key(KeyCode.E);
        Assert.True(truhe.locked);
        Host.Wait(1.5f);
        // After the Dietrich is added and used, the next E unlocks the chest and a second E opens
        // it.
        InventarItem dietrich = new InventarItem("Dietrich", 1, "Useable");
        gc.inventar.Add(dietrich);
        gc.inventar.Use(dietrich);
        Key(KeyCode.E);
        Assert.False(truhe.locked);
        Key(KeyCode.E);
        Host.Wait(5);
        Assert.True(truhe.offen);
    }

    [Fact]
    public void TheDesertTileClonesAtItsEdgesAndKeepsOnlyTheOneThePlayerStandsIn()
    {
        NewGame();
        Transform spieler = gc.player.transform;
        // Placing the player 3 units from the tile's corner makes it clone a neighbour, for
        // example one at (-100, 0, -300).
        spieler.position = new Vector3(-97, spieler.position.y, -97);
        Host.Wait(0.5f);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Terrain"), k => k.transform.position == new Vector3(-100, 0, -300));
        spieler.position = new Vector3(-200, spieler.position.y, 0);
        Host.Wait(0.5f);
        GameObject[] kacheln = GameObject.FindGameObjectsWithTag("Terrain");
        // After the player moves to (-200, y, 0), only the tile containing the player is left.
        Assert.Single(kacheln);
        Assert.Equal(new Vector3(-300, 0, -100), kacheln[0].transform.position);
    }

    [Fact]
    public void TheBridgeFliesBetweenItsSidesAndCarriesThePlayer()
    {
        Yard();
        Flugbruecke bruecke = Get<Flugbruecke>("/Flugbruecke");
        Walk(1);
        Turn(-90);
        Assert.Equal("E) Brücke rufen", Hint);
        Key(KeyCode.E);
        Assert.True(bruecke.isFlying);
        // The loop runs at most 400 frames until the bridge nears x -39. The step and the wait
        // then let it settle, so its sides are at x -39 and -29.
        for (int i = 0; i < 400 && bruecke.transform.position.x > -38.9f; i++) Host.Frames(1);
        Engine.Step(0.25f);
        Host.Wait(1);
        Assert.False(bruecke.isFlying);
        Assert.Equal(new Vector3(-39, 0, 0), bruecke.transform.position);
        Key(KeyCode.E);
        Host.Wait(12);
        Assert.Equal(new Vector3(-29, 0, 0), bruecke.transform.position);

        Turn(90);
        Walk(1.2f);
        Host.Wait(2);
        // Standing on the bridge parents the player to it, so the player is carried by the
        // bridge's own movement.
        Assert.Equal(bruecke.transform, gc.player.transform.parent);
        bruecke.move(20);
        Host.Wait(12);
        Assert.False(bruecke.isFlying);
        Assert.Equal(new Vector3(-39, 0, 0), bruecke.transform.position);
        Walk(0.5f);
        Host.Wait(4);
        // After a short step the player is still aboard, and the bridge is somewhere in its span.
        Assert.InRange(bruecke.transform.position.x, -40f, -31f);
        Assert.Equal(bruecke.transform, gc.player.transform.parent);

        // Left mid-flight, the bridge goes on to the nearer side.
        bruecke.move(20);
        Host.Wait(1);
        Walk(1.5f);
        Assert.Null(gc.player.transform.parent);
        Host.Wait(3);
        Assert.False(bruecke.isFlying);
        Assert.Equal(new Vector3(-39, 0, 0), bruecke.transform.position);

        // Stepped on and off again within a second, the bridge stays where it is.
        Turn(180);
        // W is held one frame at a time, at most 60 frames, until the player is parented. The next
        // loop walks back off just as soon, so the bridge gets no time to set off.
        for (int i = 0; i < 60 && gc.player.transform.parent == null; i++) { Host.Run("hold W"); Host.Frames(1); }
        Host.Run("release W");
        Turn(180);
        for (int i = 0; i < 60 && gc.player.transform.parent != null; i++) { Host.Run("hold W"); Host.Frames(1); }
        Host.Run("release W");
        Host.Wait(3);
        Assert.Equal(new Vector3(-39, 0, 0), bruecke.transform.position);
    }
}
