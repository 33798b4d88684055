// Stand-in for the NotificationCenter script: posting a name sends that message, with the Notification,
// to every live observer of that name.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;

        public Notification(Component sender, string name)
        {
            this.sender = sender;
            this.name = name;
        }
    }

    internal static NotificationCenter defaultCenter = new NotificationCenter();
    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter { get { return defaultCenter; } }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
            observers[name] = new List<Component>();
        if (!observers[name].Contains(observer))
            observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
            return;
        list.RemoveAll(o => o == null);
        Notification note = new Notification(sender, name);
        foreach (Component observer in list.ToArray())
            if (observer)
                observer.SendMessage(name, note);
    }
}
