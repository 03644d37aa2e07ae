/*
 * Keeps the screen from sleeping and loads the Menu scene time seconds after Start.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Loading : MonoBehaviour {
	public float time;
	
	public virtual void Awake(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	public virtual void Start () {
		StartCoroutine(Load());
	}
	
	public virtual void Update () {
		
		
	}
	public virtual IEnumerator Load () {
		yield return new WaitForSeconds(time);
		Application.LoadLevel("Menu");
	}
}
