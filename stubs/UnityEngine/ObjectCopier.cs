// Stand-in for Unity's Object.Instantiate: copies a GameObject tree (or another object) with the serialized fields
// of its components, re-pointing references to objects inside the copied tree at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class ObjectCopier
    {
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component comp = original as Component;
            GameObject go = comp != null ? comp.gameObject : original as GameObject;
            if (go == null)
            {
                Object copy = original is Material ? new Material((Material)original) : (Object)CopyValue(original, new Dictionary<Object, Object>(), 0, true);
                copy.NewIdentity();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(go, null, map);
            clone.name = go.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                clone.transform.rotation = rotation.Value;
            }
            // The whole copy exists before its Awake/OnEnable run, as in Unity.
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                GameObject copy = pair.Value as GameObject;
                if (copy != null)
                {
                    EngineLoop.Register(copy);
                }
            }
            EngineLoop.RefreshActive(clone);
            return comp != null ? map[comp] : clone;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeFlag = source.activeFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component cc = EngineLoop.CreateComponent(c.GetType(), copy);
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed)
                {
                    CopyTree(child.gameObject, t, map);
                }
            }
            // Registered as scene objects (and their behaviours) once the whole tree is built.
            copy.isAsset = false;
            copy.activeCached = false;
            return copy;
        }

        // Unity copies what it serializes: public or [SerializeField] fields that are not [NonSerialized], of a type it
        // can serialize; the other fields keep what the new component's field initializers gave them (so a Dictionary
        // is never shared between original and copy). Built-in engine components copy all their fields.
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields;
            if (fieldCache.TryGetValue(type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            Assembly engine = typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool builtIn = t.Assembly == engine;
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && !f.IsInitOnly && CanSerialize(f.FieldType);
                    if ((builtIn || serialized) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        fields.Add(f);
                    }
                }
            }
            fieldCache[type] = fields;
            return fields;
        }

        static bool CanSerialize(Type t)
        {
            // Any struct passes this test, and so does any type defined in the engine assembly;
            // Unity serializes a user-defined struct only when it is marked [Serializable].
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && CanSerialize(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && CanSerialize(e);
            }
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            Behaviour b = source as Behaviour;
            if (b != null)
            {
                ((Behaviour)target).enabledFlag = b.enabledFlag;
            }
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map, 0, false));
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth, bool top)
        {
            // A null value stays null in the copy, whereas Unity's serializer gives a null field
            // of a [Serializable] class type a fresh instance, so a Unity clone never holds null
            // there.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            Object uo = value as Object;
            if (uo != null && !top)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type type = value.GetType();
            if (depth > 7)
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1, false), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth + 1, false));
                }
                return copy;
            }
            if (top || (type.IsClass && CanSerialize(type)))
            {
                object copy = MemberwiseCopy(value);
                foreach (FieldInfo f in SerializedFields(type))
                {
                    f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1, false));
                }
                return copy;
            }
            return value;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object MemberwiseCopy(object value)
        {
            return memberwiseClone.Invoke(value, null);
        }
    }
}
