/*
 * The tests exercise HP, poison, death, the fountain, EP and levels, the mission hint and the
 * quicksand, all reached by walking from the spawn after NewGame. Results are read from gc.health,
 * gc.fps and the canvas widgets. Drink presses E at the fountain and waits 3 seconds, the time the
 * drink locks the player. Pictos counts the active pictograms of one row under /Brunnen, and those
 * counts follow the fountain's HP stock: 14 after one drink, matching "Trinken [+14 HP]".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

/// <summary>The level behind the spawn: fountain, then thorns; left the quicksand, right the poison plant.</summary>
public class HealthTests : Game
{
    void Walk(string key, float seconds)
    {
        Host.Run("hold " + key);
        Host.Wait(seconds);
        Host.Run("release " + key);
    }

    void Drink()
    {
        Host.Run("key E");
        Host.Wait(3);
    }

    Text Hint(hinweis1 h) => h.transform.GetChild(0).GetComponent<Text>();
    /// <summary>
    /// Cast&lt;Transform&gt; iterates direct children only; activeSelf counts a child even when a
    /// parent is inactive.
    /// </summary>
    int Pictos(string row) => Host.Find("/Brunnen/" + row).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);

    [Fact]
    public void ThornsHurtAndTheFountainHealsNoFurtherThanTP()
    {
        NewGame();
        Walk("S", 1.5f);
        Walk("W", 1.5f);
        float hp = gc.health.HP;
        // Backing into the thorns and walking out leaves HP between 71 and 80. The slider shows HP
        // / 100, and the label rounds it, so 74.6 becomes "75 / 100".
        Assert.InRange(hp, 71, 80);
        Assert.Equal(hp / 100, gc.canvas1.health.value, 3);
        Assert.Equal(Mathf.Round(hp) + " / 100", gc.canvas1.HealthUI.transform.GetChild(2).GetComponent<Text>().text);
        Assert.True(gc.health.post.grain.enabled);
        Assert.Equal(0.55f, gc.health.post.vignette.settings.intensity);
        // While hurt, grain and vignette are on and walking is 1 slower than walkspeed.
        Assert.Equal(gc.health.walkspeed - 1, gc.fps.moveSpeed);
        Assert.True(gc.canvas1.health.GetComponent<CanvasGroup>().alpha > 0);

        Host.Run("look 90 0");
        Drink();
        // The first drink adds 15. The second stops at TP, which clears the hurt effects, and 2.5
        // seconds later the full bar has faded out.
        Assert.Equal(hp + 15, gc.health.HP, 3);
        Drink();
        Assert.Equal(gc.health.TP, gc.health.HP);
        Assert.False(gc.health.post.grain.enabled);
        Assert.Equal(gc.health.walkspeed, gc.fps.moveSpeed);
        Host.Wait(2.5f);
        Assert.True(gc.canvas1.health.GetComponent<CanvasGroup>().alpha <= 0);
    }

    [Fact]
    public void PoisonDrainsHP()
    {
        NewGame();
        Walk("D", 1.5f);
        Host.Wait(1);
        Walk("A", 1.5f);
        // Poison starts at 100 without touching HP at once, and the poison flask indicator is
        // enabled.
        Assert.Equal(100f, gc.health.Vergiftung);
        Assert.Equal(100f, gc.health.HP);
        Assert.True(gc.health.poisenFlasche.enabled);
        Host.Wait(9);
        // Nine seconds later HP is 100 − 100/3 ≈ 66.67 and Vergiftung has dropped to 98, which the
        // flask shows as a fill of 98 / 100 = 0.98.
        Assert.Equal(100 - 100 / 3f, gc.health.HP, 2);
        Assert.Equal(98f, gc.health.Vergiftung);
        Assert.Equal(0.98f, gc.canvas1.poisen.fillAmount, 3);
    }

    [Fact]
    public void DeathEndsTheGameToTheOpenerAfterThreeSeconds()
    {
        NewGame();
        Walk("S", 1.5f);
        // The loop waits at most 200 frames for the thorns to take HP to 0.
        for (int i = 0; i < 200 && gc.health.HP > 0; i++) Host.Frames(1);
        Assert.Equal(0f, gc.health.HP);
        // On death the time scale drops to 0.6, the Dead profile takes over the camera, and the
        // player is disabled and locked.
        Assert.Equal(0.6f, Time.timeScale);
        Assert.Same(gc.health.Dead, Camera.main.GetComponent<PostProcessingBehaviour>().profile);
        Assert.False(gc.playerScript.enabled);
        Assert.True(gc.fps.lockMovement);
        Host.Wait(4.8f);
        // The switch to the opener is bracketed between 4.8 and 5.2 seconds of waiting; the time
        // scale is back at 1 afterwards.
        Assert.Equal(Scenes.Level, Scene);
        Host.Wait(0.4f);
        Assert.Equal(Scenes.Opener, Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheFountainsHPDropsAndRefills()
    {
        NewGame();
        Host.Run("look 90 0");
        Host.Run("key E");
        // The drink locks movement and camera at once and frees both within 3 seconds.
        Assert.True(gc.fps.lockMovement && gc.fps.lockCamera);
        Host.Wait(3);
        Assert.False(gc.fps.lockMovement || gc.fps.lockCamera);
        Assert.Equal(14, Pictos("Piktoreihe"));
        Assert.Equal(14, Pictos("Piktoreihe1"));
        Assert.Equal("Trinken [+14 HP]", Host.Find("/Brunnen/Trinkwasser").GetComponent<Aktion>().hinweistext);
        Assert.Equal("actionable", Host.Find("/Brunnen/Trinkwasser").tag);
        // Thirteen seconds later the first row is back to 15, so the fountain refills over time.
        Host.Wait(13);
        Assert.Equal(15, Pictos("Piktoreihe"));
    }

    [Fact]
    public void EPGainsAFrameApartAddUpAndLevelUpAtTheMaximum()
    {
        NewGame();
        Host.Run("look -67.5 0");
        Host.Run("key E");
        // E here opens the Schatz, which hides it and brings EP to 120.
        Assert.False(gc.FindChild("Schatz").activeSelf);
        Assert.Equal("120 EP", gc.canvas1.ep.text.text);
        EP ep = gc.canvas1.ep;
        // A frame passes before the next gain, so the two gains come a frame apart.
        Host.Frames(1);
        ep.Add(15);
        Host.Wait(5);
        // 120 + 15 = 135 lies in the level-2 range of 100 to 150, so the level labels read 2 and
        // 3, TP rises to 110 and the level hint shows.
        Assert.Equal(135f, ep.slider.value);
        Assert.Equal(100f, ep.slider.minValue);
        Assert.Equal(150f, ep.slider.maxValue);
        Assert.Equal("2", ep.curLvl.text);
        Assert.Equal("3", ep.nextLvl.text);
        Assert.Equal("3", ep.sliderMenu.transform.parent.GetChild(3).GetComponent<Text>().text);
        Assert.Equal(2, gc.playerScript.playerLevel);
        Assert.Equal(110f, gc.health.TP);
        Assert.Equal("Du hast Level 2 erreicht", Hint(gc.hinweis1).text);
        Key(KeyCode.Tab);
        Assert.StartsWith("Anna\nLevel 2\n", Host.Find("/Canvas/Menu/Statistik/Spieler").GetComponent<Text>().text);
    }

    [Fact]
    public void TheMissionShowsAsAHint()
    {
        NewGame();
        Host.Wait(8);
        // The mission hint is still absent at 8 seconds and shows by 12.5 seconds.
        Assert.NotEqual(gc.missionen[0].missionstext, Hint(gc.hinweis1).text);
        Host.Wait(4.5f);
        Assert.Equal(gc.missionen[0].missionstext, Hint(gc.hinweis1).text);
    }

    [Fact]
    public void QuicksandSlowsAndRestores()
    {
        NewGame();
        // A box lying in the sand sinks nothing and drains no speed of the player outside it.
        GameObject kiste = new GameObject("Kiste");
        kiste.transform.position = new Vector3(12, 0.5f, 12);
        kiste.AddComponent<BoxCollider>();
        kiste.AddComponent<Rigidbody>().isKinematic = true;
        Host.Wait(1);
        Assert.True(Host.Find("/Boden").GetComponent<TerrainCollider>().enabled);
        // Outside the sand, the baseline is 4 walk, 8 sprint and 5 jump, with the sand surface at
        // -0.5.
        Assert.Equal(new[] { 4f, 8f, 5f }, new[] { gc.fps.moveSpeed, gc.fps.sprintSpeed, gc.fps.jumpPower });
        Assert.Equal(-0.5f, Host.Find("/Treibsand/Sand").transform.position.y);
        Host.Run("look 22.5 0");
        Walk("W", 4.25f);
        Host.Wait(1);
        // Inside the sand, the Boden collider is off, so the player sinks, all three speeds drop
        // and the sand surface lowers below -0.6.
        Assert.False(Host.Find("/Boden").GetComponent<TerrainCollider>().enabled);
        Assert.True(gc.fps.moveSpeed < 4 && gc.fps.sprintSpeed < 8 && gc.fps.jumpPower < 5);
        Assert.True(Host.Find("/Treibsand/Sand").transform.position.y < -0.6f);
        Walk("D", 1.5f);
        // Walking out restores the collider, the speeds and the sand height, and the player stands
        // back at y 1.
        Assert.True(Host.Find("/Boden").GetComponent<TerrainCollider>().enabled);
        Assert.Equal(new[] { 4f, 8f, 5f }, new[] { gc.fps.moveSpeed, gc.fps.sprintSpeed, gc.fps.jumpPower });
        Assert.Equal(-0.5f, Host.Find("/Treibsand/Sand").transform.position.y);
        Assert.Equal(1f, gc.player.transform.position.y, 1);
    }
}
