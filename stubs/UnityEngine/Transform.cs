// Stand-in for the Unity engine: Transform (world position and rotation, parent and children).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 localPosition
        {
            get { return _parent == null ? position : Quaternion.Inverse(_parent.rotation) * (position - _parent.position); }
            set { position = _parent == null ? value : _parent.position + _parent.rotation * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var local = localPosition;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            // With false only the local position is restored and the world rotation is kept,
            // whereas Unity keeps the local rotation too.
            if (!worldPositionStays) localPosition = local;
            Engine.SyncTree(gameObject);
        }

        public int GetSiblingIndex()
        {
            return _parent != null ? _parent.children.IndexOf(this) : Engine.objects.FindAll(g => g.transform._parent == null).IndexOf(gameObject);
        }

        public Vector3 InverseTransformPoint(Vector3 p) { return Quaternion.Inverse(rotation) * (p - position); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(Vector3 v) { position += rotation * v; }
    }
}
