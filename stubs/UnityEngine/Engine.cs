// Stand-in for the Unity engine's player loop (the host program, not rebuilt). The player example
// registers the scenes and prefabs that Unity would load from its asset files, then runs frames:
// answers from the SDKs, Starts, Updates, coroutines, invokes, destroys and scene loads, in that
// order. Message methods are found by name whatever their access; an exception thrown by a script
// is logged to standard error, as Unity logs it, and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loadingPrefab;
        static int building;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static List<(Object target, double due)> destroys = new List<(Object, double)>();
        static List<Action> answers = new List<Action>();
        static string sceneToLoad;

        /// <summary>Scaled game time since the start.</summary>
        public static double time { get; private set; }

        /// <summary>How many exceptions the scripts have thrown.</summary>
        public static int errors { get; internal set; }

        public static IReadOnlyList<GameObject> Roots
        {
            get { return roots; }
        }

        /// <summary>Forgets every object, timer and registration, as a fresh start of the app.</summary>
        public static void Reset()
        {
            roots.Clear();
            scenes.Clear();
            prefabs.Clear();
            loaded.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            answers.Clear();
            sceneToLoad = null;
            time = 0;
            errors = 0;
            Time.timeScale = 1f;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = build;
        }

        /// <summary>Queues an SDK's answer for the start of the next frame.</summary>
        public static void Post(Action answer)
        {
            answers.Add(answer);
        }

        public static void RunFrame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            List<Action> now = answers;
            answers = new List<Action>();
            foreach (Action answer in now)
            {
                Guard(answer);
            }
            List<MonoBehaviour> unstarted;
            while ((unstarted = Behaviours().FindAll(b => !b.started)).Count > 0)
            {
                foreach (MonoBehaviour b in unstarted)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Running(b))
                {
                    // Only Start and Update run each frame, unlike Unity, which also calls
                    // FixedUpdate and LateUpdate.
                    Call(b, "Update");
                }
            }
            foreach (var c in coroutines.ToList())
            {
                // Each coroutine steps once per frame and what it yields is ignored. A yielded
                // WaitForSeconds therefore waits a single frame, unlike Unity, which honours the
                // wait.
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy || !Guard(() => c.routine.MoveNext()))
                {
                    coroutines.Remove(c);
                }
            }
            foreach (var i in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null)
                {
                    Call(i.owner, i.method);
                }
            }
            foreach (var d in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(d);
                Remove(d.target);
            }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject root in roots.ToList())
                {
                    Remove(root);
                }
                Build(scenes[name]);
                foreach (GameObject root in roots.ToList())
                {
                    Wake(root);
                }
            }
        }

        /// <summary>Disables and removes every object, as when the app quits.</summary>
        public static void Quit()
        {
            // Removal sends only OnDisable here; Unity would also send OnApplicationQuit.
            foreach (GameObject root in roots.ToList())
            {
                Remove(root);
            }
        }

        internal static void LoadScene(string name)
        {
            sceneToLoad = name;
        }

        internal static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                if (prefabs.TryGetValue(path, out Func<GameObject> build))
                {
                    loadingPrefab = true;
                    GameObject prefab = build();
                    loadingPrefab = false;
                    prefab.prefabPath = path;
                    asset = prefab;
                }
                else if (typeof(T) != typeof(Object) && typeof(T) != typeof(GameObject))
                {
                    // Art that is not registered is a blank placeholder named after its path.
                    asset = (Object)Activator.CreateInstance(typeof(T));
                    asset.name = path;
                }
                loaded[path] = asset;
            }
            return asset as T ?? (asset as GameObject)?.GetComponent<T>();
        }

        internal static GameObject Copy(GameObject prefab, Transform parent)
        {
            GameObject copy = Build(prefabs[prefab.prefabPath]);
            copy.name = prefab.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (IsLive(copy) && copy.activeInHierarchy)
            {
                Wake(copy);
            }
            return copy;
        }

        static T Build<T>(Func<T> build)
        {
            building++;
            try
            {
                return build();
            }
            finally
            {
                building--;
            }
        }

        static void Build(Action build)
        {
            Build(() => { build(); return 0; });
        }

        internal static bool IsLive(GameObject go)
        {
            for (Transform t = go.transform; !t.gameObject.destroyed; t = t.parent)
            {
                if (t.parent == null)
                {
                    return roots.Contains(t.gameObject);
                }
            }
            return false;
        }

        /// <summary>The object and its descendants, depth first in sibling order.</summary>
        internal static IEnumerable<GameObject> Walk(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeSelf)
            {
                yield break;
            }
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                foreach (GameObject found in Walk(child.gameObject, activeOnly))
                {
                    yield return found;
                }
            }
        }

        /// <summary>Every active object of the loaded scenes.</summary>
        internal static List<GameObject> Live()
        {
            return roots.ToList().SelectMany(root => Walk(root, true)).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.onEnabled).ToList();
        }

        static bool Running(MonoBehaviour b)
        {
            return b != null && b.onEnabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Awakes and enables what has become active in a loaded scene, and disables what has
        /// stopped being so.
        /// </summary>
        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            bool active = IsLive(go) && go.activeInHierarchy;
            if (building > 0 || wasActive == active)
            {
                return;
            }
            if (active)
            {
                Wake(go);
            }
            else
            {
                foreach (GameObject child in Walk(go, false))
                {
                    foreach (Component c in child.components.ToList())
                    {
                        Disable(c);
                    }
                }
            }
        }

        static void Wake(GameObject go)
        {
            foreach (GameObject child in Walk(go, true))
            {
                for (int i = 0; i < child.components.Count; i++)
                {
                    Sync(child.components[i]);
                }
            }
        }

        /// <summary>
        /// Awake when a component is first in an active object of a loaded scene, then OnEnable or
        /// OnDisable as its enabled flag and its object's activity change.
        /// </summary>
        internal static void Sync(Component c)
        {
            if (building > 0 || c.destroyed || !IsLive(c.gameObject) || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.onEnabled && c.gameObject.activeInHierarchy)
            {
                b.onEnabled = true;
                Call(b, "OnEnable");
            }
            else
            {
                Disable(c);
            }
        }

        static void Disable(Component c)
        {
            if (c is Behaviour b && b.onEnabled && (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy || !IsLive(b.gameObject)))
            {
                b.onEnabled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            destroys.Add((obj, time + t));
        }

        /// <summary>A destroyed object is disabled and leaves the hierarchy.</summary>
        static void Remove(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            if (obj is Component c)
            {
                c.destroyed = true;
                // Only OnDisable is sent, unlike Unity, which also calls OnDestroy on a destroyed
                // script.
                Disable(c);
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = (GameObject)obj;
            go.destroyed = true;
            List<GameObject> all = Walk(go, false).ToList();
            foreach (Component component in all.SelectMany(child => child.components))
            {
                Disable(component);
                component.destroyed = true;
            }
            all.ForEach(child => child.destroyed = true);
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            roots.Remove(go);
        }

        internal static void StartCoroutine(MonoBehaviour owner, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started because the game object '" + owner.name + "' is inactive!");
                return;
            }
            IEnumerator routine = Call(owner, methodName) as IEnumerator;
            if (routine != null && Guard(routine.MoveNext))
            {
                coroutines.Add((owner, routine));
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add((owner, methodName, time + delay));
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls a script's message method by name, with value when it takes an argument.
        /// </summary>
        internal static object Call(Component target, string name, object value = null)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            object result = null;
            if (method != null)
            {
                Guard(() => result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value }));
            }
            return result;
        }

        static bool Guard(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return false;
            }
        }

        static void Guard(Action step)
        {
            Guard(() => { step(); return true; });
        }
    }
}
