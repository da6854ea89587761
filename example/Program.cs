// The start: the course-site stand-in with the sample site (unless --site names another), the scene, then commands from standard input.
var site = args.Length > 1 && args[0] == "--site" ? args[1] : null;
if (site == null)
{
    Site.Start(8080, Path.Combine(AppContext.BaseDirectory, "sample"));
    site = "http://127.0.0.1:8080/";
}
var scene = Scene.Build(site);
scene.Settle();
Console.WriteLine(scene.Show());
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(scene.Do(line));
}
