/*
 * Makes this object wander near the pat transform. While mover is set, a new random point near pat
 * is rolled each frame. Once mover is cleared, the object walks to the last rolled point and turns
 * toward pat while looktopoint lasts. A timer counts up to fade, drives fadeProgress, and then
 * clears looktopoint.
 */
using UnityEngine;

[System.Serializable]
public class Patrulha : MonoBehaviour {
	
	public float max;
	
	public int offsetX;
	public int offsetZ;
	public bool mover;
	public Vector3 targetpos;
	
	public float destinationDistance;
	
	public Transform pat;
	
	public bool looktopoint;
	
	public Vector3 dest;
	
	public float fadeProgress;
	public float fade;
	
	public float fadeTimer;
	
	public virtual void  Start (){
	
	}
	
	public virtual void  Update (){
		
	    // Atualiza o fade IN & OUT
		fadeTimer += Time.deltaTime;
		// fadeProgress falls from 1 toward 0 as fadeTimer grows, e.g. fade 2 and fadeTimer 0.5
		// give 0.75; the timer keeps counting even when looktopoint is false.
		if(looktopoint)
		fadeProgress = 1 - fadeTimer / fade;

	    if(fadeTimer > fade) 
	   	{
		    fadeTimer = 0;
		    looktopoint = false;
	    }	
		
		
		if(mover)
		{
			// Integer Random.Range excludes its max, so each offset falls from -10 to 9.
			offsetX = Random.Range(- 10, 10);
			offsetZ = Random.Range(- 10, 10);
			
			dest = new Vector3(pat.transform.position.x + offsetX, pat.transform.position.y, pat.transform.position.z + offsetZ);
		}
		
		destinationDistance = Vector3.Distance(dest, transform.position);
		
		targetpos = new Vector3(transform.position.x +  offsetX * max, transform.position.y, transform.position.z + offsetZ * max);
		
		// Movement stops within 1 unit of dest, and MoveTowards at 5 units per second never
		// overshoots it.
		if(mover == false && destinationDistance > 1)
		{			
			
			transform.position = Vector3.MoveTowards(
			transform.position,
			dest,
			5 * Time.deltaTime);
			
			if(looktopoint)//Se olhar o enemy
           
		   	{
               // Faces pat, because the direction is taken from this object toward pat.
               var rotacao = Quaternion.LookRotation(pat.transform.position - transform.position);

               transform.rotation = Quaternion.Slerp(transform.rotation, rotacao, Time.deltaTime * 10);  
            
		    }	
		}
		
		
	}
	public virtual void Main (){}
}
