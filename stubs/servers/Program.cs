// Stand-in for the game's update server and game server (loopback, serves files from its folder, records posts).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Servers
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
            string root = args.Length > 1 ? args[1] : DefaultRoot();
            using (LoopbackServer server = new LoopbackServer(port, root))
            {
                server.Start();
                Console.WriteLine("listening on 127.0.0.1:" + server.Port);
                Console.Out.Flush();
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
        }

        // The www folder beside servers.csproj, found by walking up from the build output.
        static string DefaultRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "servers.csproj")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir != null ? dir.FullName : Directory.GetCurrentDirectory(), "www");
        }
    }

    // HTTP/1.1 on 127.0.0.1, meant to be used as a proxy: the request line carries the absolute URL.
    // GET/HEAD serve root/<host>/<path>; POST appends the decoded form to root/<host>/<path>.log and
    // answers with root/<host>/<path> if it exists, else an empty 200.
    public class LoopbackServer : IDisposable
    {
        public int Port;
        public string Root;
        TcpListener listener;
        readonly object logLock = new object();

        public LoopbackServer(int port, string root)
        {
            Port = port;
            Root = Path.GetFullPath(root);
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            if (listener != null) { listener.Stop(); listener = null; }
        }

        public void Dispose()
        {
            Stop();
        }

        async Task AcceptLoop()
        {
            TcpListener l = listener;
            while (true)
            {
                TcpClient client;
                try { client = await l.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(client));
            }
        }

        void Handle(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    Stream net = client.GetStream();
                    Stream input = new BufferedStream(net);

                    string[] requestLine = ReadLine(input).Split(' ');
                    if (requestLine.Length < 3) { Respond(net, 400, "Bad Request", null, false); return; }
                    string method = requestLine[0].ToUpperInvariant();
                    string target = requestLine[1];

                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    string line;
                    while ((line = ReadLine(input)) != "")
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }

                    string file = FileFor(target, headers.GetValueOrDefault("Host", ""));
                    if (file == null) { Respond(net, 400, "Bad Request", null, false); return; }

                    if (method == "GET" || method == "HEAD")
                    {
                        if (File.Exists(file)) Respond(net, 200, "OK", file, method == "HEAD");
                        else Respond(net, 404, "Not Found", null, method == "HEAD");
                    }
                    else if (method == "POST")
                    {
                        if (headers.GetValueOrDefault("Expect", "").ToLowerInvariant() == "100-continue")
                        {
                            byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                            net.Write(cont, 0, cont.Length);
                        }
                        byte[] body = ReadBody(input, headers);
                        string record = DecodeForm(body, headers.GetValueOrDefault("Content-Type", ""));
                        lock (logLock)
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(file));
                            File.AppendAllText(file + ".log", record + "\n");
                        }
                        Respond(net, 200, "OK", File.Exists(file) ? file : null, false);
                    }
                    else
                    {
                        Respond(net, 405, "Method Not Allowed", null, false);
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("request failed: " + e.Message);
                }
            }
        }

        // root/<host>/<path> for an absolute URL (proxy form) or a path plus Host header; null if it leaves root.
        string FileFor(string target, string hostHeader)
        {
            string host;
            string path;
            Uri uri;
            if (Uri.TryCreate(target, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
            {
                host = uri.Host;
                path = uri.AbsolutePath;
            }
            else
            {
                host = hostHeader.Split(':')[0];
                path = target.Split('?')[0];
            }
            path = Uri.UnescapeDataString(path).TrimStart('/');
            if (host == "" || host.Contains('/') || host.Contains('\\') || host.Contains("..")) return null;

            string hostDir = Path.GetFullPath(Path.Combine(Root, host));
            string full = Path.GetFullPath(Path.Combine(hostDir, path));
            if (!full.StartsWith(hostDir + Path.DirectorySeparatorChar) && full != hostDir) return null;
            return full;
        }

        static void Respond(Stream net, int code, string reason, string file, bool headOnly)
        {
            byte[] body = file != null ? File.ReadAllBytes(file) : new byte[0];
            string type = file != null && file.EndsWith(".txt") ? "text/plain; charset=utf-8" : "application/octet-stream";
            string head = "HTTP/1.1 " + code + " " + reason + "\r\n"
                + "Content-Type: " + type + "\r\n"
                + "Content-Length: " + body.Length + "\r\n"
                + "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            net.Write(headBytes, 0, headBytes.Length);
            if (!headOnly) net.Write(body, 0, body.Length);
            net.Flush();
        }

        static string ReadLine(Stream s)
        {
            MemoryStream line = new MemoryStream();
            int b;
            while ((b = s.ReadByte()) != -1 && b != '\n')
            {
                if (b != '\r') line.WriteByte((byte)b);
            }
            return Encoding.UTF8.GetString(line.ToArray());
        }

        static byte[] ReadBody(Stream s, Dictionary<string, string> headers)
        {
            MemoryStream body = new MemoryStream();
            if (headers.GetValueOrDefault("Transfer-Encoding", "").ToLowerInvariant().Contains("chunked"))
            {
                int size;
                while ((size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16)) > 0)
                {
                    byte[] chunk = new byte[size];
                    s.ReadExactly(chunk, 0, size);
                    body.Write(chunk, 0, size);
                    ReadLine(s);
                }
                while (ReadLine(s) != "") { }
            }
            else
            {
                byte[] data = new byte[int.Parse(headers.GetValueOrDefault("Content-Length", "0"))];
                s.ReadExactly(data, 0, data.Length);
                body.Write(data, 0, data.Length);
            }
            return body.ToArray();
        }

        // name=value pairs joined by '&', values decoded; line breaks in values written as \n.
        static string DecodeForm(byte[] body, string contentType)
        {
            List<string> pairs = new List<string>();
            if (contentType.ToLowerInvariant().StartsWith("multipart/form-data"))
            {
                string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Split(';')[0].Trim('"');
                string text = Encoding.Latin1.GetString(body);
                foreach (string part in text.Split(boundary))
                {
                    int split = part.IndexOf("\r\n\r\n");
                    if (split < 0) continue;
                    string partHeaders = part.Substring(0, split);
                    string content = part.Substring(split + 4);
                    if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
                    string name = Attribute(partHeaders, "name");
                    string fileName = Attribute(partHeaders, "filename");
                    string value = fileName != null
                        ? "[file " + fileName + ", " + content.Length + " bytes]"
                        : Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(content));
                    pairs.Add(name + "=" + value);
                }
            }
            else
            {
                foreach (string pair in Encoding.UTF8.GetString(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = pair.IndexOf('=');
                    pairs.Add(eq < 0 ? WebUtility.UrlDecode(pair)
                        : WebUtility.UrlDecode(pair.Substring(0, eq)) + "=" + WebUtility.UrlDecode(pair.Substring(eq + 1)));
                }
            }
            return string.Join("&", pairs).Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        // Value of name="..." in a Content-Disposition header, or null.
        static string Attribute(string headers, string key)
        {
            string marker = " " + key + "=\"";
            int start = headers.IndexOf(marker);
            if (start < 0) marker = ";" + key + "=\"";
            start = headers.IndexOf(marker);
            if (start < 0) return null;
            start += marker.Length;
            return headers.Substring(start, headers.IndexOf('"', start) - start);
        }
    }
}
