/*
 * Invite hands off to OOCFlow.DoInvite. Close queues the ad and bonus windows through
 * OOCFlow.DisplayAd and then hides this popup.
 */
using pririto.core;
using pririto.extensions;
using pririto.net;
using pririto.player;
using pririto.utils;
using pririto.storage;
using pririto.storage.io;
using pririto.storage.utils;
using UnityEngine;

public class FacebookInvitePopup : MonoBehaviour
{
	public void	Invite()
	{
		OOCFlow.Instance.DoInvite();
	}
	
	public void	Close()
	{
		OOCFlow.Instance.DisplayAd();
		Dequeue();
	}

	private void Dequeue()
	{

		NGUITools.SetActive(gameObject, false);
	}
}
