/*
 * Plain stand-in of the Unity engine for this project: the runtime that the host drives. It keeps
 * every live object in creation order, builds scenes through the builders the host registers,
 * runs fixed 60 Hz frames (physics, Start, Update, coroutines, LateUpdate, then destroys and scene
 * loads at the end of the frame) and logs every exception a callback throws, as Unity does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int suspended;
        static string pendingScene;
        static GameObject prefabHolder;

        /// <summary>Where the log goes; the host points it at standard output.</summary>
        public static TextWriter Output = Console.Out;
        public static string DataFolder = Path.Combine(Path.GetTempPath(), "game-data");
        public static string ActiveScene = "";
        public static bool QuitRequested;
        public static int Frame;

        /// <summary>Clears every object, scene, key and setting, as a fresh start of the program.</summary>
        public static void Reset(string dataFolder, int seed)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            components.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            scenes.Clear();
            Physics.Reset();
            AudioSource.oneShotsPlayed.Clear();
            suspended = 0;
            pendingScene = null;
            prefabHolder = null;
            ActiveScene = "";
            QuitRequested = false;
            Frame = 0;
            DataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            Time.time = 0f;
            Random.InitState(seed);
            Input.Reset();
            PlayerPrefs.Reload();
            I2.Loc.LocalizationManager.Restart();
            Screen.Reset();
            SceneManagement.SceneManager.ClearHandlers();
        }

        /// <summary>An inactive holder that survives scene loads: prefab templates live under it.</summary>
        public static Transform PrefabHolder
        {
            get
            {
                if (prefabHolder == null)
                {
                    prefabHolder = new GameObject("Prefabs");
                    prefabHolder.SetActive(false);
                    prefabHolder.keepOnLoad = true;
                }
                return prefabHolder.transform;
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static bool HasScene(string name)
        {
            return scenes.ContainsKey(name);
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        /// <summary>Builds a scene at once, then wakes it in creation order.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            ActiveScene = name;
            suspended++;
            try
            {
                scenes[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            suspended--;
            foreach (Component c in components.ToArray())
            {
                Refresh(c);
            }
            SceneManagement.SceneManager.RaiseLoaded(name);
        }

        public static IEnumerable<GameObject> Objects
        {
            get { return objects.ToArray(); }
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            Frame++;
            // Game time moves in fixed steps of exactly 1/60 s from zero, so frame 90 is at 1.5 s
            // whatever the wall clock does; Unity's Time.time follows the real length of each
            // frame.
            Time.time = Frame / 60f;
            Input.BeginFrame();
            Physics.Step();
            Component[] snapshot = components.ToArray();
            foreach (Component c in snapshot)
            {
                if (c.enabledState && !c.started && !c.destroyed)
                {
                    c.started = true;
                    object result = Call(c, "Start");
                    if (result is IEnumerator routine && c is MonoBehaviour mb)
                    {
                        StartCoroutine(mb, routine);
                    }
                }
            }
            foreach (Component c in snapshot)
            {
                if (c.enabledState && c.started && !c.destroyed)
                {
                    Call(c, "Update");
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.Ready())
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Component c in snapshot)
            {
                if (c.enabledState && c.started && !c.destroyed)
                {
                    Call(c, "LateUpdate");
                }
            }
            FlushDestroyQueue();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                // What the new scene's Awake calls destroy is gone before its first Update.
                FlushDestroyQueue();
            }
        }

        static void FlushDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
            {
                if (entry.Value <= Time.time + 0.0001f)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        /// <summary>As Unity on quitting: OnApplicationQuit everywhere, then the preferences are written.</summary>
        public static void Shutdown()
        {
            // Only OnApplicationQuit is sent on shutdown here; Unity follows it with OnDisable and
            // OnDestroy on every live object, so cleanup placed in those two methods does not run
            // at quit in this stub.
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    Call(c, "OnApplicationQuit");
                }
            }
            PlayerPrefs.Save();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static Component Attach(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            components.Add(c);
            return c;
        }

        internal static IEnumerable<Component> LiveComponents(Type type)
        {
            foreach (Component c in components.ToArray())
            {
                if (type.IsInstanceOfType(c) && !c.destroyed && c.owner.activeInHierarchy)
                {
                    yield return c;
                }
            }
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Refresh(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        /// <summary>Calls Awake, OnEnable or OnDisable as the component's state has changed.</summary>
        internal static void Refresh(Component c)
        {
            if (suspended > 0 || c.destroyed)
            {
                return;
            }
            if (c.owner.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            bool active = c.owner.activeInHierarchy && !c.destroyed;
            bool enable = active && c.awoken && c.IsEnabled;
            if (enable && !c.enabledState)
            {
                c.enabledState = true;
                Call(c, "OnEnable");
            }
            else if (!enable && c.enabledState)
            {
                c.enabledState = false;
                Call(c, "OnDisable");
            }
            if (!active)
            {
                StopCoroutines(c);
            }
        }

        /// <summary>Calls a message method found by name on the class or its bases; logs what it throws.</summary>
        internal static object Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + method + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == method && m.GetParameters().Length == args.Length)
                        {
                            info = m;
                            break;
                        }
                    }
                }
                methods[key] = info;
            }
            if (info == null)
            {
                return null;
            }
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void SendMessage(Component c, string method)
        {
            if (!c.destroyed)
            {
                Call(c, method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner)
                {
                    co.stopped = true;
                }
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stopped || co.owner.destroyed)
                {
                    co.done = true;
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.Wait(top.Current);
                return;
            }
        }

        internal static void QueueDestroy(Object obj, float at)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.enabledState)
                        {
                            c.enabledState = false;
                            Call(c, "OnDisable");
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        RemoveComponent(c);
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c.enabledState)
                {
                    c.enabledState = false;
                    Call(c, "OnDisable");
                }
                RemoveComponent(c);
                c.owner.components.Remove(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        static void RemoveComponent(Component c)
        {
            StopCoroutines(c);
            if (c.awoken)
            {
                Call(c, "OnDestroy");
            }
            c.destroyed = true;
            components.Remove(c);
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, tree);
            }
        }

        /// <summary>
        /// Instantiate: clones a GameObject with its children and components. Serialized fields are
        /// copied; references into the cloned hierarchy, listeners' targets included, point to the clones,
        /// others are shared.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original is ScriptableObject)
            {
                // A cloned ScriptableObject gets its fields copied but no Awake or OnEnable call,
                // unlike Unity, which sends both to the new instance.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            suspended++;
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, pair.Value, map);
                }
            }
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation.Value;
            }
            suspended--;
            Refresh(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool rect = source.transform is RectTransform;
            GameObject clone = rect ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            clone.tag = source.tag;
            clone.layer = source.layer;
            if (!source.activeSelf)
            {
                clone.SetActive(false);
            }
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    map[c] = Attach(clone, c.GetType());
                }
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            if (from is Transform ft)
            {
                Transform tt = (Transform)to;
                tt.localPosition = ft.localPosition;
                tt.eulerAngles = ft.eulerAngles;
                tt.localScale = ft.localScale;
            }
            if (from is Behaviour fb)
            {
                ((Behaviour)to).SetEnabledQuietly(fb.IsEnabled);
            }
            for (Type t = from.GetType(); t != null && t != typeof(Transform) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (!own && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    if (TryCopy(f.GetValue(from), map, out object value))
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            // A delegate found inside a list, an array or a serializable object is carried to the
            // clone, rebound to the cloned target when that target was part of the copied
            // hierarchy; Unity serializes no delegates, so there Instantiate does not copy
            // listeners added from code.
            if (value is Delegate call && call.Target is Object target && map.TryGetValue(target, out Object mappedTarget))
            {
                copy = Delegate.CreateDelegate(call.GetType(), mappedTarget, call.Method);
                return true;
            }
            // A null field of a serializable class type stays null in the clone, whereas Unity's
            // serializer does not keep such a field null and gives the clone a fresh instance.
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
            {
                return true;
            }
            if (value is Object o)
            {
                copy = map.TryGetValue(o, out Object mapped) ? mapped : o;
                return true;
            }
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    TryCopy(array.GetValue(i), map, out object item);
                    result.SetValue(item, i);
                }
                copy = result;
                return true;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    TryCopy(item, map, out object itemCopy);
                    result.Add(itemCopy);
                }
                copy = result;
                return true;
            }
            if (type.IsSerializable)
            {
                copy = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }
    }
}
