// Stand-in for the real internet endpoints used in runs and tests. Never talks to a real host.
//
// A loopback HTTP proxy (127.0.0.1 only). Clients reach it through HTTPS_PROXY / HTTP_PROXY:
//  * "CONNECT host:port": answers "200 Connection established", then terminates TLS itself with a
//    leaf certificate for "host" (SAN = host) signed by a CA generated at start; the CA is written
//    as PEM to --ca-file (point SSL_CERT_FILE at it). A tunnel whose first byte is not a TLS
//    handshake is served as plain HTTP (ws:// through a proxy).
//  * "GET http://host/path HTTP/1.1" (plain proxy form) and "GET /path" with a Host header work too.
// Keep-alive HTTP/1.1; responses always carry Content-Length.
//
// Input folder (--root DIR); the port of the host is ignored and the host is lower-cased:
//  * GET /a/b?x=1 on host h: first DIR/h/a/b@QUERY, then DIR/h/a/b. QUERY is the query
//    percent-decoded, then each of  / \ : * ? " < > | %  and control characters written as %XX
//    (upper-case hex): ?x=1&t=10:00 -> "b@x=1&t=10%3A00". Path segments are percent-decoded;
//    "." / ".." segments are refused (404). For "/" use DIR/h/@QUERY then DIR/h (a folder).
//  * A folder answers with its file "index" or else its first "index.*" (ordinal order).
//    Any method but CONNECT is served this way (a request body is read and ignored); HEAD sends no body.
//  * Content-Type from the extension (json, geojson, xml, atom, rss, html, txt, csv, png, jpg, gif,
//    svg), else from the content (JSON, XML, HTML, PNG, UTF-8 text), else application/octet-stream.
//  * WebSocket (Upgrade: websocket): the same lookup, but a folder is a feed: each file in it
//    (names in ordinal order, names starting with "." skipped) goes as one text frame, --ws-delay ms
//    apart (default 50); a single file is sent as one frame. Then the socket stays open (ping ->
//    pong, close -> close) until the client closes. Nothing found -> 404 before upgrading.
//  * gateway.example (and *.gateway.example): always 403 Forbidden, whatever is in DIR.
//  * crash-reports.example: POST/PUT -> body appended with time, method and path to --crash-log
//    (default DIR/crash-reports.log; "-" = stderr), answer 200. Other methods use the folder.
//  * Map tiles: a GET/HEAD with no file, whose path ends in /{z}/{x}/{y} (optionally @2x and
//    .png/.jpg/.jpeg/.webp), or on a host whose name contains "tile" (z/x/y then from the query's
//    z=, x=, y=, else 0), answers a generated 256x256 PNG (see Tile.cs).
//  * Anything else -> 404.
//
// Usage: EndpointProxy [--port N] [--root DIR] [--ca-file PATH] [--port-file PATH]
//                      [--crash-log PATH|-] [--ws-delay MS] [--quiet]
// Environment defaults: ENDPOINT_PORT (0 = free port), ENDPOINT_ROOT (tests/endpoints),
// ENDPOINT_CA_FILE (TMP/endpoint-proxy-PID-ca.pem), ENDPOINT_PORT_FILE. Prints "listening 127.0.0.1:PORT"
// on stdout and writes the port to --port-file once the CA file is written (readiness signal).
using System.Collections.Concurrent;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;

static class Proxy
{
    static string Root = "tests/endpoints", CrashLog;
    static int WsDelayMs = 50;
    static bool Quiet;
    static ECDsa CaKey;
    static X509Certificate2 Ca;
    static readonly ConcurrentDictionary<string, Lazy<SslStreamCertificateContext>> Leaves = new();
    static readonly object LogLock = new();

