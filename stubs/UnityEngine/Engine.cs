// Host controls of the engine stand-in (not Unity API; called only by example/ and tests/): registers
// scenes and prefabs, runs frames, clicks the mouse or a GUI label, and resets everything. It also
// holds the engine's own work: the frame loop, messages, copying and destroying objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every object, pending Invoke, coroutine, queued destruction and scene load is kept in a
    /// static list that Step walks once per frame. The order is Start for new behaviours,
    /// FixedUpdate, Update, due invokes, coroutines, LateUpdate, OnGUI, end-of-frame coroutines,
    /// then queued destroys and scene loads. Build and Copy raise the building counter while they
    /// create objects. New objects stay dormant until that counter falls back to zero, and only
    /// then do they get Awake and OnEnable. Messages go through Call, which finds a method by name
    /// by reflection and caches the lookup per type.
    /// </summary>
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static int building;
        internal static bool buildingAsset;
        internal static List<string> sceneNames = new List<string>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
        internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static bool mouseDown, mouseClicked;
        internal static string guiClicked, guiClick;

        /// <summary>Everything the game logged, in order.</summary>
        public static List<string> log = new List<string>();

        /// <summary>Called with the name of each scene once it is loaded.</summary>
        public static Action<string> sceneLoaded;

        /// <summary>Registers a scene; the build index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name))
                sceneNames.Add(name);
            scenes[name] = build;
        }

        /// <summary>Builds a prefab under a Resources path. It is an asset: its scripts do not run until copied.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            building++;
            buildingAsset = true;
            try
            {
                prefabs[path] = build();
            }
            finally
            {
                building--;
                buildingAsset = false;
            }
        }

        internal static Object LoadPrefab(string path)
        {
            Object o;
            return prefabs.TryGetValue(path, out o) ? o : null;
        }

        internal static string SceneName(object nameOrIndex)
        {
            if (nameOrIndex is int)
            {
                int i = (int)nameOrIndex;
                return i >= 0 && i < sceneNames.Count ? sceneNames[i] : null;
            }
            return nameOrIndex != null && scenes.ContainsKey((string)nameOrIndex) ? (string)nameOrIndex : null;
        }

        /// <summary>Loads a scene now: unless additive, every object not kept is destroyed first.</summary>
        public static void LoadScene(string name, bool additive = false)
        {
            if (!additive)
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.asset && go.transform.parent == null && !go.transform.root.gameObject.kept)
                        DestroyNow(go);
                Application.loadedLevelName = name;
            }
            Build(scenes[name]);
            if (sceneLoaded != null)
                sceneLoaded(name);
        }

        /// <summary>Builds objects as a scene holds them, then wakes them as Unity does after loading.</summary>
        public static void Build(Action build)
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
            if (building == 0)
                WakeAll();
        }

        static void WakeAll()
        {
            List<GameObject> made = objects.FindAll(g => g.dormant && !g.asset);
            foreach (GameObject go in made)
                go.dormant = false;
            foreach (GameObject go in made)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        Awaken(c);
        }

        /// <summary>Runs one frame of dt real seconds.</summary>
        public static void Step(float dt)
        {
            Time.unscaledDeltaTime = dt;
            // Unlike Unity, deltaTime has no cap such as Time.maximumDeltaTime, so a long dt
            // passes into Time.time whole.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += dt;
            Time.frameCount++;
            mouseDown = mouseClicked;
            mouseClicked = false;
            guiClick = guiClicked;
            guiClicked = null;
            RunStarts();
            // Here FixedUpdate runs exactly once per frame whenever scaled time advances. Unity
            // runs it on its fixed timestep, zero or more times per frame: a 0.05 s step gives one
            // call here but two or three in Unity at the default 0.02 s timestep.
            if (Time.deltaTime > 0)
                Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (Time.time < i.due || !invokes.Contains(i))
                    continue;
                if (i.repeat >= 0)
                    i.due += Math.Max(i.repeat, 1e-4f);
                else
                    invokes.Remove(i);
                if (i.owner)
                    Call(i.owner, i.method, null, false);
            }
            RunCoroutines(false);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            RunCoroutines(true);
            EndFrame();
            mouseDown = false;
            guiClick = null;
        }

        /// <summary>Runs frames of dt seconds until the given real seconds have passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt)
                Step(dt);
        }

        /// <summary>The mouse button goes down in the next frame.</summary>
        public static void ClickMouse()
        {
            mouseClicked = true;
        }

        /// <summary>GUILayout.Button with that label returns true in the next frame's OnGUI.</summary>
        public static void ClickGUI(string label)
        {
            guiClicked = label;
        }

        /// <summary>Destroys every object and forgets time, prefs, scenes and prefabs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingLoads.Clear();
            asyncLoads.Clear();
            scenes.Clear();
            sceneNames.Clear();
            prefabs.Clear();
            log.Clear();
            sceneLoaded = null;
            building = 0;
            buildingAsset = false;
            Time.timeScale = 1;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = "";
            Input.ResetAll();
            SDKManager.instance = null;
            MasterAudio.playedSounds.Clear();
            MasterAudio.controller = new PlaylistController();
            NotificationCenter.defaultCenter = new NotificationCenter();
            Screen.width = 1280;
            mouseClicked = mouseDown = false;
            guiClicked = guiClick = null;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in Live())
                {
                    if (b.started || !b.isEnabled || !b.awoken || b.destroyed || !b.gameObject.activeInHierarchy)
                        continue;
                    b.started = true;
                    any = true;
                    object r = Call(b, "Start", null, false);
                    if (r is IEnumerator)
                        b.StartCoroutine((IEnumerator)r);
                }
                if (!any)
                    return;
            }
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.asset && !go.dormant && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour && !c.destroyed)
                            list.Add((MonoBehaviour)c);
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, message, null, false);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                    c.done = true;
                if (c.Ready(endOfFrame))
                    c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void EndFrame()
        {
            foreach (Object d in destroyQueue.ToArray())
            {
                destroyQueue.Remove(d);
                DestroyNow(d);
            }
            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                op.progress = 0.9f;
                if (op.allowSceneActivation)
                {
                    asyncLoads.Remove(op);
                    LoadScene(op.scene);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            while (pendingLoads.Count > 0)
            {
                KeyValuePair<string, bool> load = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                LoadScene(load.Key, load.Value);
            }
        }

        internal static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                Subtree(child.gameObject, list);
        }

        internal static void Awaken(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.destroyed)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null, false);
            }
            if (b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
                Call(b, "OnEnable", null, false);
        }

        internal static void Disable(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.destroyed)
                return;
            foreach (Coroutine co in coroutines)
                if (co.owner == b)
                    co.done = true;
            if (b.awoken && b.isEnabled)
                Call(b, "OnDisable", null, false);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c.gameObject.activeInHierarchy && !c.gameObject.dormant)
                    Disable(c);
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
                    Call(c, "OnDestroy", null, false);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            List<GameObject> subtree = new List<GameObject>();
            Subtree(go, subtree);
            foreach (GameObject g in subtree)
                if (!g.dormant && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        Disable(c);
            foreach (GameObject g in subtree)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed)
                        Call(c, "OnDestroy", null, false);
                    c.destroyed = true;
                }
                g.destroyed = true;
                objects.Remove(g);
            }
            if (go.transform.parentTransform != null)
                go.transform.parentTransform.children.Remove(go.transform);
        }

        internal static List<T> FindAll<T>(bool includeInactive) where T : Object
        {
            List<T> list = new List<T>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || (!includeInactive && (go.asset || go.dormant || !go.activeInHierarchy)))
                    continue;
                if (go is T)
                    list.Add((T)(Object)go);
                foreach (Component c in go.components)
                    if (c is T && !c.destroyed)
                        list.Add((T)(Object)c);
            }
            return list;
        }

        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            string key = type.FullName + "." + name + withArgument;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
                methods[key] = found = SearchMethod(type, name, withArgument);
            return found;
        }

        static MethodInfo SearchMethod(Type type, string name, bool withArgument)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.GetParameters().Length > 1 || m.ContainsGenericParameters)
                        continue;
                    if (!withArgument || m.GetParameters().Length == 1)
                        return m;
                }
            }
            return withArgument ? SearchMethod(type, name, false) : null;
        }

        /// <summary>Calls a method by name whatever its access; the argument is passed when it takes one.</summary>
        internal static object Call(Object target, string name, object argument, bool withArgument = true)
        {
            MethodInfo m = FindMethod(target.GetType(), name, withArgument && argument != null);
            if (m == null)
                return null;
            object[] args = m.GetParameters().Length == 1 ? new object[] { argument } : null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception ends only this call; it is logged and the frame goes on.
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
                return null;
            }
        }

        /// <summary>As Unity's serializer does, a script's serialized strings, arrays, lists and plain
        /// serializable objects are never null: empty ones are made.</summary>
        internal static void FillSerialized(object target, int depth)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.GetValue(target) != null || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))))
                        continue;
                    if (ft == typeof(string))
                        f.SetValue(target, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(target, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft) && !typeof(Object).IsAssignableFrom(ft) && depth < 7)
                    {
                        object value = Activator.CreateInstance(ft, true);
                        FillSerialized(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
            }
        }

        /// <summary>Copies a whole hierarchy; references inside it point at the copies, others stay.</summary>
        internal static Object Copy(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            // Copy never reads parent, so the clone stays at the root. Unity's Instantiate with a
            // parent makes the clone a child of that parent.
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject copy;
            try
            {
                copy = CopyObject(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map);
            }
            finally
            {
                building--;
            }
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (building == 0)
                WakeAll();
            return map[original];
        }

        static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.self = source.self;
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                if (c is Behaviour)
                    ((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CopyObject(child.gameObject, map);
                cc.transform.parentTransform = ct;
                ct.children.Add(cc.transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.Name == "isEnabled")
                        continue;
                    // Fields of UnityEngine.Events types are skipped, so the copy keeps whatever
                    // its own constructor gave them. Unity's Instantiate copies a serialized
                    // UnityEvent along with its persistent listeners.
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.Namespace == "UnityEngine.Events")
                        continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
                return value;
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                Array a = (Array)value;
                if (a.Rank != 1)
                    return a.Clone();
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                    n.Add(CopyValue(item, map));
                return n;
            }
            if (value.GetType().IsValueType)
                return value;
            if (value.GetType().IsSerializable)
            {
                object n = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, n, map);
                return n;
            }
            // A non-serializable class value, such as a Dictionary, is shared by reference between
            // the source and the copy. Unity does not serialize such a field, so its clone keeps
            // the field's initial value instead.
            return value;
        }
    }
}
