// The host's part: the talking characters of the level (Enzyclop with its dialog, the snake-pit
// guardian, the mummy, the frog band), their compass markers and the HUD's answer buttons, wired as
// the scene and the controller assets would wire them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The HUD's part: the compass marker template, the dialog camera and the action key.</summary>
    static void BuildDialogHud(GameController gc)
    {
        GameObject m = Go("NPCAnzeiger", gc.canvas1.Kompass.transform, true);
        m.AddComponent<Image>();
        m.AddComponent<CanvasGroup>().alpha = 0;
        NPCAnzeiger a = m.AddComponent<NPCAnzeiger>();
        a.friendlyColor = Color.green;
        a.hostileColor = Color.red;
        gc.canvas1.NPCanzeiger = m;
        Transform kamera = gc.player.transform.GetChild(0);
        gc.playerScript.actionCam = Go("ActionCam", kamera);
        gc.playerScript.actionCam.AddComponent<Camera>();
        gc.playerScript.actionCam.SetActive(false);
    }

    /// <summary>The level's part: the characters in a row beyond the entrance, facing the spawn point.</summary>
    static void BuildDialogLevel()
    {
        Enzyclop(new Vector3(0, 1, 9));
        Waechter(new Vector3(-6, 1, 9));
        Mumie(new Vector3(6, 1, 12), new Vector3(6, 1, 5));
        Froschkapelle(new Vector3(-6, 0, 16));
        Aufheben("Talerbeutel", new Vector3(0, 1.7f, 4.5f), new InventarItem("Taler", 10));
        Aufheben("Schriftrolle", new Vector3(1.2f, 1.7f, 4.5f), new InventarItem("Amenophis Schriftrolle", 1));
    }

    static GameObject Figur(string name, Vector3 pos, string hinweis, out Aktion aktion)
    {
        GameObject g = Go(name);
        g.transform.position = pos;
        g.transform.rotation = Quaternion.Euler(0, 180, 0);
        g.tag = "actionable";
        g.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        aktion = g.AddComponent<Aktion>();
        aktion.hinweistext = hinweis;
        return g;
    }

    static Kopfdrehung Kopf(Transform parent, bool an)
    {
        GameObject k = Go("Kopf", parent);
        k.transform.localPosition = new Vector3(0, 0.8f, 0);
        k.AddComponent<RandomSmoothRotation>().randomRange = new Vector3(4, 8, 4);
        Kopfdrehung kd = k.AddComponent<Kopfdrehung>();
        kd.enabled = an;
        return kd;
    }

    static void Aufheben(string name, Vector3 pos, InventarItem item, Transform parent = null)
    {
        GameObject g = Go(name, parent);
        g.transform.position = pos;
        g.tag = "actionable";
        g.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
        AddItem ai = g.AddComponent<AddItem>();
        ai.thisItem = item;
        Aktion ak = g.AddComponent<Aktion>();
        ak.hinweistext = item.Name;
        ak.Action.AddPersistentListener(ai.Add);
    }

    // Entry i of Enzyclop's dialog: NextEntry and NextKind. Entry 0 leads to 1 the first time
    // (the code turns it to 2 later), 3 leads on to 12 (which unlocks a question), 4 ends, 15 is the
    // offer (block 1), 16 takes the 10 Taler, 22 takes the scroll and leads to 23 (the key).
    const string EnzyclopPlan = "1a 0t 0t 12a 0h 0t 0t 0t 0t 0t 0t 0t 0t 0t 0t 1t 0t 0t 0t 0t 0t 0t 23a 0t";

    static void Enzyclop(Vector3 pos)
    {
        GameObject g = Figur("Enzyclop", pos, "Enzyclop ansprechen", out Aktion aktion);
        g.layer = 18;
        AudioSource audio = g.AddComponent<AudioSource>();
        // The dialog's animator: leaving its talk state shows the answers (RedenEnde).
        Animator reden = g.AddComponent<Animator>();
        reden.AddTransition("Idle", "Sprechen", true, "Sprechen");
        reden.AddTransition("Sprechen", "Sprechen", false, "Idle");
        reden.AddBehaviour<RedenEnde>("Sprechen");
        Enzyclop enz = g.AddComponent<Enzyclop>();
        enz.animator = Go("Koerper", g.transform).AddComponent<Animator>();
        enz.audio = audio;
        enz.kopfdrehung = Kopf(g.transform, false);
        enz.Wahrnehmungsdistanz = 8;
        enz.Reaktionsdistanz = 5;
        enz.aktion = aktion;
        enz.Ahaa = Clips("Ahaa", 2);
        enz.angry1 = Clips("Grr", 2);
        enz.DialogVerabschiedung = Clips("Tschuess", 2);

        Dialog d = g.AddComponent<Dialog>();
        d.audio = audio;
        d.animator = reden;
        d.UITextOption = Engine.MakeAsset(Antwort);
        string[] plan = EnzyclopPlan.Split(' ');
        for (int i = 0; i < plan.Length; i++)
        {
            SprachEntry e = new SprachEntry(BlankClip(i == 0 ? "0_SosoMeinStammkunde" : i + "_Enzyclop"), int.Parse(plan[i][..^1]), plan[i][^1..]);
            e.Event = new UnityEvent();
            e.stringFloat = new List<String_Float> { new String_Float(i % 2 == 0 ? "Nicken" : "FingerErheben", 0.5f) };
            d.sprachEntries.Add(e);
        }
        d.textBlöcke.Add(new TextBlock(new List<TextEntry> {
            new TextEntry("Ich bin [Spielername]. Und wer bist du?", 3),
            new TextEntry("Was hast du anzubieten?", 15),
            new TextEntry("Ich hätte da Fragen.", 2, "t"),
            new TextEntry("Auf Wiedersehen.", 4) }, "Hauptfragen"));
        d.textBlöcke.Add(new TextBlock(new List<TextEntry> {
            new TextEntry("Hier sind 10 Taler.", 16),
            new TextEntry("Zu teuer.", 0, "t") }, "Handel"));
        d.textBlöcke.Add(new TextBlock(new List<TextEntry> {
            new TextEntry("Was weißt du über die Pyramide?", 13, "a", true),
            new TextEntry("Ich habe eine Schriftrolle gefunden.", 22, "a", true),
            new TextEntry("Ach, nichts.", 0, "t") }, "Fragen"));
        enz.Dialog = d;

        aktion.Action.AddPersistentListener(enz.startDialog);
        ShootableObject so = g.AddComponent<ShootableObject>();
        so.Bottle = false;
        so.shootDamage.AddPersistentListener((UnityAction<Hit>)enz.Angry);
    }

    /// <summary>The prefab of an answer button: its text at child 0, the click chooses it.</summary>
    static GameObject Antwort()
    {
        Button b = Knopf("Antwort", null, "");
        b.gameObject.SetActive(false);
        b.onClick.AddPersistentListener(b.gameObject.AddComponent<TextOption>().choosen);
        return b.gameObject;
    }

    static void Waechter(Vector3 pos)
    {
        GameObject g = Figur("Schlangengrubenwaechter", pos, "Wächter wecken", out Aktion aktion);
        AudioSource audio = g.AddComponent<AudioSource>();
        audio.clip = BlankClip("Schnarchen", 2);
        audio.loop = true;
        audio.playOnAwake = false;
        // Asleep it snores; woken it talks 1.5 s into the wake-up clip (the clips' events).
        Animator anim = g.AddComponent<Animator>();
        anim.AddTransition("Idle", "Aufwachen", true, "Aufwachen");
        anim.AddTransition("Aufwachen", "Idle", true, "Idle");
        anim.AddEvent("Idle", 0, "playSchnarchSound");
        anim.AddEvent("Aufwachen", 1.5f, "Reden");
        Schlangengrubenwaechter w = g.AddComponent<Schlangengrubenwaechter>();
        w.anim = anim;
        w.audio = audio;
        w.aktion = new[] { aktion };
        w.kopfdrehung = Kopf(g.transform, false);
        w.reden1 = BlankClip("Waechter_Reden", 3);
        KrankenbeinKopf kk = Go("Kiefer", g.transform).AddComponent<KrankenbeinKopf>();
        kk.master = w.kopfdrehung.transform;
        kk.korrektur = new Vector3(10, 0, 0);
        aktion.Action.AddPersistentListener(w.StartKonversation);
    }

    static void Mumie(Vector3 pos, Vector3 wende)
    {
        GameObject pfad = Go("Mumienpfad");
        Go("P0", pfad.transform).transform.position = pos;
        Go("P1", pfad.transform).transform.position = wende;
        GameObject g = Figur("Mumie", pos, "Mumie ansprechen", out Aktion aktion);
        g.AddComponent<NavMeshAgent>().speed = 1;
        g.AddComponent<Animator>();
        AudioSource audio = g.AddComponent<AudioSource>();
        audio.clip = BlankClip("Mumie_Schlurfen", 2);
        audio.loop = true;
        Mumie mu = g.AddComponent<Mumie>();
        mu.walkCycle = pfad;
        mu.clips = Clips("Mumie_Spricht", 3);
        mu.kopf = Kopf(g.transform, true);
        mu.aktion = aktion;
        aktion.Action.AddPersistentListener(mu.Sprechen);
    }

    /// <summary>The frog band: in its Idle state the heads of frogs 1 and 3 follow the player.</summary>
    static void Froschkapelle(Vector3 pos)
    {
        GameObject g = Go("Froschkapelle");
        g.transform.position = pos;
        g.transform.rotation = Quaternion.Euler(0, 180, 0);
        g.AddComponent<AudioSource>();
        g.AddComponent<MusikFrosch>().songs = Clips("Froschlied", 11);
        g.AddComponent<Animator>().AddBehaviour<MusikFroschIdle>("Idle");
        for (int i = 0; i < 4; i++)
        {
            GameObject f = Go("Frosch" + i, g.transform);
            f.transform.localPosition = new Vector3(i - 1.5f, 0, 0);
            if (i % 2 == 1) Kopf(f.transform, false);
        }
    }
}