    static async Task<int> Main(string[] args)
    {
        string Env(string n) => Environment.GetEnvironmentVariable(n) is { Length: > 0 } v ? v : null;
        int port = int.TryParse(Env("ENDPOINT_PORT"), out var p) ? p : 0;
        Root = Env("ENDPOINT_ROOT") ?? Root;
        string caFile = Env("ENDPOINT_CA_FILE"), portFile = Env("ENDPOINT_PORT_FILE");
        for (int i = 0; i < args.Length; i++)
        {
            string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException($"{args[i]} needs a value");
            switch (args[i])
            {
                case "--port": port = int.Parse(Next()); break;
                case "--root": Root = Next(); break;
                case "--ca-file": caFile = Next(); break;
                case "--port-file": portFile = Next(); break;
                case "--crash-log": CrashLog = Next(); break;
                case "--ws-delay": WsDelayMs = int.Parse(Next()); break;
                case "--quiet": Quiet = true; break;
                default:
                    Console.Error.WriteLine("usage: EndpointProxy [--port N] [--root DIR] [--ca-file PATH] [--port-file PATH] [--crash-log PATH|-] [--ws-delay MS] [--quiet]");
                    return args[i] is "-h" or "--help" ? 0 : 2;
            }
        }
        Root = Path.GetFullPath(Root);
        CrashLog ??= Path.Combine(Root, "crash-reports.log");
        caFile = Path.GetFullPath(caFile ?? Path.Combine(Path.GetTempPath(), $"endpoint-proxy-{Environment.ProcessId}-ca.pem"));

        MakeCa();
        WriteAtomically(caFile, Ca.ExportCertificatePem() + "\n");
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start(512);
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        if (portFile != null) WriteAtomically(Path.GetFullPath(portFile), port + "\n");
        Console.WriteLine($"listening 127.0.0.1:{port} root={Root} ca={caFile}");
        Console.Out.Flush();
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => HandleClient(client));
        }
    }

    static void WriteAtomically(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path + ".tmp", text);
        File.Move(path + ".tmp", path, true);
    }

    static void Log(string line)
    {
        if (!Quiet) lock (LogLock) Console.Error.WriteLine($"{DateTime.UtcNow:HH:mm:ss.fff} {line}");
    }

    // ---------- certificates ----------

    static void MakeCa()
    {
        CaKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var req = new CertificateRequest("CN=EndpointProxy stand-in CA (tests only), O=EndpointProxy", CaKey, HashAlgorithmName.SHA256);
        req.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, true, 0, true));
        req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign | X509KeyUsageFlags.DigitalSignature, true));
        req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
        Ca = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-2), DateTimeOffset.UtcNow.AddYears(5));
    }

    static SslStreamCertificateContext LeafFor(string host) => Leaves.GetOrAdd(host, h => new Lazy<SslStreamCertificateContext>(() =>
    {
        var key = ECDsa.Create(ECCurve.NamedCurves.nistP256); // kept alive with the certificate
        var req = new CertificateRequest(new X500DistinguishedName("CN=" + h.Replace(",", "").Replace("=", "")), key, HashAlgorithmName.SHA256);
        var san = new SubjectAlternativeNameBuilder();
        if (IPAddress.TryParse(h, out var ip)) san.AddIpAddress(ip); else san.AddDnsName(h);
        req.CertificateExtensions.Add(san.Build(true));
        req.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));
        req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature, true));
        req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        req.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(Ca, true, false));
        var serial = RandomNumberGenerator.GetBytes(16);
        serial[0] &= 0x7F;
        using var pub = req.Create(Ca, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1), serial);
        var leaf = pub.CopyWithPrivateKey(key);
        return SslStreamCertificateContext.Create(leaf, new X509Certificate2Collection(Ca), offline: true);
    })).Value;

    // ---------- connections ----------

    sealed class Request
    {
        public string Method, Target, Path, Query = "", Host;
        public Dictionary<string, string> Headers = new(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = [];
        public string H(string name) => Headers.TryGetValue(name, out var v) ? v : "";
    }

    static async Task HandleClient(TcpClient tcp)
    {
        using var _ = tcp;
        tcp.NoDelay = true;
        try
        {
            var ns = tcp.GetStream();
            var reader = new Reader(ns);
            var first = await ReadHead(reader);
            if (first == null) return;
            if (first.Method != "CONNECT") { await ServeHttp(ns, reader, null, first, "http"); return; }

            string host = first.Target, t = first.Target;
            if (t.StartsWith('[')) host = t[1..t.IndexOf(']')];
            else if (t.LastIndexOf(':') is var c and > 0) host = t[..c];
            host = host.ToLowerInvariant();
            await ns.WriteAsync("HTTP/1.1 200 Connection established\r\n\r\n"u8.ToArray());
            var peek = new byte[1];
            if (await tcp.Client.ReceiveAsync(peek, SocketFlags.Peek) == 0) return;
            if (peek[0] != 0x16) { await ServeHttp(ns, new Reader(ns), host, null, "http"); return; }
            using var ssl = new SslStream(ns, false);
            await ssl.AuthenticateAsServerAsync(new SslServerAuthenticationOptions
            {
                ServerCertificateContext = LeafFor(host),
                ApplicationProtocols = [SslApplicationProtocol.Http11],
                ClientCertificateRequired = false,
            });
            await ServeHttp(ssl, new Reader(ssl), host, null, "https");
        }
        catch (Exception e) when (e is IOException or SocketException or AuthenticationException or ObjectDisposedException or OperationCanceledException)
        {
        }
        catch (Exception e) { Log("error: " + e); }
    }

    // Serves requests on one connection; tunnelHost is the CONNECT host (null for plain proxy requests).
    static async Task ServeHttp(Stream s, Reader r, string tunnelHost, Request req, string scheme)
    {
        for (req ??= await ReadHead(r); req != null; req = await ReadHead(r))
        {
            var target = req.Target;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                || target.StartsWith("ws://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("wss://", StringComparison.OrdinalIgnoreCase))
            {
                var u = new Uri(target);
                req.Host = u.Host;
                target = u.PathAndQuery;
            }
            else req.Host = tunnelHost ?? req.H("Host");
            if (req.Host.StartsWith('[')) req.Host = req.Host[1..req.Host.IndexOf(']')];
            else if (req.Host.LastIndexOf(':') is var c and > 0 && tunnelHost == null) req.Host = req.Host[..c];
            req.Host = req.Host.Trim('.').ToLowerInvariant();
            if (target.IndexOf('#') is var hash and >= 0) target = target[..hash];
            int q = target.IndexOf('?');
            req.Path = q >= 0 ? target[..q] : target;
            req.Query = q >= 0 ? target[(q + 1)..] : "";
            if (req.Path == "") req.Path = "/";

            if (req.H("Expect").Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                await s.WriteAsync("HTTP/1.1 100 Continue\r\n\r\n"u8.ToArray());
            req.Body = await ReadBody(r, req);
            bool keep = !req.H("Connection").Contains("close", StringComparison.OrdinalIgnoreCase);
            if (!await Respond(s, r, req, keep, scheme)) return;
            if (!keep) return;
        }
    }

    // Returns false when the connection must not be reused (WebSocket, close).
    static async Task<bool> Respond(Stream s, Reader r, Request req, bool keep, string scheme)
    {
        string host = req.Host, where = $"{req.Method} {scheme}://{host}{req.Path}{(req.Query != "" ? "?" + req.Query : "")}";
        bool head = req.Method == "HEAD";
        bool isWs = req.H("Upgrade").Equals("websocket", StringComparison.OrdinalIgnoreCase);

        if (host == "gateway.example" || host.EndsWith(".gateway.example"))
        {
            Log($"{where} -> 403 (gateway, always refused)");
            await Send(s, 403, "Forbidden", "text/plain; charset=utf-8", "403 Forbidden: access refused by the stand-in gateway.\n"u8.ToArray(), head, keep && !isWs);
            return keep && !isWs;
        }
        if (host == "crash-reports.example" && req.Method is "POST" or "PUT")
        {
            var text = $"--- {DateTime.UtcNow:O} {req.Method} {req.Path}{(req.Query != "" ? "?" + req.Query : "")} ({req.Body.Length} bytes)\n{Encoding.UTF8.GetString(req.Body)}\n";
            lock (LogLock)
            {
                if (CrashLog == "-") Console.Error.Write(text); else File.AppendAllText(CrashLog, text);
            }
            Log($"{where} -> 200 (crash report logged)");
            await Send(s, 200, "OK", "application/json", "{\"status\":\"ok\"}"u8.ToArray(), false, keep);
            return keep;
        }

        var found = Find(host, req.Path, req.Query);
        if (isWs)
        {
            if (found == null)
            {
                Log($"{where} -> 404 (no WebSocket file or folder)");
                await Send(s, 404, "Not Found", "text/plain; charset=utf-8", Encoding.UTF8.GetBytes($"no file for {where}\n"), false, false);
                return false;
            }
            Log($"{where} -> 101 WebSocket from {found}");
            await ServeWebSocket(s, r, req, found);
            return false;
        }

        if (found != null && Directory.Exists(found))
            found = Directory.EnumerateFiles(found).Select(System.IO.Path.GetFileName)
                .Where(n => n == "index" || n.StartsWith("index.")).OrderBy(n => n, StringComparer.Ordinal)
                .Select(n => System.IO.Path.Combine(found, n)).FirstOrDefault();
        if (found != null)
        {
            var bytes = await File.ReadAllBytesAsync(found);
            Log($"{where} -> 200 {found}");
            await Send(s, 200, "OK", ContentType(found, bytes), bytes, head, keep);
            return keep;
        }
        if (req.Method is "GET" or "HEAD" && TileCoords(host, req.Path, req.Query) is var (z, x, y))
        {
            Log($"{where} -> 200 (generated tile z={z} x={x} y={y})");
            await Send(s, 200, "OK", "image/png", Tile.Png(z, x, y), head, keep);
            return keep;
        }
        Log($"{where} -> 404");
        await Send(s, 404, "Not Found", "text/plain; charset=utf-8", Encoding.UTF8.GetBytes($"no file for {where}\n"), head, keep);
        return keep;
    }

    static readonly Regex TilePath = new(@"/(\d{1,2})/(\d{1,9})/(\d{1,9})(?:@\d+(?:\.\d+)?x)?(?:\.(?:png|jpg|jpeg|webp))?$", RegexOptions.IgnoreCase);

    static (int, int, int)? TileCoords(string host, string path, string query)
    {
        var m = TilePath.Match(path);
        if (m.Success) return (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value));
        if (!host.Contains("tile")) return null;
        int Q(string k) => query.Split('&').Select(kv => kv.Split('=', 2)).Where(kv => kv.Length == 2 && kv[0].Equals(k, StringComparison.OrdinalIgnoreCase))
            .Select(kv => int.TryParse(kv[1], out var n) ? n : 0).FirstOrDefault();
        return (Q("z"), Q("x"), Q("y"));
    }

    // ---------- input folder ----------

    static string QueryFileName(string query)
    {
        var sb = new StringBuilder();
        foreach (var ch in Uri.UnescapeDataString(query))
            if (ch < 0x20 || ch == 0x7F || "/\\:*?\"<>|%".Contains(ch)) sb.Append($"%{(int)ch:X2}"); else sb.Append(ch);
        return sb.ToString();
    }

    // The file or folder for host+path(+query), or null.
    static string Find(string host, string path, string query)
    {
        if (host == "" || host.Contains('/') || host.Contains('\\') || host.StartsWith('.')) return null;
        var parts = new List<string> { Root, host };
        foreach (var seg in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            var d = Uri.UnescapeDataString(seg);
            if (d is "." or ".." || d.Contains('/') || d.Contains('\\') || d.Contains('\0')) return null;
            parts.Add(d);
        }
        var plain = System.IO.Path.Combine(parts.ToArray());
        if (query != "")
        {
            var withQuery = parts.Count > 2 ? plain + "@" + QueryFileName(query) : System.IO.Path.Combine(plain, "@" + QueryFileName(query));
            if (File.Exists(withQuery) || Directory.Exists(withQuery)) return withQuery;
        }
        return File.Exists(plain) || Directory.Exists(plain) ? plain : null;
    }

    static string ContentType(string file, byte[] b)
    {
        switch (System.IO.Path.GetExtension(file).ToLowerInvariant())
        {
            case ".json": case ".geojson": return "application/json; charset=utf-8";
            case ".xml": return "application/xml; charset=utf-8";
            case ".atom": return "application/atom+xml; charset=utf-8";
            case ".rss": return "application/rss+xml; charset=utf-8";
            case ".html": case ".htm": return "text/html; charset=utf-8";
            case ".txt": return "text/plain; charset=utf-8";
            case ".csv": return "text/csv; charset=utf-8";
            case ".png": return "image/png";
            case ".jpg": case ".jpeg": return "image/jpeg";
            case ".gif": return "image/gif";
            case ".svg": return "image/svg+xml";
        }
        if (b.Length >= 8 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G') return "image/png";
        if (Array.IndexOf(b, (byte)0) >= 0) return "application/octet-stream";
        string text;
        try { text = new UTF8Encoding(false, true).GetString(b).TrimStart('\uFEFF', ' ', '\t', '\r', '\n'); }
        catch (DecoderFallbackException) { return "application/octet-stream"; }
        if (text.StartsWith('{') || text.StartsWith('[')) return "application/json; charset=utf-8";
        if (text.StartsWith("<!doctype html", StringComparison.OrdinalIgnoreCase) || text.StartsWith("<html", StringComparison.OrdinalIgnoreCase)) return "text/html; charset=utf-8";
        if (text.StartsWith('<')) return "application/xml; charset=utf-8";
        return "text/plain; charset=utf-8";
    }

    // ---------- HTTP/1.1 ----------

    static async Task<Request> ReadHead(Reader r)
    {
        string line;
        do { line = await r.ReadLine(); if (line == null) return null; } while (line == "");
        var p = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length < 2) return null;
        var req = new Request { Method = p[0].ToUpperInvariant(), Target = p[1] };
        for (int n = 0; (line = await r.ReadLine()) is { Length: > 0 }; n++)
        {
            if (n > 200) return null;
            int c = line.IndexOf(':');
            if (c <= 0) continue;
            var k = line[..c].Trim();
            var v = line[(c + 1)..].Trim();
            req.Headers[k] = req.Headers.TryGetValue(k, out var old) ? old + ", " + v : v;
        }
        return line == null ? null : req;
    }

    static async Task<byte[]> ReadBody(Reader r, Request req)
    {
        if (req.H("Transfer-Encoding").Contains("chunked", StringComparison.OrdinalIgnoreCase))
        {
            var ms = new MemoryStream();
            while (true)
            {
                var size = Convert.ToInt32((await r.ReadLine() ?? throw new IOException("eof")).Split(';')[0].Trim(), 16);
                if (size == 0) { while (await r.ReadLine() is { Length: > 0 }) { } return ms.ToArray(); }
                var chunk = new byte[size];
                await r.ReadExactly(chunk);
                ms.Write(chunk);
                await r.ReadLine();
            }
        }
        if (long.TryParse(req.H("Content-Length"), out var len) && len > 0)
        {
            var body = new byte[len];
            await r.ReadExactly(body);
            return body;
        }
        return [];
    }

    static string Reason(int code) => code switch { 200 => "OK", 403 => "Forbidden", 404 => "Not Found", _ => "Status" };

    static async Task Send(Stream s, int code, string reason, string type, byte[] body, bool head, bool keep)
    {
        var h = $"HTTP/1.1 {code} {reason ?? Reason(code)}\r\nDate: {DateTime.UtcNow:R}\r\nServer: EndpointProxy-stand-in\r\nContent-Type: {type}\r\n" +
                $"Content-Length: {body.Length}\r\nCache-Control: no-store\r\nConnection: {(keep ? "keep-alive" : "close")}\r\n\r\n";
        await s.WriteAsync(Encoding.ASCII.GetBytes(h));
        if (!head) await s.WriteAsync(body);
        await s.FlushAsync();
    }

    // ---------- WebSocket (RFC 6455) ----------

    // Sec-WebSocket-Accept = base64(SHA1(key + RFC 6455 GUID)); RFC example: "dGhlIHNhbXBsZSBub25jZQ==" -> "s3pPLMBiTxaQ9kYGzzhZRbK+xOo=".
    static async Task ServeWebSocket(Stream s, Reader r, Request req, string found)
    {
        var accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(req.H("Sec-WebSocket-Key").Trim() + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
        var proto = req.H("Sec-WebSocket-Protocol").Split(',')[0].Trim();
        var h = "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n" +
                (proto != "" ? "Sec-WebSocket-Protocol: " + proto + "\r\n" : "") + "\r\n";
        await s.WriteAsync(Encoding.ASCII.GetBytes(h));
        await s.FlushAsync();

        var gate = new SemaphoreSlim(1, 1);
        var closed = new CancellationTokenSource();
        async Task Frame(int opcode, byte[] payload)
        {
            var hdr = new List<byte> { (byte)(0x80 | opcode) };
            if (payload.Length < 126) hdr.Add((byte)payload.Length);
            else if (payload.Length <= 0xFFFF) { hdr.Add(126); hdr.Add((byte)(payload.Length >> 8)); hdr.Add((byte)payload.Length); }
            else { hdr.Add(127); for (int i = 7; i >= 0; i--) hdr.Add((byte)((long)payload.Length >> (8 * i))); }
            await gate.WaitAsync();
            try { await s.WriteAsync(hdr.ToArray()); await s.WriteAsync(payload); await s.FlushAsync(); }
            finally { gate.Release(); }
        }

        var files = Directory.Exists(found)
            ? Directory.EnumerateFiles(found).Where(f => !System.IO.Path.GetFileName(f).StartsWith('.')).OrderBy(f => System.IO.Path.GetFileName(f), StringComparer.Ordinal).ToList()
            : [found];
        var sender = Task.Run(async () =>
        {
            for (int i = 0; i < files.Count && !closed.IsCancellationRequested; i++)
            {
                if (i > 0) await Task.Delay(WsDelayMs, closed.Token);
                await Frame(1, await File.ReadAllBytesAsync(files[i]));
            }
        });
        try
        {
            while (true)
            {
                var b = new byte[2];
                await r.ReadExactly(b);
                int opcode = b[0] & 0x0F;
                long len = b[1] & 0x7F;
                if (len >= 126)
                {
                    var ext = new byte[len == 126 ? 2 : 8];
                    await r.ReadExactly(ext);
                    len = 0;
                    foreach (var e in ext) len = (len << 8) | e;
                }
                var mask = new byte[4];
                if ((b[1] & 0x80) != 0) await r.ReadExactly(mask);
                var payload = new byte[len];
                await r.ReadExactly(payload);
                for (int i = 0; i < payload.Length; i++) payload[i] ^= mask[i % 4];
                if (opcode == 9) await Frame(10, payload);
                else if (opcode == 8)
                {
                    closed.Cancel();
                    await Frame(8, payload.Length >= 2 ? payload[..2] : []);
                    return;
                }
            }
        }
        finally
        {
            closed.Cancel();
            try { await sender; } catch { }
        }
    }
}

// Buffered reader over a stream: lines for HTTP heads, exact byte counts for bodies and frames.
sealed class Reader(Stream s)
{
    readonly byte[] buf = new byte[16384];
    int pos, len;

    async Task<bool> Fill()
    {
        pos = 0;
        len = await s.ReadAsync(buf);
        return len > 0;
    }

    public async Task<string> ReadLine()
    {
        var line = new List<byte>();
        while (true)
        {
            if (pos == len && !await Fill()) return line.Count == 0 ? null : throw new IOException("eof in line");
            byte b = buf[pos++];
            if (b == '\n') break;
            line.Add(b);
            if (line.Count > 65536) throw new IOException("line too long");
        }
        if (line.Count > 0 && line[^1] == '\r') line.RemoveAt(line.Count - 1);
        return Encoding.Latin1.GetString(line.ToArray());
    }

    public async Task ReadExactly(byte[] dst)
    {
        for (int off = 0; off < dst.Length;)
        {
            if (pos == len && !await Fill()) throw new IOException("eof");
            int n = Math.Min(dst.Length - off, len - pos);
            Array.Copy(buf, pos, dst, off, n);
            pos += n;
            off += n;
        }
    }
}
