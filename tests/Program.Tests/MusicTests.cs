/*
 * Checks the background music switch at the temple border, that a clip already playing is not
 * started again, the test corner's plumb and the opener's credits. NewGameAt puts the player at z
 * -25 at a given x and waits six seconds, and Walk holds a movement key for two seconds, then
 * waits two more for the music to settle.
 */
using UnityEngine;
using Xunit;

/// <summary>The background music on the controller, the temple border east of the spawn, and the credits.</summary>
public class MusicTests : Game
{
    AudioSource Musik => gc.Hintergrundmusik.audio;

    void NewGameAt(float x)
    {
        NewGame();
        gc.player.transform.position = new Vector3(x, 1, -25);
        Host.Wait(6);
    }

    void Walk(string key)
    {
        Host.Run("hold " + key);
        Host.Wait(2);
        Host.Run("release " + key);
        Host.Wait(2);
    }

    [Fact]
    public void TheTestCornersPlumbLosesItsColliderAndRigidbodyAfterFiveSeconds()
    {
        NewGame();
        GameObject lot = Host.Find("/Testecke/Lot");
        Assert.True(lot.GetComponent<Rigidbody>());
        Host.Wait(5);
        // Unity's bool conversion is false for a missing component, so both must have been removed
        // after five seconds.
        Assert.False(lot.GetComponent<MeshCollider>() || lot.GetComponent<Rigidbody>());
    }

    [Fact]
    public void TheTempleBorderChangesTheMusicBothWays()
    {
        NewGameAt(16);
        Assert.Equal("Musik0", Musik.clip.name);
        // From x 16, two seconds of D cross the border eastward; its first changeBKMusik clip
        // plays, at a volume between 0.45 and 0.5.
        Walk("D");
        Assert.Same(Host.Find("/Tempelgrenze").GetComponents<changeBKMusik>()[0].clip, Musik.clip);
        Assert.True(Musik.isPlaying);
        Assert.InRange(Musik.volume, 0.45f, 0.5f);
        // Walking back with A brings hintergrundClips[0] back.
        Walk("A");
        Assert.Same(gc.Hintergrundmusik.hintergrundClips[0], Musik.clip);
        Assert.InRange(Musik.volume, 0.45f, 0.5f);
    }

    [Fact]
    public void TheSameMusicIsNotRestarted()
    {
        NewGameAt(24);
        // Walking A from 24 ends between 15 and 17. The played count taken before the walk must
        // not grow, and the volume stays at 0.5.
        int played = Musik.played.Count;
        Walk("A");
        Assert.InRange(gc.player.transform.position.x, 15, 17);
        Assert.Equal("Musik0", Musik.clip.name);
        Assert.Equal(played, Musik.played.Count);
        Assert.Equal(0.5f, Musik.volume, 2);
    }

    [Fact]
    public void TheCreditsCloseOnAKey()
    {
        StartInOpener();
        Host.Run("click /CanvasOpener/Menu/CreditsKnopf");
        GameObject credits = Host.Find("/CanvasOpener/Menu/Credits");
        // Five frames pass so the credits are open before Space is pressed.
        Host.Frames(5);
        Assert.True(credits.activeSelf);
        Host.Run("key Space");
        Assert.False(credits.activeSelf);
    }
}
