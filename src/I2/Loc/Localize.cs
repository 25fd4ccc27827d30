// Project addition to I2 Localization's Localize component: SetText, used by the garage and mission UI.
using UnityEngine.UI;

namespace I2.Loc
{
    public partial class Localize
    {
        /// <summary>
        /// Shows term on text through the Localize on the text's GameObject (cached in localize), so
        /// it follows language changes; without one it writes the translation (or the term) directly.
        /// </summary>
        public static void SetText(ref Localize localize, Text text, string term)
        {
            if (localize == null || localize.gameObject != text.gameObject)
            {
                localize = text.GetComponent<Localize>();
            }
            if (localize != null)
            {
                localize.Term = term;
            }
            else
            {
                text.text = LocalizationManager.GetTranslation(term) ?? term;
            }
        }
    }
}
