// Game server stand-in: the HTTP side. The client runs with HTTP_PROXY pointing here, so every HTTP
// request it makes (any host, absolute URL) arrives on this port. A plain HTTP/1.1 parser over
// TcpListener answers the gateway config, the web-service pages (captcha, phone code, notice,
// agreement, bind-phone, pop-up ad), the telemetry host, and the pay pages (always unpaid).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class HttpFront
    {
        private readonly GameServer server;
        private readonly int wantPort;
        private TcpListener listener;
        private volatile bool running;

        public int Port { get; private set; }

        public HttpFront(GameServer server, int port)
        {
            this.server = server;
            wantPort = port;
        }

        /// <summary>
        /// The web-service root the gateway hands out: this port itself, so its pages arrive here
        /// with or without the proxy setting.
        /// </summary>
        public string WebServiceRoot
        {
            get { return "http://127.0.0.1:" + Port; }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, wantPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            running = true;
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer http" }.Start();
        }

        public void Stop()
        {
            running = false;
            try { listener.Stop(); } catch (Exception) { }
        }

        private void AcceptLoop()
        {
            while (running)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); }
                catch (Exception) { break; }
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        private class Request
        {
            public string Method, Target, Host, Path, Query, Version;
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public byte[] Body = new byte[0];
            public Dictionary<string, string> Args = new Dictionary<string, string>();
        }

        private class Response
        {
            public int Status = 200;
            public string ContentType = "text/plain; charset=utf-8";
            public byte[] Body = new byte[0];

            public static Response Text(string text, string type = "text/plain; charset=utf-8")
            {
                Response r = new Response();
                r.ContentType = type;
                r.Body = Encoding.UTF8.GetBytes(text);
                return r;
            }
        }

        private void Serve(TcpClient c)
        {
            try
            {
                using (c)
                {
                    NetworkStream stream = c.GetStream();
                    while (running)
                    {
                        Request req = ReadRequest(stream);
                        if (req == null) break;
                        Response res;
                        try
                        {
                            lock (server.Sync)
                            {
                                server.HttpLog.Add(req.Method + " " + req.Target);
                                if (server.HttpLog.Count > 20000) server.HttpLog.RemoveRange(0, 10000);
                                res = Route(req);
                            }
                        }
                        catch (Exception e)
                        {
                            server.Log("http error: " + e);
                            res = Response.Text("error");
                            res.Status = 500;
                        }
                        server.Log("http " + req.Method + " " + req.Target + " -> " + res.Status);
                        Write(stream, res);
                        string conn;
                        if (req.Headers.TryGetValue("Connection", out conn) && conn.Equals("close", StringComparison.OrdinalIgnoreCase)) break;
                        if (req.Version == "HTTP/1.0") break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static string ReadLine(Stream s)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            bool any = false;
            while ((b = s.ReadByte()) != -1)
            {
                any = true;
                if (b == '\n') break;
                if (b != '\r') sb.Append((char)b);
            }
            return any ? sb.ToString() : null;
        }

        private static Request ReadRequest(Stream s)
        {
            string line = ReadLine(s);
            while (line != null && line.Length == 0) line = ReadLine(s);
            if (line == null) return null;
            string[] parts = line.Split(' ');
            if (parts.Length < 3) return null;
            Request r = new Request();
            r.Method = parts[0];
            r.Target = parts[1];
            r.Version = parts[2];
            string h;
            while (!string.IsNullOrEmpty(h = ReadLine(s)))
            {
                int i = h.IndexOf(':');
                if (i > 0) r.Headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
            }
            string len;
            int n;
            if (r.Headers.TryGetValue("Content-Length", out len) && int.TryParse(len, out n) && n > 0)
            {
                r.Body = new byte[n];
                int got = 0;
                while (got < n)
                {
                    int k = s.Read(r.Body, got, n - got);
                    if (k <= 0) break;
                    got += k;
                }
            }
            // Absolute form (through the proxy) or origin form (direct).
            string target = r.Target;
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
            {
                Uri u = new Uri(target);
                r.Host = u.Host;
                r.Path = u.AbsolutePath;
                r.Query = u.Query.TrimStart('?');
            }
            else
            {
                string host;
                r.Headers.TryGetValue("Host", out host);
                r.Host = host ?? string.Empty;
                int q = target.IndexOf('?');
                r.Path = q >= 0 ? target.Substring(0, q) : target;
                r.Query = q >= 0 ? target.Substring(q + 1) : string.Empty;
            }
            ParseArgs(r.Query, r.Args);
            string type;
            if (r.Headers.TryGetValue("Content-Type", out type) && type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                ParseArgs(Encoding.UTF8.GetString(r.Body), r.Args);
            }
            else if (type != null && type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                ParseMultipart(r, type);
            }
            return r;
        }

        private static void ParseArgs(string q, Dictionary<string, string> args)
        {
            if (string.IsNullOrEmpty(q)) return;
            foreach (string kv in q.Split('&'))
            {
                if (kv.Length == 0) continue;
                int i = kv.IndexOf('=');
                string k = WebUtility.UrlDecode(i >= 0 ? kv.Substring(0, i) : kv);
                string v = i >= 0 ? WebUtility.UrlDecode(kv.Substring(i + 1)) : string.Empty;
                args[k] = v;
            }
        }

        private static void ParseMultipart(Request r, string type)
        {
            int bi = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (bi < 0) return;
            string boundary = "--" + type.Substring(bi + 9).Trim('"');
            string text = Encoding.UTF8.GetString(r.Body);
            foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int ni = part.IndexOf("name=\"", StringComparison.Ordinal);
                int hi = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (ni < 0 || hi < 0) continue;
                int ne = part.IndexOf('"', ni + 6);
                string name = part.Substring(ni + 6, ne - ni - 6);
                string value = part.Substring(hi + 4);
                if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
                r.Args[name] = value;
            }
        }

        private static void Write(Stream s, Response res)
        {
            string reason = res.Status == 200 ? "OK" : res.Status == 404 ? "Not Found" : "Error";
            string head = "HTTP/1.1 " + res.Status + " " + reason + "\r\nContent-Type: " + res.ContentType +
                "\r\nContent-Length: " + res.Body.Length + "\r\nConnection: keep-alive\r\n\r\n";
            byte[] hb = Encoding.ASCII.GetBytes(head);
            s.Write(hb, 0, hb.Length);
            s.Write(res.Body, 0, res.Body.Length);
            s.Flush();
        }

        // ------------------------------------------------------------ pages

        /// <summary>
        /// The bind-phone page of the user named by userId + session: getcode makes an SMS code
        /// (printed, not sent), submitcode binds the phone when the code matches. ret 0 = done.
        /// </summary>
        private Response BindPhone(Request r, bool getCode)
        {
            string uid, session, phone, code;
            r.Args.TryGetValue("userId", out uid);
            r.Args.TryGetValue("session", out session);
            r.Args.TryGetValue("phone", out phone);
            r.Args.TryGetValue("code", out code);
            uint id;
            Account a = uint.TryParse(uid, out id) ? server.FindAccount(id) : null;
            JObject o = new JObject();
            o["ret"] = 1;
            if (a == null || string.IsNullOrEmpty(session) || a.SessionToken != session) o["msg"] = "请重新登录";
            else if (string.IsNullOrEmpty(phone) || phone.Length != 11) o["msg"] = "请输入正确的手机号";
            else if (server.Accounts.Values.Any(x => x.Phone == phone && x != a)) o["msg"] = "该手机号已被其他用户绑定";
            else if (getCode)
            {
                string sms = server.Rng.Next(100000, 1000000).ToString();
                server.PhoneCodes[phone] = sms;
                server.Log("   SMS code for " + phone + " is " + sms + " (not sent anywhere)");
                o["ret"] = 0;
                o["msg"] = "验证码已发送";
            }
            else
            {
                string want;
                if (!server.PhoneCodes.TryGetValue(phone, out want) || want != (code ?? string.Empty).Trim()) o["msg"] = "验证码不正确";
                else
                {
                    server.PhoneCodes.Remove(phone);
                    a.Phone = phone;
                    o["ret"] = 0;
                    o["msg"] = "绑定成功";
                }
            }
            return Response.Text(o.ToString(Newtonsoft.Json.Formatting.None), "application/json; charset=utf-8");
        }

        private Response Route(Request r)
        {
            string path = r.Path.TrimEnd('/');
            if (path.EndsWith("/gateway.php"))
            {
                JObject msg = new JObject();
                msg["ip"] = "127.0.0.1";
                msg["port"] = server.TcpPort;
                msg["hostname"] = "127.0.0.1";
                msg["webService"] = WebServiceRoot;
                msg["popupAdUrl"] = "/home/news/popupad";
                msg["gatewayTag"] = "local";
                msg["isShiming"] = 1;
                JObject o = new JObject();
                o["result"] = 1;
                o["msg"] = msg;
                return Response.Text(o.ToString(Newtonsoft.Json.Formatting.None), "application/json; charset=utf-8");
            }
            if (path.EndsWith("/home/news/captcha"))
            {
                string key;
                r.Args.TryGetValue("verifyKey", out key);
                string code = server.Rng.Next(1000, 10000).ToString();
                server.Captchas[key ?? string.Empty] = code;
                server.Log("   captcha for " + key + " is " + code);
                Response img = new Response();
                img.ContentType = "image/png";
                img.Body = Png.Digits(code);
                return img;
            }
            if (path.EndsWith("/home/news/phonecode"))
            {
                string phone, captcha, key, want;
                r.Args.TryGetValue("phoneNo", out phone);
                r.Args.TryGetValue("captcha", out captcha);
                r.Args.TryGetValue("verifyKey", out key);
                if (string.IsNullOrEmpty(phone) || key == null || !server.Captchas.TryGetValue(key, out want) || want != (captcha ?? string.Empty).Trim())
                {
                    return Response.Text("0");
                }
                foreach (Account a in server.Accounts.Values)
                {
                    if (a.Phone == phone) return Response.Text("2");
                }
                string sms = server.Rng.Next(100000, 1000000).ToString();
                server.PhoneCodes[phone] = sms;
                server.Captchas.Remove(key);
                server.Log("   SMS code for " + phone + " is " + sms + " (not sent anywhere)");
                return Response.Text("1");
            }
            if (path.EndsWith("/home/news/popupad"))
            {
                Response img = new Response();
                img.ContentType = "image/png";
                img.Body = Png.Digits(string.Empty);
                return img;
            }
            if (path.EndsWith("/home/news/notice"))
            {
                return Response.Text("<html><body><h3>公告</h3><p>" + WebUtility.HtmlEncode(server.Content.notice ?? string.Empty) + "</p></body></html>", "text/html; charset=utf-8");
            }
            if (path.EndsWith("/home/news/agreement") || r.Host.StartsWith("agreement."))
            {
                return Response.Text("<html><body><h3>用户协议</h3><p>本地测试服务器.</p></body></html>", "text/html; charset=utf-8");
            }
            if (path.EndsWith("/home/news/bindphone"))
            {
                return Response.Text("<html><body><h3>绑定手机</h3><p>请在游戏内绑定.</p></body></html>", "text/html; charset=utf-8");
            }
            if (path.EndsWith("/home/news/activities"))
            {
                JObject o = new JObject();
                o["ret"] = 0;
                o["list"] = server.Content.board != null ? (JArray)server.Content.board.DeepClone() : new JArray();
                return Response.Text(o.ToString(Newtonsoft.Json.Formatting.None), "application/json; charset=utf-8");
            }
            if (path.EndsWith("/home/bindphone/getcode") || path.EndsWith("/home/bindphone/submitcode"))
            {
                return BindPhone(r, path.EndsWith("getcode"));
            }
            if (path.StartsWith("/ab/"))
            {
                // A mini-game's asset bundle: the scenes are the start's own, so any bytes do.
                Response ab = new Response();
                ab.ContentType = "application/octet-stream";
                ab.Body = Encoding.UTF8.GetBytes("UnityFS stand-in bundle " + path.Substring(4));
                return ab;
            }
            if (path.Contains("/home/device/add"))
            {
                // The telemetry host: taken and dropped.
                return Response.Text("ok");
            }
            if (path.Contains("pay") || path.Contains("alipay") || path.Contains("weixin"))
            {
                // The pay page is outside this server: nothing is ever paid.
                return Response.Text("{\"ret\":0,\"msg\":\"unpaid\"}", "application/json; charset=utf-8");
            }
            Response nf = Response.Text("not found");
            nf.Status = 404;
            return nf;
        }
    }

    /// <summary>
    /// A small grey PNG with the digits drawn in a 3x5 font (captcha image).
    /// </summary>
    public static class Png
    {
        private static readonly string[] Font =
        {
            "111101101101111", "010110010010111", "111001111100111", "111001111001111", "101101111001001",
            "111100111001111", "111100111101111", "111001001001001", "111101111101111", "111101111001111",
        };

        public static byte[] Digits(string text)
        {
            const int scale = 4;
            int w = Math.Max(1, text.Length) * 4 * scale + scale, h = 7 * scale;
            byte[] raw = new byte[h * (w + 1)];
            for (int y = 0; y < h; y++)
            {
                raw[y * (w + 1)] = 0;
                for (int x = 0; x < w; x++) raw[y * (w + 1) + 1 + x] = 220;
            }
            for (int i = 0; i < text.Length; i++)
            {
                int d = text[i] - '0';
                if (d < 0 || d > 9) continue;
                for (int py = 0; py < 5; py++)
                    for (int px = 0; px < 3; px++)
                    {
                        if (Font[d][py * 3 + px] != '1') continue;
                        for (int sy = 0; sy < scale; sy++)
                            for (int sx = 0; sx < scale; sx++)
                            {
                                int x = scale + i * 4 * scale + px * scale + sx, y = scale + py * scale + sy;
                                raw[y * (w + 1) + 1 + x] = 30;
                            }
                    }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            BE(ihdr, 0, (uint)w);
            BE(ihdr, 4, (uint)h);
            ihdr[8] = 8; // bit depth
            ihdr[9] = 0; // greyscale
            Chunk(png, "IHDR", ihdr);
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void BE(byte[] b, int o, uint v)
        {
            b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v;
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            BE(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] t = Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = Crc(t, 0xFFFFFFFF);
            crc = Crc(data, crc) ^ 0xFFFFFFFF;
            byte[] c = new byte[4];
            BE(c, 0, crc);
            s.Write(c, 0, 4);
        }

        private static uint Crc(byte[] data, uint crc)
        {
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }
    }
}
