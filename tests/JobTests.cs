/*
 * Checks the example's behaviour end to end by calling Program.Run with the same lines a person
 * would type, then inspecting the objects, files and printed output. Program, the engine, Input
 * and Application all keep their state in statics. For that reason the assembly turns off parallel
 * test runs and every test starts the app again. The helper Main starts the app and runs 110
 * frames, which the loading test shows is enough to reach MainScene. Console output is captured so
 * that lines the game prints can be asserted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example as the phone would, in a fresh data folder, and types its lines.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test reads only the output it produced
    /// itself.
    /// </summary>
    StringWriter output = new StringWriter();

    public JobTests()
    {
        // A new GUID folder for each test, written as 32 hex digits with no hyphens, so pictures
        // from one test are never seen by another.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "cat-tests", Guid.NewGuid().ToString("N"), "data");
        // Redirects Console for the whole process, which captures both Program's messages and the
        // game's own prints.
        Console.SetOut(output);
    }

    /// <summary>
    /// Each line goes through Program.Run, so every input line except frames and show also advances
    /// one frame.
    /// </summary>
    static void Type(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    static void Main(string platform = "Android")
    {
        Program.Start(platform);
        Type("frames 110");
    }

    static Transform Cat()
    {
        return GameObject.Find("Cat").transform;
    }

    static string Picture()
    {
        // screenShotFileNameShare names the latest picture, so this path follows whichever shot
        // was taken last.
        return Path.Combine(Application.persistentDataPath, MenuCtroller.screenShotFileNameShare + ".png");
    }

    static void AssertPng(string file)
    {
        byte[] bytes = File.ReadAllBytes(file);
        // Checks only the first four bytes of the PNG file signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
    }

    [Fact]
    public void LoadingScreenClimbsToOneAndOpensMainScene()
    {
        // Starts without running frames, so the Slider can be found before the loading screen
        // removes it.
        Program.Start("Android");
        Slider slider = GameObject.Find("Slider").GetComponent<Slider>();
        Type("frames 110");
        Assert.Equal(1f, slider.value);
        Assert.Null(GameObject.Find("Slider"));
        Assert.NotNull(GameObject.Find("ARCamera"));
        Assert.NotNull(ResoursLoad.Instance.Model1);
        Assert.NotNull(ResoursLoad.Instance.Model2);
        Assert.NotNull(ResoursLoad.Instance.Model3);
    }

    [Fact]
    public void TutorialShowsUntilFirstStartAndKeyAClearsIt()
    {
        Main();
        Assert.NotNull(GameObject.Find("FirstGame(Clone)"));
        Type("click FirstStart");
        Assert.Null(GameObject.Find("FirstGame(Clone)"));
        Assert.True(PlayerPrefs.HasKey("firstgame"));
        // Relaunching keeps the firstgame preference, so the tutorial does not come back until key
        // A deletes the key.
        Main();
        Assert.Null(GameObject.Find("FirstGame(Clone)"));
        Type("key A");
        Assert.False(PlayerPrefs.HasKey("firstgame"));
    }

    [Fact]
    public void TutorialPageGlidesToTheNearestStop()
    {
        Main();
        // Pairs of scrollbar value at release and the stop it must settle on within 60 frames:
        // 0.05 goes to 0, 0.3 to 0.5 and 0.8 to 1.
        float[,] cases = { { 0.05f, 0f }, { 0.3f, 0.5f }, { 0.8f, 1f } };
        for (int i = 0; i < 3; i++)
        {
            Type("set Scrollbar " + cases[i, 0], "click OnPointerUp", "frames 60");
            Assert.Equal(cases[i, 1], GameObject.Find("Scrollbar").GetComponent<Scrollbar>().value);
        }
    }

    [Fact]
    public void SeeingTheTargetPlacesOneModelInFrontOfTheCamera()
    {
        Main();
        // Seeing the target a second time after losing it must not add a second model under Cat.
        Type("see", "lose", "see");
        Transform cat = Cat();
        Assert.Equal(1, cat.childCount);
        Assert.Contains(cat.GetChild(0).name, new[] { "1(Clone)", "2(Clone)", "3(Clone)" });
        Assert.Equal(0.1f, cat.GetChild(0).localScale.x);
        // Cat is moved under the camera and becomes its second child, after BackgroundPlane, which
        // MainScene creates first.
        Assert.Same(cat, Camera.main.transform.GetChild(1));
        Assert.Equal(new Vector3(-70, 0, 700), cat.localPosition);
        Assert.True(cat.GetComponent<MeshRenderer>().enabled);
        Assert.Null(GameObject.Find("Scan"));
    }

    [Theory]
    [InlineData("Android", false, 0, 0, 0, 0)]
    [InlineData("Android", true, 1, 0, 0, 0)]
    [InlineData("IPhonePlayer", true, 0, 1, 0, 0)]
    public void ModelFacesTheCameraInUse(string platform, bool front, float x, float y, float z, float w)
    {
        Main(platform);
        if (front)
        {
            Type("click foneCamera");
        }
        Type("see");
        AssertRotation(new Quaternion(x, y, z, w), Cat().localRotation);
    }

    static void AssertRotation(Quaternion expected, Quaternion actual)
    {
        // Compares component by component with a total error under 0.001, so q and -q count as
        // different even though they describe the same rotation.
        Assert.True(Math.Abs(expected.x - actual.x) + Math.Abs(expected.y - actual.y) + Math.Abs(expected.z - actual.z) + Math.Abs(expected.w - actual.w) < 0.001f);
    }

    [Fact]
    public void CameraFocusesAndSwitchesBetweenBackAndFront()
    {
        Main();
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
        // Focus is set to normal by hand, so the assertion after the tap shows that a touch and
        // release brings back continuous autofocus.
        CameraDevice.Instance.focusMode = CameraDevice.FocusMode.FOCUS_MODE_NORMAL;
        Type("touch 100 100", "up");
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
        Type("see", "click foneCamera");
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.GetCameraDirection());
        AssertRotation(Quaternion.Euler(new Vector3(0, 180, 180)), Cat().localRotation);
        Type("click foneCamera");
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.GetCameraDirection());
        AssertRotation(new Quaternion(0, 0, 0, 0), Cat().localRotation);
    }

    [Fact]
    public void DragMovesAndPinchScalesTheModel()
    {
        Main();
        Type("see");
        Vector3 before = Camera.main.WorldToScreenPoint(Cat().position);
        // A one-finger drag of (+100, +50) pixels must move the model's screen point by the same
        // amount.
        Type("touch 300 600", "move 400 650", "up");
        Vector3 after = Camera.main.WorldToScreenPoint(Cat().position);
        Assert.Equal(before.x + 100, after.x, 2);
        Assert.Equal(before.y + 50, after.y, 2);
        // Two fingers that move from 100 pixels apart to 200 pixels apart scale the model to 1.1.
        // Closing both fingers onto one point afterwards leaves the scale at 1.1.
        Type("touch 300 600 400 600", "move 250 600 450 600", "up");
        Assert.Equal(1.1f, Cat().localScale.x, 4);
        Type("touch 0 0 720 1280", "move 360 640 360 640", "up");
        Assert.Equal(1.1f, Cat().localScale.x, 4);
    }

    [Theory]
    [InlineData("Android")]
    [InlineData("IPhonePlayer")]
    public void TakingAPictureShowsAndKeepsIt(string platform)
    {
        Main(platform);
        Type("click TakePicture");
        string first = Picture();
        AssertPng(first);
        // The preview sprite is as wide as the screen, so it shows the full screen capture.
        Assert.Equal(Screen.width, GameObject.Find("ShowImage").GetComponent<Image>().sprite.rect.width);
        Assert.NotNull(GameObject.Find("SavePanel"));
        Assert.Null(GameObject.Find("PicturePanel"));
        Type("click TakePicture");
        // Taking a second picture deletes the first file and writes a new one under the new name.
        Assert.False(File.Exists(first));
        AssertPng(Picture());
    }

    [Fact]
    public void SavingPutsThePictureInTheAlbumAndTipsForTwoSeconds()
    {
        Main();
        // The extra frame lets the screenshot coroutine, which waits for the end of a frame, write
        // into the ARPhoto album folder.
        Type("click TakePicture", "click SavePicture", "frames 1");
        AssertPng(Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "ARPhoto"))));
        Assert.Equal("SavePanel", GameObject.Find("SucessTip(Clone)").transform.parent.name);
        Assert.NotNull(GameObject.Find("SaveAndSharePanel"));
        Type("frames 62");
        Assert.Null(GameObject.Find("SucessTip(Clone)"));
    }

    [Fact]
    public void SharingPostsThePictureToEachPlatform()
    {
        Main();
        Type("click Share_Btn");
        Assert.NotNull(GameObject.Find("SharePanel"));
        Type("click Back2");
        Assert.Null(GameObject.Find("SharePanel"));
        // No picture has been taken yet, so the sharing stub finds no image file and the share
        // fails.
        Type("click ShareQQFriend");
        Assert.Contains("fail!", output.ToString());
        Assert.Contains("image not found", output.ToString());
        Type("click TakePicture", "click ShareWXFriend", "click ShareWXMoment", "click ShareQQFriend", "click ShareQzone", "click ShareWobo");
        // The captured text ends with a newline, so the last element is empty and
        // lines[lines.Length - 2] is the last printed line. Each "share result :" line is followed
        // by the JSON of what was posted, in click order.
        string[] lines = output.ToString().Split(Environment.NewLine);
        List<string> shared = new List<string>();
        for (int i = 0; i < lines.Length - 1; i++)
        {
            if (lines[i] == "share result :")
            {
                Dictionary<string, object> posted = JsonConvert.DeserializeObject<Dictionary<string, object>>(lines[i + 1]);
                Assert.Equal(Picture(), posted["imagePath"]);
                shared.Add((string)posted["platform"]);
            }
        }
        Assert.Equal(new[] { "WeChat", "WeChatMoments", "QQ", "QZone", "SinaWeibo" }, shared);
        Assert.Contains("\"text\":\"我用Cat拍出趣拍了一张照片\"", lines[lines.Length - 2]);
    }

    [Fact]
    public void BackPutsTheTargetBackAndScansAgain()
    {
        Main();
        Type("see", "click TakePicture", "click Back");
        Assert.Equal(0, Cat().childCount);
        Assert.Equal("Cats", Cat().parent.name);
        Assert.Equal(Vector3.zero, Cat().localPosition);
        Assert.NotNull(GameObject.Find("Scan"));
        Assert.Null(GameObject.Find("ShowImage"));
        Assert.NotNull(GameObject.Find("PicturePanel"));
        // After going back, losing and seeing the target again places a new model.
        Type("lose", "see");
        Assert.Equal(1, Cat().childCount);
    }

    [Fact]
    public void ShowImageOpensTheRecognitionPage()
    {
        Main();
        Type("click ShowImage");
        // The address that would open is read from the printed output.
        Assert.Contains("OpenURL http://www.lansano.com/%E8%AF%86%E5%88%AB%E5%9B%BE/index.html", output.ToString());
    }

    [Fact]
    public void EscapeDeletesThePictureAndQuitButtonQuits()
    {
        Main();
        Type("click TakePicture");
        Assert.True(File.Exists(Picture()));
        // Escape deletes the current picture and also quits the app.
        Type("key Escape");
        Assert.False(File.Exists(Picture()));
        Assert.True(Application.quit);
        Main();
        Type("click Quit");
        Assert.True(Application.quit);
    }
}
