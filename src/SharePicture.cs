/*
 * Shares the latest screenshot through ShareSDK: GetURL stores the PNG path on Android and iOS,
 * and each share method wraps that path in image content for one platform. The handlers wired in
 * Start only print what the SDK reports back. MenuCtroller.TakePicture calls GetURL with the same
 * name that its capture writes, so image_path stays unset until the first capture.
 */
using System.Collections;
using UnityEngine;
using cn.sharesdk.unity3d;

public class SharePicture : MonoBehaviour
{
    private ShareSDK ssdk;
    private string image_path;
    // Use this for initialization
    void Start ()
    {
        // Needs a ShareSDK component on this object; the callbacks are assigned before any share
        // can report back.
        ssdk= this.GetComponent<ShareSDK>();
        ssdk.shareHandler = ShareResultHandler;
        //注册回调函数
        ssdk.showUserHandler = GetUserInfoResultHandler;
        ssdk.authHandler = OnAuthResultHandler;
        ssdk.getFriendsHandler = OnGetFriendsResultHandler;
        ssdk.followFriendHandler = OnFollowFriendResultHandler;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    /// <summary>
    /// Other platforms leave image_path unchanged, so in the editor it is never set.
    /// </summary>
    public void GetURL(string imageName)
    {
        if(Application.platform==RuntimePlatform.Android)
        {
            image_path = Application.persistentDataPath + "/" + imageName + ".png";
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            image_path = Application.persistentDataPath + "/" + imageName + ".png"; 
        }
    }
    public void ShareWXFriend()
    {
        // Sends the image to WeChat chats; the share type marks the content as an image.
        ShareContent content = new ShareContent();
        content.SetImagePath(image_path);
        content.SetShareType((int)cn.sharesdk.unity3d.ContentType.Image);
        //2为分享图片6为vedio
        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WeChat, content);//分享图片
    }
    public void ShareWXMoment()
    {
        // The same image content, sent to WeChat Moments.
        ShareContent content = new ShareContent();
        content.SetImagePath(image_path);
        content.SetShareType((int)cn.sharesdk.unity3d.ContentType.Image);
        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WeChatMoments, content);//分享图片
    }
    public void ShareQQFriend()
    {
        // Logs the path first, then sends the image to QQ.
        Debug.Log(image_path);
        ShareContent content = new ShareContent();
        content.SetImagePath(image_path);
        content.SetShareType((int)cn.sharesdk.unity3d.ContentType.Image);
        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.QQ, content);//分享图片
    }
    public void ShareQzone()
    {
        // Sends the image to QZone.
        ShareContent content = new ShareContent();
        content.SetImagePath(image_path);
        content.SetShareType((int)cn.sharesdk.unity3d.ContentType.Image);
        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.QZone, content);//分享图片
    }
    public void ShareWobo()
    {
        ShareContent content = new ShareContent();
        // Only the Weibo share adds a caption to the image.
        content.SetText("我用Cat拍出趣拍了一张照片");
        content.SetImagePath(image_path);
        content.SetShareType((int)cn.sharesdk.unity3d.ContentType.Image);
        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.SinaWeibo, content);//分享图片
    }
    /// <summary>
    /// Prints the result table as JSON on success, and its "stack" and "msg" entries on failure;
    /// reqID and type are not used.
    /// </summary>
    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("share result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
			// A missing key in the Hashtable reads as null, which prints as empty text.
			print ("fail! throwable stack = " + result ["stack"] + "; error msg = " + result ["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    /// <summary>
    /// Logs user-info results the same way.
    /// </summary>
    void GetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get user info result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
			print ("fail! throwable stack = " + result ["stack"] + "; error msg = " + result ["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// Auth results also print the platform type on success.
    /// </summary>
    void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("authorize success !" + "Platform :" + type);
            print("soldezo-1999---" + MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
			print ("fail! throwable stack = " + result ["stack"] + "; error msg = " + result ["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// Logs friend-list results the same way.
    /// </summary>
    void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get friend list result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
			print ("fail! throwable stack = " + result ["stack"] + "; error msg = " + result ["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// On success only a fixed message is printed, and the result table is not read.
    /// </summary>
    void OnFollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("Follow friend successfully !");

        }
        else if (state == ResponseState.Fail)
        {
			print ("fail! throwable stack = " + result ["stack"] + "; error msg = " + result ["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
}
