/*
 * Draws two IMGUI buttons that call vidac.addcoracao, one with 1 and one with -3.
 */
using UnityEngine;

[System.Serializable]
public class vidat : MonoBehaviour
{

	public Vidacoracao vidac;
	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
	}
	
	public virtual void  OnGUI (){
	
	// The x position is two thirds of the screen width; Screen.width/10 uses integer division, so
	// at 1280 pixels wide the buttons sit 128 and 256 pixels below a quarter of the screen height.
	if (GUI.Button (new Rect(Screen.width/1.5f, Screen.height/4.0f + Screen.width/10, 100, 25), "Add Mais coracao")) {
		vidac.addcoracao (1);
		}
		if (GUI.Button (new Rect(Screen.width/1.5f, Screen.height/4.0f + Screen.width/10*2, 100, 25), "menos vida")) {
		vidac.addcoracao (-3);
		}

	}
}
