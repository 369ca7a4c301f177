// Stand-in for the community NotificationCenter script: observers register for a name; a posted
// Notification{sender, name, data} is delivered by SendMessage(name, notification) to each observer
// still alive.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Notification
{
	public Component sender;
	public string name;
	public Hashtable data;

	public Notification(Component aSender, string aName) { sender = aSender; name = aName; }
	public Notification(Component aSender, string aName, Hashtable aData) { sender = aSender; name = aName; data = aData; }
}

public class NotificationCenter : MonoBehaviour
{
	static NotificationCenter defaultCenter;
	readonly Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null) defaultCenter = new GameObject("Default Notification Center").AddComponent<NotificationCenter>();
			return defaultCenter;
		}
	}

	public void AddObserver(Component observer, string name)
	{
		List<Component> list;
		if (!notifications.TryGetValue(name, out list)) notifications[name] = list = new List<Component>();
		if (!list.Contains(observer)) list.Add(observer);
	}

	public void RemoveObserver(Component observer, string name)
	{
		List<Component> list;
		if (notifications.TryGetValue(name, out list)) list.Remove(observer);
	}

	public void PostNotification(Component aSender, string aName) { PostNotification(new Notification(aSender, aName)); }
	public void PostNotification(Component aSender, string aName, Hashtable aData) { PostNotification(new Notification(aSender, aName, aData)); }

	public void PostNotification(Notification aNotification)
	{
		List<Component> list;
		if (!notifications.TryGetValue(aNotification.name, out list)) return;
		list.RemoveAll(o => o == null);
		foreach (Component observer in list.ToArray())
			if (observer != null) observer.SendMessage(aNotification.name, aNotification, SendMessageOptions.DontRequireReceiver);
	}
}
