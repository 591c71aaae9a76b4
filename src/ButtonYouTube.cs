/*
 * Opens a fixed channel page in the system browser when a UI button calls OpenUrlYouTube.
 */
using UnityEngine;

public class ButtonYouTube : MonoBehaviour {
   
    public void OpenUrlYouTube()
    {
        Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1");
    }
}
