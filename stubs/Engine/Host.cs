// Stand-in for Unity's player loop: the host calls Frame() once a frame.
namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<DG.Tweening.Tweener> tweens = new List<DG.Tweening.Tweener>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static int requests;
        static readonly Queue<Action> posted = new Queue<Action>();
        static readonly LoopContext context = new LoopContext();

        // Nothing posted, no web request under way, no tween running.
        public static bool Idle
        {
            get { lock (posted) return posted.Count == 0 && requests == 0 && tweens.Count == 0; }
        }

        public static void Post(Action action)
        {
            lock (posted) posted.Enqueue(action);
        }

        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e.InnerException ?? e); }
        }

        // Posted continuations, Start and Update, coroutines, tweens, then the destroys that are due.
        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            int count;
            lock (posted) count = posted.Count;
            for (int i = 0; i < count; i++)
            {
                Action action;
                lock (posted) action = posted.Dequeue();
                Run(action);
            }
            behaviours.RemoveAll(b => b.destroyed);
            foreach (var b in behaviours.ToArray())
            {
                if (b.live && !b.started) { b.started = true; b.Send("Start"); }
            }
            foreach (var b in behaviours.ToArray())
            {
                if (b.live && b.started) b.Send("Update");
            }
            coroutines.RemoveAll(c => c.stopped || c.owner.destroyed);
            foreach (var c in coroutines.ToArray())
            {
                if (!c.stopped && c.Ready && !c.Step()) coroutines.Remove(c);
            }
            tweens.RemoveAll(t => !t.Step());
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToArray())
            {
                destroys.Remove(d);
                Object.DestroyNow(d.obj);
            }
        }

        // Unloads the scene at once, as loading a new one does.
        public static void Reset()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            // Flags each behaviour and its GameObject as destroyed without sending OnDisable or
            // OnDestroy, which Unity calls on active behaviours when it unloads a scene.
            foreach (var b in behaviours)
            {
                b.destroyed = b.gameObject.destroyed = true;
            }
            behaviours.Clear();
            coroutines.Clear();
            tweens.Clear();
            destroys.Clear();
            InputSystem.InputAction.enabledActions.Clear();
            lock (posted) posted.Clear();
        }

        class LoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Host.Post(() => d(state));
        }
    }
}
