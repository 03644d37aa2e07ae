/*
 * Keeps the device screen from sleeping and, on a left click inside the Next or Back texture,
 * plays Sound and loads the SelectWorld or Menu scene.
 */
using UnityEngine;

[System.Serializable]
public class SelectPlayersButtons : MonoBehaviour
{
	public GUITexture Next;
	public GUITexture Back;
	public AudioSource Sound;

	// Use this for initialization
	public virtual void  Awake (){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	if( Input.GetMouseButtonDown(0) && Next.HitTest(Input.mousePosition) ) {
	Sound.Play();
     Application.LoadLevel("SelectWorld");
    }
	if( Input.GetMouseButtonDown(0) && Back.HitTest(Input.mousePosition) ) {
	Sound.Play();
     Application.LoadLevel("Menu");
    }
	}
}
