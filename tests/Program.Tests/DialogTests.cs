/*
 * Each test starts a new game, walks the player up to Enzyclop and presses E, then checks the
 * dialog through the Dialog component, the answer texts under DialogUI, the player's movement and
 * camera locks and the clips on Enzyclop's AudioSource. Answers are clicked by child index under
 * /Canvas/DialogUI. Dialog.current shows which entry a click led to. Walk holds a key for a set
 * time, so every position the tests reach depends on these timings from the spawn.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : Game
{
    GameObject Enzy => Host.Find("/Enzyclop");
    Dialog Dialog => Enzy.GetComponent<Dialog>();
    /// <summary>
    /// GetComponentsInChildren skips inactive children by default, so hidden answers are left out;
    /// the array keeps hierarchy order, and assertions check both which answers show and their
    /// order.
    /// </summary>
    string[] Answers => gc.canvas1.DialogUI.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

    void Walk(string key, float seconds) { Host.Run("hold " + key); Host.Wait(seconds); Host.Run("release " + key); }

    /// <summary>Up to Enzyclop, the action key on it, and its first entries until the answers show.</summary>
    void Talk()
    {
        // 1.5 seconds forward from the spawn reaches Enzyclop; the 4-second wait covers the
        // opening entries until DialogUI shows.
        Walk("W", 1.5f);
        Key(KeyCode.E);
        Host.Wait(4);
    }

    [Fact]
    public void ADialogRunsToTheAnswersAndAnAnswerLeadsToItsEntryUntilItEnds()
    {
        NewGame();
        Walk("W", 1.5f);
        Key(KeyCode.E);
        // The locks are set at once on E, before any clip has finished.
        Assert.True(gc.fps.lockMovement && gc.fps.lockCamera);
        Assert.Equal("0_SosoMeinStammkunde", Enzy.GetComponent<AudioSource>().clip.name);
        Host.Wait(4);
        Assert.True(gc.canvas1.DialogUI.activeSelf);
        Assert.Equal(new[] { "Ich bin Anna. Und wer bist du?", "Was hast du anzubieten?", "Ich hätte da Fragen.", "Auf Wiedersehen." }, Answers);
        // #3 is the fourth answer, "Auf Wiedersehen."; it leads to entry 4, which closes the UI,
        // frees the player and plays the Tschuess clip.
        Host.Run("click /Canvas/DialogUI/#3");
        Host.Wait(0.2f);
        Assert.Equal(4, Dialog.current);
        Assert.False(gc.canvas1.DialogUI.activeSelf);
        Assert.False(gc.fps.lockMovement || gc.fps.lockCamera);
        Assert.True(gc.playerScript.enabled);
        Assert.StartsWith("Tschuess", Enzy.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void TheOfferEntryTakesTenTaler()
    {
        NewGame();
        // The first 0.6 seconds stop at something whose action gives 10 Taler; the next 0.9
        // seconds complete the same 1.5-second walk to Enzyclop.
        Walk("W", 0.6f);
        Key(KeyCode.E);
        Assert.Equal(10, gc.inventar.Taler.anzahl);
        Walk("W", 0.9f);
        Key(KeyCode.E);
        Host.Wait(4);
        // #1 is "Was hast du anzubieten?"; its entry plays for up to 1.5 seconds before the
        // payment answers appear.
        Host.Run("click /Canvas/DialogUI/#1");
        Host.Wait(1.5f);
        Assert.Equal(new[] { "Hier sind 10 Taler.", "Zu teuer." }, Answers);
        Host.Run("click /Canvas/DialogUI/#0");
        Host.Wait(0.2f);
        Assert.Equal(0, gc.inventar.Taler.anzahl);
    }

    [Fact]
    public void LockedAnswersStayHiddenUntilEntry12UnlocksOne()
    {
        NewGame();
        Talk();
        // Before entry 12, the question answer offers only "Ach, nichts.", because locked answers
        // are inactive and Answers skips them.
        Host.Run("click /Canvas/DialogUI/#2");
        Host.Wait(0.2f);
        Assert.Equal(new[] { "Ach, nichts." }, Answers);
        Host.Run("click /Canvas/DialogUI/#0");
        Host.Wait(0.2f);
        Host.Run("click /Canvas/DialogUI/#0");
        Host.Wait(3.5f);
        // The two clicks on the first answer end at entry 12, which unlocks the Pyramide answer
        // shown below.
        Assert.Equal(12, Dialog.current);
        Host.Run("click /Canvas/DialogUI/#2");
        Host.Wait(0.2f);
        Assert.Equal(new[] { "Was weißt du über die Pyramide?", "Ach, nichts." }, Answers);
    }

    [Fact]
    public void EscapeSkipsTheClipToTheNextEntry()
    {
        NewGame();
        Walk("W", 1.5f);
        Key(KeyCode.E);
        // Escape right after E cuts the first clip short, so entry 1 is reached within 0.6 seconds
        // instead of after the clip.
        Key(KeyCode.Escape);
        Host.Wait(0.6f);
        Assert.Equal(1, Dialog.current);
    }

    [Fact]
    public void EnzyclopSpeaksWhenThePlayerComesNearInFrontOfIt()
    {
        NewGame();
        Enzyclop enz = Enzy.GetComponent<Enzyclop>();
        Host.Wait(1.5f);
        Assert.False(enz.animator.GetBool("RolleRunter"));
        Walk("W", 1.5f);
        Host.Wait(1.2f);
        Assert.True(enz.animator.GetBool("RolleRunter") && enz.animator.GetBool("bauchklatscher"));
        // Waits at most 90 frames for the clip to start, so a silent Enzyclop fails the test
        // instead of hanging it.
        for (int i = 0; i < 90 && !enz.audio.isPlaying; i++) Host.Frames(1);
        Assert.True(enz.animator.GetBool("Sprechen"));
        Assert.True(enz.audio.isPlaying);
        Assert.StartsWith("Ahaa", enz.audio.lastPlayed.name);
    }

    [Fact]
    public void TheHeadTurnsTowardThePlayerWithinItsAngle()
    {
        NewGame();
        Transform kopf = Enzy.transform.Find("Kopf");
        Quaternion still = kopf.rotation;
        // Stepping right first puts the camera off Enzyclop's axis, so the head has to turn.
        Walk("D", 0.4f);
        Walk("W", 1.2f);
        Transform cam = Camera.main.transform;
        for (int i = 0; i < 90 && Vector3.Angle(kopf.forward, cam.position - kopf.position) > 3; i++) Host.Frames(1);
        Assert.InRange(Vector3.Angle(kopf.forward, cam.position - kopf.position), 0, 3);
        // The head points at the camera, and it has turned 15 to 30 degrees from its rest
        // rotation.
        Assert.InRange(Quaternion.Angle(still, kopf.rotation), 15, 30);
    }
}
