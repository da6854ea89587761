// Stand-ins for the packages the scripts use: Input System, EventSystems, DOTween, Firebase, Visual Scripting.
namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();
        public readonly string name;
        public event Action<CallbackContext> performed, canceled;

        public InputAction(string name) => this.name = name;

        public void Enable()
        {
            if (!enabledActions.Contains(this)) enabledActions.Add(this);
        }

        public void Disable() => enabledActions.Remove(this);

        // The host feeds a control's value to every enabled action of that name, as a device would.
        public static void Feed(string actionName, object value, bool released = false)
        {
            foreach (var action in enabledActions.Where(a => a.name == actionName).ToArray())
            {
                var context = new CallbackContext { value = value, performed = !released };
                Host.Run(() => (released ? action.canceled : action.performed)?.Invoke(context));
            }
        }

        public struct CallbackContext
        {
            internal object value;
            public bool performed { get; internal set; }
            public bool canceled => !performed;
            public T ReadValue<T>() where T : struct => (T)value;
        }
    }

    public static class InputSystem
    {
        public static readonly List<InputDevice> devices = new List<InputDevice>();
    }

    public class InputDevice
    {
        public string layout;
        public InputDeviceDescription description;
    }

    public struct InputDeviceDescription
    {
        public string product;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public GameObject pointerEnter;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace DG.Tweening
{
    using UnityEngine;

    public delegate void TweenCallback();

    // Moves along x over the duration on the frame loop.
    public class Tweener
    {
        readonly Transform target;
        readonly bool local;
        readonly float from, to, start = Time.time, duration;
        TweenCallback onComplete;

        internal Tweener(Transform target, bool local, float to, float duration)
        {
            this.target = target;
            this.local = local;
            from = local ? target.localPosition.x : target.position.x;
            this.to = to;
            this.duration = duration;
            Host.tweens.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        // False once finished.
        internal bool Step()
        {
            if (target.destroyed) return false;
            // Progress is linear here, while DOTween's default ease is OutQuad.
            float k = duration > 0 ? Math.Min(1f, (Time.time - start) / duration) : 1f;
            var p = local ? target.localPosition : target.position;
            p.x = from + (to - from) * k;
            if (local) target.localPosition = p; else target.position = p;
            if (k < 1f) return true;
            if (onComplete != null) Host.Run(() => onComplete());
            return false;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) => new Tweener(target, false, endValue, duration);
        /// <summary>
        /// snapping is ignored here, while DOTween rounds the tweened value to whole numbers when
        /// it is true.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => new Tweener(target, true, endValue, duration);
    }
}

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        /// <summary>
        /// This stub always reports Available at once, while the Firebase SDK checks the device and
        /// can report a missing dependency.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation) => task.ContinueWith(t => UnityEngine.Host.Post(() => continuation(t)), TaskContinuationOptions.ExecuteSynchronously);
    }
}

namespace Unity.VisualScripting
{
    public static class ComponentHolderProtocol
    {
        public static T AddComponent<T>(this UnityEngine.Component component) where T : UnityEngine.Component, new() => component.gameObject.AddComponent<T>();
    }
}
