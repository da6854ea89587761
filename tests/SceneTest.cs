using System.Net;
using System.Net.Sockets;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene as the start does, against the course-site stand-in with the sample site.
public abstract class SceneTest
{
    /// <summary>
    /// One site and port serve the whole run. Tests therefore run one at a time, since they share
    /// it, the prefs and the singletons.
    /// </summary>
    protected static readonly string site = StartSite();
    protected readonly Scene scene = Scene.Build(site);

    protected SceneTest() => scene.Settle();

    static string StartSite()
    {
        // Port 0 lets the system pick a free port, which the site then binds.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Site.Start(port, Path.Combine(AppContext.BaseDirectory, "sample"));
        // A fresh prefs file per run, so no code saved earlier is read back.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        return $"http://127.0.0.1:{port}/";
    }

    // What a successful login does; the site's own login always refuses.
    protected void SignIn(string userID)
    {
        UserDataManager.Instance.SetUserID(userID);
        scene.loginSelection.SetActive(false);
        scene.welcome.SetActive(true);
        _ = UserDataManager.Instance.LoadCompletedInfo();
        scene.Settle();
    }

    // Clicks through screens, each click waiting out its slide and the buttons' pause.
    protected void Walk(params string[] clicks)
    {
        foreach (var click in clicks)
        {
            Assert.Equal("clicked " + click, scene.Do("click " + click));
            scene.Wait(1.1f);
        }
    }

    protected void Do(params string[] lines)
    {
        foreach (var line in lines) scene.Do(line);
    }

    protected T Await<T>(Task<T> task)
    {
        // Result blocks, so the frame loop must run first for the request to finish.
        scene.Settle();
        return task.Result;
    }

    protected static void Complete(string userID, string lessonID)
    {
        var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["user_id"] = userID, ["lesson_id"] = lessonID });
        new HttpClient().PostAsync(site + "components/completeCourse.php", form).Result.EnsureSuccessStatusCode();
    }
}
