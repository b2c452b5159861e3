// The host's part: the weapons and their targets. The pistol "Pistole", its "9 mm" rounds and the
// club "Knüppel" (now with its swing) as Resources/Inventar prefabs; the NPC crosshair and the admin
// KillAll button on the HUD; a shooting range far east of the level (spawn point S at (80,1,0),
// facing +z), reached by a signpost at camp site B (`look -22.5 0`, E). Around S at eye height:
// a chained hyena 12 ahead (yaw 0), a straw dummy 1.2 away at yaw 22.5 (`look 11.25 0`) for the club,
// a bottle (yaw 45), a crawler plate (yaw 90), a wine bottle (yaw 135), the pick-ups pistol, rounds
// and club behind (yaw 180, nearest first), the signpost back to B (yaw -135), a water barrel that only
// splashes (yaw -90) and a spider on a post (yaw -45). Art is blank.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly Vector3 Stand = new Vector3(80, 0, 0);

    static void BuildWeapons()
    {
        GameController gc = GameController.Instance;
        if (!gc.canvas1.zielfadenkreuzNPC)
        {
            GameObject zk = Go("ZielfadenkreuzNPC", gc.canvas1.gameOverlays.transform, true);
            zk.AddComponent<CanvasGroup>();
            zk.AddComponent<ZielfadenkreuzNPC>();
            gc.canvas1.zielfadenkreuzNPC = zk;
            gc.canvas1.npcText.GetComponent<npcText>().deadColor = Color.gray;
            // The cheat button shows in the menu only for an admin.
            Button kill = Knopf("KillAll", gc.canvas1.Menu.transform, "Kill all");
            kill.onClick.AddPersistentListener(kill.gameObject.AddComponent<KillAll>().Kill);
            gc.canvas1.Menu.GetComponent<Menue>().onEnable.AddPersistentListener(() => kill.gameObject.SetActive(gc.playerScript.Admin));
            Engine.RegisterResource("Inventar/Pistole", Engine.MakeAsset(Pistole));
            Engine.RegisterResource("Inventar/Knüppel", Engine.MakeAsset(Knueppel));
            foreach (string n in new[] { "Pistole", "9 mm" }) Engine.RegisterResource("Inventar/" + n, BlankSprite(n));
        }

        Go("S", GameObject.Find("/SpawnPoints").transform).transform.position = Stand + Vector3.up;
        GameObject hin = Handhabbar("Schiessstandweiser", null, new Vector3(38.6f, 1.7f, 1.4f), 0.4f, "Zum Schießstand");
        hin.GetComponent<Aktion>().Action.AddPersistentListener(() => gc.load.Beam(Level + "S"));
        GameObject zurueck = Handhabbar("Lagerweiser", null, Stand + new Vector3(-1.4f, 1.7f, -1.4f), 0.4f, "Zum Lagerplatz");
        zurueck.GetComponent<Aktion>().Action.AddPersistentListener(() => gc.load.Beam(Level + "B"));

        Ziel(Kreatur("Hyäne", Stand + new Vector3(0, 1, 12), true, 60));
        NPC1 puppe = Kreatur("Strohpuppe", Stand + new Vector3(0.46f, 1, 1.11f), false, 100);
        puppe.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.8f, 0.4f);
        Ziel(puppe);
        Flasche("Bierflasche", Stand + new Vector3(2.1f, 1.7f, 2.1f));
        ShootableObject wein = Flasche("Weinflasche", Stand + new Vector3(2.1f, 1.7f, -2.1f));
        Bottle bottle = wein.gameObject.AddComponent<Bottle>();
        bottle.destroySounds = wein.destroySounds;
        wein.shootDamage.AddPersistentListener(bottle.addDamage);
        ParticleSystem spritzer = Engine.MakeAsset(() => Go("Spritzer").AddComponent<ParticleSystem>());
        ShootableObject assel = Schild("Assel", Stand + new Vector3(4, 1.7f, 0));
        assel.Assel = true;
        assel.splash = spritzer;
        ShootableObject fass = Schild("Wasserfass", Stand + new Vector3(-4, 1.7f, 0));
        fass.SplashOnly = true;
        fass.splash = spritzer;
        fass.destroySounds = Clips("Plätschern", 1);
        fass.showZielfadenkreuz = false;
        GameObject pfosten = Go("Pfosten");
        pfosten.transform.position = Stand + new Vector3(-2.1f, 0.5f, 2.1f);
        pfosten.AddComponent<BoxCollider>();
        Spinne("Zielspinne").transform.position = Stand + new Vector3(-2.1f, 1.2f, 2.1f);

        string[] funde = { "Pistole", "9 mm", "Knüppel" };
        for (int i = 0; i < 3; i++)
        {
            GameObject g = Ding(i == 2 ? "Knüppel (1)" : funde[i], Waffe(funde[i]));
            g.transform.position = Stand + new Vector3(0, 1.7f, -0.75f - 0.25f * i);
            if (i == 0) g.AddComponent<DestroyIfAllreadyInInv>();
        }
    }

    /// <summary>The weapons' and the rounds' InventarItem.</summary>
    static InventarItem Waffe(string name) =>
        name == "Pistole" ? new InventarItem(name, 1, "Weapon", 1f, 80, 0, "Eine Pistole, 9 mm.") { Schaden = 40, Reichweite = 50 }
        : name == "9 mm" ? new InventarItem(name, 20, "standard", 0.01f, 1, 0, "Patronen für die Pistole.")
        : Item(name);

    /// <summary>A chained target: it neither wanders nor runs, and its HP starts at TP.</summary>
    static void Ziel(NPC1 n)
    {
        n.walkSpeed = n.runSpeed = 0;
        n.HP = n.TP;
    }

    static ShootableObject Schild(string name, Vector3 pos)
    {
        GameObject g = Go(name);
        g.layer = 18;
        g.transform.position = pos;
        g.AddComponent<BoxCollider>().size = Vector3.one * 0.4f;
        ShootableObject so = g.AddComponent<ShootableObject>();
        so.Bottle = false;
        return so;
    }

    /// <summary>A bottle: its shards (child 0, hidden) and its label (child 1). As a ShootableObject bottle unless wired to Bottle.</summary>
    static ShootableObject Flasche(string name, Vector3 pos)
    {
        ShootableObject so = Schild(name, pos);
        so.GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.5f, 0.2f);
        so.gameObject.AddComponent<MeshRenderer>();
        so.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        so.destroySounds = Clips("Klirren", 2);
        GameObject scherben = Go("Scherben", so.transform);
        for (int i = 0; i < 3; i++)
        {
            GameObject s = Go("Scherbe" + i, scherben.transform);
            s.AddComponent<MeshCollider>();
            s.AddComponent<Rigidbody>();
        }
        scherben.transform.GetChild(0).gameObject.AddComponent<SchlagSchaden1>();
        scherben.SetActive(false);
        Go("Etikett", so.transform);
        so.Bottle = name == "Bierflasche";
        return so;
    }

    /// <summary>The pistol as it lies and as it is held: parts 0..5 (4 the sight, 5 the muzzle), animator, voice, smoke.</summary>
    static GameObject Pistole()
    {
        GameObject g = Ding("Pistole", Waffe("Pistole"));
        foreach (string t in new[] { "Griff", "Lauf", "Schlitten", "Magazin", "Visier", "Muendung" }) Go(t, g.transform);
        g.transform.GetChild(4).gameObject.SetActive(false);
        g.transform.GetChild(5).localPosition = new Vector3(0, 0.5f, 1.5f);
        g.AddComponent<AudioSource>();
        Animator a = g.AddComponent<Animator>();
        a.enabled = false;
        a.AddTransition("Schiessen", "Schuss");
        a.AddBehaviour<SetBoolStartState>("Schuss").boolName = "Schiessen";
        Schusswaffe w = g.AddComponent<Schusswaffe>();
        w.enabled = false;
        w.waffenName = "Pistole";
        w.schaden = 40;
        w.reichweite = 50;
        w.anim = a;
        w.schuss = BlankClip("Schuss", 0.3f);
        w.emptyGun = Clips("Klick", 2);
        w.Nachladen = Clips("Nachladen", 1);
        w.muendungsfeuer = Engine.MakeAsset(() => Go("Muendungsfeuer").AddComponent<ParticleSystem>());
        w.AufschlagsRauch = Engine.MakeAsset(() => Go("AufschlagsRauch").AddComponent<ParticleSystem>());
        w.NurRauchParticle = Engine.MakeAsset(() => Go("NurRauch").AddComponent<ParticleSystem>());
        return g;
    }

    /// <summary>
    /// The club: its swing (state "Hieb") carries the striking zone, a kinematic trigger 0.9..1.5
    /// ahead of the eye, whose collider the clip switches on from 0.1 to 0.35 s.
    /// </summary>
    static GameObject Knueppel()
    {
        GameObject g = Ding("Knüppel", Item("Knüppel"));
        Hiebwaffe h = g.GetComponent<Hiebwaffe>();
        h.schaden = 10;
        h.nachladezeit = 0.6f;
        h.hieb = BlankClip("Hieb", 0.3f);
        h.hits = Clips("Treffer", 2);
        h.anim = g.AddComponent<Animator>();
        h.anim.AddTransition("hieb", "Hieb");
        h.anim.AddBehaviour<SetBoolStartState>("Hieb").boolName = "hieb";
        h.anim.AddEvent("Hieb", 0.1f, "Zuschlagen");
        h.anim.AddEvent("Hieb", 0.35f, "Ausholen");
        GameObject zone = Go("Schlagzone", g.transform);
        zone.transform.localPosition = new Vector3(-1.75f, 1.5f, 3.5f);
        BoxCollider bc = zone.AddComponent<BoxCollider>();
        bc.isTrigger = true;
        bc.size = Vector3.one * 3;
        bc.enabled = false;
        zone.AddComponent<Rigidbody>().isKinematic = true;
        h.schlagSchaden = zone.AddComponent<SchlagSchaden>();
        h.schlagSchaden.Aufprallgeraeusche = h.hits;
        h.schlagSchaden.playOnce = true;
        h.rb = zone.GetComponent<Rigidbody>();
        g.AddComponent<Schwung>().zone = bc;
        return g;
    }
}

/// <summary>The host's stand-in for the club's swing clip: it switches the striking zone's collider.</summary>
public class Schwung : MonoBehaviour
{
    public Collider zone;
    void Zuschlagen() => zone.enabled = true;
    void Ausholen() => zone.enabled = false;
}
