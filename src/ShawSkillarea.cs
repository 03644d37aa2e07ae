/*
 * Animates a skill area: it spins for two seconds after Start and eases its scale toward newScale.
 * Each frame it also raises attackRadius on the object's AreaHitPlayer1 by 2, capped at 4.
 */
using UnityEngine;
using System.Collections;

public class ShawSkillarea : MonoBehaviour {
	public Vector3 newScale;	
	public float speed;	
	public int xrot;
	public int yrot;
	public int zrot;
	public bool ativarcorte;
	public void Start () {
		beginrot ();
	}
	public void Update ()
	{
		if (ativarcorte)			
			transform.Rotate(xrot*Time.deltaTime,yrot*Time.deltaTime,zrot*Time.deltaTime );
		AreaHitPlayer1 area1 = (AreaHitPlayer1)gameObject.GetComponent(typeof(AreaHitPlayer1));
		area1.attackRadius += 2;
		if (area1.attackRadius > 4)
			area1.attackRadius = 4;
		// Each frame closes a share of speed * deltaTime of the remaining gap to newScale.
		transform.localScale = Vector3.Lerp(transform.localScale, newScale, speed * Time.deltaTime);
	}
	public void beginrot () {
		ativarcorte = true;
		StartCoroutine (stoprot ());
	}
	public IEnumerator stoprot () {		
		yield return new WaitForSeconds(2);
		ativarcorte = false;
	}
}
