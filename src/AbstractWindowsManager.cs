/*
 * Base for a scene-wide window manager. Instance looks up the first AbstractWindowsManager in the
 * scene on first access and caches it, and subclasses override the empty queue methods and supply
 * the debug reports.
 */
using UnityEngine;

public abstract class AbstractWindowsManager : MonoBehaviour
{
	public static AbstractWindowsManager mInstance = null;
	
	public static AbstractWindowsManager Instance
	{
		get
		{
			if(mInstance == null)
			{
				// The search runs again on every access while none is found, so Instance stays
				// null until one exists.
				mInstance = (AbstractWindowsManager)GameObject.FindObjectOfType(typeof(AbstractWindowsManager));
			}
			return mInstance;
		}
	}
	
	public virtual void AddToQueue(GameObject window){}
	public virtual void AddToQueue(GameObject window, int priority){}
	public virtual void RemoveFromQueue(GameObject window){}
	
	public abstract string DebugGetCurrentWindowName();
	public abstract int DebugGetActiveWindowsCount();
	public abstract int DebugGetQueuedWindowsCount();
	public abstract string DebugGetQueuedWindowsList();
}
