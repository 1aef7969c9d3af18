// Stand-in for MoreMountains' MonoSingleton<T>: the one live T, found in the scene or created on first use.
using UnityEngine;

namespace MoreMountains.Tools
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }
}
