// Stand-in for the "Screenshot Manager" plug-in: the photo album is the folder albumName under
// Application.persistentDataPath, and the screen is read as the engine stand-in has it (black).
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class ScreenshotManager
{
    public static event Action ScreenshotFinishedSaving;
    public static event Action ImageFinishedSaving;

    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        yield return new WaitForEndOfFrame();
        Texture2D screen = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        string album = Path.Combine(Application.persistentDataPath, albumName);
        Directory.CreateDirectory(album);
        File.WriteAllBytes(Path.Combine(album, fileName + ".png"), screen.EncodeToPNG());
        if (callback && ScreenshotFinishedSaving != null)
        {
            ScreenshotFinishedSaving();
        }
    }
}
