/*
 * Removes its object tempopradestruir seconds after its first Update; each frame starts another
 * wait, and the earliest one destroys it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DESTROYobjectsTime : MonoBehaviour
{
	public float tempopradestruir;

	public virtual void Update()
	{
		StartCoroutine(Tempodestroir());
	}

	public virtual IEnumerator Tempodestroir()
	{
		yield return new WaitForSeconds(tempopradestruir);
		Destroy(gameObject);
	}
}
