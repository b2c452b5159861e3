// The host's part: the opener's update window (PatchKrok) behind the UpdateKrok button, and the
// scene the developer plays for the version tools, wired as the scenes would wire them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public const string Tools = "Versionswerkzeuge";

    static void BuildUpdate(CanvasOpener co)
    {
        GameObject fenster = Go("UpdateFenster", co.transform, true);
        fenster.SetActive(false);
        PatchKrok pk = fenster.AddComponent<PatchKrok>();
        pk.cfu = co.hinweisUpdate.GetComponent<checkForUpdates>();
        pk.Menu = co.Menu;
        pk.fensterText = Label("Text", fenster.transform);
        // The code hides child 2 of child 1 when there is no update: the Ja button.
        Transform knoepfe = Go("Knoepfe", fenster.transform, true).transform;
        pk.neinButton = Knopf("Nein", knoepfe, "Nein").gameObject;
        pk.neinButton.GetComponent<Button>().onClick.AddPersistentListener(() => fenster.SetActive(false));
        Button weiter = Knopf("Weiter", knoepfe, "Weiter");
        weiter.onClick.AddPersistentListener(pk.EndKrokStartKrokUpdater);
        pk.weiterButton = weiter.gameObject;
        pk.weiterButton.SetActive(false);
        Button ja = Knopf("Ja", knoepfe, "Ja");
        ja.onClick.AddPersistentListener(() => pk.Patch());
        pk.jaButton = ja.gameObject;
        pk.Updatebeschreibung = Label("Beschreibung", fenster.transform);
        GameObject balken = Go("Fortschritt", fenster.transform, true);
        balken.SetActive(false);
        pk.progress = Go("Balken", balken.transform, true).AddComponent<Image>();
        pk.progressbarText = Label("Fortschrittstext", fenster.transform);

        GameObject knopf = co.transform.Find("UpdateKrok").gameObject;
        knopf.AddComponent<Image>();
        Label("Text", knopf.transform, "Update");
        knopf.AddComponent<Button>().onClick.AddPersistentListener(() => fenster.SetActive(true));
    }

    /// <summary>The developer's scene for the build index tools (GetKrokVersionInfo is internal to the game).</summary>
    static void BuildTools()
    {
        GameObject g = Go("Versionswerkzeuge");
        g.AddComponent(typeof(GameController).Assembly.GetType("GetKrokVersionInfo"));
        g.AddComponent<GetKrokVersion>();
    }
}
