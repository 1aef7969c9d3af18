// Stand-in for UnityEngine.Object: names, destroyed-equals-null, Destroy, Instantiate and the Find calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;
        public HideFlags hideFlags;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objectName;
        internal virtual void SetName(string value) => objectName = value ?? "";

        public int GetInstanceID() => instanceId;
        /// <summary>
        /// Unity prints the full type name, as in "Cube (UnityEngine.GameObject)"; this stub uses
        /// the short name and gives "Cube (GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => instanceId;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        /// <summary>
        /// This stub ignores allowDestroyingAssets and runs the one-argument DestroyImmediate.
        /// Unity refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
            => (T)Engine.Clone(original, parent, instantiateInWorldSpace, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Engine.Clone(original, null, true, Tuple.Create(position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Engine.Clone(original, parent, true, Tuple.Create(position, rotation));
        public static Object Instantiate(Object original) => Instantiate<Object>(original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate<Object>(original, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Engine.FindAll(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.FindAll(type).ToList();
            var result = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }
    }

    /// <summary>
    /// Only five of Unity's HideFlags members are defined here, with Unity's values. Flags such as
    /// NotEditable and DontSaveInBuild are absent.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
}
