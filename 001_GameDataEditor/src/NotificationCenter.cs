/*
 * Observers register per name in DefaultCenter. Posting looks up that name, drops observers that
 * Unity reports as destroyed, and calls each remaining observer's instance method of the same name
 * by reflection, public or not. A method that takes a parameter receives a Notification. Names
 * with no observers, and observers without such a method, are skipped.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Delivers named notifications to observers by calling their method of that name.
public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();

    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name)) observers[name] = new List<Component>();
        // Registering the same observer twice for one name keeps a single entry, so it is called
        // once per post.
        if (!observers[name].Contains(observer)) observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    public void PostNotification(Component sender, string name, Hashtable data)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list)) return;
        // Unity's overloaded == treats destroyed components as null, so this also removes
        // observers that were destroyed but never unregistered.
        list.RemoveAll(o => o == null);
        Notification note = new Notification(sender, name, data);
        // Iterates over a copy, so an observer that registers others during its call does not
        // break the loop.
        foreach (Component o in list.ToArray())
        {
            if (o == null) continue;
            MethodInfo m = o.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) continue;
            // A method with any parameters is passed the Notification alone. GetMethod throws
            // AmbiguousMatchException if the type has more than one method of that name.
            m.Invoke(o, m.GetParameters().Length == 0 ? null : new object[] { note });
        }
    }
}
