// Stand-in for Unity's serializer: serialized fields are never null, and Instantiate copies them as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
        }

        static bool IsSerializableClass(Type t) => t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string);

        internal static void FillNulls(object o)
        {
            if (o is Component && !(o is MonoBehaviour)) return;
            foreach (var f in Fields(o.GetType()))
            {
                if (f.IsInitOnly || f.GetValue(o) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsSerializableClass(t)) { var v = Activator.CreateInstance(t); FillNulls(v); f.SetValue(o, v); }
            }
        }

        /// <summary>Copies a hierarchy with its components; references inside it point at the copies.</summary>
        internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var pairs = new List<(Component from, Component to)>();
            var copy = CopyObjects(src, parent, map, pairs, true);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            return copy;
        }

        static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs, bool top = false)
        {
            int keep = Engine.SceneForNewObjects;
            Engine.SceneForNewObjects = parent != null ? parent.gameObject.scene : Engine.mBuilding ? keep : SceneManagement.SceneManager.mActive;
            var go = new GameObject(src.name + (top ? "(Clone)" : ""), src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = src.tag };
            Engine.SceneForNewObjects = keep;
            go.mActiveSelf = src.mActiveSelf;
            map[src] = go;
            if (go.transform is RectTransform rt) rt.sizeDelta = ((RectTransform)src.transform).sizeDelta;
            var t = go.transform;
            t.localPosition = src.transform.localPosition; t.localScale = src.transform.localScale; t.localRotation = src.transform.localRotation;
            map[src.transform] = t;
            if (parent != null) t.SetParent(parent, false);
            foreach (var c in src.mComponents.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.mComponents.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in src.transform.mChildren.ToList()) CopyObjects(child.gameObject, t, map, pairs);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is MonoBehaviour)
            {
                foreach (var f in Fields(from.GetType())) if (!f.IsInitOnly) f.SetValue(to, Copy(f.GetValue(from), map));
                Engine.ComponentAdded(to, false);
            }
            else
                for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.Name != "<gameObject>k__BackingField" && !f.IsInitOnly) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var mapped)) return mapped;
            var t = v.GetType();
            // Delegates are shared with the source here; Unity does not serialize them, so its
            // copies do not carry them over.
            if (v is Object || t.IsValueType || v is string || v is Delegate) return v;
            if (t.IsArray)
            {
                var a = (Array)v; var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) n.Add(Copy(e, map));
                return n;
            }
            if (IsSerializableClass(t))
            {
                var n = Activator.CreateInstance(t);
                foreach (var f in Fields(t)) f.SetValue(n, Copy(f.GetValue(v), map));
                return n;
            }
            // Any other class, such as a dictionary, is shared with the source, while Unity leaves
            // fields of types it cannot serialize at their default value in the copy.
            return v;
        }
    }
}
