/*
 * Runs the update dialog. On each enable it checks that the install folder can be written, asks
 * highestPatch for the newest version reachable from the current one, builds the patch file names
 * from both versions and lists the patch description. Patch downloads the zip asynchronously;
 * ProgressChanged drives the bar, and Completed either restores the buttons or schedules
 * Uncompress, which unpacks into the Update folder. EndKrokStartKrokUpdater then starts the
 * updater program and quits. Patch and Uncompress use the names set in OnEnable, so the steps must
 * run in this order.
 */
using System.IO;
using UnityEngine;
using System.Net;
using System.ComponentModel;

public partial class PatchKrok : MonoBehaviour
{
    public GameObject Menu;
    public GameObject weiterButton;
    public GameObject jaButton;
    public GameObject neinButton;
    public UnityEngine.UI.Image progress;
    public checkForUpdates cfu;
    public UnityEngine.UI.Text fensterText;
    public UnityEngine.UI.Text progressbarText;
    public UnityEngine.UI.Text Updatebeschreibung;
    string currentVer;
    string onlineVer;
    string krokpath;
    string patchfile;
    string patchinfo;
    float ySize;
    RectTransform rt;

    private void Awake()
    {
        // The starting height; OnEnable grows the panel from this value, not from its current
        // size.
        rt = GetComponent<RectTransform>();
        ySize = rt.sizeDelta.y;
    }


    private void OnEnable()
    {
        // The folder that contains the data folder, with forward slashes.
        krokpath = (Path.GetDirectoryName(Application.dataPath)).Replace("\\", "/");
        Updatebeschreibung.text = "";
        if (IsDirectoryWritable(krokpath))
        {
            currentVer = cfu.currentVersion.text;
            onlineVer = highestPatch("http://updates.example/krok/download/patches/patches.txt", currentVer);
            // Names join both versions, e.g. 1.12 to 1.15 gives 1.12_1.15.zip and 1.12_1.15.txt.
            patchfile = currentVer + "_" + onlineVer + ".zip";
            patchinfo = currentVer + "_" + onlineVer + ".txt";
            string URL = "http://updates.example/krok/download/patches/" + patchinfo;
            if (onlineVer != "-1")
            {
                fensterText.text = "Hiermit wird Krok auf Version " + onlineVer + " aktualisiert.\n\n Fortfahren?";
            }
            else
            {
                fensterText.text = "Leider kein Update für diese Version vorhanden";
                // Hides the same child as the branch for a folder without write access.
                transform.GetChild(1).transform.GetChild(2).gameObject.SetActive(false);
            }
            // Description lines are added only when the description file is found.
            if (patchfileExist(URL))
            {
                string[] lines = new WebClient().DownloadString(URL).Split('\n');
                // Each line adds 12 to the height, e.g. 5 lines add 60.
                rt.sizeDelta = new Vector2(rt.sizeDelta.x, ySize + lines.Length * 12);
                foreach (string line in lines)
                {
                    Updatebeschreibung.text += "• " + line + "\n";
                }
            }
        }
        else
        {
            fensterText.text = "Update nicht möglich";
            Updatebeschreibung.text = "Kein Schreibrecht in \n" + krokpath;
            transform.GetChild(1).transform.GetChild(2).gameObject.SetActive(false);
        }
    }


    public void Patch(GameObject sender = null)
    {
        print("Patch() startet");
        progress.transform.parent.gameObject.SetActive(true);
        fensterText.text = "Updating Krok. Bitte warten...";
        string URL = "http://updates.example/krok/download/patches/" + patchfile;
        // The Update folder is created if it is missing.
        if (!Directory.Exists(krokpath + "/Update"))
        {
            Directory.CreateDirectory(krokpath + "/Update");
        }
        if (patchfileExist(URL))
        {
            // Menu and both buttons stay hidden during the download; Completed shows them again on
            // failure.
            Menu.SetActive(false);
            jaButton.SetActive(false);
            neinButton.SetActive(false);
            WebClient wc = new WebClient();
            wc.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
            wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
            print(krokpath + "/" + patchfile);
            wc.DownloadFileAsync(new System.Uri(URL), krokpath + "/" + patchfile);
        }
        else
        {
            fensterText.text = "Kein Update für diese Krok Version vorhanden. UpdatePathFile: " + URL;
        }
    }

