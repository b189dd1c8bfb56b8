using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{

    protected static T instance;

    public static T Instance
    {
        get
        {
            if (Singleton<T>.instance == null)
            {
                Singleton<T>.instance = (T)FindObjectOfType(typeof(T));
            }
            return Singleton<T>.instance;
        }
    }

}
