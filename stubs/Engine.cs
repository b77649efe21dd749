// Stand-in for the Unity engine: the player loop. It sends the messages (Awake, OnEnable, Start,
// FixedUpdate, Update, OnDisable and the trigger messages), runs coroutines, clones and destroys
// objects, and fills serialized fields as the engine's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float at;
        }

        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<Transform> Roots = new List<Transform>();
        internal static bool Loading;
        internal static int frameCount;
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>
        /// One frame: Start, FixedUpdate, the physics step, Update, coroutines, then destroys and a
        /// pending scene load.
        /// </summary>
        public static void Frame()
        {
            StartNew();
            // FixedUpdate and the physics step run exactly once per frame with Time.deltaTime in
            // this stub, unlike Unity, which runs them zero or more times per frame on its fixed
            // timestep.
            Broadcast("FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            StartNew();
            // No LateUpdate is sent after Update, unlike Unity, which sends LateUpdate every
            // frame.
            Broadcast("Update");
            foreach (var routine in routines.ToArray())
                if (routines.Contains(routine) && Time.time + 1e-4f >= routine.at)
                {
                    routines.Remove(routine);
                    Step(routine);
                }
            frameCount++;
            DestroyDoomed();
            Input.EndFrame();
            SceneManager.LoadPending();
        }

        internal static List<GameObject> ActiveObjects()
        {
            var found = new List<GameObject>();
            foreach (var root in Roots.ToArray()) Collect(root, found);
            return found;
        }

        static void Collect(Transform t, List<GameObject> found)
        {
            if (!t.gameObject.activeSelf) return;
            found.Add(t.gameObject);
            foreach (var child in t.children) Collect(child, found);
        }

        internal static List<T> ActiveComponents<T>()
        {
            var found = new List<T>();
            foreach (var go in ActiveObjects())
                foreach (var c in go.components)
                    if (c is T t) found.Add(t);
            return found;
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static void StartNew()
        {
            foreach (var mb in ActiveComponents<MonoBehaviour>())
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in ActiveComponents<MonoBehaviour>())
                if (mb.started && Runs(mb)) Send(mb, message);
        }

        /// <summary>Awake once, then OnEnable, for a behaviour that is now active in the hierarchy.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.live && Runs(mb))
            {
                mb.live = true;
                Send(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            routines.RemoveAll(r => r.owner == mb);
            if (!mb.live) return;
            mb.live = false;
            Send(mb, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && go.activeInHierarchy) Wake(mb);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb) Sleep(mb);
            foreach (var child in go.transform.children.ToArray())
                Deactivate(child.gameObject);
        }

        internal static void SendToObject(Component on, string message, object arg)
        {
            foreach (var c in on.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && Runs(mb)) Send(mb, message, arg);
        }

        /// <summary>Finds the message by name on the class or its bases, any access; what it throws is printed.</summary>
        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = target.GetType(); method is null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = Array.Find(type.GetMethods(Declared), m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[key] = method;
            }
            try { method?.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) =>
            Step(new Routine { owner = owner, steps = steps });

        static void Step(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            // Any yielded value other than WaitForSeconds, including a nested routine, waits just
            // one frame in this stub, unlike Unity, which waits for a nested coroutine to finish.
            routine.at = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
            routines.Add(routine);
        }

        internal static void Destroy(Object obj)
        {
            if (!doomed.Contains(obj)) doomed.Add(obj);
        }

        static void DestroyDoomed()
        {
            while (doomed.Count > 0)
            {
                var batch = doomed.ToArray();
                doomed.Clear();
                foreach (var obj in batch)
                {
                    if (obj.destroyed) continue;
                    if (obj is GameObject go)
                    {
                        Deactivate(go);
                        go.transform.SetParent(null, false);
                        Roots.Remove(go.transform);
                        Kill(go);
                    }
                    else if (obj is Component c && !(c is Transform))
                    {
                        if (c is MonoBehaviour mb) Sleep(mb);
                        c.gameObject.components.Remove(c);
                        c.destroyed = true;
                    }
                }
            }
        }

        /// <summary>Marks the hierarchy destroyed; Deactivate has already stopped its coroutines.</summary>
        static void Kill(GameObject go)
        {
            // No OnDestroy is sent in this stub, unlike Unity, which sends OnDestroy to destroyed
            // behaviours that had awoken.
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) Kill(child.gameObject);
        }

        /// <summary>Destroys every object of the current scene, without waiting for the frame's end.</summary>
        internal static void Unload()
        {
            foreach (var root in Roots.ToArray())
            {
                Deactivate(root.gameObject);
                Kill(root.gameObject);
            }
            Roots.Clear();
            doomed.Clear();
            routines.Clear();
            Physics2D.Forget();
        }

        /// <summary>
        /// Copies the whole hierarchy: new components with their serialized fields, lists copied,
        /// references inside the hierarchy pointed at their copies, everything else shared.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool loading = Loading;
            Loading = true;
            var copy = CloneTree(source, map);
            Loading = loading;
            foreach (var (from, to) in map)
                if (from is Component && !(from is Transform)) CopyFields(from, to, map);
            copy.name = source.name + "(Clone)";
            if (parent is null) copy.transform.position = source.transform.position;
            else copy.transform.SetParent(parent, false);
            if (!Loading && copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.CopyPlacement(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
                if (!(c is Transform))
                {
                    var component = (Component)Activator.CreateInstance(c.GetType(), true);
                    component.go = copy;
                    copy.components.Add(component);
                    map[c] = component;
                }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var field in SerializedFields(from.GetType()))
                field.SetValue(to, Copy(field.GetValue(from), map));
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case string: return value;
                case IList list when value.GetType().IsGenericType:
                    var items = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) items.Add(Copy(item, map));
                    return items;
            }
            var type = value.GetType();
            if (!type.IsClass || !type.IsSerializable) return value;
            var instance = Activator.CreateInstance(type, true);
            CopyFields(value, instance, map);
            return instance;
        }

        /// <summary>Null serialized strings, lists, events and [Serializable] classes get a new instance.</summary>
        internal static void FillDefaults(object target)
        {
            foreach (var field in SerializedFields(target.GetType()))
            {
                var type = field.FieldType;
                if (field.GetValue(target) != null) continue;
                if (type == typeof(string)) field.SetValue(target, "");
                else if (type.IsClass && !type.IsAbstract && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null)
                    field.SetValue(target, Activator.CreateInstance(type));
            }
        }

        /// <summary>Public or [SerializeField] instance fields, from the class down to Component.</summary>
        static List<FieldInfo> SerializedFields(Type type)
        {
            if (serialized.TryGetValue(type, out var fields)) return fields;
            fields = new List<FieldInfo>();
            for (var t = type; t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var field in t.GetFields(Declared))
                    if (!field.IsInitOnly && !field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        fields.Add(field);
            return serialized[type] = fields;
        }
    }
}
