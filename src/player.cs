/*
 * Moves myTransform toward movetarget at 15 units per second and turns to face it, moving only
 * while the last measured distance is above 3.
 */
using UnityEngine;

[System.Serializable]
public class player : MonoBehaviour
{

	
	//object transforms
	public Transform myTransform;
	//destination variables
	public float destinationDistance;
	public Vector3 destinationPosition;
	//speed variable
	public float moveSpeed;
	public GameObject movetarget;
	// Use this for initialization
	public virtual void  Start (){
	
	
	
	}
	
		//UPDATEEEEEEEEEEEEEEEEEEE
		public virtual void  Update (){

		
		
		    destinationPosition = movetarget.transform.position;
		
        // The distance comes from the previous frame and starts at 0, so nothing moves on the
        // first frame.
        if (destinationDistance > 3)
        {
            moveSpeed = 15;

            myTransform.position = Vector3.MoveTowards(myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);
            
            Quaternion lookAt = Quaternion.LookRotation(destinationPosition, Vector3.up);
			
			// Passing transform.up keeps the object's current up direction while it faces the
			// target.
			transform.LookAt(movetarget.transform.position, transform.up);
        
		
		}
       
        destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);
        if (destinationDistance < 5)
        {
            moveSpeed = 0;
        }

}
}
