// Stand-in for Unity: engine services (PlayerPrefs, Time, Input, Screen, Application, Debug, GUI,
// Social, WWW, the Android bridge) and the plain components the scripts use. Nothing is drawn,
// played or simulated.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for this run only, while Unity's PlayerPrefs are saved to disk and
        /// survive a restart.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 by 1280 until set from inside UnityEngine, where Unity reports the real
        /// screen size.
        /// </summary>
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Only records the URL for the host, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { UnityHost.OpenedURL = url; }

        /// <summary>
        /// Only sets a flag and the program goes on running, while Unity's player quits.
        /// </summary>
        public static void Quit() { UnityHost.QuitCalled = true; }
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
        internal static readonly List<Touch> pendingTouches = new List<Touch>();
        internal static Vector2? pendingClick;
        static readonly List<KeyCode> keys = new List<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();
        internal static Vector2? click;

        // What the host pressed, touched or clicked holds for one frame.
        internal static void NextFrame()
        {
            keys.Clear();
            keys.AddRange(pendingKeys);
            pendingKeys.Clear();
            touches.Clear();
            touches.AddRange(pendingTouches);
            pendingTouches.Clear();
            click = pendingClick;
            pendingClick = null;
        }

        internal static void Clear()
        {
            pendingKeys.Clear();
            pendingTouches.Clear();
            pendingClick = null;
            NextFrame();
        }

        /// <summary>
        /// A key holds only for one frame, while Unity's GetKey stays true as long as the key is
        /// down.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            UnityHost.Logs.Add(line);
            Console.WriteLine(line);
        }
    }

    public class GUIStyle { }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class GUI
    {
        // True when the host clicked inside the rectangle during this frame's OnGUI.
        public static bool Button(Rect position, string text)
        {
            return Input.click.HasValue && position.Contains(Input.click.Value);
        }

        public static void DrawTexture(Rect position, Texture image) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Camera : Behaviour
    {
        float? fixedAspect;

        public float orthographicSize = 5f;

        public float aspect
        {
            get { return fixedAspect ?? (float)Screen.width / Screen.height; }
            set { fixedAspect = value; }
        }

        // The first active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.IsLive && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop even for a clip that does not loop, while in Unity it
        /// turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Behaviour
    {
        // The last state played, for the host to read.
        public string state { get; private set; }

        public void Play(string stateName) { state = stateName; }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class Collider2D : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>
        /// Ignores the force, while in Unity it moves the body through physics.
        /// </summary>
        public void AddForce(Vector2 force) { }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    // Nobody is signed in to a game service here, so every report fails.
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback(false);
        }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    // A real HTTP POST of the form, made when the WWW is created; text is "" when it failed.
    public sealed class WWW : YieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public string text { get; } = "";
        public string error { get; }
        /// <summary>
        /// The post has already finished inside the constructor, blocking for up to five seconds,
        /// whereas Unity's WWW loads in the background and is not done at first.
        /// </summary>
        public bool isDone { get { return true; } }

        public WWW(string url, WWWForm form)
        {
            try
            {
                using (HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult())
                {
                    text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                text = "";
                error = e.Message;
            }
        }
    }

    // There is no Android device or Java VM here: calls do nothing and return defaults.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return default(T); }

        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // Java's callbacks arrive through Invoke, which calls the proxy's own method by name.
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(this, args);
            return null;
        }
    }
}
