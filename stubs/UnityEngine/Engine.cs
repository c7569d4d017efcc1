// Stand-in for the Unity engine (no Unity code): the runtime that the player drives —
// object lifecycle, frames, coroutines, destruction, cloning and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<GameObject> deferred = new List<GameObject>();
        static int deferring;
        static float fixedAccum;
        static string pendingScene;
        internal static Scene activeScene = new Scene("", -1);
        static readonly Queue<(SendOrPostCallback, object)> posted = new Queue<(SendOrPostCallback, object)>();

        /// <summary>ビルド順のシーン名 (player が設定)</summary>
        public static string[] BuildScenes = new string[0];
        /// <summary>名前のシーンのオブジェクトを作る (player が設定)</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Application.Quit の後は true</summary>
        public static bool Stopped { get; internal set; }

        static Engine() { Install(); }
        /// <summary>メインスレッドの SynchronizationContext をこのスレッドに置く</summary>
        /// <summary>フレームを回すスレッド。Screen などはここからしか読めない</summary>
        internal static Thread MainThread;
        public static void Install() { MainThread = Thread.CurrentThread; SynchronizationContext.SetSynchronizationContext(new FrameContext()); }

        sealed class FrameContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { lock (posted) posted.Enqueue((d, state)); }
            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>すべてを捨てて最初からやり直す (テスト用)</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); destroys.Clear(); deferred.Clear(); deferring = 0; fixedAccum = 0;
            pendingScene = null; activeScene = new Scene("", -1); Stopped = false;
            lock (posted) posted.Clear();
            Time.Reset(); Input.Reset(); Physics.Reset(); SceneManager.Reset(); Screen.Reset(); Application.targetFrameRate = -1;
            Cursor.visible = true; AudioListener.volume = 1; AudioListener.pause = false;
            Install();
        }

        /// <summary>"A/B" の道のりでオブジェクトを探す (非アクティブも)</summary>
        public static GameObject FindAny(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (var g in LiveObjects().Where(g => g.transform.parent == null && g.name == parts[0]))
            {
                var t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }
        // シーンで有効な部品の一覧 (オブジェクトの出入りがあったときだけ作り直す)
        static List<Component> live = new List<Component>();
        internal static bool dirty = true;
        internal static List<Component> LiveComponents()
        {
            if (!dirty) return live;
            var list = new List<Component>();
            foreach (var g in objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (var c in g.components) if (!c.destroyed) list.Add(c);
            }
            dirty = false;
            return live = list;
        }
        internal static List<GameObject> LiveObjects() { var l = new List<GameObject>(objects.Count); foreach (var g in objects) if (!g.destroyed && !g.asset) l.Add(g); return l; }
        internal static void Register(GameObject g) { objects.Add(g); dirty = true; }

        /// <summary>このオブジェクト以下をプレハブ (シーンにない型紙) にする</summary>
        public static void MakePrefab(GameObject g) { foreach (var x in g.transform.Hierarchy()) x.asset = true; dirty = true; }
        public static bool IsPrefab(GameObject g) => g.asset;

        // ---------- lifecycle ----------
        internal static void ComponentAdded(Component c)
        {
            dirty = true;
            if (!c.gameObject.activeInHierarchy) return;
            if (deferring > 0) { if (!deferred.Contains(c.gameObject)) deferred.Add(c.gameObject); return; }
            Wake(c);
        }
        internal static void Activate(GameObject g)
        {
            dirty = true;
            if (deferring > 0) { if (!deferred.Contains(g)) deferred.Add(g); return; }
            foreach (var x in g.transform.Hierarchy().ToList())
                if (x.activeInHierarchy) foreach (var c in x.components.ToList()) Wake(c);
        }
        static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!(c is MonoBehaviour mb)) { if (!c.engineAwoken) { c.engineAwoken = true; c.EngineAwake(); } return; }
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null, false);
        }
        internal static void Deactivate(GameObject g)
        {
            dirty = true;
            foreach (var x in g.transform.Hierarchy().ToList())
                foreach (var mb in x.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null, false);
                    coroutines.RemoveAll(c => c.owner == mb);
                }
        }
        static void BeginDefer() => deferring++;
        static void EndDefer()
        {
            if (--deferring > 0) return;
            var list = deferred.ToList(); deferred.Clear();
            foreach (var g in list) if (!g.destroyed) Activate(g);
        }

        // ---------- messages ----------
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((t, name), out var m)) return m;
                for (var x = t; x != null && m == null; x = x.BaseType)
                    m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(i => i.Name == name && i.GetParameters().Length <= 2);
                return methods[(t, name)] = m;
            }
        }
        /// <summary>名前でメッセージを呼ぶ。見つかれば true。例外はログに出してフレームは続く。</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            try
            {
                object r;
                if (ps.Length == 0)
                {
                    // 引数のないメッセージは、呼ぶたびの反射を避けるためデリゲートにしておく
                    if (!mb.calls.TryGetValue(name, out var d))
                        mb.calls[name] = d = m.ReturnType == typeof(void) ? Delegate.CreateDelegate(typeof(Action), mb, m, false)
                            : m.ReturnType == typeof(IEnumerator) ? Delegate.CreateDelegate(typeof(Func<IEnumerator>), mb, m, false) : null;
                    if (d is Action a) { a(); r = null; }
                    else if (d is Func<IEnumerator> f) r = f();
                    else r = m.Invoke(mb, null);
                }
                else r = m.Invoke(mb, ps.Length == 1 ? new[] { arg } : (object[])arg);
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            catch (Exception ex) { Debug.LogException(ex); }
            return true;
        }
        /// <summary>オブジェクトのすべての MonoBehaviour に送る</summary>
        internal static void Send(GameObject g, string name, object arg)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && g.activeInHierarchy) Call(mb, name, arg, true);
        }
        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (var c in LiveComponents())
                if (c is MonoBehaviour b && b.enabled && b.awoken && !b.destroyed) list.Add(b);
            return list;
        }
        static void Broadcast(string name, List<MonoBehaviour> running)
        {
            foreach (var mb in running)
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, name, null, false);
        }
        static void RunStarts(List<MonoBehaviour> running)
        {
            foreach (var mb in running)
                if (!mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) { mb.started = true; Call(mb, "Start", null, false); }
        }
        /// <summary>すべてのオブジェクトに送る (OnApplicationQuit など)</summary>
        internal static void SendAll(string name) { foreach (var mb in Running()) Call(mb, name, null, false); }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine, method = routine?.GetType().Name.Split('<', '>').ElementAtOrDefault(1) };
            // When the owner's object is inactive, the routine still runs up to its first yield
            // here and is dropped on the next step, whereas Unity refuses to start it and logs an
            // error.
            if (routine == null) { c.done = true; return c; }
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception ex) { Debug.LogException(ex); more = false; }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            c.waitUntil = -1; c.waitFor = null;
            // Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included, resumes
            // at the next frame's coroutine step after Update, whereas Unity resumes
            // WaitForEndOfFrame later in the same frame.
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.waitUntil = Time.time + w.seconds; break;
                case Coroutine other: c.waitFor = other; break;
                case IEnumerator nested: c.waitFor = StartCoroutine(c.owner, nested); break;
            }
        }
        static void StepCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.waitUntil >= 0 && Time.time < c.waitUntil) continue;
                if (c.waitFor != null && !c.waitFor.done) continue;
                Advance(c);
            }
        }

        // ---------- destruction ----------
        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            dirty = true;
            // A Transform, which is not a GameObject and is left out of the component branch, is
            // only marked destroyed below, whereas Unity refuses to destroy a Transform and logs
            // an error.
            if (obj is GameObject g)
            {
                var all = g.transform.Hierarchy().ToList();
                if (g.activeInHierarchy) Deactivate(g);
                foreach (var x in all)
                    foreach (var mb in x.components.OfType<MonoBehaviour>().ToList()) if (mb.awoken) Call(mb, "OnDestroy", null, false);
                g.transform.parent?.children.Remove(g.transform);
                foreach (var x in all)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) c.destroyed = true;
                    coroutines.RemoveAll(c => c.owner != null && c.owner.gameObject == x);
                    objects.Remove(x);
                }
            }
            else if (obj is Component c && !(obj is Transform))
            {
                // A destroyed component gets OnDisable but never OnDestroy here, whereas Unity
                // calls OnDestroy on a MonoBehaviour that is destroyed by itself.
                if (c is MonoBehaviour mb) { if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null, false); coroutines.RemoveAll(x => x.owner == mb); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void ProcessDestroys()
        {
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            BeginDefer();
            try
            {
                var root = CloneTree(src, map);
                root.name = src.name + "(Clone)";
                foreach (var kv in map) CopyFields(kv.Key, kv.Value, map);
                if (parent != null) root.transform.SetParent(parent, false);
                if (pos.HasValue) { root.transform.position = pos.Value; root.transform.rotation = rot.Value; }
                else if (parent == null) { root.transform.localPosition = src.transform.position; root.transform.localRotation = src.transform.rotation; }
                foreach (var g in map.Values.OfType<GameObject>()) if (g.activeInHierarchy) deferred.Add(g);
                return map[original];
            }
            finally { EndDefer(); }
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = g; map[src.transform] = g.transform;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g; g.components.Add(n); map[c] = n;
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is GameObject) return;
            if (from is Transform ft)
            {
                var tt = (Transform)to;
                tt.localPosition = ft.localPosition; tt.localRotation = ft.localRotation; tt.localScale = ft.localScale;
                if (ft is RectTransform fr && tt is RectTransform tr) { tr.sizeDelta = fr.sizeDelta; tr.anchorMin = fr.anchorMin; tr.anchorMax = fr.anchorMax; tr.pivot = fr.pivot; }
                return;
            }
            bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (!(engine || t.Assembly == typeof(Engine).Assembly || serialized) || f.IsNotSerialized || f.IsInitOnly) continue;
                    // Values other than engine objects, arrays and generic lists, such as
                    // instances of the game's own classes or dictionaries, are shared between the
                    // original and the clone. Unity instead gives the clone its own copy of each
                    // serialized class instance and does not copy dictionaries.
                    f.SetValue(to, Remap(f.GetValue(from), map, engine));
                }
            if (to is Behaviour tb && from is Behaviour fb) tb.enabled = fb.enabled;
        }
        static object Remap(object v, Dictionary<Object, Object> map, bool engine)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Array a when !engine:
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, false), i);
                    return copy;
                case IList l when !engine && v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(Remap(x, map, false));
                    return list;
                default: return v;
            }
        }

        // ---------- scenes ----------
        internal static void RequestScene(string name) => pendingScene = name;
        /// <summary>シーンを今すぐ読み込む (起動時)</summary>
        public static void LoadScene(string name)
        {
            int index = Array.IndexOf(BuildScenes, name);
            if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep && !g.destroyed).ToList()) DestroyNow(g);
            destroys.RemoveAll(d => d.obj.destroyed);
            var previous = activeScene;
            activeScene = new Scene(name, index);
            BeginDefer();
            try { SceneBuilder?.Invoke(name); }
            finally { EndDefer(); }
            SceneManager.RaiseLoaded(activeScene, previous);
        }

        // ---------- frames ----------
        /// <summary>1 フレーム進める</summary>
        public static void Frame()
        {
            if (Stopped) return;
            // Each frame advances a fixed 1/targetFrameRate seconds, or 1/60 when no rate is set,
            // whatever the wall-clock time, whereas Unity's deltaTime is the measured time of the
            // frame.
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.Advance(dt);
            var running = Running();
            RunStarts(running);
            fixedAccum += dt * Time.timeScale;
            while (fixedAccum >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.inFixed = true;
                Broadcast("FixedUpdate", running);
                Physics.Step(Time.fixedDeltaTime);
                Time.inFixed = false;
            }
            Broadcast("Update", running);
            StepCoroutines();
            RunPosted();
            Broadcast("LateUpdate", running);
            Renderer.CheckVisibility(LiveComponents());
            Input.EndFrame();
            ProcessDestroys();
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }
        static void RunPosted()
        {
            while (true)
            {
                (SendOrPostCallback d, object s) item;
                lock (posted) { if (posted.Count == 0) return; item = posted.Dequeue(); }
                try { item.d(item.s); } catch (Exception ex) { Debug.LogException(ex); }
            }
        }
        internal static void Quit()
        {
            if (Stopped) return;
            SendAll("OnApplicationQuit");
            Stopped = true;
        }
    }
}
