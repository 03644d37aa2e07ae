/*
 * Slides a GUI object in from x = -3 to the origin, then out toward x = 3. Update eases the
 * position while show or show2 is set, and HidePanelThenShow moves from one flag to the other
 * after a one-second pause.
 */
using UnityEngine;
using System.Collections;

public class GuiMover : MonoBehaviour {
	public GameObject MoverGui;
	public bool show;
	public bool show2;
	public float Speed;
	public AudioSource Sound;

	// Use this for initialization
	void Start () 
	{
		Vector3 position = MoverGui.transform.position;
		position.x = -3;
		MoverGui.transform.position = position;
		StartCoroutine (audio ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (show == true)
			MoverGui.transform.position = Vector3.Lerp (MoverGui.transform.position, new Vector3 (0, 0, 0), Speed * Time.deltaTime);

		// Lerp only approaches its target and never reaches it exactly, so getting within 0.01 of
		// 0 counts as arrival.
		if (MoverGui.transform.position.x > -0.01f) 
			StartCoroutine (HidePanelThenShow ());

		if (show2 == true)
			MoverGui.transform.position = Vector3.Lerp (MoverGui.transform.position, new Vector3 (3, 0, 0), Speed * Time.deltaTime);
	}

	IEnumerator HidePanelThenShow()
	{
		show = false;
		yield return new WaitForSeconds (1);
		show2 = true;
	}

	IEnumerator audio()
	{
		yield return new WaitForSeconds (1);
	}
}
