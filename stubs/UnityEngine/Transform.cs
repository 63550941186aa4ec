// Stand-in for Unity's Transform and RectTransform (UnityEngine): hierarchy, Find with "a/b" paths,
// sibling order, local and world position and rotation. A RectTransform's world x,y are screen
// pixels; its screen rectangle is that point +/- half its size.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();
        internal Vector3 mLocalPosition;
        internal Quaternion mLocalRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int _index) { return mChildren[_index]; }
        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

        public void SetParent(Transform _parent) { SetParent(_parent, true); }

        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = _parent;
            if (_parent != null) _parent.mChildren.Add(this);
            if (_worldPositionStays) { position = pos; rotation = rot; }
            bool active = gameObject.activeInHierarchy;
            if (!PlayerLoop.sLoading && active && !wasActive) PlayerLoop.Activate(gameObject, true);
        }

        public void SetAsLastSibling()
        {
            if (mParent == null) return;
            mParent.mChildren.Remove(this);
            mParent.mChildren.Add(this);
        }

        /// <summary>Finds a child by name, or a descendant by a path such as "a/b".</summary>
        public Transform Find(string _path)
        {
            Transform t = this;
            foreach (string part in _path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.mChildren)
                    if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
        public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            // World position here is the parent's position plus the parent's rotation times
            // localPosition, with no parent scale. Unity's Transform.position also applies each
            // parent's localScale, so the two differ under a scaled parent.
            get { return mParent == null ? mLocalPosition : mParent.position + mParent.rotation * mLocalPosition; }
            set { mLocalPosition = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position); }
        }

        internal void CopyTo(Transform _other)
        {
            _other.mLocalPosition = mLocalPosition;
            _other.mLocalRotation = mLocalRotation;
            _other.localScale = localScale;
            if (this is RectTransform r && _other is RectTransform o) o.sizeDelta = r.sizeDelta;
        }

        /// <summary>AddComponent of a RectTransform replaces the plain Transform, keeping its place.</summary>
        internal void BecomeRect()
        {
            RectTransform r = new RectTransform { mGameObject = mGameObject, name = name };
            CopyTo(r);
            r.mParent = mParent;
            if (mParent != null) mParent.mChildren[mParent.mChildren.IndexOf(this)] = r;
            r.mChildren = mChildren;
            foreach (Transform c in mChildren) c.mParent = r;
            mGameObject.mComponents[mGameObject.mComponents.IndexOf(this)] = r;
            mGameObject.mTransform = r;
        }

        internal override string Info()
        {
            return "position " + position + ", localPosition " + localPosition + ", eulerAngles " + eulerAngles + ", localEulerAngles " + localEulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            // anchoredPosition is just localPosition's x and y, since this stub has no anchors or
            // pivot. In Unity it is measured from the anchors' reference point.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        /// <summary>The rectangle in screen pixels: its world x,y +/- half its size.</summary>
        internal Rect ScreenRect
        {
            get { Vector3 p = position; return new Rect(p.x - sizeDelta.x / 2, p.y - sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        internal override string Info() { return base.Info() + ", anchoredPosition " + anchoredPosition + ", sizeDelta " + sizeDelta; }
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point relative to the rectangle's centre (screen-space UI always projects).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform _rect, Vector2 _screenPoint, Camera _cam, out Vector2 _localPoint)
        {
            Vector3 p = _rect.position;
            // This stub ignores the camera and the rectangle's rotation and scale, and always
            // returns true. Unity's version projects through the camera and returns false when the
            // ray misses the rectangle's plane.
            _localPoint = new Vector2(_screenPoint.x - p.x, _screenPoint.y - p.y);
            return true;
        }
    }
}
