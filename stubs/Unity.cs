// Stand-in for the Unity engine (UnityEngine; UI widgets and scene loading in UnityUI.cs): no renderer, no physics.
// One static scene that the host runs a frame at a time with Engine.Frame(). Transforms carry translation only:
// a world position is the parent's position plus the local one; rotation and scale stay local.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BigGustave;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }

    public static implicit operator bool(Object obj)
    {
        return !ReferenceEquals(obj, null) && !obj.destroyed;
    }
    public static bool operator ==(Object a, Object b)
    {
        if (!a || !b)
        {
            return !a && !b;
        }
        return ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }
    public static T Instantiate<T>(T original, Transform parent = null) where T : Object
    {
        Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
        // Only a GameObject can be cloned; a component throws InvalidCastException, unlike Unity,
        // which clones its object and returns the copied component.
        GameObject source = (GameObject)(Object)original;
        GameObject copy = Copy(source, copies);
        foreach (KeyValuePair<Object, Object> pair in copies)
        {
            if (!(pair.Key is Component) || pair.Key is Transform)
            {
                continue;
            }
            // fields that point inside the original point at their copies
            for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(pair.Key);
                    Object inside;
                    if (value is Object && copies.TryGetValue((Object)value, out inside))
                    {
                        value = inside;
                    }
                    // Every instance field below Component is copied, private or unserialized too,
                    // unlike Unity; MonoBehaviour's started flag comes along, so a clone of a
                    // started behaviour gets no Start call.
                    field.SetValue(pair.Value, value);
                }
            }
        }
        copy.name = source.name + "(Clone)";
        copy.transform.Attach(parent);
        return (T)(Object)copy;
    }
    static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
    {
        GameObject copy = new GameObject(original.name);
        copy.SetActive(original.activeSelf);
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        copy.transform.localScale = original.transform.localScale;
        copies[original] = copy;
        copies[original.transform] = copy.transform;
        foreach (Component component in original.components)
        {
            if (!(component is Transform))
            {
                Component added = (Component)Activator.CreateInstance(component.GetType());
                added.gameObject = copy;
                copy.components.Add(added);
                copies[component] = added;
            }
        }
        foreach (Transform child in original.transform.children)
        {
            Copy(child.gameObject, copies).transform.Attach(copy.transform);
        }
        return copy;
    }
    public static void Destroy(Object obj)
    {
        // The object tests false at once, not at frame end as in Unity; a component argument
        // throws InvalidCastException.
        GameObject gameObject = (GameObject)obj;
        gameObject.transform.Detach();
        Kill(gameObject);
    }
    static void Kill(GameObject gameObject)
    {
        gameObject.destroyed = true;
        foreach (Component component in gameObject.components)
        {
            component.destroyed = true;
        }
        foreach (Transform child in gameObject.transform.children)
        {
            Kill(child.gameObject);
        }
    }
    public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
    {
        Destroy(obj);
    }
    public static void DontDestroyOnLoad(Object target)
    {
        ((GameObject)target).kept = true;
    }
}

public class GameObject : Object
{
    public Transform transform;
    public List<Component> components = new List<Component>();
    internal bool kept;
    bool active = true;

    public GameObject(string name = "New Game Object")
    {
        this.name = name;
        Engine.roots.Add(this);
        transform = AddComponent<Transform>();
    }
    public bool activeSelf { get { return active; } }
    public void SetActive(bool value)
    {
        active = value;
    }
    public static GameObject Find(string name)
    {
        foreach (GameObject gameObject in Engine.Active())
        {
            // Only a whole-name match counts; slashes are not walked as a path as in Unity.
            if (gameObject.name == name)
            {
                return gameObject;
            }
        }
        return null;
    }
    public T GetComponent<T>()
    {
        foreach (Component component in components)
        {
            if (component is T)
            {
                return (T)(object)component;
            }
        }
        return default(T);
    }
    public T AddComponent<T>() where T : Component, new()
    {
        // No Awake or OnEnable is ever called in this stub, unlike Unity.
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public override string name
    {
        get { return gameObject.name; }
        set { gameObject.name = value; }
    }
    public Transform transform { get { return gameObject.transform; } }
    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

public class Transform : Component
{
    public Vector3 localPosition;
    /// <summary>
    /// A new transform's rotation is all zeros, unlike Unity, where it starts as the identity.
    /// </summary>
    public Quaternion localRotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            Vector3 world = position;
            Attach(value);
            position = world;
        }
    }
    public Vector3 position
    {
        get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
        set { localPosition = parentTransform ? value - parentTransform.position : value; }
    }
    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index)
    {
        return children[index];
    }
    internal void Detach()
    {
        if (parentTransform)
        {
            parentTransform.children.Remove(this);
        }
        else
        {
            Engine.roots.Remove(gameObject);
        }
    }
    internal void Attach(Transform newParent)
    {
        Detach();
        parentTransform = newParent;
        if (newParent)
        {
            newParent.children.Add(this);
        }
        else
        {
            Engine.roots.Add(gameObject);
        }
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Routine running = new Engine.Routine();
        running.owner = this;
        running.body = routine;
        Engine.routines.Add(running);
        Engine.Step(running);
    }
    public static void print(object message)
    {
        Debug.Log(message);
    }
}

