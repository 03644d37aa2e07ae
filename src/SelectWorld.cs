/*
 * Shows or hides seven world buttons from saved unlock values, and loads a world's scene when its
 * visible button is clicked. Awake and every Update copy the saved integers "WorldLocked2" to
 * "WorldLocked7" into MundoAberto. Update then sets each button's active state from that array
 * before it tests clicks, so a hidden button cannot start a scene. Worlds and MundoAberto are
 * paired by index 1 to 7.
 */
using UnityEngine;

public class SelectWorld : MonoBehaviour {

	public GUITexture[] Worlds = new GUITexture[8];
	/// <summary>
	/// A value of 1 marks a world as shown and clickable, and any other value hides it. Entry 1 is
	/// never read from PlayerPrefs, so the first world depends only on the value set on the
	/// component, and entry 0 is not used here.
	/// </summary>
	public int[] MundoAberto = new int[8];
	// Use this for initialization
	public void Awake () {
		MundoAberto[2] = PlayerPrefs.GetInt ("WorldLocked2");
		MundoAberto[3] = PlayerPrefs.GetInt ("WorldLocked3");
		MundoAberto[4] = PlayerPrefs.GetInt ("WorldLocked4");
		MundoAberto[5] = PlayerPrefs.GetInt ("WorldLocked5");
		MundoAberto[6] = PlayerPrefs.GetInt ("WorldLocked6");
		MundoAberto[7] = PlayerPrefs.GetInt ("WorldLocked7");
	}
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		var cond = true;
		// Re-reading every frame lets a world unlocked during this scene appear without a reload.
		// GetInt returns 0 for a key that was never saved, which hides that world.
		MundoAberto[2] = PlayerPrefs.GetInt ("WorldLocked2");
		MundoAberto[3] = PlayerPrefs.GetInt ("WorldLocked3");
		MundoAberto[4] = PlayerPrefs.GetInt ("WorldLocked4");
		MundoAberto[5] = PlayerPrefs.GetInt ("WorldLocked5");
		MundoAberto[6] = PlayerPrefs.GetInt ("WorldLocked6");
		MundoAberto[7] = PlayerPrefs.GetInt ("WorldLocked7");

		if (MundoAberto [1] == 1)
						Worlds [1].active = true;
				else
						Worlds [1].active = false;
		if (MundoAberto [2] == 1)
						Worlds [2].active = true;
				else
						Worlds [2].active = false;
		if (MundoAberto [3] == 1)
						Worlds [3].active = true;
				else
						Worlds [3].active = false;
		if (MundoAberto [4] == 1)
						Worlds [4].active = true;
				else
						Worlds [4].active = false;
		if (MundoAberto [5] == 1)
						Worlds [5].active = true;
				else
						Worlds [5].active = false;
		if (MundoAberto [6] == 1)
						Worlds [6].active = true;
				else
						Worlds [6].active = false;
		if (MundoAberto [7] == 1)
						Worlds [7].active = true;
				else
						Worlds [7].active = false;

		// cond is always true, so this only asks whether the clicked button is active. The press
		// test comes first, which skips HitTest on frames without a click.
		if (Input.GetMouseButtonDown (0)&&Worlds [1].HitTest (Input.mousePosition)&&Worlds [1].active == cond) {
			Application.LoadLevel("World");
		}		
		if (Input.GetMouseButtonDown (0)&&Worlds [2].HitTest (Input.mousePosition)&&Worlds [2].active == cond) {
			Application.LoadLevel("SandWorld");
		}		
		if (Input.GetMouseButtonDown (0)&&Worlds [3].HitTest (Input.mousePosition)&&Worlds [3].active == cond) {
			Application.LoadLevel("AridoWorld");
		}		
		if (Input.GetMouseButtonDown (0)&&Worlds [4].HitTest (Input.mousePosition)&&Worlds [4].active == cond) {
			Application.LoadLevel("CemiteryWorld");
		}		
		if (Input.GetMouseButtonDown (0)&&Worlds [5].HitTest (Input.mousePosition)&&Worlds [5].active == cond) {
			Application.LoadLevel("IceWorld");
		}		
		if (Input.GetMouseButtonDown (0)&&Worlds [6].HitTest (Input.mousePosition)&&Worlds [6].active == cond) {
			Application.LoadLevel("EliseosWorld");
		}		
		if (Input.GetMouseButtonDown (0)&&Worlds [7].HitTest (Input.mousePosition)&&Worlds [7].active == cond) {
			Application.LoadLevel("LavaWorld");
		}

	}
}
