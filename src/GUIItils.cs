using UnityEngine;

public class GUIItils {
	// the active object's GUITexture, sized by its transform's localScale as a share of the screen
	public static GUITexture FindAndFit(string name) {
		GUITexture texture = GameObject.Find(name).GetComponent<GUITexture>();
		texture.pixelInset = new Rect(0,0,0,0);
		return texture;
	}
}
