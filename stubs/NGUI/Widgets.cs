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
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;
	public bool hideInactive = true;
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

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform child in transform)
			if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; i++)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int slot = maxPerLine > 0 ? i % maxPerLine : i;
			Vector3 pos = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * slot, -cellHeight * line, 0f)
				: new Vector3(cellWidth * line, -cellHeight * slot, 0f);
			list[i].localPosition = new Vector3(pos.x, pos.y, list[i].localPosition.z);
		}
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
