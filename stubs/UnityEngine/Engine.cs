// Stand-in for the engine's player loop, driven by the host (the example or a test):
// Engine.Step runs one frame (Start, FixedUpdate with the body moves, Update, coroutines, Invoke,
// end-of-frame, destroys, scene load). Also Time and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        internal static bool creatingAsset;
        internal static string activeScene = "";

        class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        /// <summary>Registers the builder that LoadScene(name) runs; scenes themselves are not written.</summary>
        public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

        /// <summary>Clears the whole scene, timers and the stand-ins' kept state (not PlayerPrefs) for a fresh start.</summary>
        public static void Reset()
        {
            // Marked destroyed, so that caches of the old objects read as null.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            sceneBuilders.Clear();
            pendingScene = null;
            activeScene = "";
            Time.Reset();
            Resources.prefabs.Clear();
            Input.touches = new Touch[0];
            Screen.Reset();
            Application.Reset();
            UnityEngine.Analytics.Analytics.Reset();
            UnityEngine.Advertisements.Advertisement.Reset();
            Social.Reset();
            AndroidJavaObject.Reset();
            iTween.Reset();
            iCloudManager.Reset();
            IOSDialog.Reset();
            iOS_PostToServices.Reset();
            Debug.logs.Clear();
            Debug.errors.Clear();
        }

        /// <summary>Runs frames of dt seconds for the given real time.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        public static void Step(float dt = 0.02f)
        {
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                object result = Call(mb, "Start", null, false);
                if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
            }

            // Unlike Unity, which runs FixedUpdate at a fixed interval (zero, one or several times
            // per frame), this stub runs it once per frame whenever deltaTime is above zero and
            // overwrites fixedDeltaTime with that frame's deltaTime.
            if (Time.deltaTime > 0)
            {
                Time.fixedDeltaTime = Time.deltaTime;
                CallAll("FixedUpdate");
                // Bodies only move by their velocity here, with no gravity, drag or collisions,
                // unlike Unity's physics.
                foreach (GameObject go in objects.ToArray())
                    foreach (Rigidbody body in go.GetComponents<Rigidbody>())
                        if (!body.isKinematic && go.activeInHierarchy) go.transform.position += body.velocity * Time.fixedDeltaTime;
                ResumeCoroutines(typeof(WaitForFixedUpdate));
            }

            // LateUpdate is never called in this stub, unlike Unity, which calls it after Update
            // each frame.
            CallAll("Update");
            ResumeCoroutines(null);
            RunInvokes();
            ResumeCoroutines(typeof(WaitForEndOfFrame));
            ProcessDestroys();

            if (pendingScene != null) LoadPendingScene();
        }

        internal static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

        internal static void Register(GameObject go)
        {
            if (creatingAsset) go.isAsset = true;
            else objects.Add(go);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
            return all;
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message, null, false);
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            // The most derived declaration wins; the argument count picks the overload.
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo fallback = null;
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethod) continue;
                    int count = m.GetParameters().Length;
                    if (count == argCount) { found = m; break; }
                    if (count == 0) fallback = m;
                }
                if (found == null) found = fallback;
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a method by name; an exception in it is logged and the frame goes on.</summary>
        internal static object Call(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, hasValue ? 1 : 0);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static int Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return 0;
            int received = 0;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || FindMethod(mb.GetType(), name, hasValue ? 1 : 0) == null) continue;
                received++;
                Call(mb, name, value, hasValue);
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
            return received;
        }

        // ---- lifecycle ----

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            // Only Awake is sent when a behaviour is added or becomes active; OnEnable and
            // OnDisable are never called here, unlike Unity.
            if (mb != null && c.gameObject.activeInHierarchy && !c.gameObject.isAsset) Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake", null, false);
        }

        internal static void ActivationChanged(GameObject go)
        {
            if (go.isAsset) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (mb.gameObject.activeInHierarchy) Awake(mb);
                else StopCoroutines(mb);
            }
        }

        internal static GameObject RootOf(Object original)
        {
            return original as GameObject ?? ((Component)original).gameObject;
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = RootOf(original);
            GameObject copy = Clone(source, null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>()) Awake(mb);
            if (original is GameObject) return copy;
            return copy.GetComponents<Component>()[source.components.IndexOf((Component)original)];
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.active = source.active;
            Transform t = copy.transform;
            t.SetParent(parent, false);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // Components are copied shallowly, so reference fields such as lists or arrays are
                // shared between the original and the copy, unlike Unity's Instantiate, which
                // copies serialized fields deeply.
                Component clone = (Component)c.CloneShallow();
                clone.owner = copy;
                if (clone is MonoBehaviour) ((MonoBehaviour)clone).awoken = ((MonoBehaviour)clone).started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform) Clone(child.gameObject, t);
            return copy;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
            {
                if (pending.Value > Time.time + 1e-4f) continue;
                pendingDestroys.Remove(pending);
                DestroyNow(pending.Key);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            go.transform.SetParent(null, false);
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb);
                CancelInvoke(mb, null);
                if (mb.awoken) Call(mb, "OnDestroy", null, false);
            }
            c.destroyed = true;
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            // Delayed destroys are dropped here even for objects kept across the load, which Unity
            // would still destroy when their delay ends.
            pendingDestroys.Clear();
            activeScene = name;
            Debug.Log("Scene loaded: " + name);
            Action builder;
            // A name with no registered builder loads as an empty scene here, unlike Unity, which
            // reports an error for a scene not in the build.
            if (sceneBuilders.TryGetValue(name, out builder)) builder();
        }

        internal static void LoadScene(string name) { pendingScene = name; }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
        }

        /// <summary>Resumes the coroutines waiting on the given kind (null: a frame, seconds or a custom yield).</summary>
        static void ResumeCoroutines(Type kind)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) { coroutines.Remove(co); continue; }
                object w = co.waitingOn;
                bool ready;
                if (kind != null) ready = w != null && w.GetType() == kind && (kind == typeof(WaitForEndOfFrame) || Time.frameCount > co.waitFrame);
                else if (Time.frameCount == co.waitFrame) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.resumeAt - 1e-4f;
                else if (w is CustomYieldInstruction) ready = !((CustomYieldInstruction)w).keepWaiting;
                else ready = w == null;
                if (ready) Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                co.done = true;
                return;
            }
            object w = co.routine.Current;
            co.waitingOn = w;
            co.waitFrame = Time.frameCount;
            if (w is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)w).seconds;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (!invokes.Contains(call) || Time.time < call.at - 1e-4f) continue;
                if (call.repeat >= 0) call.at += Math.Max(call.repeat, Time.deltaTime);
                else invokes.Remove(call);
                Call(call.owner, call.method, null, false);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float unscaledDeltaTime;
        public static float unscaledTime;
        public static int frameCount;

        internal static void Reset()
        {
            deltaTime = time = unscaledDeltaTime = unscaledTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as the engine does.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
