/*
 * Runs the main menu. Each of the three social buttons toggles a panel that slides in or out, and
 * a second texture per service opens that service's page. Close quits the application, and Mission
 * plays a sound and loads the SelectPlayer scene.
 */
using UnityEngine;
[System.Serializable]
public class Menu : MonoBehaviour {
	
	/// <summary>
	/// Element 1 of each array is the button that toggles the service's panel, and element 2 is the
	/// button that opens its page.
	/// </summary>
	public GUITexture[] Facebook = new GUITexture[3];
	public GUITexture[] YouTube = new GUITexture[3];
	public GUITexture[] Twitter = new GUITexture[3];
	/// <summary>
	/// show[1] to show[3] track the Facebook, YouTube and Twitter panels, each moved by the
	/// MoverGuiB entry with the same index.
	/// </summary>
	public bool[] show = new bool[4];
	
	public GameObject[] MoverGuiB = new GameObject[4];
	public float Speed;
	public GUITexture Close;
	public GUITexture Mission;
	
	public AudioSource Sound;
	
	
	public virtual void Awake(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	public virtual void Start () {

	}
	
	public virtual void Update () {
		
		//Botão
		if(Input.GetMouseButtonDown(0) && Facebook[1].HitTest(Input.mousePosition) && !show[1]){
			show[1] = true;
		}else{
			if(Input.GetMouseButtonDown(0) && Facebook[1].HitTest(Input.mousePosition) && show[1]){
				show[1] = false;	
			}
		}
		
		//Botão
		if(Input.GetMouseButtonDown(0) && YouTube[1].HitTest(Input.mousePosition) && !show[2]){
			show[2] = true;
		}else{
			if(Input.GetMouseButtonDown(0) && YouTube[1].HitTest(Input.mousePosition) && show[2]){
				show[2] = false;	
			}
		}
		
		//Botão
		if(Input.GetMouseButtonDown(0) && Twitter[1].HitTest(Input.mousePosition) && !show[3]){
			show[3] = true;
		}else{
			if(Input.GetMouseButtonDown(0) && Twitter[1].HitTest(Input.mousePosition) && show[3]){
				show[3] = false;	
			}
		}
		
		
		//Open Facebook
		if(Input.GetMouseButtonDown(0) && Facebook[2].HitTest(Input.mousePosition)){
			Application.OpenURL("http://www.facebook.com/pages/Sample-Studio/000000000000000");
		}
		//Open YouTube
		if(Input.GetMouseButtonDown(0) && YouTube[2].HitTest(Input.mousePosition)){
			Application.OpenURL("https://www.youtube.com/user/SampleStudioVideos/videos");
		}
		//Open Twitter
		if(Input.GetMouseButtonDown(0) && Twitter[2].HitTest(Input.mousePosition)){
			Application.OpenURL("https://twitter.com/SampleStudio");
		}
		
		//Movimentação dos botões
		if(show[1]){
			// Lerp by Speed * deltaTime covers a fixed fraction of the remaining gap each frame,
			// easing toward the origin when shown or toward x -0.155 when hidden; for example,
			// Speed 6 at 60 fps moves 10% of the gap per frame.
			MoverGuiB[1].transform.position = Vector3.Lerp(MoverGuiB[1].transform.position, new Vector3(0,0,0), Speed * Time.deltaTime);
		}else{
			MoverGuiB[1].transform.position = Vector3.Lerp(MoverGuiB[1].transform.position, new Vector3(-0.155f,0,0), Speed * Time.deltaTime);
		}
		if(show[2]){
			MoverGuiB[2].transform.position = Vector3.Lerp(MoverGuiB[2].transform.position, new Vector3(0,0,0), Speed * Time.deltaTime);
		}else{
			MoverGuiB[2].transform.position = Vector3.Lerp(MoverGuiB[2].transform.position, new Vector3(-0.155f,0,0), Speed * Time.deltaTime);
		}
		if(show[3]){
			MoverGuiB[3].transform.position = Vector3.Lerp(MoverGuiB[3].transform.position, new Vector3(0,0,0), Speed * Time.deltaTime);
		}else{
			MoverGuiB[3].transform.position = Vector3.Lerp(MoverGuiB[3].transform.position, new Vector3(-0.155f,0,0), Speed * Time.deltaTime);
		}
		
		
		//Quit
		if(Input.GetMouseButtonDown(0) && Close.HitTest(Input.mousePosition)){
			Application.Quit();
		}
		//MissaoGo
		if(Input.GetMouseButtonDown(0) && Mission.HitTest(Input.mousePosition)){
			Sound.Play();
			Application.LoadLevel("SelectPlayer");
		}
	}
}
