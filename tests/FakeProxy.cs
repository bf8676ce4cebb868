/*
 * Runs an HTTP proxy on a loopback port picked by the system and makes it the process-wide default
 * for WebRequest, so code under test reaches it without being told. A background thread accepts
 * connections and serves each one on its own thread. Read parses one request. A CONNECT tunnel is
 * answered, wrapped in TLS with a certificate made once by openssl, and read again. The request is
 * then recorded in Requests and answered from the prefix rules added by On, Once and OnBytes. Each
 * connection serves one request and is closed; Dispose stops accepting and clears the default
 * proxy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A fake HTTP proxy on 127.0.0.1 that answers plain requests and CONNECT (TLS ended with a
    /// self-signed certificate) with replies the test holds, and records what was sent.
    /// </summary>
    public class FakeProxy : IDisposable
    {
        public class Req { public string Method, Url, Body; public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }
        /// <summary>
        /// Headers is inserted raw after the fixed reply headers, so it must be empty or whole
        /// lines each ending in \r\n. Once marks a reply that is removed after its first use.
        /// </summary>
        public class Reply { public byte[] Body; public string Headers = ""; public bool Once; }

        /// <summary>
        /// Requests that parsed, in arrival order. Serving threads add to it, so readers lock it as
        /// Sent does.
        /// </summary>
        public readonly List<Req> Requests = new List<Req>();
        /// <summary>
        /// Prefix rules in the order they were added; Serve uses that order to decide which rule
        /// wins.
        /// </summary>
        readonly List<KeyValuePair<string, Reply>> replies = new List<KeyValuePair<string, Reply>>();
        /// <summary>
        /// Port 0 lets the system pick a free port, which the constructor reads back from
        /// LocalEndpoint.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Static, so openssl runs once per process and every instance reuses the same certificate.
        /// </summary>
        static X509Certificate2 cert;
        /// <summary>
        /// Set by Dispose; volatile so the accept thread sees the change.
        /// </summary>
        volatile bool stop;

        public FakeProxy()
        {
            if (cert == null) cert = MakeCert();
            listener.Start();
            // A background thread, so a proxy that is never disposed does not keep the test
            // process alive.
            new Thread(Accept) { IsBackground = true }.Start();
            // Requests sent through a proxy carry the absolute URL in the request line, which is
            // why rules and Sent prefixes are written as full URLs.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
        }

        /// <summary>Serves text in the given encoding (UTF-8 when null) for every URL starting with prefix; the latest match wins.</summary>
        public FakeProxy On(string prefix, string text, Encoding enc = null, string headers = "")
        {
            lock (replies) replies.Add(new KeyValuePair<string, Reply>(prefix, new Reply { Body = (enc ?? Encoding.UTF8).GetBytes(text), Headers = headers }));
            return this;
        }

        /// <summary>Serves text to the first matching request only, before any lasting reply.</summary>
        public FakeProxy Once(string prefix, string text)
        {
            lock (replies) replies.Add(new KeyValuePair<string, Reply>(prefix, new Reply { Body = Encoding.UTF8.GetBytes(text), Once = true }));
            return this;
        }

        public FakeProxy OnBytes(string prefix, byte[] body)
        {
            lock (replies) replies.Add(new KeyValuePair<string, Reply>(prefix, new Reply { Body = body }));
            return this;
        }

        public Req Sent(string prefix)
        {
            // Returns the latest request with that URL prefix, or null when none came. Tests use
            // the null to prove a URL was never fetched.
            lock (Requests) return Requests.LastOrDefault(r => r.Url.StartsWith(prefix));
        }

        static X509Certificate2 MakeCert()
        {
            // A fresh directory holds the key and certificate files only until the PFX is loaded,
            // then it is deleted.
            string dir = Path.Combine(Path.GetTempPath(), "fakeproxy-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Run("req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -subj /CN=localhost -days 30", dir);
            // Bundles the key and certificate into the PKCS#12 file that X509Certificate2 loads on
            // the next line.
            Run("pkcs12 -export -in c.pem -inkey k.pem -out c.pfx -passout pass:x -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1", dir);
            var c = new X509Certificate2(Path.Combine(dir, "c.pfx"), "x");
            Directory.Delete(dir, true);
            return c;
        }

        static void Run(string args, string dir)
        {
            var p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to the end before WaitForExit so a full pipe cannot block
            // openssl; the text itself is discarded.
            p.StandardError.ReadToEnd();
            p.WaitForExit();
        }

        void Accept()
        {
            while (!stop)
            {
                TcpClient c;
                // AcceptTcpClient throws once Dispose stops the listener, which ends this thread.
                try { c = listener.AcceptTcpClient(); } catch { return; }
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream s = client.GetStream();
                    var req = Read(s);
                    // A connection that closes before a full head arrives is dropped without a
                    // reply.
                    if (req == null) return;
                    string scheme = "";
                    if (req.Method == "CONNECT")
                    {
                        // The tunnel reply is sent in clear before the TLS handshake starts on the
                        // same stream.
                        Write(s, "HTTP/1.1 200 Connection established\r\n\r\n");
                        var ssl = new SslStream(s);
                        ssl.AuthenticateAsServer(cert);
                        s = ssl;
                        scheme = "https://";
                        req = Read(s);
                        if (req == null) return;
                        req.Url = scheme + req.Headers["Host"] + req.Url;
                    }
                    // The request is recorded before a reply is chosen, so requests that end in a
                    // 404 are still visible to Sent.
                    lock (Requests) Requests.Add(req);
                    Reply r;
                    lock (replies)
                    {
                        var once = replies.FirstOrDefault(kv => kv.Value.Once && req.Url.StartsWith(kv.Key));
                        if (once.Value != null) replies.Remove(once);
                        r = once.Value ?? replies.LastOrDefault(kv => !kv.Value.Once && req.Url.StartsWith(kv.Key)).Value;
                    }
                    // When no rule matches, the reply is a 404 with an empty body. Connection:
                    // close tells the client the socket ends after this reply.
                    byte[] body = r == null ? new byte[0] : r.Body;
                    Write(s, (r == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n" + (r == null ? "" : r.Headers) + "\r\n");
                    s.Write(body, 0, body.Length);
                    s.Flush();
                }
            }
            catch (Exception) { }
        }

        static void Write(Stream s, string text) { var b = Encoding.ASCII.GetBytes(text); s.Write(b, 0, b.Length); }

        static Req Read(Stream s)
        {
            var head = new MemoryStream();
            int n = 0;
            while (true)
            {
                int b = s.ReadByte();
                if (b < 0) return null;
                head.WriteByte((byte)b);
                // n counts how far the bytes have matched \r\n\r\n. A CR at 0 or 2, or an LF at 1
                // or 3, advances n. Any other CR restarts at 1, and any other byte resets to 0.
                // Example: "a\r\n\r\n" gives 0,1,2,3,4 and stops. "\r\r\n" gives 1,1,2.
                n = (b == '\n' && (n == 1 || n == 3)) || (b == '\r' && (n == 0 || n == 2)) ? n + 1 : (b == '\r' ? 1 : 0);
                if (n == 4) break;
            }
            // RemoveEmptyEntries drops the empty entries left by the closing blank line.
            var lines = Encoding.UTF8.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var first = lines[0].Split(' ');
            var req = new Req { Method = first[0], Url = first[1] };
            // A line with no colon, or one that starts with a colon, is skipped. A repeated header
            // keeps its last value.
            foreach (var l in lines.Skip(1)) { int i = l.IndexOf(':'); if (i > 0) req.Headers[l.Substring(0, i).Trim()] = l.Substring(i + 1).Trim(); }
            int len = req.Headers.ContainsKey("Content-Length") ? int.Parse(req.Headers["Content-Length"]) : 0;
            var body = new byte[len];
            // Stops early if the stream ends, which leaves the rest of the body as zero bytes.
            for (int read = 0; read < len;) { int k = s.Read(body, read, len - read); if (k <= 0) break; read += k; }
            req.Body = Encoding.UTF8.GetString(body);
            return req;
        }

        public void Dispose()
        {
            // Only the default proxy is reset here; threads already serving finish on their own.
            stop = true;
            listener.Stop();
            WebRequest.DefaultWebProxy = null;
        }
    }
}
