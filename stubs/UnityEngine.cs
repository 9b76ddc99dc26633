// Stand-in for the parts of the Unity engine that the game calls; it is not Unity. Objects and
// components, transforms, prefabs and tables loaded from src/Resources, JSON, saved prefs, the
// mouse axes and a sound device that prints what it plays. Host.cs runs its frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Has no == overload, so a destroyed object is not equal to null here, while Unity makes a
    /// destroyed object compare equal to null.
    /// </summary>
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Clone(original, parent);
            copy.name += "(Clone)";
            // Sends Awake to every script in the copy, inactive ones too; Unity sends it only to
            // scripts whose object is active in the hierarchy.
            foreach (MonoBehaviour behaviour in copy.Behaviours(false))
            {
                behaviour.Send("Awake");
            }
            return copy;
        }

        private static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.m_Components.Skip(1))
            {
                // Only the component type is copied, not its field values, so a Text's text or a
                // Button's listeners start empty; Unity's Instantiate copies serialized values.
                copy.AddComponent(component.GetType(), false);
            }
            foreach (Transform child in original.transform.m_Children)
            {
                Clone(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Destroys at once: a GameObject leaves the scene with its whole tree, a component leaves
        /// its GameObject. Each MonoBehaviour that goes gets OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity instead destroys at the end of the current frame, so until then the object is
            // still in the scene.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null);
                GameObject.s_Scene.Remove(gameObject);
                gameObject.Behaviours(false).ForEach(behaviour => behaviour.Send("OnDestroy"));
            }
            else if (obj is Component component && component.gameObject.m_Components.Remove(component))
            {
                (component as MonoBehaviour)?.Send("OnDestroy");
            }
        }
    }

    public class GameObject : Object
    {
        /// <summary>The roots of the scene; a new GameObject starts as one.</summary>
        internal static List<GameObject> s_Scene = new List<GameObject>();
        internal List<Component> m_Components = new List<Component>();
        private bool m_Active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform), false);
            s_Scene.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get { return m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts.
            m_Active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        internal Component AddComponent(Type type, bool awake)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            m_Components.Add(component);
            if (awake)
            {
                (component as MonoBehaviour)?.Send("Awake");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>This object and all below it, or only its active part.</summary>
        internal List<GameObject> Tree(bool activeOnly)
        {
            List<GameObject> list = new List<GameObject>();
            if (!activeOnly || m_Active)
            {
                list.Add(this);
                foreach (Transform child in transform.m_Children)
                {
                    list.AddRange(child.gameObject.Tree(activeOnly));
                }
            }
            return list;
        }

        internal List<MonoBehaviour> Behaviours(bool activeOnly)
        {
            return Tree(activeOnly).SelectMany(gameObject => gameObject.m_Components.OfType<MonoBehaviour>()).ToList();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        /// <summary>
        /// Keeps the local pose, so the world pose follows the new parent; Unity's SetParent with
        /// one argument keeps the world pose instead.
        /// </summary>
        internal void SetParent(Transform parent)
        {
            m_Parent?.m_Children.Remove(this);
            GameObject.s_Scene.Remove(gameObject);
            m_Parent = parent;
            if (parent == null)
            {
                GameObject.s_Scene.Add(gameObject);
            }
            else
            {
                parent.m_Children.Add(this);
            }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition; }
            set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_Started;

        /// <summary>Calls the message (Awake, Start, Update, ...) where the script writes one.</summary>
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(System.Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        internal System.Numerics.Vector3 Numerics
        {
            get { return new System.Numerics.Vector3(x, y, z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Numerics + b.Numerics);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Numerics - b.Numerics);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        private const float Deg = MathF.PI / 180;
        internal System.Numerics.Quaternion m_Value;

        internal static Quaternion identity
        {
            get { return new Quaternion { m_Value = System.Numerics.Quaternion.Identity }; }
        }

        /// <summary>Turns z degrees about z, then x about x, then y about y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { m_Value = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg) };
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion { m_Value = System.Numerics.Quaternion.Inverse(q.m_Value) };
        }

        /// <summary>The angles that Euler takes, each in 0 to 360.</summary>
        internal Vector3 eulerAngles
        {
            get
            {
                System.Numerics.Quaternion q = m_Value;
                float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
                float y = MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float z = MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3((x / Deg + 360) % 360, (y / Deg + 360) % 360, (z / Deg + 360) % 360);
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion { m_Value = a.m_Value * b.m_Value };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            return new Vector3(System.Numerics.Vector3.Transform(v.Numerics, q.m_Value));
        }
    }

    public class Camera : Component
    {
        public RenderTexture targetTexture;
    }

    public class Canvas : Component
    {
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// Ignores width, height and depth and allocates nothing, unlike Unity, which makes a
        /// texture of that size.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>The stand-in sound device: it prints each clip it plays.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("sound: " + clip.name + " at " + volumeScale);
        }
    }

    /// <summary>
    /// Loads from src/Resources, copied beside the built program: a prefab from path.prefab (one
    /// line an object, two spaces of indent a level, its name, then its component types), a
    /// TextAsset from path.json, any other asset from a file of that name. Null when none is there.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            if (typeof(T) == typeof(GameObject))
            {
                return LoadPrefab(file) as T;
            }
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileName(path);
            if (asset is TextAsset textAsset)
            {
                textAsset.text = File.ReadAllText(file);
            }
            return asset;
        }

        private static GameObject LoadPrefab(string file)
        {
            List<Transform> levels = new List<Transform>();
            foreach (string line in File.ReadAllLines(file).Where(line => line.Trim().Length > 0))
            {
                int level = (line.Length - line.TrimStart().Length) / 2;
                string[] words = line.Trim().Split(' ');
                GameObject gameObject = new GameObject(words[0]);
                foreach (string word in words.Skip(1))
                {
                    gameObject.AddComponent(typeof(Object).Assembly.GetTypes().First(type => type.Name == word), false);
                }
                levels.RemoveRange(level, levels.Count - level);
                if (level > 0)
                {
                    gameObject.transform.SetParent(levels[level - 1]);
                }
                levels.Add(gameObject.transform);
            }
            // A prefab is an asset, not a part of the scene.
            GameObject.s_Scene.Remove(levels[0].gameObject);
            return levels[0].gameObject;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Also reads and writes public properties, which Unity's JsonUtility skips; both handle
        /// public fields.
        /// </summary>
        private static JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_Options);
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        }
    }

    /// <summary>Saved ints in PlayerPrefs.txt in the working folder, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        private const string FilePath = "PlayerPrefs.txt";

        private static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
        }

        public static int GetInt(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            // Rewrites the file on every set; Unity keeps prefs in memory and writes them on
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(FilePath, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    /// <summary>The mouse axes, moved by the host while a drag runs.</summary>
    public static class Input
    {
        internal static float s_MouseX;
        internal static float s_MouseY;

        public static float GetAxis(string axisName)
        {
            // An unknown axis name gives 0 here, where Unity throws an ArgumentException for an
            // axis that is not set up.
            return axisName == "Mouse X" ? s_MouseX : axisName == "Mouse Y" ? s_MouseY : 0;
        }
    }
}
