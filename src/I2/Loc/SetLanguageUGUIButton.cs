/*
 * Drives a language-selection button. Every frame it compares the current language with its own
 * _Language and shows either the selected or the unselected object group. SetItemNameAndShowText
 * names the object after the language and copies that language's display name and icon, found
 * across all loaded sources, onto the listed labels and images. Static helpers change GameObject
 * activity only when it would differ.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace I2.Loc
{
    /// <summary>
    /// 多语言按钮功能类，用于控制对应的语言状态
    /// </summary>
    public class SetLanguageUGUIButton : SetLanguage
    {
        [SerializeField] public List<Text> lables = new List<Text>();
        [SerializeField] public List<Image> icons = new List<Image>();
        /// <summary>
        /// Shown while this button's language is current; unSelectStateItems are shown otherwise.
        /// </summary>
        [SerializeField] public List<GameObject> selectStateItems = new List<GameObject>();
        [SerializeField] public List<GameObject> unSelectStateItems = new List<GameObject>();

        // Use this for initialization
        void Start()
        {
            FreshCurrentLanguageState();
        }

        // Update is called once per frame
        void Update()
        {
            // Polling every frame picks up a language change made from anywhere else.
            FreshCurrentLanguageState();
        }

        public void FreshCurrentLanguageState()
        {
            // An exact string comparison with LocalizationManager.CurrentLanguage decides the
            // selection.
            bool Activate = LocalizationManager.CurrentLanguage == _Language;
            FreshCurrentLanguageState(Activate);
        }

        /*刷新当前的语言状态*/
        public void FreshCurrentLanguageState(bool isSelected)
        {
            ToggleObjectActive(selectStateItems, isSelected);
            ToggleObjectActive(unSelectStateItems, !isSelected);
        }

        /// <summary>
        /// Renames the GameObject to _Language; in edit mode, sources are refreshed first so the
        /// lookup can find them. An unknown language is logged, and the labels and icons are left
        /// unchanged.
        /// </summary>
        public void SetItemNameAndShowText()
        {
            name = _Language;
            if (!Application.isPlaying)
            {
                LocalizationManager.UpdateSources();
            }
            var mLanguage = GetSupportedLanguage(_Language);
            if (mLanguage != null)
            {
                SetDisplayName(mLanguage.displayName);
                SetDisplayIcon(mLanguage.displayIcon);
            }
            else
            {
                Debug.LogError("Error Language : " + _Language);
            }
        }

        void SetDisplayName(string  displayName)
        {
            for (int i = 0; i < lables.Count; ++i)
            {
                lables[i].text = displayName;
            }
        }

        void SetDisplayIcon(Sprite displayIcon)
        {
            for (int i = 0; i < icons.Count; ++i)
            {
               icons[i].sprite = displayIcon;
            }

        }

        /*其他辅助扩展类*/
        public static LanguageData GetSupportedLanguage(string Language)
        {
            // The two passes over all sources differ only in GetLanguageIndex's second argument. A
            // match with false in any source beats a match with true in an earlier one. Returns
            // null when neither pass finds the language.
            List<LanguageSource> sources = LocalizationManager.Sources;
            for (int i = 0, n = sources.Count; i < n; ++i)
            {
                int index = sources[i].GetLanguageIndex(Language, false, true);
                if (index >= 0)
                    return sources[i].mLanguages[index];
            }

            for (int i = 0, n = sources.Count; i < n; ++i)
            {
                int index = sources[i].GetLanguageIndex(Language, true, true);
                if (index >= 0)
                    return sources[i].mLanguages[index];
            }

            return null;
        }

        /// <summary>
        /// Null lists and null entries are skipped.
        /// </summary>
        public static void ToggleObjectActive(List<GameObject> list, bool active)
        {
            if (list == null)
                return;
            for (int i = 0; i < list.Count; ++i)
            {
                ToggleObjectActive(list[i], active);
            }
        }

        public static void ToggleObjectActive(bool active, params GameObject[] objs)
        {
            if (objs == null || objs.Length == 0)
                return;
            for (int i = 0; i < objs.Length; ++i)
            {
                ToggleObjectActive(objs[i], active);
            }
        }

        public static void ToggleObjectActive(GameObject obj, bool active)
        {
            // SetActive is called only on a real state change, so the per-frame refresh does not
            // reapply the same state.
            if (obj != null && obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }
    }
}
