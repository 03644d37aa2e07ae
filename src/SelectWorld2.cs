/*
 * Runs a two-step planet selection menu: a tap on a 3D world object selects it, and the Play
 * button loads the selected world's scene. Each frame Update re-reads the saved "WorldLocked"
 * values into MundoAberto and enables the collider of each world whose value is 1, so only those
 * worlds can be hit by the mouse ray. It then updates PlanetaSelecionado from the object hit and
 * shows only the matching SelecionarPlaneta highlight. Worlds, MundoAberto and SelecionarPlaneta
 * share indexes 1 to 7, and PlanetaSelecionado uses the same numbers, with 0 meaning nothing is
 * selected yet.
 */
using UnityEngine;

public class SelectWorld2 : MonoBehaviour {
	public GameObject[] Worlds = new GameObject[8];
	public int[] MundoAberto = new int[8];
	/// <summary>
	/// Holds one highlight object per world; after each Update only the one at index
	/// PlanetaSelecionado is active.
	/// </summary>
	public GameObject[] SelecionarPlaneta = new GameObject[8];
	/// <summary>
	/// Stays 0 until a world is tapped, and while it is 0 none of the Play checks match, so Play
	/// does nothing.
	/// </summary>
	public int PlanetaSelecionado;
	public GUITexture Play;
	public GUITexture Back;
	public AudioSource Sound;
	public void Awake () {
		// Keeps the screen on while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Entry 1 is never loaded from PlayerPrefs, so the first world's collider depends only on
		// the value set on the component.
		MundoAberto[2] = PlayerPrefs.GetInt ("WorldLocked2");
		MundoAberto[3] = PlayerPrefs.GetInt ("WorldLocked3");
		MundoAberto[4] = PlayerPrefs.GetInt ("WorldLocked4");
		MundoAberto[5] = PlayerPrefs.GetInt ("WorldLocked5");
		MundoAberto[6] = PlayerPrefs.GetInt ("WorldLocked6");
		MundoAberto[7] = PlayerPrefs.GetInt ("WorldLocked7");
	}
	public void Start () {
		// Hides every highlight before the first frame, since nothing is selected yet.
		SelecionarPlaneta [1].active = false;
		SelecionarPlaneta [2].active = false;
		SelecionarPlaneta [3].active = false;
		SelecionarPlaneta [4].active = false;
		SelecionarPlaneta [5].active = false;
		SelecionarPlaneta [6].active = false;
		SelecionarPlaneta [7].active = false;
	}
	
