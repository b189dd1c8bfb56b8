// Stand-in for Unity's prefab instantiation: a panel file (src/Assets/Resources/<path>.json) is a list
// of objects, one a line, each with its path below the panel, "active", "pos", "scale", "rot" and its
// components "c" with their serialized fields; a field that holds an object or a component names the
// object's path in the same file. Each Instantiate builds a new instance, "<name>(Clone)", under its parent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    static class PanelFile
    {
        internal static GameObject Build(GameObject prefab, Transform parent)
        {
            var objects = new Dictionary<string, GameObject>();
            var fields = new List<(Component, JsonElement)>();
            foreach (var e in JsonDocument.Parse(File.ReadAllText(prefab.file)).RootElement.EnumerateArray())
            {
                string path = e.GetProperty("path").GetString();
                int cut = path.LastIndexOf('/');
                var g = path == "" ? new GameObject(prefab.name + "(Clone)", parent) : new GameObject(path.Substring(cut + 1), objects[cut < 0 ? "" : path.Substring(0, cut)].transform);
                objects[path] = g;
                g.SetActive(path != "" && !(e.TryGetProperty("active", out var a) && !a.GetBoolean()));
                g.transform.localPosition = e.TryGetProperty("pos", out var p) ? (Vector3)Value(p, typeof(Vector3), null) : g.transform.localPosition;
                g.transform.localScale = e.TryGetProperty("scale", out var s) ? (Vector3)Value(s, typeof(Vector3), null) : g.transform.localScale;
                g.transform.localEulerAngles = e.TryGetProperty("rot", out var r) ? (Vector3)Value(r, typeof(Vector3), null) : g.transform.localEulerAngles;
                foreach (var c in e.TryGetProperty("c", out var cs) ? cs.EnumerateArray() : Enumerable.Empty<JsonElement>())
                {
                    string type = c.GetProperty("type").GetString();
                    fields.Add((g.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType(type)).First(t => t != null)), c));
                }
            }
            foreach (var (component, json) in fields)
            {
                Fill(component, json, path => objects[path]);
            }
            // The clone's root always ends up active, whatever its entry's "active" says, whereas
            // Unity keeps the root of an inactive prefab inactive in the clone.
            objects[""].SetActive(true);
            return objects[""];
        }

        static void Fill(object o, JsonElement json, Func<string, GameObject> find)
        {
            foreach (var p in json.EnumerateObject().Where(p => p.Name != "type"))
            {
                // Only public fields and properties are found by name here, whereas Unity also
                // fills private fields marked SerializeField.
                var field = o.GetType().GetField(p.Name);
                var property = o.GetType().GetProperty(p.Name);
                if (field != null)
                {
                    field.SetValue(o, Value(p.Value, field.FieldType, find));
                }
                else
                {
                    property.SetValue(o, Value(p.Value, property.PropertyType, find));
                }
            }
        }

        static object Value(JsonElement v, Type t, Func<string, GameObject> find)
        {
            if (v.ValueKind == JsonValueKind.Array && (t == typeof(Vector3) || t == typeof(Color)))
            {
                var n = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                return t == typeof(Color) ? new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f) : (object)new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
            }
            if (t.IsArray || t.IsGenericType)
            {
                Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (var x in v.EnumerateArray())
                {
                    list.Add(Value(x, item, find));
                }
                if (!t.IsArray)
                {
                    return list;
                }
                var array = Array.CreateInstance(item, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (t == typeof(GameObject))
            {
                return find(v.GetString());
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                return find(v.GetString()).GetComponent(t);
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                var o = Activator.CreateInstance(t);
                Fill(o, v, find);
                return o;
            }
            return v.ValueKind == JsonValueKind.String && t.IsEnum ? Enum.Parse(t, v.GetString()) : v.Deserialize(t);
        }
    }
}
