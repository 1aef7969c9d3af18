// Stand-in for the Unity player loop: object registry, lifecycle messages, coroutines, Invoke, destroy and cloning.
// Not part of Unity's API: the host and the tests drive the game through Engine.Step/Run/Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int assetDepth, deferDepth;
        static readonly List<GameObject> deferred = new List<GameObject>();
        static double fixedAccumulator;

        class InvokeCall { public MonoBehaviour target; public string method; public double due; public float repeat; }

        public static bool AssetMode => assetDepth > 0;

        sealed class Scope : IDisposable
        {
            readonly Action end; public Scope(Action end) { this.end = end; }
            public void Dispose() => end();
        }

        /// <summary>Objects made inside this scope are prefabs/assets: not in the scene and never awake.</summary>
        public static IDisposable AssetScope() { assetDepth++; return new Scope(() => assetDepth--); }

        /// <summary>Objects made inside this scope wake (Awake, OnEnable) together when it ends, as a loaded scene does.</summary>
        public static IDisposable LoadScope()
        {
            deferDepth++;
            return new Scope(() =>
            {
                if (--deferDepth > 0) return;
                var list = deferred.ToList(); deferred.Clear();
                foreach (var go in list) if (!go.destroyed && go.activeInHierarchy) WakeObject(go);
            });
        }

        // ---------- frame loop ----------
        public static void Step()
        {
            Time.BeginFrame();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (Time.timeScale > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Dispatch("FixedUpdate");
                Time.inFixedStep = false;
                ResumeCoroutines(typeof(WaitForFixedUpdate));
            }
            RunStarts();
            Dispatch("Update");
            RunInvokes();
            ResumeCoroutines(null);
            Dispatch("LateUpdate");
            // OnGUI is dispatched once per frame here, after LateUpdate, while Unity calls OnGUI
            // one or more times per frame, once for each GUI event such as layout and repaint.
            Dispatch("OnGUI");
            ResumeCoroutines(typeof(WaitForEndOfFrame));
            ProcessDestroys();
            SceneManagement.SceneManager.EndOfFrame();
            Input.EndFrame();
            Time.EndFrame();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Step(); }
        public static void Run(float seconds) => Frames((int)Math.Round(seconds / FrameTime));

        /// <summary>Destroys every object and clears time, input and schedules (for tests and restarts).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); pendingStart.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); deferred.Clear();
            fixedAccumulator = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); SceneManagement.SceneManager.Reset();
        }

        // ---------- registry ----------
        internal static void Register(GameObject go)
        {
            if (go.isAsset) return;
            objects.Add(go);
            if (deferDepth > 0) deferred.Add(go);
        }
        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed).ToList();
        internal static IEnumerable<GameObject> Roots() => LiveObjects().Where(g => g.transform.parent == null);
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToList()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }
        static bool Live(GameObject go) => go != null && !go.isAsset && !go.destroyed && (deferDepth == 0 || !deferred.Contains(go));

        // ---------- lifecycle ----------
        internal static IEnumerable<Type> RequiredComponents(Type type)
            => type.GetCustomAttributes<RequireComponent>(true).SelectMany(a => new[] { a.m_Type0, a.m_Type1, a.m_Type2 }).Where(t => t != null);

        internal static void ComponentAdded(Component c)
        {
            if (Live(c.gameObject) && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void WakeObject(GameObject go)
        {
            foreach (var c in go.components.ToList()) if (!c.destroyed && !go.destroyed && go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if ((!(c is Behaviour b) || b.enabled) && !c.enableCalled) { c.enableCalled = true; Call(c, "OnEnable"); }
            if (!c.started && !pendingStart.Contains(c)) pendingStart.Add(c);
        }

        static void Sleep(Component c)
        {
            if (c.enableCalled) { c.enableCalled = false; Call(c, "OnDisable"); }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!Live(b.gameObject) || !b.gameObject.activeInHierarchy || !b.awoken) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        internal static List<GameObject> ActiveSnapshot(GameObject go)
            => Subtree(go).Where(g => g.activeInHierarchy).ToList();
        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Subtree(child.gameObject)) yield return g;
        }

        internal static void ActiveChanged(GameObject go, List<GameObject> before)
        {
            if (!Live(go)) return;
            foreach (var g in Subtree(go).ToList())
            {
                bool was = before.Contains(g), now = g.activeInHierarchy;
                if (was == now) continue;
                if (now) WakeObject(g);
                else
                {
                    foreach (var c in g.components.ToList()) Sleep(c);
                    coroutines.RemoveAll(co => co.owner.gameObject == g);
                }
            }
        }

        static void RunStarts()
        {
            while (true)
            {
                var ready = pendingStart.Where(c => c.destroyed || (c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled))).ToList();
                if (ready.Count == 0) return;
                foreach (var c in ready)
                {
                    pendingStart.Remove(c);
                    if (c.destroyed || c.started) continue;
                    c.started = true;
                    var r = Call(c, "Start");
                    if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
                }
            }
        }

        static void Dispatch(string message)
        {
            foreach (var go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToList())
                {
                    if (c.destroyed || !c.started) continue;
                    if (c is Behaviour b && !b.enabled) continue;
                    if (go.destroyed || !go.activeInHierarchy) break;
                    Call(c, message);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int maxParams)
        {
            var key = (type, name, maxParams);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= maxParams && !x.IsGenericMethodDefinition)
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methodCache[key] = m;
        }

        static object Call(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name, 0);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Invoke(m, c, null);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                if (ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        /// <summary>When true (tests), an exception in a game script stops the frame instead of being logged, as Unity does.</summary>
        public static bool ThrowExceptions;

        internal static bool SendMessage(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.components.ToList())
            {
                if (c.destroyed) continue;
                var m = FindMethod(c.GetType(), name, 1);
                if (m == null) continue;
                any = true;
                var ps = m.GetParameters();
                var r = Invoke(m, c, ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            return any;
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var co in coroutines.Where(c => c.owner == owner && match(c)).ToList()) { co.done = true; coroutines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e); Finish(co);
                    if (ThrowExceptions) throw;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds ws) co.due = Time.timeAsDouble + ws.seconds;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static void ResumeCoroutines(Type phase)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                var w = co.wait;
                bool ready;
                if (phase != null) ready = w != null && w.GetType() == phase;
                else if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = Time.timeAsDouble >= co.due - 1e-5;
                else if (w is Coroutine other) ready = other.done;
                else if (w is AsyncOperation op) ready = op.isDone;
                else ready = Time.frameCount > co.yieldFrame;
                if (!ready) continue;
                co.wait = null;
                Advance(co);
            }
        }

        // ---------- Invoke ----------
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            if (FindMethod(target.GetType(), method, 0) == null) { Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called."); return; }
            invokes.Add(new InvokeCall { target = target, method = method, due = Time.timeAsDouble + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method) => invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour target, string method) => invokes.Any(i => i.target == (object)target && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var call in invokes.Where(i => Time.timeAsDouble >= i.due - 1e-5).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(call)) continue;
                if (call.target.destroyed) { invokes.Remove(call); continue; }
                if (call.repeat > 0) call.due += call.repeat; else invokes.Remove(call);
                Call(call.target, call.method);
            }
        }

        // ---------- destroy ----------
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!destroyQueue.Any(p => ReferenceEquals(p.Key, obj) && p.Value <= Time.timeAsDouble + delay))
                destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + delay));
        }

        static void ProcessDestroys()
        {
            var due = destroyQueue.Where(p => Time.timeAsDouble >= p.Value - 1e-5).ToList();
            foreach (var p in due) { destroyQueue.Remove(p); if (!p.Key.destroyed) DestroyNow(p.Key); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.parentTransform?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component.");
            else if (obj is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.gameObject.activeInHierarchy) Sleep(c);
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            pendingStart.Remove(c);
            if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
        }

        /// <summary>Scene change: every root object not marked DontDestroyOnLoad goes.</summary>
        internal static void UnloadScene()
        {
            foreach (var go in Roots().Where(g => !g.dontDestroyOnLoad).ToList()) DestroyNow(go);
            destroyQueue.RemoveAll(p => p.Key.destroyed);
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Transform parent, bool worldStays, Tuple<Vector3, Quaternion> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            GameObject rootClone;
            // Clones wake only when this scope ends. If Clone is called inside another LoadScope,
            // they get Awake and OnEnable only when that outer scope ends. Unity's Instantiate
            // calls Awake on an active clone before it returns.
            using (LoadScope())
            {
                rootClone = CloneTree(sourceGo, map);
                foreach (var pair in map) if (pair.Key is Component src) CopyFields(src, (Component)pair.Value, map);
                rootClone.name = sourceGo.name + "(Clone)";
                if (parent != null) rootClone.transform.SetParent(parent, worldStays);
                if (place != null) { rootClone.transform.position = place.Item1; rootClone.transform.rotation = place.Item2; }
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly fields of reference type pass this check and get copied. Unity does
                    // not serialize readonly fields, so its clone keeps the value set by the
                    // constructor or field initializer.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly && f.FieldType.IsValueType) continue;
                    bool engineType = t.Assembly == engineAssembly;
                    if (engineType || f.IsPublic || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField")) list.Add(f);
                }
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).SetEnabledRaw(sb.enabled);
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    // A multidimensional array is shallow-cloned here. Unity does not serialize
                    // such arrays, so a Unity clone keeps the field's initializer value instead.
                    if (a.Rank != 1) return a.Clone();
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                    return arr;
            }
            var type = v.GetType();
            // Every struct is copied whole, whether or not it is marked [Serializable]. Unity
            // serializes struct fields only for [Serializable] structs, so in a Unity clone an
            // unmarked struct field keeps its default value.
            if (type.IsValueType || depth > 8) return v;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) list.Add(CloneValue(item, map, depth + 1));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                foreach (var f in SerializedFields(type)) f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            // Any other object, such as a Dictionary or a class without [Serializable], is shared
            // by reference between the original and the clone. Unity does not serialize such
            // fields, so its clone gets a fresh value from the field initializer.
            return v;
        }
    }
}
