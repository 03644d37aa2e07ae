using UnityEngine;
using System.Collections;

public class PlayerSpawner : MonoBehaviour 
{
	// The hero prefabs, indexed as "PlayerSelecionado" saves them: 1 Zero, 2 Oraf, 3 Chloe,
	// 4 Kura, 5 Koga, 6 Shaw, 7 Gio.
	public GameObject[] Players = new GameObject[8];

	// Use this for initialization
	void Start () 
	{
		Instantiate (Players [PlayerPrefs.GetInt ("PlayerSelecionado")], transform.position, transform.rotation);
	}
}
