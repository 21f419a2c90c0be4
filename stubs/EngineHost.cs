// Stand-in for the Unity engine: the host side that the engine itself would be. It builds scenes
// from registered builders, steps frames (Awake, Start, Update, coroutines, scene loads), feeds
// input and delivers the collision and trigger messages that the physics would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int resumeFrame;
            public float resumeTime;
            public bool stopped;
        }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;
        internal static string activeScene;
        internal static string pendingScene;

        public const float FrameSeconds = 1f / 60f;

        public static bool QuitCalled { get; internal set; }
        public static event Action<string> SceneLoaded;
        public static IEnumerable<GameObject> SceneObjects => objects.FindAll(go => go.inScene);
        public static IReadOnlyDictionary<string, object> SavedValues => PlayerPrefs.values;

        public static void RegisterScene(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Marks an object as a prefab: it and its children stay out of the scene.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void LoadScene(string sceneName)
        {
            DropScene();
            activeScene = sceneName;
            building = true;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) AwakeComponents(go);
            SceneLoaded?.Invoke(sceneName);
        }

        /// <summary>
        /// A frame here sends only Start and Update and advances coroutines. Unity also sends
        /// FixedUpdate and LateUpdate each frame, which no script receives in this host.
        /// </summary>
        public static void Step(float seconds)
        {
            Input.downThisFrame.UnionWith(Input.wentDown);
            Input.wentDown.Clear();
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) behaviours.Add(mb);
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && Runs(mb)) Send(mb, "Update");

            foreach (Routine r in routines.ToArray())
                if (!r.stopped && frame >= r.resumeFrame && Time.time >= r.resumeTime - 1e-4f) Advance(r);
            routines.RemoveAll(r => r.stopped);

            Input.downThisFrame.Clear();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !QuitCalled; i++) Step(FrameSeconds);
        }

        public static void SetButton(string buttonName, bool down)
        {
            if (down && Input.held.Add(buttonName)) Input.wentDown.Add(buttonName);
            if (!down) Input.held.Remove(buttonName);
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        /// <summary>
        /// Only OnCollisionEnter2D is sent, with no check of isTrigger, layers or rigidbodies.
        /// Unity sends collision messages only between non-trigger colliders with a Rigidbody2D
        /// involved, and it also sends Stay and Exit messages.
        /// </summary>
        public static void Collide(GameObject a, GameObject b)
        {
            if (!CanTouch(a) || !CanTouch(b)) return;
            SendAll(a, "OnCollisionEnter2D", new Collision2D(b));
            SendAll(b, "OnCollisionEnter2D", new Collision2D(a));
        }

        public static void TriggerEnter(GameObject a, GameObject b) => Trigger(a, b, "OnTriggerEnter2D");
        public static void TriggerExit(GameObject a, GameObject b) => Trigger(a, b, "OnTriggerExit2D");

        /// <summary>
        /// Both sides get the message even when neither collider is a trigger, whatever their
        /// layers or rigidbodies. Unity sends trigger messages only where at least one collider is
        /// a trigger.
        /// </summary>
        static void Trigger(GameObject a, GameObject b, string message)
        {
            if (!CanTouch(a) || !CanTouch(b)) return;
            SendAll(a, message, b.GetComponent<Collider2D>());
            SendAll(b, message, a.GetComponent<Collider2D>());
        }

        static bool CanTouch(GameObject go)
        {
            Collider2D collider = go.GetComponent<Collider2D>();
            return go.inScene && go.activeInHierarchy && collider != null && collider.enabled;
        }

        public static void Reset()
        {
            DropScene();
            activeScene = null;
            builders.Clear();
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            Input.wentDown.Clear();
            Input.axes.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            AudioListener.volume = 1;
            QuitCalled = false;
            SceneLoaded = null;
            // The generator is seeded with a fixed 1 here, so runs repeat exactly. Unity seeds its
            // generator differently on each start.
            Random.source = new System.Random(1);
        }

        static void DropScene()
        {
            foreach (GameObject go in objects) go.live = false;
            objects.Clear();
            routines.Clear();
            pendingScene = null;
        }

        internal static void Register(GameObject go)
        {
            go.live = true;
            objects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            // Unity's serializer leaves public lists empty, never null.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(c) == null)
                    field.SetValue(c, Activator.CreateInstance(field.FieldType));
            }
            go.components.Add(c);
            if (c is MonoBehaviour mb && !building && go.inScene && go.activeInHierarchy) Awake(mb);
            return c;
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.inScene || !go.activeInHierarchy) return;
            AwakeComponents(go);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) AwakeTree(child.gameObject);
        }

        static void AwakeComponents(GameObject go)
        {
            if (!go.inScene) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        static bool Runs(MonoBehaviour mb) => mb.awoken && mb.enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;

        /// <summary>
        /// Copies a hierarchy: each component is a new instance with the original's field values,
        /// lists copied, and references into the copied hierarchy pointing at the copies.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            List<Component> originals = new List<Component>();
            GameObject copy = CopyObject(original, null, copies, originals);
            foreach (Component source in originals)
            {
                object target = copies[source];
                for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if (!field.IsInitOnly) field.SetValue(target, CopiedValue(field.GetValue(source), copies));
                }
            }
            return copy;
        }

        static GameObject CopyObject(GameObject original, Transform parent, Dictionary<object, object> copies, List<Component> originals)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.layer = original.layer;
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                copies[c] = made;
                originals.Add(c);
            }
            foreach (Transform child in original.transform.children)
                CopyObject(child.gameObject, copy.transform, copies, originals);
            return copy;
        }

        static object CopiedValue(object value, Dictionary<object, object> copies)
        {
            if (value == null) return null;
            if (copies.TryGetValue(value, out object copy)) return copy;
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copiedList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copiedList.Add(CopiedValue(item, copies));
                return copiedList;
            }
            return value;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            Advance(r);
            if (!r.stopped) routines.Add(r);
        }

        static void Advance(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext())
                {
                    r.stopped = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                r.stopped = true;
                return;
            }
            r.resumeFrame = frame + 1;
            r.resumeTime = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Routine r in routines)
                if (!r.owner.gameObject.activeInHierarchy) r.stopped = true;
        }

        static void SendAll(GameObject go, string message, object argument)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, message, argument);
        }

        /// <summary>
        /// Calls the most derived method of that name, public or private, as Unity does; an
        /// exception is printed and the frame goes on.
        /// </summary>
        static void Send(MonoBehaviour mb, string message, params object[] arguments)
        {
            Type type = mb.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
