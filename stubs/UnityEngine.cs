// Stand-in for the Unity engine: only the members that the game's scripts call, so that they
// build and run outside Unity. EngineHost plays the frames that Unity's player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        internal bool Contains(float px, float py)
        {
            return px >= x && px < x + width && py >= y && py < y + height;
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    // The objects made are the scene.
    public class GameObject
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return scene.Find(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public static class Time
    {
        /// <summary>
        /// A writable field that EngineHost sets each frame; in Unity it is read-only.
        /// </summary>
        public static float deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600 here; in Unity these give the actual screen size.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Settable here, unlike Unity, where it is read-only.
        /// </summary>
        public static string persistentDataPath { get; set; }

        public static void OpenURL(string url)
        {
            // Only prints the address, which the tests read back; Unity opens it.
            Console.WriteLine("OpenURL " + url);
        }
    }

    // Kept in a file in persistentDataPath, read again when that folder changes or a new start forgets them.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs;
        private static string loadedFrom;

        private static Dictionary<string, string> Prefs
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (prefs == null || loadedFrom != file)
                {
                    loadedFrom = file;
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int split = line.IndexOf('=');
                            prefs[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value.ToString();
        }

        public static string GetString(string key)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static void Save()
        {
            Dictionary<string, string> current = Prefs;
            File.WriteAllLines(loadedFrom, current.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Forget()
        {
            prefs = null;
        }
    }

    public class Texture
    {
    }

    // Keeps the image's bytes as they are: nothing is decoded.
    public class Texture2D : Texture
    {
        private byte[] image = new byte[0];

        public Texture2D(int width, int height)
        {
        }

        /// <summary>
        /// Always returns true and keeps the bytes undecoded, unlike Unity, which decodes PNG or
        /// JPG data and returns false when it cannot.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            image = data;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            // Gives back the bytes last loaded, not a PNG encoding of pixels as in Unity.
            return image;
        }
    }

    // Fetches file:// addresses at once and http:// ones in the background; a failed fetch is done and empty.
    public class WWW
    {
        private static readonly HttpClient http = new HttpClient();
        private readonly Task<byte[]> fetch;

        public WWW(string url)
        {
            Uri uri = new Uri(url);
            if (!uri.IsFile)
            {
                fetch = http.GetByteArrayAsync(uri);
                return;
            }
            try
            {
                fetch = Task.FromResult(File.ReadAllBytes(uri.LocalPath));
            }
            catch (IOException e)
            {
                fetch = Task.FromException<byte[]>(e);
            }
        }

        public bool isDone
        {
            get { return fetch.IsCompleted; }
        }

        private byte[] bytes
        {
            get { return fetch.IsCompletedSuccessfully ? fetch.Result : new byte[0]; }
        }

        // Null unless the fetch failed.
        public string error
        {
            get { return fetch.IsFaulted ? fetch.Exception.GetBaseException().Message : fetch.IsCanceled ? "canceled" : null; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(1, 1);
                tex.LoadImage(bytes);
                return tex;
            }
        }
    }

    public class GUIStyle
    {
    }

    public static class GUI
    {
        /// <summary>
        /// Stored but unused: OnGUI order and which button gets a click do not follow depth here,
        /// unlike Unity.
        /// </summary>
        public static int depth;
        internal static float[] click;

        // True once, for the first button drawn under the host's click.
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            if (click == null || !position.Contains(click[0], click[1]))
            {
                return false;
            }
            click = null;
            return true;
        }
    }
}
