// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool mDestroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.mDestroyed;
        public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var go = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            var copy = Serialization.CloneTree(go, parent, map);
            Engine.Activate(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj, false);
        /// <summary>
        /// The delay t is ignored here, whereas Unity waits t seconds before destroying the object.
        /// </summary>
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, false);
        public static void DestroyImmediate(Object obj) => Engine.Destroy(obj, true);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.mScene = Engine.DontDestroyScene;
        }

        public static Object FindObjectOfType(Type type) => Engine.Find(type);
        public static T FindObjectOfType<T>() where T : Object => (T)Engine.Find(typeof(T));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal int mScene;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            mScene = Engine.SceneForNewObjects;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            mComponents.Add(transform);
            Engine.AddRoot(this);
            foreach (var t in components)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        public bool activeSelf => mActiveSelf;
        public bool activeInHierarchy => mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal int scene => transform.root.gameObject.mScene;

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            if (was && !value) Engine.Deactivate(this);
            else if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => mComponents.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.mDestroyed);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            mComponents.Add(c);
            Serialization.FillNulls(c);
            Engine.ComponentAdded(c);
            return c;
        }
        public void SendMessage(string methodName) => mComponents.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, methodName));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public override string ToString() => gameObject.name;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => mParent; set => SetParent(value); }
        public Transform root => mParent == null ? this : mParent.root;
        public int childCount => mChildren.Count;
        public Transform GetChild(int index) => mChildren[index];
        public IEnumerator GetEnumerator() => mChildren.ToList().GetEnumerator();

        public Vector3 position
        {
            // World position is just the parent's position plus localPosition, while Unity also
            // applies the parents' rotation and scale.
            get => mParent == null ? localPosition : mParent.position + localPosition;
            set => localPosition = mParent == null ? value : value - mParent.position;
        }
        public Vector3 lossyScale => mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);
        /// <summary>
        /// rotation is the same as localRotation and ignores parents, unlike Unity, where it is the
        /// world rotation.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public void SetParent(Transform p) => SetParent(p, true);
        /// <summary>
        /// Only position is kept when worldPositionStays is true, while Unity also keeps world
        /// rotation and scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            if (mParent == null) Engine.RemoveRoot(gameObject); else mParent.mChildren.Remove(this);
            mParent = p;
            if (p == null) Engine.AddRoot(gameObject); else p.mChildren.Add(this);
            if (worldPositionStays) position = pos;
        }
        /// <summary>
        /// This adds straight to localPosition, whereas Unity's Translate by default moves along
        /// the object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;
        /// <summary>
        /// This adds Euler angles one component at a time, whereas Unity composes the turn as a
        /// quaternion in local space, which differs once more than one axis turns.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled
        {
            get => mEnabled;
            set { if (mEnabled == value) return; mEnabled = value; if (this is MonoBehaviour b) Engine.EnabledChanged(b); }
        }
        public bool isActiveAndEnabled => mEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted, mOnEnableCalled;
        internal int mId;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.mStopped = true; }
        public void Invoke(string methodName, float time) => Engine.Schedule(time, this, () => Engine.Call(this, methodName));
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float mSeconds; public WaitForSeconds(float seconds) { mSeconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoot;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal object mWait;
        internal float mResumeTime;
        internal int mYieldFrame;
        internal bool mStopped, mDone;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
