using UnityEngine;

/// <summary>
/// Asks the Android activity for a rewarded video, the way GWBGlobal.CallShowAds asks for the
/// interstitial. What a video grants is decided there.
/// </summary>
public class Service_GWB : MonoBehaviour
{
    public void CallVideo(int id)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Reward_Video", id);
    }
}
