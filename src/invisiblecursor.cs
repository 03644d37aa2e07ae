/*
 * Hides the system cursor and draws cursorImage at the mouse position on every GUI pass instead.
 */
using UnityEngine;
[System.Serializable]
public class invisiblecursor : MonoBehaviour {
	public Texture cursorImage;
	
	public virtual void Start () {
		Screen.showCursor = false;
	}
	
	public virtual void OnGUI () {
		Vector3 cursorPos = Input.mousePosition;
		// Input.mousePosition counts y up from the bottom, while GUI rects count y down from the
		// top, hence Screen.height minus y.
		Rect cursorRect = new Rect(cursorPos.x, Screen.height - cursorPos.y, cursorImage.width, cursorImage.height);
		GUI.Label (cursorRect, cursorImage);
	}
}
