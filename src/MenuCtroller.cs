/*
 * Drives the photo UI: a button captures the screen at frame end into a preview and, on Android
 * and iOS, a timestamp-named PNG in persistent data that SharePicture is pointed at. Saving passes
 * a second timestamp name to ScreenshotManager and shows a tip. Back hides the photo panels, moves
 * a model held by the camera back under a scene object and lets the next detection place a new
 * one. Escape deletes the current share file and quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
public class MenuCtroller : MonoBehaviour {
    public GameObject picture_panel;
    public GameObject share_panel;
    public GameObject save_panel;
    public GameObject show_image;
    public GameObject saveandsharepanel;
    public GameObject ShotImage;
    public GameObject scan;
    private Texture2D mScreenShotImage;
    private string path;
    private string screenShotFileName;
    /// <summary>
    /// Static so that the share file name persists between captures and Update can delete it; it is
    /// a digit string from DateTime.ToFileTimeUtc.
    /// </summary>
    public static string screenShotFileNameShare;
    private string origin;
    Texture2D tex;
    Texture2D tex2;
    private byte[] imagebytes;
    private SharePicture sp;
    bool screenshotSaved;
    bool imageSaved;

    // Use this for initialization
    void Start () {
        ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
        ScreenshotManager.ImageFinishedSaving += ImageSaved;
        sp = GameObject.Find("ShareSDK").GetComponent<SharePicture>();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            // This runs on any frame while Escape is held, and it removes the temporary share
            // image before quitting.
            if (File.Exists(Application.persistentDataPath + "/" + screenShotFileNameShare + ".png"))
            {
                File.Delete(Application.persistentDataPath + "/" + screenShotFileNameShare + ".png");
            }
            Application.Quit();
        }
    }

    public void TakePicture()
    {
        // Deletes the previous capture's file before a new name replaces it, so only the latest
        // share image stays on disk.
        if (Application.platform == RuntimePlatform.Android && File.Exists(Application.persistentDataPath + "/" + screenShotFileNameShare + ".png"))
        {
            File.Delete(Application.persistentDataPath + "/" + screenShotFileNameShare + ".png");
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer && File.Exists(Application.persistentDataPath + "/" + screenShotFileNameShare + ".png"))
        {
            File.Delete(Application.persistentDataPath + "/" + screenShotFileNameShare + ".png");
        }
        picture_panel.SetActive(false);
        ShotImage.SetActive(true);
        screenShotFileNameShare = DateTime.Now.ToFileTimeUtc().ToString();
        // SharePicture gets the same name here, so its path matches the file that OnScreenCapture
        // writes after the frame ends.
        sp.GetURL(screenShotFileNameShare);
        StartCoroutine(OnScreenCapture());
    }
    public void SharePanel()
    {
        share_panel.SetActive(true);
    }
    IEnumerator OnScreenCapture()
    {
        // ReadPixels has to run after the frame has finished rendering, which is why the coroutine
        // waits for the end of the frame.
        yield return new WaitForEndOfFrame();
        try
        {
            int width = Screen.width;
            int height = Screen.height;
            tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            //图像压缩
            imagebytes = tex.EncodeToPNG();
            tex.Compress(false);
            tex.Apply();
            mScreenShotImage = tex;
            show_image.GetComponent<Image>().sprite = Sprite.Create(mScreenShotImage, 
                new Rect(0, 0, mScreenShotImage.width, mScreenShotImage.height), new Vector2(0.5f, 0.5f));
            show_image.SetActive(true);
            
            save_panel.SetActive(true);
            // A separate timestamp, used only as the name passed to ScreenshotManager.Save.
            screenShotFileName = DateTime.Now.ToFileTimeUtc().ToString();
            if (Application.platform == RuntimePlatform.Android)
            {
                path = Application.persistentDataPath + "/" + screenShotFileNameShare + ".png";
                File.WriteAllBytes(path, imagebytes);
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                path = Application.persistentDataPath + "/" + screenShotFileNameShare + ".png";
                File.WriteAllBytes(path, imagebytes);
            }
        }
        catch (Exception e)
        {
        Debug.Log("ScreenCaptrueError:"+e);
          
        }                
    }
    public void ShowImage()
    {
        Application.OpenURL("http://www.lansano.com/%E8%AF%86%E5%88%AB%E5%9B%BE/index.html");
    }
    public void SavePicture()
    {
        saveandsharepanel.SetActive(false);
        StartCoroutine(SaveImages());
    }
    IEnumerator SaveImages()
    {

        yield return new WaitForEndOfFrame();
        // The saved image's name, an album name and a flag go to ScreenshotManager.Save; the
        // success tip prefab is then centred on the save panel.
        StartCoroutine(ScreenshotManager.Save(screenShotFileName, "ARPhoto", true));
        var go = Instantiate(Resources.Load("Prefab/SucessTip"),save_panel.transform) as GameObject;
        go.transform.localPosition = Vector3.zero;
        saveandsharepanel.SetActive(true);
    }
    public void Share_Btn()
    {
        share_panel.SetActive(true);
    }
    public void Back()
    {
        show_image.SetActive(false);
        ShotImage.SetActive(false);
        save_panel.SetActive(false);
        picture_panel.SetActive(true);
        // A placed model is the main camera's second child; it is moved back under the object
        // named after it plus "s", and its first child is destroyed.
        if (Camera.main.transform.childCount >= 2)
        {
            scan.SetActive(true);
            Transform trans = Camera.main.transform.GetChild(1);
            trans.parent = GameObject.Find(trans.name + "s").transform;
            trans.localPosition = Vector3.zero;
            Destroy(trans.GetChild(0).gameObject);
        }
        // Clearing the flag lets CreatModel place a model on the next detection.
        Gloab.modelPlaced = 0;
    }
    public void Back2()
    {
        share_panel.SetActive(false);
    }
    public void Quit()
    {
        Application.Quit();
    }
    void ScreenshotSaved()
    {
        screenshotSaved = true;
    }
    void ImageSaved()
    {
        imageSaved = true;
    }
}
