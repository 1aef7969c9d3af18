// Stand-in for UnityEngine.Transform: the hierarchy and local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// In this stub these three are plain fields, so "transform.localPosition.x = 1" compiles
        /// and moves the transform. In Unity they are properties that return copies, and that line
        /// does not compile.
        /// </summary>
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Unity sets hasChanged whenever the transform changes. Nothing in this stub sets it, so
        /// it keeps whatever value user code last gave it.
        /// </summary>
        public bool hasChanged;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        static Vector3 Divide(Vector3 v, Vector3 s)
            => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        public Vector3 TransformPoint(Vector3 p)
        {
            var v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRotation) * (v - localPosition), localScale);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 TransformVector(Vector3 v) => rotation * Vector3.Scale(lossyScale, v);
        public Vector3 InverseTransformVector(Vector3 v) => Divide(Quaternion.Inverse(rotation) * v, lossyScale);

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo)
            => position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            var before = Engine.ActiveSnapshot(gameObject);
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                localScale = p == null ? scale : Divide(scale, p.lossyScale);
            }
            Engine.ActiveChanged(gameObject, before);
        }
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => !c.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        /// <summary>
        /// Unity also orders root objects within their scene. Here a root ignores SetSiblingIndex,
        /// and GetSiblingIndex always gives it 0.
        /// </summary>
        public void SetSiblingIndex(int index) { if (parentTransform == null) return; var l = parentTransform.children; l.Remove(this); l.Insert(Math.Min(index, l.Count), this); }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentTransform) if (t == p) return true; return false; }
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }
        /// <summary>
        /// This enumerates a copy of the child list taken when the loop starts, so children added
        /// or removed during the loop are not seen. Unity's enumerator reads the live child list by
        /// index.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
