/*
 * Draws a texture in place of the system pointer: showCustomCursor hides the system cursor and
 * enables drawing at the mouse position, with Y flipped for GUI space.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour {
	public Texture cursorImage;
	private bool show = false;
	int cursorWidth = 32;
	int cursorHeight = 32;
	
	public virtual void  OnGUI (){
		Vector3 pos= Input.mousePosition;
		if(show){
			GUI.depth = 0;
			GUI.DrawTexture(new Rect(pos.x,Screen.height -pos.y,cursorWidth,cursorHeight),cursorImage);
		}
	}
	public virtual void  showCustomCursor ( bool  b  ){
		if(b!=show) {
			Screen.showCursor = !b;
			show = b;
		}
	} 
}
