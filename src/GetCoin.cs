/*
 * When a Player-tagged object collides with this one, spawns the efeitopegarmoeda prefab at this
 * object's position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class GetCoin : MonoBehaviour {

	public GameObject efeitopegarmoeda;
	
	public virtual void  Start (){}
	
	public virtual void  Update (){}
	
	public virtual  void  OnCollisionEnter ( Collision collision   ){
		if(collision.gameObject.tag == "Player")
			Instantiate(efeitopegarmoeda, transform.position, transform.rotation);
	}
	public virtual void Main (){}
}
