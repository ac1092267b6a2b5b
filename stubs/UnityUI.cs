// Stand-in for Unity's UI widgets and scene loading; the engine's part is in Unity.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Scrollbar : Component
    {
        public float value;
    }

    public class ScrollRect : Component
    {
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // the builders that the host registers by scene name
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.loading = new AsyncOperation();
            Engine.loading.scene = sceneName;
            return Engine.loading;
        }
    }
}
