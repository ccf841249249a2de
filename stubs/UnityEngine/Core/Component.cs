// Stand-in for Unity's Component and Behaviour: the object's parts, their lookups and the enabled flag.
namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        internal void Bind(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public bool CompareTag(string tag) { return owner.tag == tag; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform here destroys its whole object, unlike Unity, which refuses
            // to destroy a Transform and logs an error.
            if (this is Transform) { owner.DestroyNow(); return; }
            DestroyComponent(true);
        }

        internal virtual void DestroyComponent(bool alone)
        {
            if (destroyed) return;
            if (this is Behaviour b) b.Deactivate();
            if (this is MonoBehaviour mb) mb.CallDestroy();
            destroyed = true;
            if (alone) owner.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        internal bool enabledActive;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (value && gameObject.activeInHierarchy && FrameDriver.building == 0) Activate();
                else if (!value) Deactivate();
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && !destroyed && gameObject.activeInHierarchy; } }

        internal virtual void Activate()
        {
            if (destroyed) return;
            if (enabledValue && !enabledActive) { enabledActive = true; OnEnabled(); }
        }

        internal virtual void Deactivate()
        {
            if (enabledActive) { enabledActive = false; OnDisabled(); }
        }

        internal virtual void OnEnabled() { }
        internal virtual void OnDisabled() { }
    }
}
