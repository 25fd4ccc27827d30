// Stand-in for the Unity engine: Transform hierarchy with real math, and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set
            {
                // As in Unity, a local axis that a zero scale above flattens keeps its local position.
                Vector3 v = parentT == null ? value : parentT.InverseTransformPoint(value), s = parentT == null ? Vector3.one : parentT.lossyScale;
                localPos = new Vector3(s.x == 0f ? localPos.x : v.x, s.y == 0f ? localPos.y : v.y, s.z == 0f ? localPos.z : v.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null)
                {
                    t = t.parentT;
                }
                return t;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT)
            {
                return;
            }
            for (Transform t = p; t != null; t = t.parentT)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot parent a transform under itself.");
                    return;
                }
            }
            bool wasLive = go.Live;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Vector2 anchored = this is RectTransform rt ? rt.anchoredPosition : Vector2.zero;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                if (p != null)
                {
                    Vector3 ps = p.lossyScale;
                    localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                }
                else
                {
                    localScl = scale;
                }
            }
            else if (this is RectTransform rt2)
            {
                rt2.anchoredPosition = anchored;
            }
            Engine.LiveChanged(go, wasLive);
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public int GetSiblingIndex()
        {
            // A root always gives 0 here, while Unity gives a root's position among the scene's
            // root objects.
            return parentT == null ? 0 : parentT.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // A root keeps no order in this stub, so this call does nothing for it, while Unity
            // reorders the scene's root objects.
            if (parentT != null)
            {
                parentT.children.Remove(this);
                parentT.children.Insert(Mathf.Clamp(index, 0, parentT.children.Count), this);
            }
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentT)
            {
                if (t == p)
                {
                    return true;
                }
            }
            return false;
        }

        public void DetachChildren()
        {
            foreach (Transform c in children.ToArray())
            {
                c.SetParent(null, true);
            }
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            Translate(new Vector3(x, y, z), relativeTo);
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
            {
                localRot = localRot * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            Rotate(new Vector3(x, y, z), relativeTo);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            LookAt(target.position, worldUp);
        }

        /// <summary>
        /// This overload is private in this stub, while Unity offers LookAt with a world position
        /// publicly.
        /// </summary>
        void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(dir, worldUp);
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }

        public Vector3 TransformPoint(float x, float y, float z)
        {
            return TransformPoint(new Vector3(x, y, z));
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(localRot) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        public Vector3 InverseTransformPoint(float x, float y, float z)
        {
            return InverseTransformPoint(new Vector3(x, y, z));
        }

        public Vector3 TransformDirection(Vector3 d)
        {
            return rotation * d;
        }

        public Vector3 InverseTransformDirection(Vector3 d)
        {
            return Quaternion.Inverse(rotation) * d;
        }

        public Vector3 TransformVector(Vector3 v)
        {
            return TransformPoint(v) - TransformPoint(Vector3.zero);
        }

        public Vector3 InverseTransformVector(Vector3 v)
        {
            return InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero);
        }

        internal static RectTransform MakeRect(GameObject go)
        {
            Transform old = go.transform;
            var rt = new RectTransform { go = go, localPos = old.localPos, localRot = old.localRot, localScl = old.localScl, parentT = old.parentT };
            rt.children.AddRange(old.children);
            foreach (Transform c in rt.children)
            {
                c.parentT = rt;
            }
            if (old.parentT != null)
            {
                old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            }
            go.components[0] = rt;
            old.destroyed = true;
            return rt;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        Vector2 min = new Vector2(0.5f, 0.5f);
        Vector2 max = new Vector2(0.5f, 0.5f);
        Vector2 piv = new Vector2(0.5f, 0.5f);
        Vector2 size = new Vector2(100f, 100f);

        Rect ParentRect => parentT is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

        Vector2 AnchorRef
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(pr.xMin + pr.width * (min.x + (max.x - min.x) * piv.x), pr.yMin + pr.height * (min.y + (max.y - min.y) * piv.y));
            }
        }

        Vector2 AnchorSpan
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(pr.width * (max.x - min.x), pr.height * (max.y - min.y));
            }
        }

        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPos - AnchorRef; }
            set
            {
                Vector2 p = AnchorRef + value;
                localPos = new Vector3(p.x, p.y, localPos.z);
            }
        }

        public Vector3 anchoredPosition3D
        {
            get
            {
                Vector2 a = anchoredPosition;
                return new Vector3(a.x, a.y, localPos.z);
            }
            set
            {
                anchoredPosition = value;
                localPos.z = value.z;
            }
        }

        public Vector2 anchorMin
        {
            get { return min; }
            set { KeepAnchored(() => min = value); }
        }

        public Vector2 anchorMax
        {
            get { return max; }
            set { KeepAnchored(() => max = value); }
        }

        public Vector2 pivot
        {
            get { return piv; }
            set { KeepAnchored(() => piv = value); }
        }

        public Vector2 sizeDelta
        {
            get { return size; }
            set { size = value; }
        }

        void KeepAnchored(System.Action change)
        {
            Vector2 a = anchoredPosition;
            change();
            anchoredPosition = a;
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(size, piv); }
            set
            {
                Vector2 d = value - offsetMin;
                size -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - piv);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(size, Vector2.one - piv); }
            set
            {
                Vector2 d = value - offsetMax;
                size += d;
                anchoredPosition += Vector2.Scale(d, piv);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 s = AnchorSpan + size;
                return new Rect(-piv.x * s.x, -piv.y * s.y, s.x, s.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float value)
        {
            Vector2 span = AnchorSpan;
            if (axis == Axis.Horizontal)
            {
                size.x = value - span.x;
            }
            else
            {
                size.y = value - span.y;
            }
        }
    }
}
