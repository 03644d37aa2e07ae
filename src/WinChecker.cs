using UnityEngine;
using System.Collections;

public class WinChecker : MonoBehaviour 
{
	public GameObject[] Enemys;
	public GameObject[] enemysBig;
	public GameObject win;
	public float tim;
	// Use this for initialization
	void Start () 
	{
		win.active = false;
	}

	void FixedUpdate () {

		// Both enemy lists are rebuilt by tag on every physics step.
		Enemys = GameObject.FindGameObjectsWithTag ("Enemy");
		enemysBig = GameObject.FindGameObjectsWithTag ("EnemyBig");
	}
	
	// Update is called once per frame
	void Update () 
	{
		tim -= Time.deltaTime;
		if (tim < 0)
						tim = 0;
		// Winning needs tim run down and no "Enemy" or "EnemyBig" left; Win shows the panel at
		// once, so it starts only once.
		if (tim == 0 && Enemys.Length == 0 && enemysBig.Length == 0 && !win.active) 
						StartCoroutine (Win ());
	}

	IEnumerator Win()
	{
		win.active = true;
		// The win screen shows for 3 seconds before "SelectPlayer" loads.
		yield return new WaitForSeconds (3);
		Application.LoadLevel ("SelectPlayer");
	}
}
