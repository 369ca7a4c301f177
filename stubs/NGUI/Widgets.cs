// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIAtlas, UIPanel, UIRoot, UIGrid):
// they hold their state (text, sprite, colour, alpha) for the host's `show`; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public int lineWidth;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

[Serializable]
public class UISpriteData
{
	public string name;
	public UISpriteData() { }
	public UISpriteData(string name) { this.name = name; }
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";

	public void MakePixelPerfect() { }
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

/// <summary>Lays its children out in rows or columns of fixed cells, sorted by name if asked.</summary>
public class UIGrid : MonoBehaviour
{
	public bool repositionNow = false;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>The active children in one row, a cell of 200 each.</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(200f * i++, 0f, child.localPosition.z);
	}
}

/// <summary>A widget that draws a texture; the stand-in keeps it.</summary>
public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

/// <summary>An NGUI bitmap font: only found by the debug panel.</summary>
public class UIFont : MonoBehaviour
{
	public bool isDynamic;
}
