// Stand-in for Unity (UnityEngine), which is not here: objects, components and the scene, written
// from what the scripts in src/ call. It is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        static Object Alive(Object o) => o is null || o.destroyed ? null : o;

        /// <summary>
        /// Only a GameObject can be copied in this stub. Unity's Instantiate also takes a component
        /// or other object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Copy((GameObject)(Object)original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject copy = (GameObject)(Object)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        // Copies the object with its children and their components, fields and all, into the scene.
        static GameObject Copy(GameObject original, Transform parent) {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Skip(1)) {
                // MemberwiseClone copies fields shallowly. A field that points into the original's
                // hierarchy still points at the original, whereas Unity redirects such references
                // to the matching parts of the copy.
                Component field = (Component)component.MemberwiseClone();
                field.gameObject = copy;
                if (field is MonoBehaviour behaviour) behaviour.started = false;
                copy.components.Add(field);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        // As in Unity, Destroy takes effect at the end of the frame; DestroyImmediate at once.
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        public static void DestroyImmediate(Object obj) {
            GameObject gone = (GameObject)obj;
            gone.transform.parent = null;
            foreach (GameObject part in Engine.Tree(gone).ToList()) {
                Engine.scene.Remove(part);
                part.destroyed = true;
                foreach (Component component in part.components) component.destroyed = true;
            }
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool active { get => activeSelf; set => SetActive(value); }
        public void SetActive(bool value) => activeSelf = value;
        // An inactive object hides its children.
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        string path => (transform.parent == null ? "" : transform.parent.gameObject.path) + "/" + name;

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // "/A/B/C" is a path from a root object; any other name is looked for anywhere.
        public static GameObject Find(string name) =>
            Engine.scene.FirstOrDefault(g => g.activeInHierarchy && (name.StartsWith("/") ? g.path : g.name) == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.repeats.Add(new Engine.Repeat { owner = this, method = methodName, next = Time.time + time, period = repeatRate });

        // Runs to the first yield now; each later frame resumes it once.
        public void StartCoroutine_Auto(IEnumerator routine) {
            if (routine.MoveNext()) Engine.routines.Add((this, routine));
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent {
            get => parentTransform;
            set {
                // The local position is kept, so the world position moves with the new parent.
                // Unity's parent setter keeps the world position instead.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position {
            // Only parent positions add up here. Unity's world position also applies each parent's
            // rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += translation;
    }
}