// The host's side of the engine: the scene's root objects and the frame.
public static class Engine
{
    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
    }
    public static List<GameObject> roots = new List<GameObject>();
    internal static List<Routine> routines = new List<Routine>();
    internal static AsyncOperation loading;

    public static List<GameObject> Active()
    {
        List<GameObject> list = new List<GameObject>();
        foreach (GameObject root in roots.ToArray())
        {
            Collect(root.transform, list);
        }
        return list;
    }
    static void Collect(Transform transform, List<GameObject> list)
    {
        if (transform.gameObject.activeSelf)
        {
            list.Add(transform.gameObject);
            foreach (Transform child in transform.children.ToArray())
            {
                Collect(child, list);
            }
        }
    }
    public static void Reset()
    {
        foreach (GameObject root in roots.ToArray())
        {
            Object.Destroy(root);
        }
        routines.Clear();
        loading = null;
        Input.touches = new Touch[0];
        Application.quit = false;
    }
    public static void Frame()
    {
        // Only Start and Update run; FixedUpdate and LateUpdate never do, unlike Unity.
        List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        foreach (GameObject gameObject in Active())
        {
            foreach (Component component in gameObject.components)
            {
                if (component is MonoBehaviour)
                {
                    behaviours.Add((MonoBehaviour)component);
                }
            }
        }
        foreach (MonoBehaviour behaviour in behaviours)
        {
            if (behaviour && !behaviour.started)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }
        Resume(typeof(WaitForFixedUpdate));
        foreach (MonoBehaviour behaviour in behaviours)
        {
            if (behaviour)
            {
                Call(behaviour, "Update");
            }
        }
        Resume(null);
        AsyncOperation load = loading;
        // Progress is not measured: it rises 0.1 a frame up to 0.9, then a later frame with
        // activation allowed swaps the scene, unlike Unity's real load.
        if (load != null && load.progress < 0.9f)
        {
            load.progress = Math.Min(0.9f, load.progress + 0.1f);
        }
        else if (load != null && load.allowSceneActivation)
        {
            loading = null;
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.kept)
                {
                    Object.Destroy(root);
                }
            }
            SceneManager.scenes[load.scene]();
            load.progress = 1;
            load.isDone = true;
        }
        Resume(typeof(WaitForEndOfFrame));
        Input.key = KeyCode.None;
        if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
        {
            Input.touches = new Touch[0];
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            Input.touches[i].phase = TouchPhase.Stationary;
        }
    }
    static void Call(MonoBehaviour behaviour, string method)
    {
        MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (info != null)
        {
            info.Invoke(behaviour, null);
        }
    }
    // Resumes the coroutines that wait on this kind: null stands for null or an AsyncOperation.
    static void Resume(Type wait)
    {
        foreach (Routine routine in routines.ToArray())
        {
            object current = routine.body.Current;
            AsyncOperation operation = current as AsyncOperation;
            // Any other yielded value, such as a nested IEnumerator, never matches, so its
            // coroutine is never resumed; Unity waits for it.
            Type kind = current == null || operation != null ? null : current.GetType();
            // Only a destroyed owner ends its routines; in Unity deactivating the object does too.
            if (!routine.owner)
            {
                routines.Remove(routine);
            }
            else if (kind == wait && (operation == null || operation.isDone))
            {
                Step(routine);
            }
        }
    }
    internal static void Step(Routine routine)
    {
        if (!routine.body.MoveNext())
        {
            routines.Remove(routine);
        }
    }
}

public class WaitForEndOfFrame
{
}

public class WaitForFixedUpdate
{
}

public class AsyncOperation
{
    public float progress;
    public bool allowSceneActivation = true;
    public bool isDone;
    internal string scene;
}

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
    public static float Distance(Vector2 a, Vector2 b)
    {
        return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }
}

public struct Vector3
{
    public static Vector3 zero = new Vector3(0, 0, 0);
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }
    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }
    public override string ToString()
    {
        return "(" + x + ", " + y + ", " + z + ")";
    }
}

public struct Quaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }
    // Unity's order: z, then x, then y, in degrees
    public static Quaternion Euler(Vector3 euler)
    {
        float radians = (float)Math.PI / 180;
        System.Numerics.Quaternion q = System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * radians, euler.x * radians, euler.z * radians);
        return new Quaternion(q.X, q.Y, q.Z, q.W);
    }
}

public struct Rect
{
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}

