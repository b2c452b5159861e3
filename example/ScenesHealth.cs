// The host's part: what health, poison, experience and missions need in the scenes: the health
// bar's hiding, the stats in the HUD menu, a treasure kept with the level, and in the level the
// fountain, the thorns, the poison plant, the quicksand, the projectile spawner and the mission hint.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void HealthHud(GameController gc)
    {
        // The Inspector's walking speeds match the controller's, so low health really slows.
        gc.health.walkspeed = gc.fps.moveSpeed;
        gc.health.runspeed = gc.fps.sprintSpeed;

        Slider bar = gc.canvas1.health;
        HideHealthwhenfull hide = bar.gameObject.AddComponent<HideHealthwhenfull>();
        hide.canvasGroup = bar.gameObject.AddComponent<CanvasGroup>();
        hide.slider = bar;
        bar.onValueChanged.AddPersistentListener(x => hide.checkHealth());

        GameObject stats = Go("Statistik", gc.canvas1.Menu.transform, true);
        GetShowSpielStats gs = stats.AddComponent<GetShowSpielStats>();
        gs.gc = gc;
        gs.text = Label("Spieler", stats.transform);
        stats.AddComponent<ShowPlayTime>().text = Label("Spielzeit", stats.transform);
        Label("Sitzung", stats.transform).gameObject.AddComponent<TimerController>();
        stats.AddComponent<ShowSchwierigkeit>().text = Label("Schwierigkeit", stats.transform, "Schwierigkeit: ");
    }

    /// <summary>Kept with the controller (so its action reaches it): a treasure worth 120 EP, taken once.</summary>
    static void HealthContent(Transform inhalt)
    {
        GameController gc = inhalt.root.GetComponent<GameController>();
        GameObject schatz = Go("Schatz", inhalt);
        schatz.transform.position = new Vector3(-1.8f, 1.5f, -1.8f);
        schatz.AddComponent<BoxCollider>();
        schatz.tag = "actionable";
        Aktion ak = schatz.AddComponent<Aktion>();
        ak.hinweistext = "Schatz heben";
        ak.Action.AddPersistentListener(() => gc.GiveEP(120));
        ak.Action.AddPersistentListener(() => schatz.SetActive(false));
    }

    /// <summary>Behind the spawn the fountain, then the thorns; to the left the quicksand, to the right the poison plant.</summary>
    static void HealthLevel(GameObject boden)
    {
        GameObject brunnen = Go("Brunnen");
        brunnen.transform.position = new Vector3(0, 0.5f, -3);
        Brunnen b = brunnen.AddComponent<Brunnen>();
        b.plätscher = brunnen.AddComponent<AudioSource>();
        b.brunnengeplätscher = Clips("Plaetschern", 2);
        b.schluck = Clips("Schluck", 2);
        b.piktoreihe = Piktos("Piktoreihe", brunnen.transform, b.MaxHP);
        b.piktoreihe1 = Piktos("Piktoreihe1", brunnen.transform, b.MaxHP);
        GameObject wasser = b.Trinkwasser = Go("Trinkwasser", brunnen.transform);
        wasser.transform.position = new Vector3(0, 1.5f, -2.5f);
        wasser.AddComponent<BoxCollider>();
        wasser.tag = "actionable";
        Aktion trinken = wasser.AddComponent<Aktion>();
        trinken.Action.AddPersistentListener(() => wasser.tag = "Untagged");
        trinken.Action.AddPersistentListener(b.GiveHP);

        GameObject dornen = Go("Dornen");
        dornen.transform.position = new Vector3(0, 1, -6);
        BoxCollider dz = dornen.AddComponent<BoxCollider>();
        dz.isTrigger = true;
        dz.size = new Vector3(4, 2, 2);
        dornen.AddComponent<AddDamageOnTriggerStay>();

        GameObject sand = Go("Treibsand");
        sand.transform.position = new Vector3(12, 0, 12);
        BoxCollider sz = sand.AddComponent<BoxCollider>();
        sz.isTrigger = true;
        sz.size = new Vector3(4, 2, 4);
        Treibsand t = sand.AddComponent<Treibsand>();
        t.terrain = boden;
        t.senkBox = Go("Sand", sand.transform);
        t.senkBox.transform.position = new Vector3(12, -0.5f, 12);
        t.senkBox.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);

        GameObject gift = Go("Giftpflanze");
        gift.transform.position = new Vector3(6, 1, 1);
        gift.transform.rotation = Quaternion.Euler(0, 180, 0);
        ParticleSystem ps = gift.AddComponent<ParticleSystem>();
        ps.main.startSpeedMultiplier = 2;
        ps.main.startLifetimeMultiplier = 3.5f;
        ps.Play();
        gift.AddComponent<GiftParticle>();

        Go("Geschosswerfer").AddComponent<GeschossSpawner>().geschoss = Engine.MakeAsset(() =>
        {
            GameObject g = Go("Geschoss");
            g.AddComponent<SphereCollider>();
            g.AddComponent<Rigidbody>();
            g.AddComponent<Geschoss>();
            return g;
        });

        Go("Mission").AddComponent<showMission>();
    }

    static PiktoreiheBrunnen Piktos(string name, Transform parent, int n)
    {
        GameObject reihe = Go(name, parent);
        for (int i = 0; i < n; i++) Go("Pikto" + i, reihe.transform);
        return reihe.AddComponent<PiktoreiheBrunnen>();
    }
}
