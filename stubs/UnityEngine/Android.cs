// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the game's Android
// activity behind UnityPlayer.currentActivity: Quit ends the player; PlayAd stands in for the ad
// service, prints that an ad was shown and answers OnAdPlayed to the object AndroidInterface on the
// next frame.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("activity: " + methodName);
            if (methodName == "Quit")
            {
                SceneLoop.quit = true;
            }
            else if (methodName == "PlayAd")
            {
                Console.WriteLine("activity: an ad was shown");
                SceneLoop.nextFrame.Add(() => GameObject.Find("AndroidInterface").SendMessage("OnAdPlayed"));
            }
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }
    }
}