	// Update is called once per frame
	public void Update () {
		MundoAberto[2] = PlayerPrefs.GetInt ("WorldLocked2");
		MundoAberto[3] = PlayerPrefs.GetInt ("WorldLocked3");
		MundoAberto[4] = PlayerPrefs.GetInt ("WorldLocked4");
		MundoAberto[5] = PlayerPrefs.GetInt ("WorldLocked5");
		MundoAberto[6] = PlayerPrefs.GetInt ("WorldLocked6");
		MundoAberto[7] = PlayerPrefs.GetInt ("WorldLocked7");
		
		// Physics.Raycast skips a disabled collider, so a world whose value is not 1 cannot be
		// selected by tapping it.
		if (MundoAberto [1] == 1)
			Worlds [1].collider.enabled = true;
		else
			Worlds [1].collider.enabled = false;
		if (MundoAberto [2] == 1)
			Worlds [2].collider.enabled = true;
		else
			Worlds [2].collider.enabled = false;
		if (MundoAberto [3] == 1)
			Worlds [3].collider.enabled = true;
		else
			Worlds [3].collider.enabled = false;
		if (MundoAberto [4] == 1)
			Worlds [4].collider.enabled = true;
		else
			Worlds [4].collider.enabled = false;
		if (MundoAberto [5] == 1)
			Worlds [5].collider.enabled = true;
		else
			Worlds [5].collider.enabled = false;
		if (MundoAberto [6] == 1)
			Worlds [6].collider.enabled = true;
		else
			Worlds [6].collider.enabled = false;
		if (MundoAberto [7] == 1)
			Worlds [7].collider.enabled = true;
		else
			Worlds [7].collider.enabled = false;

		RaycastHit hit;
		// The ray starts at the main camera and passes through the mouse position, and each check
		// below casts it again up to 1000 units.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		// The press test comes first, so no raycast runs on frames without a click. Matching uses
		// the hit object's name, so a world object must carry one of these exact names to be
		// selectable; for example, a hit on "IceWorld" sets 5 and plays the click sound.
		if(Input.GetMouseButtonDown(0)&& Physics.Raycast(ray,out hit,1000) && hit.transform.name == "World"){
			PlanetaSelecionado = 1;
			Sound.Play();
		}
		if(Input.GetMouseButtonDown(0)&& Physics.Raycast(ray,out hit,1000) && hit.transform.name == "SandWorld"){
			PlanetaSelecionado = 2;
			Sound.Play();
		}
		if(Input.GetMouseButtonDown(0)&& Physics.Raycast(ray,out hit,1000) && hit.transform.name == "AridoWorld"){
			PlanetaSelecionado = 3;
			Sound.Play();
		}
		if(Input.GetMouseButtonDown(0)&& Physics.Raycast(ray,out hit,1000) && hit.transform.name == "CemiteryWorld"){
			PlanetaSelecionado = 4;
			Sound.Play();
		}
		if(Input.GetMouseButtonDown(0)&& Physics.Raycast(ray,out hit,1000) && hit.transform.name == "IceWorld"){
			PlanetaSelecionado = 5;
			Sound.Play();
		}
		if(Input.GetMouseButtonDown(0)&& Physics.Raycast(ray,out hit,1000) && hit.transform.name == "EliseosWorld"){
			PlanetaSelecionado = 6;
			Sound.Play();
		}
		if(Input.GetMouseButtonDown(0)&& Physics.Raycast(ray,out hit,1000) && hit.transform.name == "LavaWorld"){
			PlanetaSelecionado = 7;
			Sound.Play();
		}

		// Runs after the selection checks, so a new choice is highlighted in the same frame it is
		// tapped.
		if (PlanetaSelecionado == 1)
			SelecionarPlaneta [1].active = true;
		else
			SelecionarPlaneta [1].active = false;
		if (PlanetaSelecionado == 2)
			SelecionarPlaneta [2].active = true;
		else
			SelecionarPlaneta [2].active = false;
		if (PlanetaSelecionado == 3)
			SelecionarPlaneta [3].active = true;
		else
			SelecionarPlaneta [3].active = false;
		if (PlanetaSelecionado == 4)
			SelecionarPlaneta [4].active = true;
		else
			SelecionarPlaneta [4].active = false;
		if (PlanetaSelecionado == 5)
			SelecionarPlaneta [5].active = true;
		else
			SelecionarPlaneta [5].active = false;
		if (PlanetaSelecionado == 6)
			SelecionarPlaneta [6].active = true;
		else
			SelecionarPlaneta [6].active = false;
		if (PlanetaSelecionado == 7)
			SelecionarPlaneta [7].active = true;
		else
			SelecionarPlaneta [7].active = false;

		// Back returns to "SelectPlayer" whatever is selected.
		if(Input .GetMouseButtonDown(0) && Back.HitTest(Input.mousePosition)){
			Application.LoadLevel("SelectPlayer");
		}

		// Play loads only the scene numbered by the current selection; for example,
		// PlanetaSelecionado 3 loads "AridoWorld".
		if(Input .GetMouseButtonDown(0) && Play.HitTest(Input.mousePosition)&& PlanetaSelecionado == 1){
			Application.LoadLevel("World");
		}
		if(Input .GetMouseButtonDown(0) && Play.HitTest(Input.mousePosition)&& PlanetaSelecionado == 2){
			Application.LoadLevel("SandWorld");
		}
		if(Input .GetMouseButtonDown(0) && Play.HitTest(Input.mousePosition)&& PlanetaSelecionado == 3){
			Application.LoadLevel("AridoWorld");
		}
		if(Input .GetMouseButtonDown(0) && Play.HitTest(Input.mousePosition)&& PlanetaSelecionado == 4){
			Application.LoadLevel("CemiteryWorld");
		}
		if(Input .GetMouseButtonDown(0) && Play.HitTest(Input.mousePosition)&& PlanetaSelecionado == 5){
			Application.LoadLevel("IceWorld");
		}
		if(Input .GetMouseButtonDown(0) && Play.HitTest(Input.mousePosition)&& PlanetaSelecionado == 6){
			Application.LoadLevel("EliseosWorld");
		}
		if(Input .GetMouseButtonDown(0) && Play.HitTest(Input.mousePosition)&& PlanetaSelecionado == 7){
			Application.LoadLevel("LavaWorld");
		}
	}
}
