// Stand-in for the Unity engine (UnityEngine): the object registry and the frame loop. Not Unity API: the host
// (the example and the tests) steps frames, registers scenes and resources, and resets the world through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Step runs one frame in Unity's order: a pending scene load, Start for scripts not yet
    /// started, one FixedUpdate pass, Update, coroutine resumption, LateUpdate, then the queued
    /// destroys. The scripts are gathered again for each pass from the registered objects, and each
    /// message is found by name through reflection and cached per type and name. Unlike Unity,
    /// FixedUpdate runs once per Step whenever timeScale is above zero, rather than as often as the
    /// elapsed time calls for. An exception thrown by a script or a coroutine escapes Step and ends
    /// the frame, where Unity logs it and goes on.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        // Scripts added while a scene is being built wait for their Awake until the build is over.
        static readonly List<MonoBehaviour> awaitingAwake = new List<MonoBehaviour>();
        static int building;
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static string pendingScene;
        internal static string activeScene = "";

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void RegisterResource(string path, Object asset) => resources[path] = asset;

        // Makes the object and its children an asset: out of the scene, no messages, kept across loads.
        public static void MakePrefab(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                MakePrefab(child.gameObject);
        }

        // Scripts added during build get Awake and OnEnable only after it returns, as when a scene file loads.
        static void Build(Action build)
        {
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            if (building > 0)
                return;
            MonoBehaviour[] waiting = awaitingAwake.ToArray();
            awaitingAwake.Clear();
            foreach (MonoBehaviour mb in waiting)
            {
                if (!mb.destroyed && !mb.awoken && !mb.gameObject.asset && mb.gameObject.activeInHierarchy)
                    Awaken(mb);
            }
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 0.0001f; t += deltaTime)
                Step(deltaTime);
        }

        /// <summary>
        /// Time.deltaTime is the given step times timeScale with no cap, unlike Unity, which limits
        /// it to Time.maximumDeltaTime.
        /// </summary>
        public static void Step(float deltaTime = 0.02f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.unscaledTime += deltaTime;
            Time.time += Time.deltaTime;

            if (pendingScene != null)
                LoadScene();

            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // Fixed steps do not accumulate: a 0.1 s step still gives a single FixedUpdate, where
            // Unity would run five at its default 0.02 s fixed step.
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Time.deltaTime = deltaTime * Time.timeScale;
            }
            CallAll("Update");
            foreach (Coroutine co in routines.ToArray())
            {
                if (!co.done && co.lastFrame < Time.frameCount && Ready(co))
                    Advance(co);
            }
            routines.RemoveAll(co => co.done);
            CallAll("LateUpdate");

            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue)
                    DestroyNow(o);
            }
        }

        // Forgets the world: every object, kept ones too, is destroyed; prefabs, scenes, resources and input are forgotten.
        public static void Reset()
        {
            // A teardown may make new objects (a fade's new tween runner), so it goes on until none is left.
            while (objects.Exists(go => go.transform.parent == null))
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null)
                        DestroyNow(go);
                }
            }
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            awaitingAwake.Clear();
            scenes.Clear();
            resources.Clear();
            pendingScene = null;
            activeScene = "";
            Time.timeScale = 1f;
            Input.Clear();
            Application.Clear();
        }

        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
                throw new InvalidOperationException("Scene '" + name + "' was not registered by the host.");
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                    DestroyNow(go);
            }
            activeScene = name;
            Build(build);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Added(MonoBehaviour mb)
        {
            if (building > 0)
                awaitingAwake.Add(mb);
            else if (!mb.gameObject.asset && mb.gameObject.activeInHierarchy)
                Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                Call(mb, "OnEnable");
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.awoken && !mb.gameObject.asset && mb.gameObject.activeInHierarchy)
                Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        // Called for an object whose activeInHierarchy changed; its active children change with it.
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.asset)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                    continue;
                if (nowActive)
                {
                    if (building > 0)
                        continue;
                    if (!mb.awoken)
                        Awaken(mb);
                    else if (mb.enabled)
                        Call(mb, "OnEnable");
                }
                else
                {
                    if (mb.awoken && mb.enabled)
                        Call(mb, "OnDisable");
                    StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    ActivationChanged(child.gameObject, nowActive);
            }
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !destroyQueue.Contains(o))
                destroyQueue.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                        Dispose(mb, active);
                    c.destroyed = true;
                }
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                go.transform.SetParent(null, false);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                    Dispose(mb, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void Dispose(MonoBehaviour mb, bool active)
        {
            if (mb.awoken && active && mb.enabled)
                Call(mb, "OnDisable");
            if (mb.awoken)
                Call(mb, "OnDestroy");
            StopCoroutines(mb);
        }

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var created = new List<MonoBehaviour>();
            GameObject copy = CopyTree(source, map);
            foreach (Object o in map.Values)
            {
                if (o is Component c && !(c is Transform))
                    RemapFields(c, map);
                if (o is MonoBehaviour mb)
                    created.Add(mb);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null)
                copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            foreach (MonoBehaviour mb in created)
                Added(mb);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var clone = (Component)c.CloneShallow();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb)
                {
                    mb.awoken = false;
                    mb.started = false;
                }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // References into the copied hierarchy point at the copies; lists and arrays are copied; events are not.
        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Delegate)
                        f.SetValue(c, null);
                    else if (value is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                                copy.SetValue(m, i);
                        }
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list)
                            copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                    else if (value is IDictionary dict)
                    {
                        f.SetValue(c, Activator.CreateInstance(value.GetType(), dict));
                    }
                }
            }
        }

        internal static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (go is T g)
                    found.Add(g);
                foreach (Component c in go.components)
                {
                    if (c is T t)
                        found.Add(t);
                }
            }
            return found.ToArray();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in routines)
            {
                if (co.owner == owner)
                    co.done = true;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case WaitForSeconds _:
                    return Time.time >= co.resumeAt;
                case CustomYieldInstruction wait:
                    return !wait.keepWaiting;
                case Coroutine inner:
                    return inner.done;
                default:
                    return true;
            }
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch
            {
                co.done = true;
                // A failing coroutine is marked done and its exception leaves Step or
                // StartCoroutine, whereas Unity logs it and only stops that coroutine.
                throw;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            object current = co.routine.Current;
            if (current is IEnumerator nested)
                current = StartCoroutine(co.owner, nested);
            if (current is WaitForSeconds wait)
                co.resumeAt = Time.time + wait.seconds;
            co.waitingFor = current;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            var live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && mb.awoken)
                        live.Add(mb);
                }
            }
            return live;
        }

        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started && Running(mb))
                    Call(mb, message);
            }
        }

        // Finds the message on the most derived class that declares it, whatever its visibility.
        internal static void Call(MonoBehaviour mb, string message, object value = null)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length <= 1)
                        {
                            method = m;
                            break;
                        }
                    }
                }
                methods[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                // The script's own exception is rethrown with its stack, so the rest of the frame
                // is skipped; Unity would log it and call the next script.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
