// The info dialog: a localized message whose buttons call back its sender by method name.
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : MonoBehaviour
{
    public const string NotEnoughCash = "NotEnoughCash";
    public const string GarageRankxxNecessary = "GarageRankxxNecessary";
    public const string NoAdAvailable = "NoAdAvailable";

    public static InfoWindowsCtrl single;

    public GameObject root;
    public Text infoText;
    public Button okButton;
    public Button closeButton;

    class Info
    {
        public GameObject sender;
        public string text;
        public string okMethod;
        public string closeMethod;
        public bool hideCloseButton;
    }

    readonly List<Info> infos = new List<Info>();

    void Awake()
    {
        single = this;
        okButton.onClick.AddListener(() => Close(true));
        closeButton.onClick.AddListener(() => Close(false));
        root.SetActive(false);
    }

    /// <summary>
    /// Queues a dialog showing the translation of term with {0} filled by param (translated when paramIsTerm).
    /// Its OK button calls okMethod on sender; its close button, unless hidden, calls closeMethod when given.
    /// </summary>
    public static void AddTermInfo(GameObject sender, string term, string param, bool paramIsTerm, string okMethod, bool hideCloseButton, string closeMethod = "")
    {
        string text = string.Format(LocalizationManager.GetTranslation(term) ?? term, paramIsTerm ? LocalizationManager.GetTranslation(param) : param);
        Debug.Log("Info: " + text);
        if (single != null)
        {
            single.infos.Add(new Info { sender = sender, text = text, okMethod = okMethod, closeMethod = closeMethod, hideCloseButton = hideCloseButton });
            single.ShowFirst();
        }
    }

    public static void AddNoAdDialog()
    {
        AddTermInfo(null, NoAdAvailable, "", false, "", true);
    }

    void ShowFirst()
    {
        root.SetActive(infos.Count > 0);
        if (infos.Count > 0)
        {
            infoText.text = infos[0].text;
            closeButton.gameObject.SetActive(!infos[0].hideCloseButton);
        }
    }

    void Close(bool ok)
    {
        Info info = infos[0];
        infos.RemoveAt(0);
        ShowFirst();
        string method = ok ? info.okMethod : info.closeMethod;
        if (info.sender != null && !string.IsNullOrEmpty(method))
        {
            info.sender.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
    }
}
