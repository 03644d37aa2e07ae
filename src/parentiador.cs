using UnityEngine;

[System.Serializable]
public class parentiador : MonoBehaviour
{

public Transform target;
	public bool rot;
	// Use this for initialization
	public virtual void  Start (){
	    // Runs once; the Player-tagged object must exist at Start.
	    target = GameObject.FindWithTag ("Player").transform;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
	 // Copies position every frame and rotation only when rot is set.
	 this.gameObject.transform.position = target.transform.position;
		if (rot) {
		
		 this.gameObject.transform.rotation = target.transform.rotation;
		}
	}
}
