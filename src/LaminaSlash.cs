/*
 * Spins its object by xrot, yrot and zrot degrees per second for one second after Start, then
 * snaps it back to the rotation it had at Start.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class LaminaSlash : MonoBehaviour {
	public int xrot;
	public int yrot;
	public int zrot;
	public bool ativarcorte;
	
	public Quaternion rot;
	
	public virtual void Start(){
		rot = transform.rotation;
		beginrot();
	}
	public virtual void Update () {
		if(ativarcorte){
			transform.Rotate(xrot* Time.deltaTime,yrot* Time.deltaTime,zrot* Time.deltaTime);
			
		}
		
	}
	
	public virtual void beginrot(){
		ativarcorte = true;
		StartCoroutine(stoprot());
	}
	public virtual IEnumerator stoprot () {
		yield return new WaitForSeconds(1);
		ativarcorte = false;
		transform.rotation = rot;
	}
}
