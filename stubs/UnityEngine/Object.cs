// Stand-in for Unity's scene objects (no Unity here): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members that the scripts and host/ call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object o) => o != null && o.Alive;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            // Only GameObjects are queued here. Destroying a component does nothing in this stub,
            // unlike Unity, which removes that component.
            if (o is GameObject g) Engine.destroying.Add(g);
        }

        /// <summary>Clones the object, its children and its components with their field values.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast throws for a component original in this stub, whereas Unity clones the
            // component's GameObject and returns the copied component.
            GameObject clone = ((GameObject)original).Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeSelf; set => activeSelf = value; }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// The name is matched whole in this stub, while Unity treats a '/' in it as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1)) clone.components.Add(c.Copy(clone));
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Alive => gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject owner)
        {
            // The copy is shallow. A field that refers to another object in the cloned hierarchy
            // still points at the original here, whereas Unity redirects such references to the
            // clones.
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Copy(GameObject owner)
        {
            MonoBehaviour c = (MonoBehaviour)base.Copy(owner);
            c.started = false;
            return c;
        }
    }

    /// <summary>Position and rotation are relative to the parent; the parent's rotation turns its
    /// children's positions. Scale is the object's own (the physics' box size).</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Finds a child by name, inactive ones too.</summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
    }
}
