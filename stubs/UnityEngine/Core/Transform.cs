// Stand-in for UnityEngine.Transform (Unity engine): the hierarchy and world/local placement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal void CopyFrom(Transform t)
        {
            localPos = t.localPos; localRot = t.localRot; localScl = t.localScl;
            parentValue = t.parentValue;
            children.AddRange(t.children);
            if (parentValue != null) parentValue.children[parentValue.children.IndexOf(t)] = this;
            foreach (var c in children) c.parentValue = this;
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 position
        {
            get => parentValue == null ? localPos : parentValue.TransformPoint(localPos);
            set => localPos = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentValue == null ? localRot : parentValue.rotation * localRot;
            set => localRot = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentValue == null ? localScl : Vector3.Scale(parentValue.lossyScale, localScl);

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void Translate(Vector3 t) { position += rotation * t; }
        public void Rotate(Vector3 euler) { localRot = localRot * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        // ---- hierarchy ----
        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentValue != null) parentValue.children.Remove(this);
            else Engine.Roots.Remove(gameObject);
            parentValue = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.isAsset) Engine.Roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Engine.ActiveChanged(gameObject, nowActive);
        }
        public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount => children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (var c in t.children) if (c.gameObject.name == part && !c.gameObject.destroyed) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
        public void SetSiblingIndex(int index)
        {
            // A transform with no parent is left where it is here, while Unity's SetSiblingIndex
            // also reorders root objects within their scene.
            if (parentValue == null) return;
            parentValue.children.Remove(this);
            parentValue.children.Insert(Mathf.Clamp(index, 0, parentValue.children.Count), this);
        }
    }
}
