/*
 * Fills the placeholders of a localized UI text with runtime parameters. A component on the same
 * object as a Localize holds a list of InfoData arguments, plus an optional override value. Each
 * argument is either a literal or a term that is translated on demand. SetInfo and SetParamsInfo
 * rebuild the list, then change the term or force a relocalize. OnLocalizeEvent rewrites
 * Localize.MainTranslation, either with the override or by running string.Format with the argument
 * values. Static helpers cache the component lookup through a ref parameter and write Text.text
 * directly when the object has no such component.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace I2.Loc
{
    /// <summary>
    /// 多语言动态参数示例
    /// 第一步：挂载脚本 InfoParamsLocalize.cs
    /// 第二步：选择要设置模板语言的组件UI Text，设置模板语言 例如 Dear {0}  Hello.
    /// </summary>
    [RequireComponent(typeof(Localize))]
    public class InfoParamsLocalize : MonoBehaviour
    {
        /// <summary>
        /// One format argument; marked serializable so a list of them can be edited in the
        /// inspector.
        /// </summary>
        [Serializable]
        public class InfoData
        {
            public string paramInfo;
            public bool isTermKey;

            /// <summary>
            /// The default is an empty literal, which GetInfoValue returns unchanged.
            /// </summary>
            public InfoData() : this("")
            {

            }

            public InfoData(string info, bool isKey = false)
            {
                SetInfoData(info, isKey);
            }

            public void SetInfoData(string info, bool isKey = false)
            {
                paramInfo = info;
                isTermKey = isKey;
            }

            /// <summary>
            /// Term keys are translated at call time, so the result follows the current language.
            /// An empty key or a non-key returns paramInfo as is; for example, isTermKey false with
            /// "5" gives "5".
            /// </summary>
            public string GetInfoValue()
            {
                if (isTermKey && !string.IsNullOrEmpty(paramInfo))
                {
                    return LocalizationManager.GetTermTranslation(paramInfo);
                }
                return paramInfo;
            }
        }

        /// <summary>
        /// The Localize whose term and translation this component drives; Reset fills it from the
        /// same GameObject.
        /// </summary>
        public Localize item;
        /// <summary>
        /// When its resolved value is non-empty, it replaces the whole translation and the argument
        /// list is ignored.
        /// </summary>
        [SerializeField] private InfoData forceSpecialValueInfo = new InfoData();

        /// <summary>
        /// Ordered arguments: entry i fills placeholder {i} of the translated template.
        /// </summary>
        public List<InfoData> paramsInfos = new List<InfoData>();

        public void ClearParamsInfos()
        {
            paramsInfos.Clear();
        }

        /// <summary>
        /// Replaces the list with literal (non-key) entries, one per string; null or empty input
        /// leaves the list empty.
        /// </summary>
        private void CreateParamsInfos(params string[] infos)
        {
            paramsInfos.Clear();
            if (infos != null && infos.Length > 0)
            {
                for (int i = 0; i < infos.Length; ++i)
                {
                    paramsInfos.Add(new InfoData(infos[i]));
                }
            }
        }

        /// <summary>
        /// Adds the caller's InfoData objects themselves, not copies, so later SetInfoData calls on
        /// them change these entries too.
        /// </summary>
        private void CreateParamsInfos(params InfoData[] infos)
        {
            paramsInfos.Clear();
            if (infos != null && infos.Length > 0)
            {
                paramsInfos.AddRange(infos);
            }
        }

        public string[] GetParamsInfoValues()
        {
            return GetParamsInfoValues(paramsInfos);
        }

        void Reset()
        {
            item = GetComponent<Localize>();
        }

        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
        }

        /// <summary>
        /// Pass an empty info to turn the override off. With autoFresh false, no OnLocalize call is
        /// made here.
        /// </summary>
        public void SetForceSpecialValueInfo(string info, bool isKey = false, bool autoFresh = true)
        {
            forceSpecialValueInfo.SetInfoData(info, isKey);
            if (autoFresh)
            {
                ForceFreshLocalize();
            }
        }

        /// <summary>
        /// Keeps the current term and swaps only the arguments; because the term is unchanged,
        /// SetMainTerm ends in a forced refresh.
        /// </summary>
        public void SetParamsInfo(params string[] infos)
        {
            SetInfo(item.Term, infos);
        }

        public void SetParamsInfo(params InfoData[] infos)
        {
            SetInfo(item.Term, infos);
        }

        /// <summary>
        /// Arguments are stored before the term is set, so any localize that follows sees the new
        /// values.
        /// </summary>
        public void SetInfo(string mainTerm, params string[] infos)
        {
            CreateParamsInfos(infos);
            SetMainTerm(mainTerm);
        }

        public void SetInfo(string mainTerm, params InfoData[] infos)
        {
            CreateParamsInfos(infos);
            SetMainTerm(mainTerm);
        }

        /// <summary>
        /// When the term is unchanged, an explicit OnLocalize(true) is needed to pick up new
        /// arguments. When it differs, only the assignment is made here.
        /// </summary>
        public void SetMainTerm(string mainTerm)
        {
            if (item.Term != mainTerm)
            {
                item.Term = mainTerm;
            }
            else
            {
                ForceFreshLocalize();
            }
        }

        public void ForceFreshLocalize()
        {
            item.OnLocalize(true);
        }

        /// <summary>
        /// Acts only when item is the component that Localize reports as currently localizing; any
        /// other source is logged as an error and left untouched.
        /// </summary>
        public void OnLocalizeEvent()
        {
            var Cur = Localize.CurrentLocalizeComponent;
            if (Cur == item)
            {
                // The override wins whenever its value is non-empty. A key whose translation is
                // empty falls through to formatting instead.
                if (!string.IsNullOrEmpty(forceSpecialValueInfo.GetInfoValue()))
                {
                    Localize.MainTranslation = forceSpecialValueInfo.GetInfoValue();
                }
                else
                {
                    // Formats the translation Localize already produced; for example, "Dear {0}
                    // Hello." with argument "Tom" becomes "Dear Tom Hello.".
                    Localize.MainTranslation = GetParamsInfoTranslation(Localize.MainTranslation);
                }
            }
            else
            {
                Debug.LogError(name + "->  Error Localize Param From " + Cur.name, Cur.gameObject);
            }
        }

        public string GetParamsInfoTranslation(string Translation)
        {
            return GetParamsInfoTranslation(Translation, GetParamsInfoValues());
        }

        /*注释：根据翻译内容会设置参数翻译值*/
        public static string GetParamsInfoTranslation(string Translation, params string[] infos)
        {
            // With no arguments the template is returned as is, so placeholders like {0} stay
            // literal.
            if (infos != null && infos.Length > 0)
            {
                // A format error, such as {1} with only one argument or a null template, is logged
                // and the unformatted template is returned instead.
                try
                {
                    return string.Format(Translation, infos);
                }
                catch (Exception e)
                {
                    Debug.LogError(" --> GetParamsInfoTranslation " + Translation + " -> infos length " + infos.Length + "-> Error: ->, Exception: " + e.GetType().FullName + " -> Message :" + e.Message);
                }
            }
            return Translation;
        }

        /*注释：设置获取链表里面的值集合*/
        public static string[] GetParamsInfoValues(List<InfoData> list)
        {
            // Each entry is resolved through GetInfoValue, so term entries come back translated in
            // the current language.
            string[] infos = new string[list.Count];
            for (int i = 0; i < list.Count; ++i)
            {
                infos[i] = list[i].GetInfoValue();
            }
            return infos;
        }

        public static string[] GetParamsInfoValues(params InfoData[] list)
        {
            string[] infos = new string[list.Length];
            for (int i = 0; i < list.Length; ++i)
            {
                infos[i] = list[i].GetInfoValue();
            }
            return infos;
        }

        /*工具方法*/

        /*注释： GetInfoParmsLocalize   设置 局部变量evt 缓存*/
        public static InfoParamsLocalize GetInfoParmsLocalize<T>(T item) where T : Component
        {
            // With a fresh null cache, this does a GetComponent lookup on item's object every
            // time.
            InfoParamsLocalize evt = null;
            return GetInfoParmsLocalize(ref evt, item);
        }

        /// <summary>
        /// evt is a cache held by the caller. It is kept when it already belongs to item's
        /// GameObject, looked up again otherwise, and set to null for a null item. The result is
        /// null when the object has no such component.
        /// </summary>
        public static InfoParamsLocalize GetInfoParmsLocalize<T>(ref InfoParamsLocalize evt, T item) where T : Component
        {
            if (item == null)
            {
                evt = null;
            }
            else if (evt == null || evt.gameObject != item.gameObject)
            {
                evt = item.GetComponent<InfoParamsLocalize>();
            }
            return evt;
        }

        /// <summary>
        /// A null item logs, clears the cache and returns. Without the component, info is written
        /// to Text.text as given, untranslated even when isKey is true.
        /// </summary>
        public static void SetForceSpecialValueInfo<T>(ref InfoParamsLocalize evt, T item, string info, bool isKey = false, bool autoFresh = true) where T : Text
        {
            if (item == null)
            {
                Debug.LogError("Null Text Item " + Time.realtimeSinceStartup);
                evt = null;
                return;
            }
            GetInfoParmsLocalize(ref evt, item);
            if (evt != null)
            {
                evt.SetForceSpecialValueInfo(info, isKey, autoFresh);
            }
            else
            {
                item.text = info;
            }
        }

        /// <summary>
        /// Takes a single literal argument; without the component, that argument itself becomes the
        /// text.
        /// </summary>
        public static void SetParamsInfo<T>(ref InfoParamsLocalize evt, T item, string info) where T : Text
        {
            if (item == null)
            {
                Debug.LogError("Null Text Item " + Time.realtimeSinceStartup);
                evt = null;
                return;
            }
            GetInfoParmsLocalize(ref evt, item);
            if (evt != null)
            {
                evt.SetParamsInfo(info);
            }
            else
            {
                item.text = info;
            }
        }

        /// <summary>
        /// 设置主语言
        /// </summary>
        /// <param name="evt">获取组件池（不存在的情况下通过item获取）</param>
        /// <param name="item">目标对象</param>
        /// <param name="mainTerm">主要语言key</param>
        public static void SetInfo<T>(ref InfoParamsLocalize evt, T item, string mainTerm) where T : Text
        {
            if (item == null)
            {
                Debug.LogError("Null Text Item " + Time.realtimeSinceStartup);
                evt = null;
                return;
            }
            GetInfoParmsLocalize(ref evt, item);
            if (evt != null)
            {
                // Clearing first stops arguments from an earlier call from filling the new term's
                // placeholders.
                evt.ClearParamsInfos();
                evt.SetMainTerm(mainTerm);
            }
            else
            {
                // The fallback writes the plain translation of the term with no formatting.
                item.text = LocalizationManager.GetTranslation(mainTerm);
            }
        }

        public static void SetInfo<T>(ref InfoParamsLocalize evt, T item, string mainTerm, params string[] infos) where T : Text
        {
            if (item == null)
            {
                Debug.LogError("Null Text Item " + Time.realtimeSinceStartup);
                evt = null;
                return;
            }
            GetInfoParmsLocalize(ref evt, item);
            if (evt != null)
            {
                evt.SetInfo(mainTerm, infos);
            }
            else
            {
                // The fallback translates and formats once here, using the literal arguments and
                // the current language.
                item.text = GetParamsInfoTranslation(LocalizationManager.GetTranslation(mainTerm), infos);
            }
        }

        public static void SetInfo<T>(ref InfoParamsLocalize evt, T item, string mainTerm, params InfoData[] infos) where T : Text
        {
            if (item == null)
            {
                Debug.LogError("Null Text Item " + Time.realtimeSinceStartup);
                evt = null;
                return;
            }
            GetInfoParmsLocalize(ref evt, item);
            if (evt != null)
            {
                evt.SetInfo(mainTerm, infos);
            }
            else
            {
                // InfoData arguments are resolved to strings first, so term entries are translated
                // before formatting.
                item.text = GetParamsInfoTranslation(LocalizationManager.GetTranslation(mainTerm), GetParamsInfoValues(infos));
            }
        }
    }
}
