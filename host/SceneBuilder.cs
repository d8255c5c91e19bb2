using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host {

    /// <summary>
    /// What a scene table says of its objects: components, tags, field values, array lengths. Fill
    /// then sets every public Unity-object field the table left empty: the scene's own instance of a
    /// project component where there is one, else a blank object named after the field.
    /// </summary>
    public static class SceneBuilder {
        static readonly Assembly project = typeof(CommonData).Assembly;

        public static GameObject Add(string name, params Type[] components) {
            GameObject go = new GameObject(name);
            foreach (Type t in components) {
                go.AddComponent(t);
            }
            return go;
        }

        public static GameObject Tag(this GameObject go, string tag) {
            go.tag = tag;
            return go;
        }

        public static GameObject Inactive(this GameObject go) {
            go.SetActive(false);
            return go;
        }

        /// <summary>Starts the objects of the fields named inactive (after Fill has made them).</summary>
        public static GameObject Closed(this GameObject go, params string[] fields) {
            foreach (string field in fields) {
                go.Get<GameObject>(field).SetActive(false);
            }
            return go;
        }

        /// <summary>Sets the field on the object's first component that has it.</summary>
        public static GameObject Set(this GameObject go, string field, object value) {
            foreach (Component c in EngineLoop.ComponentsOf(go)) {
                FieldInfo f = c.GetType().GetField(field);
                if (f != null) {
                    f.SetValue(c, value);
                    return go;
                }
            }
            throw new ArgumentException(go.name + " has no field " + field);
        }

        public static T Get<T>(this GameObject go, string field) {
            foreach (Component c in EngineLoop.ComponentsOf(go)) {
                FieldInfo f = c.GetType().GetField(field);
                if (f != null) {
                    return (T)f.GetValue(c);
                }
            }
            throw new ArgumentException(go.name + " has no field " + field);
        }

        /// <summary>An array of blank objects named field0, field1...; each may be given more.</summary>
        public static GameObject Items(this GameObject go, string field, int count, Action<GameObject, int> each = null) {
            foreach (Component c in EngineLoop.ComponentsOf(go)) {
                FieldInfo f = c.GetType().GetField(field);
                if (f != null) {
                    Type element = f.FieldType.GetElementType();
                    Array items = Array.CreateInstance(element, count);
                    for (int i = 0; i < count; i++) {
                        Object item = EngineLoop.Blank(element, field + i);
                        items.SetValue(item, i);
                        each?.Invoke(item is Component ic ? ic.gameObject : (GameObject)item, i);
                    }
                    f.SetValue(c, items);
                    return go;
                }
            }
            throw new ArgumentException(go.name + " has no field " + field);
        }

        /// <summary>Fills the empty fields of the scene's project components.</summary>
        public static void Fill() {
            Fill(EngineLoop.Objects, (type, name) => EngineLoop.Blank(type, name));
        }

        public static void Fill(IEnumerable<GameObject> objects, Func<Type, string, Object> blank) {
            List<GameObject> all = new List<GameObject>(objects);
            foreach (GameObject go in all) {
                foreach (Component c in EngineLoop.ComponentsOf(go)) {
                    if (c.GetType().Assembly != project) {
                        continue;
                    }
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                        if (!typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(c) != null) {
                            continue;
                        }
                        if (f.FieldType.Assembly == project) {
                            f.SetValue(c, Instance(all, f.FieldType));
                        } else {
                            f.SetValue(c, blank(f.FieldType, f.Name));
                        }
                    }
                }
            }
        }

        static Component Instance(List<GameObject> objects, Type type) {
            foreach (GameObject go in objects) {
                foreach (Component c in EngineLoop.ComponentsOf(go)) {
                    if (type.IsInstanceOfType(c)) {
                        return c;
                    }
                }
            }
            return null;
        }
    }
}
