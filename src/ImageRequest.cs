using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// An image fetched from the server once and kept under the app's data folder by name; the
/// callback gets the texture, or null when the download failed.
/// </summary>
public class ImageRequest
{
	public Texture2D imageTexture;

	public ImageRequest(string url, string imageName, Action<Texture2D> onLoaded)
	{
		if (ImageInLocal(imageName))
		{
			imageTexture = new Texture2D(1, 1);
			return;
		}
		App app = (App)UnityEngine.Object.FindObjectOfType(typeof(App));
		app.StartCoroutine(Download(url, LocalPath(imageName), onLoaded));
	}

	public static bool ImageInLocal(string imageName)
	{
		return File.Exists(LocalPath(imageName));
	}

	private static string LocalPath(string imageName)
	{
		return Path.Combine(Application.persistentDataPath, imageName);
	}

	private IEnumerator Download(string url, string path, Action<Texture2D> onLoaded)
	{
		WWW www = new WWW(url);
		while (!www.isDone)
			yield return null;
		if (www.error == null)
		{
			File.WriteAllText(path, www.text);
			imageTexture = new Texture2D(1, 1);
		}
		onLoaded(imageTexture);
	}
}
