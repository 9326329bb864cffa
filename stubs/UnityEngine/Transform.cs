// Stand-in for the Unity engine (UnityEngine): Transform, the object tree with positions, Euler rotations and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 _euler;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // The world position is the parent's plus the local one.
        public Vector3 position
        {
            // Unlike Unity, this stub ignores the parent's rotation and scale here, in both the
            // getter and the setter.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Vector3 localEulerAngles
        {
            get => Quaternion.Norm(_euler);
            set => _euler = value;
        }

        public Vector3 eulerAngles
        {
            // Unity composes parent and local rotations as quaternions, but this stub adds their
            // Euler angles axis by axis.
            get => Quaternion.Norm(_parent == null ? _euler : _parent.eulerAngles + _euler);
            set => _euler = _parent == null ? value : value - _parent.eulerAngles;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(eulerAngles);
            set => eulerAngles = value.eulerAngles;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => _euler += new Vector3(xAngle, yAngle, zAngle);

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _parent) return;
            Vector3 p = position, e = eulerAngles;
            if (_parent == null) Host.roots.Remove(gameObject);
            else _parent.children.Remove(this);
            _parent = parent;
            if (parent == null) Host.roots.Add(gameObject);
            else parent.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                eulerAngles = e;
            }
            Host.SyncTree(gameObject);
        }

        // Also finds inactive children.
        public Transform Find(string n) => Walk(children, n.Split('/'), 0, false);

        internal static Transform Walk(IEnumerable<Transform> from, string[] segs, int i, bool activeOnly)
        {
            foreach (var t in from)
            {
                if (t.name != segs[i] || activeOnly && !t.gameObject.activeInHierarchy) continue;
                var r = i == segs.Length - 1 ? t : Walk(t.children, segs, i + 1, activeOnly);
                if (r != null) return r;
            }
            return null;
        }
    }
}
