/*
 * One cross-promotion tile that shows a tag label and its own cell of a shared texture sheet laid
 * out ROW_LENGTH columns wide; a click runs the callback and then opens the item's android URL.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrosspromoItem : MonoBehaviour {
	
	public static int ROW_LENGTH = 4;
	
	private string _tag;
	private Dictionary<string, string> urls;
	private System.Action callback;
	
	public UILabel label;
	public UITexture uiTexture;
	
	private Texture2D texture;
	
	private int index;
	
	private float positionX, positionY;
	private float xPercentage, yPercentage;
	
	public void init(string tag, int index, int totalRows, Texture2D texture, Dictionary<string, string> urls, System.Action clickCallback) {
		this._tag = tag;
		this.index = index;
		this.texture = texture;
		this.urls = urls;
		this.callback = clickCallback;
		
		label.text = this._tag;
		
		
		int col = index % ROW_LENGTH;
		int row = index / ROW_LENGTH;
		
		xPercentage = 1.0f / ROW_LENGTH;
		yPercentage = 1.0f / totalRows;
		
		positionX = xPercentage * col;
		// The UV origin is bottom-left, so rows count down from the top: index 5 with 2 rows gives
		// column 1, row 1 and the rect (0.25, 0, 0.25, 0.5).
		positionY = 1 - (yPercentage * (row + 1));
		
		Rect rect = new Rect(positionX, positionY,xPercentage,yPercentage);
		
		uiTexture.mainTexture = texture;
		uiTexture.uvRect = rect;
	}
	
	public void ClickedPromo() {
		if (callback != null) {
			callback();
		}
		
		string encodedUrl = urls["android"];;
		Application.OpenURL(encodedUrl);
	}

}
