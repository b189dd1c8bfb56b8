/*
 * Bridges to the Android activity through UnityPlayer.currentActivity. Quit and PlayAd call Java
 * methods of the same names. PlayAd first stores its callback in a static field, and OnAdPlayed
 * later runs whatever callback that field holds.
 */
using System;
using UnityEngine;

public class AndroidInterface : MonoBehaviour
{
    /// <summary>
    /// Static, so the callback stored by the static PlayAd can be reached from any instance that
    /// receives OnAdPlayed.
    /// </summary>
    private static Action onAdPlayed;

    public static void Quit()
    {
        // The using blocks dispose the Java class and activity references as soon as the call
        // returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ac.Call("Quit");
            }
        }
    }

    public static void PlayAd(Action _onAdPlayed)
    {
        // Stored before the Java call, so the callback is already in place when OnAdPlayed
        // arrives.
        onAdPlayed = _onAdPlayed;

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ac = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ac.Call("PlayAd");
            }
        }
    }

    public void OnAdPlayed()
    {
        if (onAdPlayed != null)
        {
            onAdPlayed();
        }
    }
}
