/*
 * Runs the opener's update window against a LoopbackServer that serves a copy of stubs/servers/www
 * with a chosen patches.txt, and checks the build-index tool. OpenUpdateWindow points
 * WebRequest.DefaultWebProxy at that server. The proxy in place when the test object is built is
 * restored in Dispose, which also disposes the server. The last test runs the tool instead and
 * does not open the window.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Servers;
using Xunit;

public class PatchTests : Game, IDisposable
{
    readonly IWebProxy proxy = WebRequest.DefaultWebProxy;
    LoopbackServer server;

    /// <summary>The server stand-in's folder with this patch list; the opener against it, the update window opened.</summary>
    void OpenUpdateWindow(string patches)
    {
        // Climbs parent folders from the build output until stubs/servers/www is found.
        string served = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(served, "stubs/servers/www"))) served = Path.GetDirectoryName(served);
        served = Path.Combine(served, "stubs/servers/www");
        string www = Path.Combine(Folder, "www");
        foreach (string f in Directory.GetFiles(served, "*", SearchOption.AllDirectories))
        {
            // The relative layout is kept, so the server answers the same paths as the source
            // folder.
            string to = Path.Combine(www, Path.GetRelativePath(served, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        // Written after the copy so the chosen list overwrites any copied one.
        File.WriteAllText(Path.Combine(www, "updates.example/krok/download/patches/patches.txt"), patches);
        server = new LoopbackServer(0, www);
        server.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);
        StartInOpener();
        // Two seconds let the opener start before the update window is opened.
        Host.Wait(2);
        Host.Run("click /CanvasOpener/UpdateKrok");
    }

    void IDisposable.Dispose()
    {
        WebRequest.DefaultWebProxy = proxy;
        // The server is null when OpenUpdateWindow never ran, hence the null check.
        server?.Dispose();
        Dispose();
    }

    [Fact]
    public void TheWindowNamesTheHighestPatchForThisVersionAndItsNotes()
    {
        // Lines read from,to. For 1.13 the targets are 1.9, 1.14 and 1.10, and 1.14 wins only by
        // numeric comparison, since "1.9" would sort after "1.14" as text; 1.12,1.15 belongs to
        // another version.
        OpenUpdateWindow("1.12,1.15\n1.13,1.9\n1.13,1.14\n1.13,1.10\n");
        string shown = Host.Show();
        Assert.Contains("Hiermit wird Krok auf Version 1.14 aktualisiert.", shown);
        Assert.Contains("• Kleinere Fehlerbehebungen | • Stabilere Update-Pruefung", shown);

        // Opened again with the server gone: no patch, no Ja.
        Host.Run("click /CanvasOpener/UpdateFenster/Knoepfe/Nein");
        // With the server gone, reopening finds no patch and hides Ja.
        server.Dispose();
        Host.Run("click /CanvasOpener/UpdateKrok");
        Assert.Contains("Leider kein Update für diese Version vorhanden", Host.Show());
        Assert.False(Host.Find("/CanvasOpener/UpdateFenster/Knoepfe/Ja").activeSelf);
    }

    [Fact]
    public void WithoutAPatchForThisVersionThereIsNoUpdate()
    {
        OpenUpdateWindow("1.12,1.13\n");
        Assert.Contains("Leider kein Update für diese Version vorhanden", Host.Show());
        Assert.False(Host.Find("/CanvasOpener/UpdateFenster/Knoepfe/Ja").activeSelf);
    }

    [Fact]
    public void PatchUnpacksTheServedZipIntoUpdate()
    {
        OpenUpdateWindow("1.13,1.14\n");
        Host.Run("click /CanvasOpener/UpdateFenster/Knoepfe/Ja");
        UnityEngine.GameObject weiter = Host.Find("/CanvasOpener/UpdateFenster/Knoepfe/Weiter");
        // Polls up to 500 frames, with 10 ms sleeps, until Weiter appears.
        for (int i = 0; i < 500 && !weiter.activeSelf; i++) { Host.Frames(1); Thread.Sleep(10); }
        Assert.True(weiter.activeSelf);
        Assert.True(File.Exists(Path.Combine(Folder, "Update/Krok_Data/patch-1.14.txt")));
        // The downloaded zip is gone once it has been unpacked into Update.
        Assert.False(File.Exists(Path.Combine(Folder, "1.13_1.14.zip")));
    }

    [Fact]
    public void AFailedDownloadIsNotUnpacked()
    {
        OpenUpdateWindow("1.13,1.14\n");
        Directory.CreateDirectory(Path.Combine(Folder, "1.13_1.14.zip")); // the download cannot be written
        Host.Run("click /CanvasOpener/UpdateFenster/Knoepfe/Ja");
        UnityEngine.GameObject ja = Host.Find("/CanvasOpener/UpdateFenster/Knoepfe/Ja");
        // Polls up to 100 frames until Ja shows again.
        for (int i = 0; i < 100 && !ja.activeSelf; i++) { Host.Frames(1); Thread.Sleep(10); }
        Assert.Contains("Download fehlgeschlagen", Host.Show());
        Assert.False(Host.Find("/CanvasOpener/UpdateFenster/Knoepfe/Weiter").activeSelf);
    }

    [Fact]
    public void TheVersionToolsCountTheBuildUpAndWriteVersionTxt()
    {
        string cwd = Directory.GetCurrentDirectory();
        Directory.CreateDirectory(Path.Combine(Folder, "k:/Krok/PATCH/builds"));
        File.WriteAllText(Path.Combine(Folder, "k:/Krok/PATCH/builds/index"), "1.14.0.7\n");
        // The tool runs with Folder as working directory; finally restores the old one even if
        // Start or Main throws.
        Directory.SetCurrentDirectory(Folder);
        try
        {
            Host.Start(Path.Combine(Folder, "Krok"), Scenes.Tools);
            Host.Main(new[] { Folder, "writeTextFile" });
        }
        finally { Directory.SetCurrentDirectory(cwd); }
        Assert.Equal("1.14.0.8\n", File.ReadAllText(Path.Combine(Folder, "k:/Krok/PATCH/builds/index")));
        Assert.StartsWith("This is the header for the file.", File.ReadAllText(Path.Combine(Folder, "version.txt")));
    }
}
