/*
 * Start waits one second and ends, and Update does nothing.
 */
using UnityEngine;
using System.Collections;

public class Showad : MonoBehaviour {	
	public IEnumerator Start () {
		yield return new WaitForSeconds(1);
	}
	public void Update () {
	}
}
