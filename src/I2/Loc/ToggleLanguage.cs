/*
 * Starting three seconds after Start, switches to the next language in GetAllLanguages order every
 * three seconds, wrapping around at the end.
 */
using I2.Loc;
using UnityEngine;

namespace I2.Loc
{
    public class ToggleLanguage : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

            Invoke("test", 3);
        }

        void test()
        {
            var Languages = LocalizationManager.GetAllLanguages();

            // An unknown current language starts from index 0. Otherwise the index advances with
            // wrap-around; for example, index 2 of 3 becomes 0.
            int index = Languages.IndexOf(LocalizationManager.CurrentLanguage);
            if (index < 0)
            {
                index = 0;
            }
            else { 

             index = (index + 1) % Languages.Count;
            }
            if (Languages.Count > 0)
            {
                LocalizationManager.CurrentLanguage = Languages[index];
            }

            Invoke("test", 3);
        }
    }
}
