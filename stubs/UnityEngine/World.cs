// Stand-in for the Unity player's core: object registry, lifecycle messages, Destroy, Instantiate and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class World
    {
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly Scene DontDestroyScene = new Scene { handle = -2, name = "DontDestroyOnLoad", buildIndex = -1 };
        internal static Scene LoadingScene;
        internal static Scene SceneForNewObjects => LoadingScene.IsValid() ? LoadingScene : SceneManager.GetActiveScene();
        internal static int SuspendWake;
        static readonly List<GameObject> pendingWake = new List<GameObject>();
        static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Clear()
        {
            Objects = new List<GameObject>();
            Behaviours = new List<MonoBehaviour>();
            pendingWake.Clear();
            pendingDestroy.Clear();
            SuspendWake = 0;
            LoadingScene = default;
        }

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
            if (SuspendWake > 0) pendingWake.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Behaviours.Add(mb);
                if (SuspendWake == 0 && c.gameObject.InWorld && c.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Send(mb, "OnEnable");
        }

        internal static void WakePending()
        {
            var list = pendingWake.ToList();
            pendingWake.Clear();
            WakeAll(list);
        }

        static void WakeAll(IEnumerable<GameObject> objects)
        {
            foreach (var go in objects)
                if (go.InWorld && go.activeInHierarchy)
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        internal static Dictionary<GameObject, bool> ActiveStates(GameObject go) =>
            go.transform.Subtree().ToDictionary(t => t.gameObject, t => t.gameObject.activeInHierarchy);

        internal static void ApplyActiveChange(Dictionary<GameObject, bool> before)
        {
            foreach (var pair in before)
            {
                var go = pair.Key;
                if (go.activeInHierarchy == pair.Value || !go.InWorld || SuspendWake > 0) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.activeInHierarchy)
                    {
                        if (!mb.awoken) Wake(mb);
                        else if (mb.enabled) Send(mb, "OnEnable");
                    }
                    else if (mb.awoken)
                    {
                        Coroutines.Stop(mb, c => true);
                        if (mb.enabled) Send(mb, "OnDisable");
                    }
                }
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            try
            {
                var result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled && mb.awoken && !mb.destroyed) Send(mb, name, arg);
        }

        // --- Destroy ---

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null) pendingDestroy.Add((obj, Time.time + delay));
        }

        internal static void DestroyPending()
        {
            var due = pendingDestroy.Where(p => p.at <= Time.time).ToList();
            pendingDestroy.RemoveAll(p => p.at <= Time.time);
            foreach (var p in due) DestroyNow(p.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // A Transform passed here falls through to the last branch, which only marks it
            // destroyed and leaves its object in place; Unity refuses to destroy a Transform and
            // logs an error.
            if (obj is GameObject go)
            {
                var all = go.transform.Subtree().ToList();
                foreach (var t in all)
                    foreach (var c in t.gameObject.components.ToList()) DestroyComponent(c);
                foreach (var t in all)
                {
                    t.gameObject.destroyed = true;
                    Objects.Remove(t.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform)) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Coroutines.Stop(mb, x => true);
                if (mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                }
                Behaviours.Remove(mb);
            }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        // --- Instantiate ---

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var clone = CloneObject(source, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, c.GetType().Assembly == typeof(World).Assembly);
            if (SuspendWake == 0) WakeAll(clone.transform.Subtree().Select(t => t.gameObject).ToList());
            return (Object)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<object, object> map)
        {
            var types = source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
            var go = new GameObject(source.name, types) { tag = source.tag, layer = source.layer };
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform r) ((RectTransform)go.transform).sizeDelta = r.sizeDelta;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                if (copy is MonoBehaviour mb) { Behaviours.Add(mb); mb.enabled = ((MonoBehaviour)c).enabled; }
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
                CloneObject(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void CopyFields(object source, object target, Dictionary<object, object> map, bool allFields)
        {
            for (var t = source.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && target is Object || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!allFields && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!allFields && !Serializable(f.FieldType)) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                   || t.IsValueType && t.Assembly == typeof(World).Assembly || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return value;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var x in l) list.Add(CopyValue(x, map));
                    return list;
            }
            var type = value.GetType();
            if (type.IsValueType || typeof(Delegate).IsAssignableFrom(type) || !(type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(World).Assembly)) return value;
            // A plain object met twice maps to one copy here, so shared references survive
            // cloning; Unity's default serialization instead gives each referring field its own
            // copy unless SerializeReference is used.
            if (map.TryGetValue(value, out var done)) return done;
            var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            map[value] = copy;
            CopyFields(value, copy, map, true);
            return copy;
        }

        // --- Frames ---

        static float fixedTime;

        internal static void ResetTime() => fixedTime = 0f;

        internal static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in Behaviours.ToList())
                    if (!mb.started && mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = any = true;
                        Send(mb, "Start");
                    }
            }
        }

        static void Each(string message)
        {
            foreach (var mb in Behaviours.ToList())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, message);
        }

        internal static void Frame(float step)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = step;
            Time.realtimeSinceStartup += step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            // This loop runs as many fixed steps as Time.time has advanced, with no cap, unlike
            // Unity, which limits each frame's advance to Time.maximumDeltaTime.
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                var dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = dt;
            }
            Each("Update");
            Coroutines.Step(false);
            Each("LateUpdate");
            // OnGUI is sent once per frame here, unlike Unity, which calls it once per GUI event,
            // at least for layout and for repaint every frame.
            Each("OnGUI");
            Coroutines.Step(true);
            DestroyPending();
            SceneManager.LoadPending();
            Input.EndFrame();
        }
    }
}
