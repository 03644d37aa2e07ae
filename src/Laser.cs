/*
 * Attaches a component with empty Start and Update methods.
 */
using UnityEngine;
[System.Serializable]
public class Laser : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
}
