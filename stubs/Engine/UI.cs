// Stand-in for Unity UI, UnityEvent, TextMeshPro, the VideoPlayer and the SceneManagement namespace: nothing is drawn, each keeps what it was given.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) Host.Run(() => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;

        // Its own flag and every CanvasGroup above it.
        public bool IsInteractable()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                // Here every CanvasGroup up to the root counts, even a disabled one. Unity skips
                // disabled groups and stops at one with ignoreParentGroups set.
                if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.interactable) return false;
            }
            return interactable;
        }
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        public void OnPointerClick(EventSystems.PointerEventData eventData)
        {
            if (gameObject.activeInHierarchy && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable { public bool isOn; }
    public class Scrollbar : Selectable { }
    public class Image : Behaviour { public Sprite sprite; public float fillAmount = 1f; }
    public class RawImage : Behaviour { public Texture texture; }
    public class Text : Behaviour { public string text = ""; }
    public class ScrollRect : Behaviour { }
    public class HorizontalLayoutGroup : Behaviour { }

    public class GridLayoutGroup : Behaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Constraint constraint;
        public int constraintCount;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
        public void SetText(string value) => text = value;
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TMP_InputField : UnityEngine.UI.Selectable { public string text = ""; }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
