// On-screen log: keeps the appended lines and shows them in a Text.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollableText : MonoBehaviour
{
    public Text text;
    public List<string> messages = new List<string>();

    public void Append(string message)
    {
        messages.Add(message);
        text.text = string.Join("\n", messages);
    }
}
