// Stand-in for the ShareSDK plugin (a social network host): prints each share and answers it through shareHandler.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { WeChat }
    public enum ResponseState { Begin, Success, Fail, Cancel }

    public static class ContentType
    {
        public const int Image = 2;
    }

    public class ShareContent
    {
        public string imageUrl, imagePath, text, title;
        public int shareType;
        public void SetImageUrl(string url) { imageUrl = url; }
        public void SetImagePath(string path) { imagePath = path; }
        public void SetShareType(int type) { shareType = type; }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);
        public EventHandler shareHandler;
        int mReqID;

        public void ShareContent(PlatformType platform, ShareContent content)
        {
            Debug.Log("ShareSDK: share to " + platform + ": type " + content.shareType + ", title \"" + content.title + "\", text \"" + content.text
                + "\", image " + (content.imagePath ?? content.imageUrl));
            // The handler runs at once, always with Success and empty data; the real ShareSDK
            // answers later with the user's outcome.
            if (shareHandler != null) shareHandler(++mReqID, ResponseState.Success, platform, new Hashtable());
        }
    }
}
