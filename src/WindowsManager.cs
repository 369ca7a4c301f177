/*
 * Shows queued windows one at a time, lowest priority index first. Callers add or remove windows.
 * Each frame, Update shows the head when it differs from the displayed window and closes the
 * displayed one once something else has deactivated it. Closing a window also removes it from the
 * queue.
 */
using UnityEngine;
using System.Collections.Generic;


public class WindowsManager : AbstractWindowsManager
{
	
	
	private List<WindowAttributes> queuedWindows = new List<WindowAttributes>();
	private GameObject displayedWindow;
	
	
	private void Start()
	{
		LoadingDialogPlugin.hide();
	}
	
	private void Update()
	{
		if(queuedWindows.Count > 0 && topWindow == null)
		{
			// A destroyed head window compares equal to null, so passing null can find and drop
			// its entry.
			RemoveFromQueue(null);
		}
		
		if(queuedWindows.Count > 0 && displayedWindow != topWindow)
		{
			ShowTopWindow();
		}
		
		if(displayedWindow != null && (!displayedWindow.activeSelf))
		{
			CloseDisplayedWindow();
		}
	}
	
	public override void AddToQueue(GameObject window)
	{
	
		// Re-adding the window on screen is ignored; a window already queued is not added twice,
		// though the base call still runs.
		if(null != displayedWindow && window.GetInstanceID() == displayedWindow.GetInstanceID())
		{
			return;
		}
		
		if(!isDuplicate(window))
		{
			queuedWindows.Add(new WindowAttributes(window, WindowAttributes.DefaultPriorityIndex));
		}
		
		base.AddToQueue(window);
	}
	
	public override void AddToQueue(GameObject window, int priority)
	{
		if(null != displayedWindow && window.GetInstanceID() == displayedWindow.GetInstanceID())
		{
			return;
		}
		
		if(!isDuplicate(window))
		{
			// WindowAttributes clamps a negative priority to 0.
			queuedWindows.Add(new WindowAttributes(window, priority));
		}
		
		base.AddToQueue(window, priority);
	}
	
	public override void RemoveFromQueue(GameObject window)
	{
		
		// Removing the shown window hides it and drops its entry; otherwise the entry is dropped
		// without changing visibility, and an unqueued window removes nothing.
		if(null != displayedWindow && window.GetInstanceID() == displayedWindow.GetInstanceID())
		{
			CloseDisplayedWindow();
		}
		else
		{
			WindowAttributes windowAttributes = FindWindowAttributeFromObject(window);
			queuedWindows.Remove(windowAttributes);
		}
		
		base.RemoveFromQueue(window);
	}
	
	public override int DebugGetActiveWindowsCount()
	{
		int count = 0;
		
		foreach (WindowAttributes attributes in queuedWindows)
		{
			// Counts queued windows that are active, so the displayed window normally counts.
			if(attributes.windowObject.activeSelf)
				count++;
		}
		
		return count;
	}
	
	public override int DebugGetQueuedWindowsCount()
	{
		return queuedWindows.Count;
	}
	
	public override string DebugGetCurrentWindowName()
	{
		if(displayedWindow == null)
			return "None";
		
		return displayedWindow.name;
	}
	
	public override string DebugGetQueuedWindowsList()
	{
		string list = string.Empty;
	
		foreach (WindowAttributes attributes in queuedWindows)
		{
			list += attributes.windowObject.name + "\n";
		}	
		
		return list;
	}
	
	private bool isDuplicate(GameObject window)
	{
		bool duplicate = false;
		
		if(queuedWindows.Count > 0)
		{
			for(int i = 0; i < queuedWindows.Count; i++)
			{
				if(queuedWindows[i].windowObject == window)
				{
					duplicate = true;
					break;
				}
			}
		}
		
		return duplicate;
	}
	
	private void SortListByPriority()
	{
		// List.Sort is not stable, so windows with equal priority may change order.
		queuedWindows.Sort(delegate(WindowAttributes x, WindowAttributes y)
			                   {
			return x.priorityIndex.CompareTo(y.priorityIndex);
		});
	}

	public WindowAttributes FindWindowAttributeFromObject(GameObject window)
	{

		WindowAttributes foundWindow = null;
		for(int i = 0; i < queuedWindows.Count; i++)
		{
			if(queuedWindows[i].windowObject == window)
			{
				foundWindow = queuedWindows[i];
				break;
			}
		}

		return foundWindow;
	}

	private void ShowTopWindow()
	{
		// Showing a new head closes the current window and removes it from the queue, so that
		// window does not return when the new one closes.
		CloseDisplayedWindow();
		SortListByPriority();
		displayedWindow = topWindow;
		
		if(displayedWindow != null)
		{
			NGUITools.SetActive(displayedWindow, true);
		}
	}
	
	
	private void CloseDisplayedWindow()
	{
		if(displayedWindow == null)
			return;
		
		
		WindowAttributes attributes = FindWindowAttributeFromObject(displayedWindow);
		
		NGUITools.SetActive(displayedWindow, false);
		
		queuedWindows.Remove(attributes);
		displayedWindow = null;
	}
	
	private GameObject topWindow
	{
		get
		{
			
			return (queuedWindows.Count > 0) ? queuedWindows[0].windowObject : null;
		}
	}

	public class WindowAttributes
	{
		
		public static int DefaultPriorityIndex
		{
			get
			{
				// Windows added without a priority get 128; lower numbers are shown earlier.
				return 128;
			}
		}
		
		public GameObject windowObject;
		public int priorityIndex = DefaultPriorityIndex;
		
		public WindowAttributes(GameObject window)
		{
			windowObject = window;
		}
		
		public WindowAttributes(GameObject window, int priority)
		{
			windowObject = window;
			
			// For example, -5 becomes 0 and ranks with any explicit 0.
			if(priority < 0)
				priority = 0;
			
			priorityIndex = priority;
		}
	}
}
