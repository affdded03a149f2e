using System.Collections;
using System.IO;
using UnityEngine;

namespace G_Engine
{
    /// <summary>
    /// 截屏
    /// </summary>
    public class G_Capture
    {
        /// <summary>
        /// Run as a coroutine: at the end of the frame reads rect of the screen, saves it as
        /// ScreenShot.png under persistentDataPath and shares that image.
        /// </summary>
        public static IEnumerator ScreenShoot(Rect rect)
        {
            yield return new WaitForEndOfFrame();

            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height);
            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();
            string imagePath = Path.Combine(Application.persistentDataPath, "ScreenShot.png");
            File.WriteAllBytes(imagePath, screenShot.EncodeToPNG());

            MSMgr.Instance().StartShareSDK(MSMgr.ShareType.TravelAlbum, imagePath);
        }
    }
}
