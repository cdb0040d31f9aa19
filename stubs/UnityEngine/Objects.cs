// Stand-in for the Unity engine (UnityEngine): game objects, components, behaviours and transforms.
// Not Unity itself: a plain replacement with only the members that the game's scripts and the host use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Copies the original's whole hierarchy into the loaded scene, each component member-wise.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name, unlike Unity, which appends "(Clone)", so
            // GameObject.Find can reach a copy by the prefab's name.
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        // A new object is a root of the loaded scene (or of the scene being built).
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Scene.loaded?.roots.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf && !value)
            {
                Scene.loaded?.StopCoroutines(this);
            }
            activeSelf = value;
        }

        // Takes the object out of the scene: an asset that Instantiate copies, never started, updated or hit.
        public GameObject MakePrefab()
        {
            Scene.loaded?.roots.Remove(this);
            return this;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public IEnumerable<T> GetComponents<T>() where T : class => components.OfType<T>();

        // Searches the object itself, then its children at any depth.
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        // An active object of the loaded scene with that name.
        public static GameObject Find(string name) => Scene.loaded.Objects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            // References that point at other objects of the copied hierarchy still point at the
            // original's, unlike Unity, which remaps them onto the copy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the coroutine at once up to its first yield; the engine resumes it when its wait is over.
        public Coroutine StartCoroutine(IEnumerator routine) => Scene.loaded.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => Scene.loaded.StopCoroutine(routine);

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        // Puts this object under parent, keeping its local position, rotation and scale.
        public void SetParent(Transform newParent)
        {
            // A null parent throws here, unlike Unity, where SetParent(null) makes the object a
            // root again.
            if (parent == null)
            {
                Scene.loaded?.roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            parent.children.Add(this);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        // Moves along the object's own axes.
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        // A child with that name, active or not.
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
    }
}
