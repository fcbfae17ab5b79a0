// Stand-in, not the real servers: a loopback HTTP program that replaces the two servers
// that LoginMgr (src/LoginMgr.cs) calls and that can't be had here:
//   - the login check (LoginMgr.m_loginUrl): GET <any path>?cporderid=Toby<phone>&appid=28
//     answers "1" when that phone is marked paid, else "0". Every phone is unpaid unless a
//     test's own call to MarkPaid(phone) marks it; no start option, setting or file can.
//   - the SMS gateway (LoginMgr.m_smsUrl): POST <any path> with the form fields account,
//     password, destmobile, msgText, sendDateTime (x-www-form-urlencoded, UTF-8) "delivers"
//     the text: prints "SMS to <phone>: <text>" and keeps it in Sms for a test to read.
// The method tells them apart (GET = login check, POST = SMS); the path is ignored, though
// LoginUrl and SmsUrl give /login and /sms. It listens on 127.0.0.1 only.
// In-process: using var s = new Stubs.LoginServer(); s.Start(0); then point LoginMgr at s.LoginUrl / s.SmsUrl.
// Alone: dotnet run --project stubs/LoginServer -- [port]   (default 8765; stops on Ctrl+C or SIGTERM)
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;

namespace Stubs;

public sealed class LoginServer : IDisposable
{
    readonly object _lock = new();
    readonly HashSet<string> _paid = new();
    readonly List<(string Phone, string Text)> _sms = new();
    readonly List<string> _loginChecks = new();
    HttpListener? _listener;

    public int Port { get; private set; }
    public string BaseUrl => $"http://127.0.0.1:{Port}/";
    public string LoginUrl => BaseUrl + "login";
    public string SmsUrl => BaseUrl + "sms";

    /// <summary>Marks that phone's account as paid (full game unlocked): the login check answers "1" for it.</summary>
    public void MarkPaid(string phone) { lock (_lock) _paid.Add(phone); }

    /// <summary>The texts delivered so far, oldest first (a copy).</summary>
    public IReadOnlyList<(string Phone, string Text)> Sms { get { lock (_lock) return _sms.ToList(); } }

    /// <summary>The last text delivered to that phone, or null.</summary>
    public string? LastSms(string phone)
    {
        lock (_lock) return _sms.LastOrDefault(m => m.Phone == phone).Text;
    }

    /// <summary>The cporderid of every login check asked so far, oldest first (a copy).</summary>
    public IReadOnlyList<string> LoginChecks { get { lock (_lock) return _loginChecks.ToList(); } }

    /// <summary>Starts listening on 127.0.0.1:port; port 0 picks a free port. Returns the port.</summary>
    public int Start(int port = 0)
    {
        if (_listener != null) throw new InvalidOperationException("already started");
        for (int attempt = 0; ; attempt++)
        {
            int p = port != 0 ? port : FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{p}/");
            try { listener.Start(); }
            catch (HttpListenerException) when (port == 0 && attempt < 5) { listener.Close(); continue; }
            _listener = listener;
            Port = p;
            _ = Task.Run(() => Loop(listener));
            return p;
        }
    }

    public void Stop()
    {
        var listener = _listener;
        _listener = null;
        if (listener == null) return;
        try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
    }

    public void Dispose() => Stop();

    static int FreePort()
    {
        var tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
        tcp.Stop();
        return port;
    }

    async Task Loop(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); }
            catch (Exception e) when (e is HttpListenerException or ObjectDisposedException or InvalidOperationException) { return; }
            try { Handle(ctx); }
            catch (Exception e) { Console.Error.WriteLine("LoginServer: " + e.Message); }
        }
    }

    void Handle(HttpListenerContext ctx)
    {
        var req = ctx.Request;
        int status = 200;
        string body;
        if (req.HttpMethod == "GET")
        {
            var q = HttpUtility.ParseQueryString(req.Url?.Query ?? "", Encoding.UTF8);
            string order = q["cporderid"] ?? "";
            bool paid;
            lock (_lock)
            {
                _loginChecks.Add(order);
                paid = q["appid"] == "28" && order.StartsWith("Toby") && _paid.Contains(order.Substring(4));
            }
            body = paid ? "1" : "0";
        }
        else if (req.HttpMethod == "POST")
        {
            string raw;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) raw = reader.ReadToEnd();
            var form = HttpUtility.ParseQueryString(raw, Encoding.UTF8);
            string? phone = form["destmobile"], text = form["msgText"];
            if (string.IsNullOrEmpty(phone) || text == null) { status = 400; body = "-1"; }
            else
            {
                lock (_lock) _sms.Add((phone, text));
                Console.WriteLine($"SMS to {phone}: {text}");
                body = "1";
            }
        }
        else { status = 405; body = "-1"; }

        var bytes = Encoding.UTF8.GetBytes(body);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "text/plain; charset=utf-8";
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes);
        ctx.Response.Close();
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        Console.OutputEncoding = Encoding.UTF8;
        using var server = new LoginServer();
        server.Start(port);
        Console.WriteLine("Loopback stand-in for LoginMgr's servers (not the real ones).");
        Console.WriteLine($"login check (LoginMgr.m_loginUrl): {server.LoginUrl}");
        Console.WriteLine($"SMS gateway (LoginMgr.m_smsUrl):   {server.SmsUrl}");

        var done = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; done.Set(); };
        using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); });
        done.Wait();
    }
}
