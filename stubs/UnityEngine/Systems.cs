// Stand-in for Unity's runtime services and components (UnityEngine): time, input, application,
// preferences, physics, camera, animator, audio and WWW, as src/ calls them. It is not Unity's code.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    // The host sets axes, buttons, touches and acceleration.
    public static class Input {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 acceleration;
        /// <summary>
        /// The stored value is returned at once. Unity smooths keyboard axes toward their target
        /// over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public struct Touch {
        public Vector2 position;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application {
        public static int targetFrameRate;
        public static RuntimePlatform platform;
        public static string persistentDataPath;
        public static int loadedLevel { get; internal set; }

        // Takes effect at the next frame.
        public static void LoadLevel(int index) {
            if (index < Engine.Scenes.Count) Engine.pending = index;
        }

        /// <summary>
        /// A name not in the build order gives -1, which clears any pending load. Unity logs an
        /// error instead.
        /// </summary>
        public static void LoadLevel(string name) => Engine.pending = Engine.Scenes.IndexOf(name);
    }

    // Kept in memory.
    public static class PlayerPrefs {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;
        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? string.Empty;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The box of the given size around its object's position.
    public class Collider : Behaviour {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
    }

    public class Collision {
        public GameObject gameObject;
    }

    public class Rigidbody : Component {
        public bool isKinematic;
    }

    public record struct Ray(Vector3 origin, Vector3 direction);

    public struct RaycastHit {
        public Collider collider;
    }

    public static class Physics {
        // Finds the nearest collider that the ray meets within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider collider in Engine.Colliders()) {
                float near = 0, far = nearest;
                for (int i = 0; i < 3; i++) {
                    float low = collider.transform.position[i] - collider.size[i] / 2 - ray.origin[i], high = low + collider.size[i], d = ray.direction[i];
                    if (d == 0) {
                        if (low > 0 || high < 0) far = -1;
                    } else {
                        near = Math.Max(near, Math.Min(low / d, high / d));
                        far = Math.Min(far, Math.Max(low / d, high / d));
                    }
                }
                if (near <= far) {
                    nearest = near;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // The ray starts at the camera moved by the point's x and y in world units and points along +z.
        public Ray ScreenPointToRay(Vector2 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
    }

    public class Animator : Behaviour {
        public string state = string.Empty;
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Triggers are only recorded, and no state ever changes. In Unity, a trigger drives the
        /// animator's transitions.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state };
    }

    public struct AnimatorStateInfo {
        internal string name;
        public bool IsName(string name) => name == this.name;
    }

    public class AudioSource : Behaviour {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class AudioListener : Behaviour {
        public static bool pause;
    }

    public class Sprite : Object {
    }

    public class TextMesh : Component {
    }

    public class WWWForm {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    // Posts the form over HTTP, through HttpClient's default proxy, and waits for the reply.
    public class WWW {
        public readonly byte[] bytes;

        public WWW(string url, WWWForm form) {
            try {
                using HttpClient client = new HttpClient();
                bytes = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result.Content.ReadAsByteArrayAsync().Result;
            } catch (AggregateException) {
                bytes = new byte[0];
            }
        }
    }
}
