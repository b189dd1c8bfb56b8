using UnityEngine;
using UnityEngine.UI;

public class MyDebug : MonoBehaviour
{
    public static void Log(object obj)
    {
#if UNITY_EDITOR
        Debug.Log(obj);
#endif
    }
}
