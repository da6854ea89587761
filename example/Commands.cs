// The start's commands, one a line: the clicks, keys and drags that Unity would deliver, and what is on screen.
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public partial class Scene
{
    /// <summary>
    /// Parses one command, acts on the scene and returns a line describing the result. Every
    /// command that breaks out of the switch then runs Settle, even when its target was not found.
    /// The wait and show commands, and any unknown word, return early without settling.
    /// </summary>
    public string Do(string line)
    {
        // Splits at the first space only. For example, "click Aktivasyon Kodu ile Giriş" gives the
        // verb click and the whole label, spaces included, as rest; a bare verb leaves rest empty.
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1] : "";
        string answer;
        switch (words[0])
        {
            case "click":
                var b = Find<Button>(rest);
                // The answer is decided before the click, so a button that is not interactable
                // reports that state; the click below is delivered to it either way.
                answer = b == null ? $"no control '{rest}' on screen" : b.IsInteractable() ? "clicked " + rest : rest + " is not interactable";
                b?.OnPointerClick(null);
                break;
            case "type":
                var typed = rest.Split(' ', 2);
                // The first word after type names the field and everything after it is the text,
                // so "type Code" with nothing after it sets the field to empty.
                var field = Find<TMP_InputField>(typed[0]);
                if (field != null) field.text = typed.Length > 1 ? typed[1] : "";
                answer = field == null ? $"no field '{typed[0]}' on screen" : $"typed into {typed[0]}";
                break;
            case "toggle":
                var toggle = Find<Toggle>(rest);
                // Flips the current state rather than setting it, so toggling twice gives back the
                // original value.
                if (toggle != null) toggle.isOn = !toggle.isOn;
                answer = toggle == null ? $"no toggle '{rest}' on screen" : $"{rest} is {(toggle.isOn ? "on" : "off")}";
                break;
            case "dpad":
                // Any word other than left, right or up, including an empty one, is taken as down.
                var direction = rest switch { "left" => new Vector2(-1, 0), "right" => new Vector2(1, 0), "up" => new Vector2(0, 1), _ => new Vector2(0, -1) };
                Press("DPad", direction, new Vector2(0, 0));
                answer = "dpad " + rest;
                break;
            case "remote":
                // The key name is passed through unchanged as the action name, with 1 for pressed
                // and 0 for released; it is not checked against the listed names.
                Press(rest, 1f, 0f);
                answer = "remote " + rest;
                break;
            case "drag":
                // Splits on the literal " to "; the answer is the first piece and the target the
                // last, so without " to " both lookups use the same name.
                var ends = rest.Split(" to ");
                var dragged = Find<DragAnswer>(ends[0]);
                var target = Find<Transform>(ends[^1]);
                if (dragged != null && target != null) Drag(dragged, target);
                answer = dragged == null || target == null ? $"cannot drag '{rest}'" : $"dragged {rest}";
                break;
            case "wait":
                // Parsed with the invariant culture, so "3.1" means 3.1 seconds whatever the
                // machine's locale; a missing or malformed number returns the usage text and runs
                // no frame.
                if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds)) return "wait <seconds>";
                Wait(seconds);
                return $"waited {rest} s";
            case "show":
                return Show();
            default:
                return "commands: click, type, toggle, dpad left|right|up|down, remote Select|Back|Menu|PlayPause|Rewind|FastForward, drag <answer> to <target>, wait <seconds>, show";
        }
        Settle();
        return answer;
    }

    // A remote key: pressed for a frame, then released.
    void Press(string action, object pressed, object released)
    {
        // Feeds the pressed value, runs one frame so the scene can see it, then feeds the released
        // value with the third argument set to true.
        InputAction.Feed(action, pressed);
        Frame();
        InputAction.Feed(action, released, true);
    }

    /// <summary>
    /// Plays a whole drag at once: begin, one move and end share one pointer. The pointer is placed
    /// at the target's x and y, with pointerEnter set to the target object, which
    /// DragAnswer.OnEndDrag compares with the page picture to decide whether the answer is chosen.
    /// </summary>
    static void Drag(DragAnswer answer, Transform target)
    {
        var pointer = new PointerEventData { position = new Vector2(target.position.x, target.position.y), pointerEnter = target.gameObject };
        answer.OnBeginDrag(pointer);
        answer.OnDrag(pointer);
        answer.OnEndDrag(pointer);
    }

    /// <summary>
    /// Returns a T from an on-screen object matched by a slash-separated path. When several match,
    /// the one visited last in depth-first order wins, which favours later siblings and deeper
    /// descendants.
    /// </summary>
    public T Find<T>(string path)
    {
        var parts = path.Split('/');
        return Objects(canvas.transform).Where(g => OnScreen(g.transform) && Matches(g.transform, parts)).Select(g => g.GetComponent<T>()).LastOrDefault(c => c != null);
    }

    static bool Matches(Transform t, string[] parts)
    {
        // The last part must equal the object's name or the text of any TMP_Text on it or below
        // it, so a button can be found by its visible label.
        if (t.name != parts[^1] && !t.gameObject.GetComponentsInChildren<TMP_Text>().Any(x => x.text == parts[^1])) return false;
        int i = parts.Length - 2;
        // The remaining parts are matched right to left against ancestors, nearest first, and
        // ancestors may be skipped. For example, "LessPage/Geri" matches a Geri anywhere under an
        // object named LessPage; i ending below zero means every part was found.
        for (var p = t.parent; p != null && i >= 0; p = p.parent)
        {
            if (p.name == parts[i]) i--;
        }
        return i < 0;
    }

    static IEnumerable<Transform> Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild);
    /// <summary>
    /// Visits each parent before its children; an object that is not activeSelf is left out
    /// together with its whole subtree.
    /// </summary>
    static IEnumerable<GameObject> Objects(Transform t) => Children(t).Where(c => c.gameObject.activeSelf).SelectMany(c => Objects(c).Prepend(c.gameObject));
    // Between the exit and entry points of both kinds of transition (`button` and its IS pair).
    static bool OnScreen(Transform t) => t.position.x > -2169 && t.position.x < Entry;

    /// <summary>
    /// Prints the on-screen objects as an indented tree with their visible state, then the current
    /// sound, whether the video is playing, and the last opened address.
    /// </summary>
    public string Show()
    {
        var text = new StringBuilder();
        foreach (var g in Objects(canvas.transform).Where(g => OnScreen(g.transform)))
        {
            int depth = 0;
            for (var p = g.transform.parent; p != null; p = p.parent) depth++;
            // An object with one ancestor has depth 1 and no indent; each further level adds two
            // spaces.
            text.Append(new string(' ', depth * 2 - 2) + g.name);
            if (g.GetComponent<TMP_Text>() is TMP_Text label) text.Append($" \"{label.text}\"");
            if (g.GetComponent<Text>() is Text uiText) text.Append($" \"{uiText.text}\"");
            if (g.GetComponent<TMP_InputField>() is TMP_InputField input) text.Append($" [{input.text}]");
            if (g.GetComponent<Toggle>() is Toggle toggle) text.Append(toggle.isOn ? " [x]" : " [ ]");
            if (g.GetComponent<Image>()?.sprite is Sprite sprite) text.Append($" <{sprite.name}>");
            // Fill is printed only for a partly filled image, for example "fill 0.50" at half.
            if (g.GetComponent<Image>() is Image image && image.fillAmount < 1) text.Append($" fill {image.fillAmount:F2}");
            if (g.GetComponent<RawImage>()?.texture is Texture texture) text.Append($" <{texture.name}>");
            if (g.GetComponent<Button>() is Button button && !button.IsInteractable()) text.Append(" (not interactable)");
            // The test uses local x, while the printed value is world x rounded to a whole number.
            if (g.transform.localPosition.x != 0) text.Append($" x={g.transform.position.x:F0}");
            text.AppendLine();
        }
        var sound = VolumeOnOff.instance.audioSource;
        text.AppendLine($"sound: {sound.clip?.name ?? "none"}{(sound.isPlaying ? " (playing)" : "")}");
        text.AppendLine($"video: {(VideoController.Instance.videoPlayer.isPlaying ? "playing" : "paused")}");
        return text.Append($"opened: {Application.openedURL ?? "nothing"}").ToString();
    }

    // Frames until nothing is posted, requested or moving.
    public void Settle()
    {
        Frame();
        Frame();
        // Two frames always run first. Frames then continue while Host reports it is not idle,
        // capped at 15 seconds of Time.time, and one last frame runs after that.
        var until = Time.time + 15;
        while (!Host.Idle && Time.time < until) Frame();
        Frame();
    }

    public void Wait(float seconds)
    {
        // Runs frames until Time.time has advanced by the given seconds; zero or negative seconds
        // run no frame.
        var until = Time.time + seconds;
        while (Time.time < until) Frame();
    }

    static void Frame()
    {
        // Each frame is followed by a 5 ms real-time pause of the calling thread.
        Host.Frame();
        Thread.Sleep(5);
    }
}
