// Stand-in for the Unity engine: the transform hierarchy, in 2D (a turn about z, no scale).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds no scale and turns only about z, unlike Unity's transform, which also scales and turns
    /// in 3D.
    /// </summary>
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        float _angle;

        public Vector3 localPosition { get; set; }

        float angle => (_parent is null ? 0f : _parent.angle) + _angle;

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + Turn(localPosition, _parent.angle);
            set => localPosition = _parent is null ? value : Turn(value - _parent.position, -_parent.angle);
        }

        /// <summary>The facing: the object's x axis in world space.</summary>
        public Vector3 right
        {
            get => Turn(new Vector3(1f, 0f, 0f), angle);
            set => _angle = MathF.Atan2(value.y, value.x) * 180f / MathF.PI - (_parent is null ? 0f : _parent.angle);
        }

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Follows a path of child names such as "a/b".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var name in path.Split('/'))
                t = t?.children.Find(c => c.gameObject.name == name);
            return t;
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldAngle = angle;
            if (_parent is null) Engine.Roots.Remove(this); else _parent.children.Remove(this);
            _parent = parent;
            if (parent is null) Engine.Roots.Add(this); else parent.children.Add(this);
            if (!worldPositionStays) return;
            position = worldPosition;
            _angle = worldAngle - (parent is null ? 0f : parent.angle);
        }

        public void DetachChildren()
        {
            foreach (var child in children.ToArray())
                child.SetParent(null, true);
        }

        internal void CopyPlacement(Transform from)
        {
            localPosition = from.localPosition;
            _angle = from._angle;
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * MathF.PI / 180f, c = MathF.Cos(r), s = MathF.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }
}
