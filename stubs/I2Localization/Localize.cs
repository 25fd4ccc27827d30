// Replacement of I2 Localization: the Localize component, SetLanguage, TermsPopup and the resource manager's bundle list.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace I2.Loc
{
    /// <summary>
    /// Shows the translation of Term in the Text on the same object. LocalizeEvent runs before the
    /// text is set, while CurrentLocalizeComponent and MainTranslation hold this component and its
    /// translation, so a listener may change MainTranslation. The project adds to this class in src.
    /// </summary>
    public partial class Localize : MonoBehaviour
    {
        public string mTerm = string.Empty;
        public UnityEvent LocalizeEvent = new UnityEvent();

        public static Localize CurrentLocalizeComponent;
        public static string MainTranslation;

        [NonSerialized] string lastLanguage;
        [NonSerialized] string lastTerm;

        public string Term
        {
            get { return mTerm; }
            set
            {
                mTerm = value;
                OnLocalize(true);
            }
        }

        void OnEnable()
        {
            OnLocalize(true);
        }

        /// <summary>A missing translation shows the term itself; an empty term leaves the text alone.</summary>
        public void OnLocalize(bool Force = false)
        {
            string language = LocalizationManager.CurrentLanguage;
            if (!Force && language == lastLanguage && mTerm == lastTerm)
            {
                return;
            }
            lastLanguage = language;
            lastTerm = mTerm;
            if (string.IsNullOrEmpty(mTerm))
            {
                return;
            }
            MainTranslation = LocalizationManager.GetTranslation(mTerm) ?? mTerm;
            CurrentLocalizeComponent = this;
            if (LocalizeEvent != null)
            {
                LocalizeEvent.Invoke();
            }
            Text text = GetComponent<Text>();
            if (text != null)
            {
                text.text = MainTranslation;
            }
        }
    }

    /// <summary>Switches the current language to _Language when clicked.</summary>
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        public void ApplyLanguage()
        {
            LocalizationManager.CurrentLanguage = _Language;
        }
    }

    /// <summary>Editor drop-down of terms on a string field; does nothing at run time.</summary>
    public class TermsPopup : PropertyAttribute
    {
        public TermsPopup(string filter = "")
        {
        }
    }

    public interface IResourceManager_Bundles
    {
        UnityEngine.Object LoadFromBundle(string path, Type assetType);
    }

    public class ResourceManager
    {
        static ResourceManager instance;

        public static ResourceManager pInstance
        {
            get { return instance ?? (instance = new ResourceManager()); }
        }

        public List<IResourceManager_Bundles> mBundleManagers = new List<IResourceManager_Bundles>();
    }
}