public static class Mathf
{
    public static float Abs(float f)
    {
        return Math.Abs(f);
    }
    // a critically damped spring that reaches target in about smoothTime
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
    {
        // No maxSpeed and no overshoot guard, unlike Unity's, which clamps at target.
        float omega = 2f / smoothTime;
        float x = omega * Time.deltaTime;
        float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        float change = current - target;
        float temp = (currentVelocity + omega * change) * Time.deltaTime;
        currentVelocity = (currentVelocity - omega * temp) * decay;
        return target + (change + temp) * decay;
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }
}

public static class Time
{
    /// <summary>
    /// Fixed, unlike Unity's measured frame time.
    /// </summary>
    public static float deltaTime = 1f / 30;
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public enum KeyCode { None, A, Escape }

public enum TouchPhase { Began, Moved, Stationary, Ended }

public struct Touch
{
    public Vector2 position;
    public TouchPhase phase;
}

// The host sets the fingers and the key pressed for one frame; Unity's mouse is the first finger.
public static class Input
{
    public static Touch[] touches = new Touch[0];
    public static KeyCode key;

    public static int touchCount { get { return touches.Length; } }
    public static Vector3 mousePosition
    {
        get { return touches.Length > 0 ? new Vector3(touches[0].position.x, touches[0].position.y, 0) : Vector3.zero; }
    }
    public static Touch GetTouch(int index)
    {
        return touches[index];
    }
    public static bool GetKey(KeyCode code)
    {
        return key == code;
    }
    public static bool GetKeyDown(KeyCode code)
    {
        // Same as GetKey, since the host sets a key for one frame only; Unity tells a press from a
        // hold.
        return key == code;
    }
    public static bool GetMouseButton(int button)
    {
        // The button number is ignored, unlike Unity.
        return touches.Length > 0 && touches[0].phase != TouchPhase.Ended;
    }
    public static bool GetMouseButtonUp(int button)
    {
        return touches.Length > 0 && touches[0].phase == TouchPhase.Ended;
    }
}

public enum RuntimePlatform { Android, IPhonePlayer }

public static class Application
{
    public static RuntimePlatform platform = RuntimePlatform.Android;
    public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cat");
    public static bool quit;

    public static void OpenURL(string url)
    {
        // Only writes the URL to the console.
        Console.WriteLine("OpenURL " + url);
    }
    public static void Quit()
    {
        // Only sets a flag for the host; nothing stops, unlike Unity.
        quit = true;
    }
}

public static class Screen
{
    public static int width = 720;
    public static int height = 1280;
}

public static class PlayerPrefs
{
    static string FileName { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

    static Dictionary<string, int> Read()
    {
        if (!File.Exists(FileName))
        {
            return new Dictionary<string, int>();
        }
        return JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FileName));
    }
    public static bool HasKey(string key)
    {
        return Read().ContainsKey(key);
    }
    public static void SetInt(string key, int value)
    {
        Dictionary<string, int> prefs = Read();
        prefs[key] = value;
        File.WriteAllText(FileName, JsonConvert.SerializeObject(prefs));
    }
    public static void DeleteAll()
    {
        File.Delete(FileName);
    }
}

public static class Resources
{
    public static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

    public static Object Load(string path)
    {
        Object prefab;
        prefabs.TryGetValue(path, out prefab);
        return prefab;
    }
}

public enum TextureFormat { RGB24 }

public class Texture2D : Object
{
    public int width;
    public int height;

    public Texture2D(int width, int height, TextureFormat format, bool mipChain)
    {
        this.width = width;
        this.height = height;
    }
    // no renderer: the screen read is black
    public void ReadPixels(Rect source, int destX, int destY)
    {
    }
    public byte[] EncodeToPNG()
    {
        return PngBuilder.Create(width, height, false).Save();
    }
    /// <summary>
    /// Does nothing, as Apply below, unlike Unity.
    /// </summary>
    public void Compress(bool highQuality)
    {
    }
    public void Apply()
    {
    }
}

public class Sprite : Object
{
    public Rect rect;

    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
    {
        // Texture and pivot are dropped, unlike Unity.
        Sprite sprite = new Sprite();
        sprite.rect = rect;
        return sprite;
    }
}

public class MeshRenderer : Component
{
    public bool enabled = true;
}

// A pinhole at the camera's position looking along +z, 60 degrees of vertical view; z is the depth.
public class Camera : Component
{
    public static Camera main
    {
        get
        {
            // Picks the first active object with a Camera; Unity picks one tagged MainCamera.
            foreach (GameObject gameObject in Engine.Active())
            {
                if (gameObject.GetComponent<Camera>())
                {
                    return gameObject.GetComponent<Camera>();
                }
            }
            return null;
        }
    }
    static float Focal()
    {
        return Screen.height / 2f / (float)Math.Tan(Math.PI / 6);
    }
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 d = position - transform.position;
        return new Vector3(Screen.width / 2f + Focal() * d.x / d.z, Screen.height / 2f + Focal() * d.y / d.z, d.z);
    }
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float scale = position.z / Focal();
        return transform.position + new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, position.z);
    }
}
