// Notifications posted by name to the observers of that name.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();

    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            observers[name] = list = new List<Component>();
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    /// <summary>
    /// Calls the method called name on every observer of name that still exists.
    /// </summary>
    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        list.RemoveAll(observer => observer == null);
        foreach (Component observer in list.ToArray())
        {
            observer.SendMessage(name, SendMessageOptions.DontRequireReceiver);
        }
    }
}
