/*
 * Shows the lose object and returns to SelectPlayer three seconds after no Player-tagged object
 * can be found, but only once LoseTimer has counted down to 0.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PlayerLossWatcher : MonoBehaviour {
	public GameObject Player;
	public GameObject lose;
	public float LoseTimer;
	public virtual void Start () {
		lose.active = false;
		Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	public virtual void Update () {
		// Searching again each frame lets a player spawned after Start be found.
		if(Player == null){
			Player = GameObject.FindGameObjectWithTag("Player");
		}
		// Clamped to exactly 0 so that the equality test below can pass.
		LoseTimer -= Time.deltaTime;
		if(LoseTimer < 0){
			LoseTimer = 0;	
		}
		if(LoseTimer == 0 && Player == null){
			StartCoroutine(Lose());
		}
	}
	public virtual IEnumerator Lose () {
		
		
		lose.active = true;
		yield return new WaitForSeconds(3);
		Application.LoadLevel("SelectPlayer");
		
	}
}
