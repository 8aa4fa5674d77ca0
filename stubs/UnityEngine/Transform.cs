// Stands in for UnityEngine.Transform and RectTransform: parent/children order and plain positions
// (world = parent world + local; rotation kept as Euler angles, added along the chain).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Transform parent => parentT;
        public int childCount => children.Count;

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : Quaternion.Euler(parentT.rotation.eulerAngles + localRotation.eulerAngles); }
            set { localRotation = parentT == null ? value : Quaternion.Euler(value.eulerAngles - parentT.rotation.eulerAngles); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal List<Transform> Siblings()
        {
            return parentT != null ? parentT.children : Engine.roots;
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Siblings().Remove(this);
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
                Engine.SetScene(go, p.go.inScene);
            }
            else if (go.inScene)
            {
                Engine.roots.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Engine.Refresh(go);
        }

        public void SetAsLastSibling()
        {
            List<Transform> s = Siblings();
            if (s.Remove(this))
            {
                s.Add(this);
            }
        }

        // Rotation about the z axis (the only one a 2D scene turns about).
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float a = angle * axis.z * Mathf.PI / 180, cos = Mathf.Cos(a), sin = Mathf.Sin(a);
            Vector3 d = position - point;
            position = point + new Vector3(d.x * cos - d.y * sin, d.x * sin + d.y * cos, d.z);
            Vector3 e = rotation.eulerAngles;
            rotation = Quaternion.Euler(new Vector3(e.x, e.y, e.z + angle * axis.z));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            // Plain localPosition here; in Unity this holds only when the anchor reference point
            // sits at the parent's pivot.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// Always centred and sized by sizeDelta; in Unity that holds only for a centre pivot and
        /// anchors that don't stretch.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
