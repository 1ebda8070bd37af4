using UnityEngine;
using System.Collections;
using System.IO;

namespace QUADETRA.QUADETRAImageShare
{
    public class ImageSharing : MonoBehaviour
    {

        IEnumerator SaveAndShare(Texture2D shareInmage, string shareText, string shareUrl)
        {
            // Encoding happens only after the current frame has finished rendering.
            yield return new WaitForEndOfFrame();
            byte[] bytes = shareInmage.EncodeToPNG();

            // The file name is fixed, so each share overwrites the previous image.
            string path = Application.persistentDataPath + "/MyImage.png";
            File.WriteAllBytes(path, bytes);

            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "image/*");

            // The text and the link travel together as one extra, separated by a newline.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText + "\n" + shareUrl);

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
            AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
            // A file Uri is built from the saved path for the stream extra.
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);

            bool fileExist = fileObject.Call<bool>("exists");

            Debug.Log("File exist : " + fileExist);

            // If no file was written, the intent is still sent, carrying only the text.
            if (fileExist)
            {
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            }

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

        /// <summary>
        /// The work runs as a coroutine on this component, so the component's object must be
        /// active.
        /// </summary>
        public void OnShareTextWithImage(Texture2D shareImage, string shareText, string shareUrl)
        {
            StartCoroutine(SaveAndShare(shareImage, shareText, shareUrl));
        }
    }

}
