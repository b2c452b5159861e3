/*
 * Checks pistol, club and target behaviour by driving the game through Host commands: turning with
 * look, pressing keys and clicking UI paths. ZumStand creates a new character, walks it to the
 * shooting range by interacting at set view angles, picks up items and equips one from the
 * inventory grid. Each test then aims with further look turns and fires with Mouse0. It checks NPC
 * HP, the magazine and rounds counters, HUD text, shattered or splashed objects and the save list
 * of deleted objects. Host and gc come from the Game base class and are shared by every step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : Game
{
    /// <summary>A new game, through camp B to the shooting range; the n nearest pick-ups behind (pistol, rounds, club), one equipped, then facing ahead.</summary>
    void ZumStand(int n, string waffe)
    {
        StartInOpener();
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Skin0");
        Host.Run("set /CanvasOpener/Menu/NeuesSpiel/Name Anna");
        Host.Run("click /CanvasOpener/Menu/NeuesSpiel/Erstellen");
        // The waits let each menu action and interaction take effect before the view turns again.
        Host.Wait(1);
        Host.Run("look 67.5 0");
        Host.Run("key E");
        Host.Wait(1);
        Host.Run("look -22.5 0");
        Host.Run("key E");
        Host.Wait(1);
        Host.Run("look 90 0");
        // With n of 1 the rounds stay behind, which the empty-pistol test needs; 3 also takes the
        // club.
        for (int i = 0; i < n; i++) Host.Run("key E");
        Host.Run("key Tab");
        Host.Run("click /Canvas/Menu/Inventar");
        // waffe must match the item's name in the inventory grid, since the tap path is built from
        // it.
        Host.Run("tap /GameController/InventarFenster/Panel/Grid/" + waffe);
        Host.Wait(1);
        Host.Run("look 90 0");
    }

    NPC1 Npc(string name) => Host.Find("/" + name).GetComponent<NPC1>();
    string Text(string path) => Host.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Read through playerScript on each use, so it always reflects the weapon's current state.
    /// </summary>
    Schusswaffe Pistole => gc.playerScript.schusswaffe;

    [Fact]
    public void AShotShowsTheTargetAndLowersItsHpByDistance()
    {
        ZumStand(2, "Pistole");
        NPC1 hyaene = Npc("Hyäne");
        Assert.Equal("Hyäne", Text("/Canvas/npcText"));
        Assert.True(gc.canvas1.zielfadenkreuzNPC.GetComponent<ZielfadenkreuzNPC>().visible);
        float hp = hyaene.HP;
        Host.Run("key Mouse0");
        // 40 × (50 − 11.2) / 50 at the hyena's front, 11.2 ahead.
        Assert.Equal(hp - 31.04f, hyaene.HP, 1);
        // The magazine counter drops to 17 after the one shot.
        Assert.Equal("17", Text("/Canvas/gameOverlays/weaponUI/Schuss"));
        Assert.True(Pistole.anim.GetBool("Schiessen") || Pistole.anim.currentState == "Schuss");
        Assert.Single(Object.FindObjectsOfType<Animator>(), a => a.name == "Pistole");
        Host.Run("key Mouse0");
        // A second press with no wait between fires nothing, and the counter stays at 17.
        Assert.Equal("17", Text("/Canvas/gameOverlays/weaponUI/Schuss"));
        // Turning away from the hyena clears the NPC crosshair after half a second.
        Host.Run("look -67.5 0");
        Host.Wait(0.5f);
        Assert.False(gc.canvas1.zielfadenkreuzNPC.GetComponent<ZielfadenkreuzNPC>().visible);
    }

    [Fact]
    public void WithoutRoundsThePistolClicksAndFiresNothing()
    {
        ZumStand(1, "Pistole");
        // Only the pistol was picked up, so an empty magazine has nothing to reload from.
        Pistole.schüsse = 0;
        float hp = Npc("Hyäne").HP;
        Host.Run("key Mouse0");
        Assert.Equal(hp, Npc("Hyäne").HP);
        Assert.StartsWith("Klick", gc.GetComponent<AudioSource>().lastPlayed.name);
        Assert.Equal(0, Pistole.schüsse);
        // The dry click does not block later shots.
        Assert.True(Pistole.schuessmoeglich);
    }

    [Fact]
    public void ReloadingTakesEighteenFromTheRoundsOrAllThatAreLeft()
    {
        ZumStand(2, "Pistole");
        Pistole.schüsse = 0;
        Host.Run("key Mouse0");
        // Eighteen are taken from the rounds, leaving 2 in the inventory, and the magazine reads
        // 17.
        Assert.Equal(17, Pistole.schüsse);
        Assert.Equal(2, gc.inventar.howMany("9 mm"));
        Assert.Equal("2", Text("/Canvas/gameOverlays/weaponUI/Munition"));
        Host.Wait(0.5f);
        Pistole.schüsse = 0;
        Host.Run("key Mouse0");
        // Only 2 rounds remain, so both are taken, the magazine reads 1 and the 9 mm entry
        // disappears.
        Assert.Equal(1, Pistole.schüsse);
        Assert.False(gc.inventar.InvExists("9 mm"));
    }

    [Fact]
    public void AClubSwingDamagesTheTargetOnceUntilReady()
    {
        ZumStand(3, "Knüppel");
        Host.Run("look 11.25 0");
        NPC1 puppe = Npc("Strohpuppe");
        float hp = puppe.HP, tp = gc.health.HP;
        Host.Run("key Mouse0");
        Host.Wait(0.4f);
        Assert.Equal(hp - 25, puppe.HP);
        Host.Run("key Mouse0");
        Host.Wait(0.4f);
        // A second swing 0.4 s after the first does no damage, while the third, 0.8 s after the
        // first, lands another 25.
        Assert.Equal(hp - 25, puppe.HP);
        Host.Run("key Mouse0");
        Host.Wait(0.4f);
        Assert.Equal(hp - 50, puppe.HP);
        // The player's own HP is untouched by the swings.
        Assert.Equal(tp, gc.health.HP);
    }

    [Fact]
    public void BottlesShatterAndAreRecordedForDeletion()
    {
        ZumStand(2, "Pistole");
        Host.Run("look 22.5 0");
        Host.Run("key Mouse0");
        Assert.True(Host.Find("/Bierflasche/Scherben").activeSelf);
        // Destroyed objects and components are removed only at the end of the frame, so one frame
        // passes before checking them.
        Host.Frames(1);
        Assert.Null(Host.Find("/Bierflasche/Etikett"));
        Assert.Null(Host.Find("/Bierflasche").GetComponent<ShootableObject>());
        Host.Run("look 45 0");
        Host.Wait(0.5f);
        Host.Run("key Mouse0");
        Assert.True(Host.Find("/Weinflasche/Scherben").activeSelf);
        // The list holds both picked-up items and both bottles in the order they were removed.
        Assert.Equal(new[] { "Pistole", "9 mm", "Bierflasche", "Weinflasche" }, gc.speichern.toDelete);
    }

    [Fact]
    public void KillAllIsOfferedOnlyToAnAdminAndKillsTheHostile()
    {
        ZumStand(2, "Pistole");
        Host.Run("key Tab");
        Assert.False(Host.Find("/Canvas/Menu/KillAll").activeSelf);
        Host.Run("key Tab");
        gc.playerScript.Admin = true;
        Host.Run("key Tab");
        Host.Run("click /Canvas/Menu/KillAll");
        Assert.True(Npc("Hyäne").HP <= 0);
        // Only the hostile hyena dies, and the straw dummy keeps its 100 HP.
        Assert.Equal(100, Npc("Strohpuppe").HP);
        Host.Wait(1.5f);
        Assert.Equal("Killed 1 NPCs", Text("/Canvas/hinweis1/Text"));
    }

    [Fact]
    public void TheSpiderDiesAndTheCrawlerPlateAndBarrelSplash()
    {
        ZumStand(2, "Pistole");
        Host.Run("look -22.5 0");
        Host.Run("key Mouse0");
        Assert.True(Host.Find("/Zielspinne/Spritzer").activeSelf);
        Host.Frames(1);
        Assert.Null(Host.Find("/Zielspinne").GetComponent<Spider>());
        Host.Run("look -22.5 0");
        Host.Wait(0.5f);
        Host.Run("key Mouse0");
        // The barrel shows its hit as a spawned splash clone under it.
        Assert.Equal("Spritzer(Clone)", Host.Find("/Wasserfass").transform.GetChild(0).name);
        Host.Run("look 90 0");
        Host.Wait(0.5f);
        Host.Run("key Mouse0");
        Assert.Equal(1, Host.Find("/Assel").transform.childCount);
    }

    [Fact]
    public void TwoPistolHitsOnTheMainGearBreakTheRunningMachineBox()
    {
        ZumStand(2, "Pistole");
        Host.Run("look -67.5 0");
        Host.Run("key E");
        Host.Wait(1);
        Host.Run("look 90 0");
        Host.Run("hold W");
        Host.Wait(6);
        Host.Run("release W");
        Host.Run("look -45 0");
        Host.Run("key E");
        Host.Run("look 90 0");
        TechnikBox tb = gc.FindChild("TechnikBox").GetComponent<TechnikBox>();
        Host.Run("key LeftControl");
        Host.Wait(0.5f);
        // The box already counts one hit after LeftControl, and the pistol shot adds the second,
        // which awards 15 EP.
        Assert.Equal(1, tb.treffer);
        Host.Run("key Mouse0");
        Host.Wait(3);
        Assert.Equal(2, tb.treffer);
        Assert.Equal("15 EP", gc.canvas1.ep.text.text);
    }
}
