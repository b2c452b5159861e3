/*
 * Tests the opener's update prompt against a version file on disk. The file is served by a local
 * loopback server, which is set as the default web proxy while the opener starts. UpdateOffered
 * then reports whether the update button became active.
 */
using System.IO;
using System.Net;
using Servers;
using Xunit;

public class UpdateTests : Game
{
    bool UpdateOffered(string onlineVersion)
    {
        string www = Path.Combine(Folder, "www");
        string file = Path.Combine(www, "updates.example/krok/download/builds/KrokVersion.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, onlineVersion);
        IWebProxy old = WebRequest.DefaultWebProxy;
        // Port 0 lets the server pick its port, so Port is read only after Start.
        using (LoopbackServer server = new LoopbackServer(0, www))
        {
            server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);
            StartInOpener();
            Host.Wait(5);
            // The previous proxy is put back before the server is disposed, so later web requests
            // do not go through a closed port.
            WebRequest.DefaultWebProxy = old;
        }
        return Host.Find("/CanvasOpener/UpdateKrok").activeSelf;
    }

    [Fact]
    public void ANewerVersionOffersTheUpdate()
    {
        // 1.14 is newer, so the button appears and the opener's text names that version.
        Assert.True(UpdateOffered("1.14"));
        Assert.Contains("Update verfügbar (1.14)", Host.Show());
    }

    [Fact]
    public void TheSameVersionOffersNothing()
    {
        // The same version as the running game leaves the button inactive.
        Assert.False(UpdateOffered("1.13"));
    }
}