    void ProgressChanged(System.Object sender, DownloadProgressChangedEventArgs e)
    {
        // 4 width per percent, so 50 % gives 200 and 100 % gives 400; the height stays 21.
        float newWidth = e.ProgressPercentage * 4;
        progress.rectTransform.sizeDelta = new Vector2(newWidth, 21);
        progressbarText.text = "Downloading: " + e.ProgressPercentage.ToString() + " %";
    }
    void Completed(System.Object sender, AsyncCompletedEventArgs e)
    {
        progress.rectTransform.sizeDelta = new Vector2(0, 21);
        progress.transform.parent.gameObject.SetActive(false);
        // An error or a cancel unpacks nothing.
        if (e.Error != null || e.Cancelled)
        {
            // Nichts entpacken; die Knöpfe wieder zeigen, wie vor Patch()
            fensterText.text = "Download fehlgeschlagen";
            Menu.SetActive(true);
            jaButton.SetActive(true);
            neinButton.SetActive(true);
            return;
        }
        progressbarText.text = "Download abgeschlossen. Extrahiere...";
        // Uncompress runs half a second later. Invoke finds it by name, so the string must match
        // the method.
        Invoke("Uncompress", 0.5f);
    }

    void Uncompress()
    {
        if (Directory.Exists(krokpath + "/Update"))
        {
            // The folder is emptied first because ExtractToDirectory throws when a file it writes
            // already exists; afterwards it holds only this patch.
            Directory.Delete(krokpath + "/Update", true);
        }
        Directory.CreateDirectory(krokpath + "/Update");
        System.IO.Compression.ZipFile.ExtractToDirectory(krokpath + "/" + patchfile, krokpath + "/Update");
        fensterText.text = "Im nächsten Schritt wird Krok geschlossen und\ndie Krok Programmdateien aktualisiert.\n\n";
        weiterButton.SetActive(true);
        progressbarText.text = "";
        // The zip is removed once its contents are unpacked.
        File.Delete(krokpath + "/" + patchfile);
    }

    public void EndKrokStartKrokUpdater()
    {
        // If the updater is missing, it is downloaded synchronously into the install folder before
        // it is started.
        if (File.Exists(krokpath + "/KrokUpdater.exe"))
        {
            Application.Quit();
            System.Diagnostics.Process.Start(krokpath + "/KrokUpdater.exe");
        }
        else
        {
            WebClient webClient = new WebClient();
            webClient.DownloadFile("http://updates.example/krok/Updater/KrokUpdater.exe", krokpath + "/KrokUpdater.exe");
            System.Diagnostics.Process.Start(krokpath + "/KrokUpdater.exe");
            Application.Quit();
        }
    }

    /// <summary>
    /// Reads the patch list, one line per patch as from,to. Among lines whose first field equals
    /// krokversion, it picks the highest target. A target counts by its first two parts, with the
    /// second padded to two digits, e.g. 1.5 gives 105 and loses to 1.20 at 120. Equal values keep
    /// the earlier line. The result is the target text of the chosen line, or "-1" when nothing
    /// matches.
    /// </summary>
    public static string highestPatch(string URL, string krokversion)
    {
        // Gibt den neuesten bzw höchsten Patch zurück als String für die Patchdateien
        int highestVer = 0; //Hier werden nachher die Zahlen ohne Punkt abgelegt. So wird zb 1.13 zu 113
        int Pos = -1; // von der ersten versionszeile anfangend die Position im File die in Frage kommt
        int skipZähler = 0;
        string patch;
        // Only a WebException gives "-1" here; other exceptions leave the method.
        try
        {
            patch = new webClientwithTimeout().DownloadString(URL);
        }
        catch (WebException)
        {
            return "-1"; // Server nicht erreichbar: kein Patch
        }
        string[] patches = patch.Split(char.Parse("\n"));
        foreach (string patchline in patches)
        {
            string[] patchplit = patchline.Split(',');
            if (patchplit[0] == krokversion)
            {
                string[] version = patchplit[1].Split('.');
                if (version[1].Length == 1)
                {
                    version[1] = "0" + version[1];
                }
                if (int.Parse(version[0] + version[1]) > highestVer)
                {
                    // Pos keeps the line index so the version text can be returned as written.
                    Pos = skipZähler;
                    highestVer = int.Parse(version[0] + version[1]);
                }
            }
            skipZähler++;
        }
        if (Pos == -1)
        {
            return "-1";
        }
        return patches[Pos].Split(',')[1];
    }

    /// <summary>
    /// Creates a randomly named file with a one-byte buffer that is deleted on close; if that
    /// succeeds, the folder counts as writable. Any exception gives false, or is rethrown when
    /// throwIfFails is set.
    /// </summary>
    public bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
    {
        try
        {
            using (var fs = File.Create(
                Path.Combine(dirPath, Path.GetRandomFileName()),
                1,
                FileOptions.DeleteOnClose)
            )
            { }
            return true;
        }
        catch
        {
            if (throwIfFails)
            { throw; }
            else { return false; }
        }
    }
}
