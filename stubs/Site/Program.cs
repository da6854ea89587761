// Stand-in for the course site (components/*.php and uploaded_files/), over SQLite.
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;
using Microsoft.Data.Sqlite;

public static class Site
{
    public static HttpListener Start(int port, string folder)
    {
        var db = new SqliteConnection("Data Source=:memory:");
        db.Open();
        using (var c = db.CreateCommand()) { c.CommandText = File.ReadAllText(Path.Combine(folder, "site.sql")); c.ExecuteNonQuery(); }
        var l = new HttpListener();
        l.Prefixes.Add($"http://127.0.0.1:{port}/");
        l.Start();
        new Thread(() =>
        {
            while (l.IsListening)
            {
                HttpListenerContext x; try { x = l.GetContext(); } catch { break; }
                try { lock (db) Handle(x, db, folder); } catch (Exception e) { try { x.Response.StatusCode = 500; Send(x.Response, e.Message); } catch { } }
                try { x.Response.Close(); } catch { }
            }
            db.Dispose();
        }) { IsBackground = true }.Start();
        return l;
    }

    static void Handle(HttpListenerContext x, SqliteConnection db, string folder)
    {
        var q = x.Request; var r = x.Response; var path = q.Url.AbsolutePath;
        if (q.HttpMethod == "GET" && path.StartsWith("/uploaded_files/"))
        {
            var root = Path.GetFullPath(Path.Combine(folder, "uploaded_files"));
            var f = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path[16..])));
            if (f.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(f)) { var b = File.ReadAllBytes(f); r.ContentLength64 = b.Length; r.OutputStream.Write(b); }
            else r.StatusCode = 404;
            return;
        }
        if (q.HttpMethod != "POST") { r.StatusCode = 404; return; }
        var form = HttpUtility.ParseQueryString(new StreamReader(q.InputStream, Encoding.UTF8).ReadToEnd());
        switch (path)
        {
            case "/components/script.php":
                using (var c = db.CreateCommand())
                {
                    c.CommandText = $"SELECT {form["columns"]} FROM {form["table"]} WHERE {form["condition"]}";
                    using var rd = c.ExecuteReader();
                    var rows = new List<Dictionary<string, string>>();
                    while (rd.Read())
                        rows.Add(Enumerable.Range(0, rd.FieldCount).ToDictionary(rd.GetName, i => rd.IsDBNull(i) ? null : rd.GetString(i)));
                    Send(r, JsonSerializer.Serialize(rows), "application/json");
                }
                break;
            case "/components/completeCourse.php":
                using (var c = db.CreateCommand())
                {
                    c.CommandText = "INSERT INTO completed(user_id, lesson_id) VALUES($u, $l)";
                    c.Parameters.AddWithValue("$u", form["user_id"] ?? "");
                    c.Parameters.AddWithValue("$l", form["lesson_id"] ?? "");
                    c.ExecuteNonQuery();
                }
                Send(r, "ok");
                break;
            case "/components/loginscript.php":
                // Every login request gets this same refusal whatever the form holds, whereas the
                // site's real login would accept a valid code.
                Send(r, "{\"error\":\"Aktivasyon kodu geçersiz!\"}", "application/json");
                break;
            default: r.StatusCode = 404; break;
        }
    }

    static void Send(HttpListenerResponse r, string s, string type = "text/plain")
    {
        var b = Encoding.UTF8.GetBytes(s);
        r.ContentType = type + "; charset=utf-8"; r.ContentLength64 = b.Length; r.OutputStream.Write(b);
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        var folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "sample");
        Start(port, folder);
        Console.WriteLine($"http://127.0.0.1:{port}/");
        Thread.Sleep(Timeout.Infinite);
    }
}
