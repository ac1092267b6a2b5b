// Stand-in for the ShareSDK social sharing service: nothing leaves this machine; a share answers at once
// through shareHandler with what would be posted, or with an error when the image is missing.
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d;

public enum PlatformType { WeChat, WeChatMoments, QQ, QZone, SinaWeibo }

public enum ContentType { Image = 2 }

public enum ResponseState { Success, Fail, Cancel }

public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

public class ShareContent
{
    public Hashtable content = new Hashtable();

    public void SetText(string text)
    {
        content["text"] = text;
    }
    public void SetImagePath(string path)
    {
        content["imagePath"] = path;
    }
    public void SetShareType(int type)
    {
        content["shareType"] = type;
    }
}

public class ShareSDK : MonoBehaviour
{
    public EventHandler shareHandler;
    public EventHandler showUserHandler;
    public EventHandler authHandler;
    public EventHandler getFriendsHandler;
    public EventHandler followFriendHandler;
    int reqID;

    public void ShareContent(PlatformType platform, ShareContent content)
    {
        reqID++;
        string path = (string)content.content["imagePath"];
        if (File.Exists(path))
        {
            Hashtable result = new Hashtable(content.content);
            result["platform"] = platform.ToString();
            shareHandler(reqID, ResponseState.Success, platform, result);
        }
        else
        {
            Hashtable error = new Hashtable();
            error["msg"] = "image not found: " + path;
            error["stack"] = "ShareSDK.ShareContent(" + platform + ")";
            shareHandler(reqID, ResponseState.Fail, platform, error);
        }
    }
}

public class MiniJSON
{
    public static string jsonEncode(object json)
    {
        return JsonConvert.SerializeObject(json);
    }
}
