// Widget system: lazily created singleton component that lives across scene loads.
using UnityEngine;

namespace milaTor.Widget
{
    public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                // Unity's == also reports a destroyed component as null, so after the instance is
                // destroyed the next access builds a fresh holder object.
                if (instance == null)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(holder);
                    // T's Awake runs inside AddComponent, before instance is assigned.
                    instance = holder.AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
