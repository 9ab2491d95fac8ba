// Stand-in for Unity's UnityEngine.Object: Unity's null rules, Instantiate, Destroy and the finds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public HideFlags hideFlags { get; set; }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static Object Instantiate(Object original)
        {
            var component = original as Component;
            // A Material or any other asset that is neither a GameObject nor a Component fails
            // this cast and throws here, while Unity's Instantiate clones any Object.
            var root = component != null ? component.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(root, null, map);
            copy.name = root.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, typeof(Component), map);
                }
            }
            return component != null ? map[component] : copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            var transform = copy is Component ? ((Component)copy).transform : ((GameObject)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.hideFlags = original.hideFlags;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: the public fields declared below the given base type.
        /// </summary>
        private static void CopyFields(object from, object to, Type stopAt, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != stopAt && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked SerializeField are not copied, unlike Unity, which
                    // copies them.
                    if (field.IsPublic && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(to, Remap(field.GetValue(from), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string)
            {
                return value;
            }
            var unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object copy;
                return map.TryGetValue(unityObject, out copy) ? copy : unityObject;
            }
            var type = value.GetType();
            if (type.IsArray)
            {
                var array = (Array)value;
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, typeof(object), map);
                return copy;
            }
            // A field holding a class without Serializable, or a Dictionary, comes back as the
            // same object, so the original and the copy share it; Unity leaves such fields at the
            // values the new component was created with.
            return value;
        }

        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                FrameLoop.destroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).FirstOrDefault() as T;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so asking for GameObject gives an empty array, whereas
            // Unity returns the active GameObjects.
            return FrameLoop.SceneObjects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }
    }
}
