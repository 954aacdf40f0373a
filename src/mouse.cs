/*
 * Hides the hardware cursor and draws cursorImage under the mouse.
 */
using System;
using UnityEngine;

[Serializable]
public class mouse : MonoBehaviour
{
	public Texture cursorImage;
	
	public virtual void Start()
	{
		Screen.showCursor = false;
	}
	
	public virtual void OnGUI()
	{
		var pos = Input.mousePosition;
		// Input y grows upward but GUI y downward, hence the flip.
		var rect = new Rect(pos.x, Screen.height - pos.y, cursorImage.width, cursorImage.height);
		GUI.Label(rect, cursorImage);
	}
}
