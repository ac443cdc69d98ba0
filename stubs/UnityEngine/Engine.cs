// Stand-in for Unity's player loop, the part that the host drives: the build order, scene loads,
// frames, contacts, repeated invokes and coroutines. It is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        // Scene names in build order, and the host's builder, called with the index of each scene that loads.
        public static readonly List<string> Scenes = new List<string>();
        public static Action<int> Builder;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int pending = -1;
        static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

        internal class Repeat {
            public MonoBehaviour owner;
            public string method;
            public float next, period;
        }

        // Starts over with an empty scene, time at 0 and no input, preferences or build order.
        public static void Reset() {
            scene.Clear();
            repeats.Clear();
            routines.Clear();
            touching.Clear();
            doomed.Clear();
            Scenes.Clear();
            pending = -1;
            Time.time = 0;
            Time.timeScale = 1;
            Input.axes.Clear();
            Input.buttons.Clear();
            Input.touches.Clear();
            Input.acceleration = default;
            PlayerPrefs.prefs.Clear();
            AudioListener.pause = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        // Makes the object a prefab: an asset outside the scene, which only Instantiate brings in.
        public static GameObject Asset(GameObject prefab) {
            foreach (GameObject part in Tree(prefab).ToList()) scene.Remove(part);
            return prefab;
        }

        public static void Frames(int count) {
            for (int i = 0; i < count; i++) Frame();
        }

        // One frame of 0.02 s.
        public static void Frame() {
            if (pending >= 0) {
                foreach (GameObject old in scene.ToList()) Object.DestroyImmediate(old);
                repeats.Clear();
                routines.Clear();
                touching.Clear();
                Application.loadedLevel = pending;
                pending = -1;
                Builder(Application.loadedLevel);
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> fresh = Behaviours().Where(b => !b.started).ToList();
            foreach (MonoBehaviour b in fresh) {
                b.started = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in fresh) Send(b, "Start");
            if (Time.timeScale > 0) {
                foreach (MonoBehaviour b in Behaviours()) Send(b, "FixedUpdate");
                Contacts();
            }
            foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
            foreach (Repeat r in repeats.ToList()) {
                if (r.owner.destroyed) repeats.Remove(r);
                else if (Time.time >= r.next) {
                    r.next += r.period;
                    Send(r.owner, r.method);
                }
            }
            foreach ((MonoBehaviour owner, IEnumerator routine) r in routines.ToList())
                if (r.owner.destroyed || !r.routine.MoveNext()) routines.Remove(r);
            foreach (GameObject gone in doomed.ToList()) Object.DestroyImmediate(gone);
            doomed.Clear();
        }

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            root.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(root);

        // The components of the given type on the active objects of the scene.
        static List<T> Active<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        static List<MonoBehaviour> Behaviours() => Active<MonoBehaviour>();
        internal static List<Collider> Colliders() => Active<Collider>().Where(c => c.enabled).ToList();

        // Messages go by name to enabled behaviours of active objects.
        static void Send(MonoBehaviour b, string message, params object[] args) {
            if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return;
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        // Two colliders that begin to overlap tell the behaviours of both objects.
        static void Contacts() {
            List<Collider> colliders = Colliders();
            List<(Collider, Collider)> now = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Enumerable.Range(0, 3).All(k =>
                        Math.Abs(a.transform.position[k] - b.transform.position[k]) * 2 < a.size[k] + b.size[k])) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
                        foreach (MonoBehaviour behaviour in self.GetComponents<MonoBehaviour>())
                            if (a.isTrigger || b.isTrigger) Send(behaviour, "OnTriggerEnter", other);
                            else Send(behaviour, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                }
            touching = now;
        }
    }
}
