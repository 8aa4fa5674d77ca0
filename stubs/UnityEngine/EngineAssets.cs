// The host side of the engine stand-in, continued: Instantiate's deep copy and the prefabs Unity would load from assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        public static Dictionary<string, int> arrayLengths = new Dictionary<string, int>();
        static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        const int PrefabDepth = 3;

        static FieldInfo[] Fields(Type type)
        {
            if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null; t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                }
                fieldCache[type] = fields = list.ToArray();
            }
            return fields;
        }

        // Copies the tree of the original (a GameObject, or a Component's GameObject) into the scene, every field copied,
        // references into the original re-pointed to the copy.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject root = original as GameObject ?? ((Component)original).go;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            MapTree(root, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                foreach (FieldInfo f in Fields(pair.Key.GetType()))
                {
                    // Every field is copied, private and non-serialized ones included; Unity's
                    // Instantiate carries over only serialized field values.
                    f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
                }
            }
            foreach (MonoBehaviour mb in map.Values.OfType<MonoBehaviour>())
            {
                mb.awoken = mb.started = mb.live = false;
            }
            GameObject copy = (GameObject)map[root];
            copy.tr.parentT = null;
            SetScene(copy, true);
            roots.Add(copy.tr);
            if (position != null)
            {
                copy.tr.position = position.Value;
                copy.tr.rotation = rotation.Value;
            }
            Refresh(copy);
            return (Object)map[original];
        }

        static void MapTree(GameObject go, Dictionary<object, object> map)
        {
            map[go] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            foreach (Component c in go.components)
            {
                map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
            }
            foreach (Transform child in go.tr.children)
            {
                MapTree(child.go, map);
            }
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (map.TryGetValue(v, out object mapped))
            {
                return mapped;
            }
            if (v is UnityEventBase)
            {
                // A UnityEvent comes back empty, dropping listeners set up on the original; Unity
                // copies the event's persistent listeners to the copy.
                return Activator.CreateInstance(v.GetType());
            }
            if (v is Array a && a.Rank == 1)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++)
                {
                    n.SetValue(Copy(a.GetValue(i), map), i);
                }
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l)
                {
                    n.Add(Copy(e, map));
                }
                return n;
            }
            if (v is IDictionary d && v.GetType().IsGenericType)
            {
                IDictionary n = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in d)
                {
                    n.Add(Copy(e.Key, map), Copy(e.Value, map));
                }
                return n;
            }
            // Other reference values stay shared with the original; Unity gives fields holding
            // serializable plain classes their own copy.
            return v;
        }

        public static GameObject Prefab<T>() where T : Component
        {
            return Prefab(typeof(T));
        }

        public static GameObject Prefab(Type componentType)
        {
            return Make(componentType, componentType.Name, null, 0);
        }

        // An asset GameObject (outside the scene) holding a component of that type, its fields filled.
        static GameObject Make(Type type, string name, Transform parent, int depth)
        {
            GameObject go = new GameObject(name, false);
            if (parent != null)
            {
                go.tr.SetParent(parent, false);
            }
            if (type != typeof(GameObject) && !typeof(Transform).IsAssignableFrom(type))
            {
                Component c = go.AddComponent(type);
                if (c is Selectable)
                {
                    go.AddComponent(typeof(Image));
                }
                if (depth < PrefabDepth)
                {
                    Fill(c, depth);
                }
            }
            return go;
        }

        static bool IsPart(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        }

        static object Part(Type type, string name, Component owner, int depth)
        {
            GameObject go = Make(type, name, owner.transform, depth + 1);
            return type == typeof(GameObject) ? go : go.components[typeof(Transform).IsAssignableFrom(type) ? 0 : 1];
        }

        // Gives each empty public field of an engine-object type a child that holds it, arrays and lists the length arrayLengths names.
        static void Fill(Component c, int depth)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (!f.IsPublic || f.DeclaringType.Assembly == typeof(Engine).Assembly || f.IsDefined(typeof(HideInInspector)))
                {
                    continue;
                }
                Type t = f.FieldType;
                Type e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
                object v = f.GetValue(c);
                if (IsPart(t) && v == null)
                {
                    f.SetValue(c, Part(t, f.Name, c, depth));
                }
                else if (e != null && IsPart(e) && (v == null || ((IList)v).Count == 0))
                {
                    if (!arrayLengths.TryGetValue(c.GetType().Name + "." + f.Name, out int n))
                    {
                        arrayLengths.TryGetValue(f.DeclaringType.Name + "." + f.Name, out n);
                    }
                    IList list = t.IsArray ? Array.CreateInstance(e, n) : (IList)(v ?? Activator.CreateInstance(t));
                    for (int i = 0; i < n; i++)
                    {
                        object p = Part(e, f.Name + "[" + i + "]", c, depth);
                        if (t.IsArray)
                        {
                            list[i] = p;
                        }
                        else
                        {
                            list.Add(p);
                        }
                    }
                    f.SetValue(c, list);
                }
            }
        }
    }
}
