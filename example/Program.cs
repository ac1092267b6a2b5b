// The start: does the host's part that the Unity editor and the phone would do. It builds the scenes and
// prefabs, runs frames, and turns typed lines into touches, keys, button presses and what the camera sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Acts as the host for the example app: it builds the objects the editor and the phone would
/// supply, then turns typed lines into input and frames. Start clears the engine and sets the
/// platform and camera device. It registers the prefabs and the MainScene builder, and leaves the
/// loading screen objects (Slider and AppLoad) as live roots. Run sets the static input state
/// (Input.touches, Input.key), presses a button or changes what the tracker sees, and then advances
/// one Engine.Frame. That input stays in the statics until a later line replaces it. Main feeds
/// console lines to Run until input ends or the app sets Application.quit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the platform is Android; any argument must be a RuntimePlatform member
        // name such as IPhonePlayer, or Enum.Parse throws.
        Start(args.Length > 0 ? args[0] : "Android");
        string line;
        // Application.quit is checked before each read, so a line that makes the app quit ends the
        // loop without waiting for more input.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // A new start of the app on this platform, with the game's statics and the camera as at launch.
    public static void Start(string platform)
    {
        // Start can run more than once in one process, as the tests do to relaunch the app, so the
        // engine is reset before anything new is built.
        Engine.Reset();
        Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
        Directory.CreateDirectory(Application.persistentDataPath);
        CameraDevice.Instance = new CameraDevice();
        // A static of the game that is set back to 0 by hand, so its value does not carry over
        // from an earlier Start.
        Gloab.modelPlaced = 0;
        // The builder runs under the name MainScene; assigning by key replaces any builder
        // registered by an earlier Start.
        SceneManager.scenes["MainScene"] = MainScene;
        GameObject tutorial = new GameObject("FirstGame");
        ScrollCroller scroll = tutorial.AddComponent<ScrollCroller>();
        scroll.m_ScrollRect = Child("ScrollView", tutorial).AddComponent<ScrollRect>();
        scroll.m_Scrollbar = Child("Scrollbar", tutorial).AddComponent<Scrollbar>();
        // Instantiated copies get "(Clone)" after the name, so the live tutorial is found as
        // FirstGame(Clone) and not as this template.
        Prefab("Prefab/FirstGame", tutorial);
        Prefab("Prefab/SucessTip", new GameObject("SucessTip")).AddComponent<TipCroller>();
        for (int i = 1; i <= 3; i++)
        {
            // Registers Prefab/Model/1 to 3, each with a MeshRenderer; their copies under the
            // model are named 1(Clone), 2(Clone) or 3(Clone).
            Prefab("Prefab/Model/" + i, new GameObject(i.ToString())).AddComponent<MeshRenderer>();
        }
        // These two are not passed to Prefab, so they stay in Engine.roots and form the launch
        // scene.
        new GameObject("Slider").AddComponent<Slider>();
        new GameObject("AppLoad").AddComponent<AppLoad>();
    }

    /// <summary>
    /// Takes the object out of Engine.roots, so it is only a template, and registers it under its
    /// Resources path, replacing any earlier entry. It returns the same object so the caller can
    /// add components in the same expression.
    /// </summary>
    static GameObject Prefab(string path, GameObject prefab)
    {
        Engine.roots.Remove(prefab);
        Resources.prefabs[path] = prefab;
        return prefab;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void MainScene()
    {
        GameObject camera = new GameObject("ARCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMode>();
        Child("BackgroundPlane", camera);
        GameObject canvas = new GameObject("Canvas");
        MenuCtroller menu = canvas.AddComponent<MenuCtroller>();
        menu.picture_panel = Child("PicturePanel", canvas);
        menu.share_panel = Child("SharePanel", canvas);
        menu.save_panel = Child("SavePanel", canvas);
        menu.show_image = Child("ShowImage", menu.save_panel);
        menu.show_image.AddComponent<Image>();
        menu.saveandsharepanel = Child("SaveAndSharePanel", menu.save_panel);
        menu.ShotImage = Child("ShotImage", canvas);
        menu.scan = Child("Scan", canvas);
        // Only PicturePanel and Scan stay active when the scene opens; the share, save, preview
        // and shot objects start hidden.
        menu.share_panel.SetActive(false);
        menu.save_panel.SetActive(false);
        menu.show_image.SetActive(false);
        menu.ShotImage.SetActive(false);
        GameObject target = new GameObject("Cats");
        target.AddComponent<TrackableBehaviour>();
        CreatModel creat = target.AddComponent<CreatModel>();
        GameObject cat = Child("Cat", target);
        cat.AddComponent<MeshRenderer>();
        cat.AddComponent<RandomModel>();
        cat.AddComponent<MoveAndScale>();
        creat.Target = cat.transform;
        creat.Scan = menu.scan;
        // The image target starts 1000 units along z, with Cat as its child and as the Target that
        // CreatModel moves.
        target.transform.position = new Vector3(0, 0, 1000);
        GameObject share = new GameObject("ShareSDK");
        share.AddComponent<ShareSDK>();
        share.AddComponent<SharePicture>();
        // A second object also named FirstGame; it carries the FirstGame component and is distinct
        // from the tutorial template.
        new GameObject("FirstGame").AddComponent<FirstGame>();
    }

    // Runs one typed line; each but frames and show runs one frame after it.
    public static void Run(string line)
    {
        // Repeated spaces give no empty words, so "touch  1 2" works; a blank line returns at once
        // and runs no frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "frames":
                // Stops early once the app quits, so "frames 110" can end before all 110 frames
                // have run.
                for (int i = int.Parse(words[1]); i > 0 && !Application.quit; i--)
                {
                    Engine.Frame();
                }
                return;
            case "show":
                // Prints the live tree without running a frame; prefab templates are not in
                // Engine.roots and so are not listed.
                foreach (GameObject root in Engine.roots)
                {
                    Show(root.transform, "");
                }
                return;
            case "touch":
                Input.touches = Touches(words, TouchPhase.Began);
                break;
            case "move":
                Input.touches = Touches(words, TouchPhase.Moved);
                break;
            case "up":
                // Keeps each touch's last position and only sets its phase to Ended, so the game
                // sees the release where the finger last was.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Input.touches[i].phase = TouchPhase.Ended;
                }
                break;
            case "key":
                Input.key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                break;
            case "click":
                Click(words[1]);
                break;
            case "set":
                GameObject dragged = GameObject.Find(words[1]);
                // Parsed with the invariant culture, so "0.3" reads the same in any locale.
                float value = float.Parse(words[2], CultureInfo.InvariantCulture);
                // A Slider takes precedence; any other object is assumed to have a Scrollbar.
                if (dragged.GetComponent<Slider>())
                {
                    dragged.GetComponent<Slider>().value = value;
                }
                else
                {
                    dragged.GetComponent<Scrollbar>().value = value;
                }
                break;
            case "see":
                // "see" and "lose" stand in for the camera finding or losing the Cats target, by
                // setting its tracking status to TRACKED or NO_POSE.
                GameObject.Find("Cats").GetComponent<TrackableBehaviour>().Track(TrackableBehaviour.Status.TRACKED);
                break;
            case "lose":
                GameObject.Find("Cats").GetComponent<TrackableBehaviour>().Track(TrackableBehaviour.Status.NO_POSE);
                break;
            default:
                Console.WriteLine("unknown line: " + line);
                return;
        }
        // Every input line except frames, show and unknown lines runs exactly one frame here.
        Engine.Frame();
    }

    static Touch[] Touches(string[] words, TouchPhase phase)
    {
        // Coordinates come in x y pairs after the command word, and an odd last number is dropped.
        // For example, "touch 300 600 400 600" has 5 words, which gives (5-1)/2 = 2 touches at
        // (300,600) and (400,600). Touch is a struct, so each array element is filled in place.
        Touch[] touches = new Touch[(words.Length - 1) / 2];
        for (int i = 0; i < touches.Length; i++)
        {
            touches[i].position = new Vector2(float.Parse(words[1 + 2 * i], CultureInfo.InvariantCulture), float.Parse(words[2 + 2 * i], CultureInfo.InvariantCulture));
            touches[i].phase = phase;
        }
        return touches;
    }

    // A button press: the public method on the first active component that has it.
    static void Click(string method)
    {
        // Searches the active objects in Engine.Active order and each object's components in
        // order, and invokes the first public method with that name. Invoke passes no arguments,
        // so the method must take none.
        foreach (GameObject gameObject in Engine.Active())
        {
            foreach (Component component in gameObject.components)
            {
                MethodInfo info = component.GetType().GetMethod(method);
                if (info != null)
                {
                    info.Invoke(component, null);
                    return;
                }
            }
        }
        Console.WriteLine("no button " + method);
    }

    static void Show(Transform transform, string indent)
    {
        GameObject gameObject = transform.gameObject;
        // Each printed line shows the local position and scale, then " off" when the object itself
        // is inactive, then any Slider or Scrollbar value and the MeshRenderer state.
        string line = indent + gameObject.name + " " + transform.localPosition + " scale " + transform.localScale;
        if (!gameObject.activeSelf)
        {
            line += " off";
        }
        if (gameObject.GetComponent<Slider>())
        {
            line += " Slider " + gameObject.GetComponent<Slider>().value;
        }
        if (gameObject.GetComponent<Scrollbar>())
        {
            line += " Scrollbar " + gameObject.GetComponent<Scrollbar>().value;
        }
        if (gameObject.GetComponent<MeshRenderer>())
        {
            line += gameObject.GetComponent<MeshRenderer>().enabled ? " MeshRenderer on" : " MeshRenderer off";
        }
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            // Goes depth first, two spaces deeper per level, and also prints the children of
            // inactive objects.
            Show(transform.GetChild(i), indent + "  ");
        }
    }
}
